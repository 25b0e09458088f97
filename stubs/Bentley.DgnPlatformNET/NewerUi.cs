// Stand-in for the CAD host maker's managed library Bentley.DgnPlatformNET: configuration variables,
// work spaces and work sets as 003's work-set code reads them. Configuration variables are the process
// environment; a configuration folder holds WorkSpaces/<name>.cfg, each work space folder
// WorkSpaces/<name>/WorkSets/<set>.cfg, and a work set's root is WorkSpaces/<name>/WorkSets/<set>/.
// Also design files, models and document monikers as 003's issue-resolution code reads them: the
// native core hands a design file or a model as a pointer to its name (UTF-16, zero-ended).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Bentley.DgnPlatformNET
{
    public static partial class ConfigurationManager
    {
        /// <summary>The value of a configuration variable; empty when it is not defined.</summary>
        public static string GetVariable(string name)
        {
            return Environment.GetEnvironmentVariable(name) ?? "";
        }
    }

    public enum ConfigurationSource { Standalone = 0, Managed = 1 }

    public enum MacroAccessStatus { Success = 0, NotFound = 1 }

    /// <summary>A work space or work set found on disk; NativeObject identifies it to the native core.</summary>
    public abstract partial class DgnWorkSetBase
    {
        GCHandle m_handle;

        protected DgnWorkSetBase(string name, string folder)
        {
            Name = name;
            Folder = folder;
            m_handle = GCHandle.Alloc(this, GCHandleType.Weak);
        }

        ~DgnWorkSetBase() { m_handle.Free(); }

        public string Name { get; private set; }
        /// <summary>The folder of the work space or work set.</summary>
        public string Folder { get; private set; }
        public IntPtr NativeObject { get { return GCHandle.ToIntPtr(m_handle); } }

        public static T FromNative<T>(IntPtr native) where T : DgnWorkSetBase
        {
            return (T)GCHandle.FromIntPtr(native).Target;
        }
    }

    public partial class DgnWorkSet : DgnWorkSetBase
    {
        public DgnWorkSet(string name, string folder) : base(name, folder) { }
    }

    public partial class DgnWorkSpace : DgnWorkSetBase
    {
        public DgnWorkSpace(string name, string folder) : base(name, folder) { }

        public IList<DgnWorkSet> WorkSets
        {
            get
            {
                var sets = new List<DgnWorkSet>();
                string dir = Path.Combine(Folder, "WorkSets");
                if (Directory.Exists(dir))
                    foreach (string cfg in Directory.GetFiles(dir, "*.cfg"))
                    {
                        string name = Path.GetFileNameWithoutExtension(cfg);
                        sets.Add(new DgnWorkSet(name, Path.Combine(dir, name)));
                    }
                return sets;
            }
        }
    }

    public partial class DgnModel
    {
        public string ModelName { get; internal set; }
    }

    public partial class DgnModelRef
    {
        DgnModel m_model;

        public static DgnModelRef GetModelRef(IntPtr native)
        {
            return IntPtr.Zero == native ? null : new DgnModelRef { m_model = new DgnModel { ModelName = Marshal.PtrToStringUni(native) } };
        }

        public DgnModel GetDgnModel() { return m_model; }
    }

    /// <summary>Names a document (here: a file on disk).</summary>
    public partial class DgnDocumentMoniker
    {
        public string FileName { get; private set; }

        public static DgnDocumentMoniker CreateFromFileName(string fileName)
        {
            return new DgnDocumentMoniker { FileName = fileName };
        }
    }
}
