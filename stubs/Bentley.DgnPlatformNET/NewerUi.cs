// Stand-in for the CAD host maker's managed library Bentley.DgnPlatformNET: configuration variables,
// work spaces and work sets as 003's work-set code reads them. Configuration variables are the process
// environment; a configuration folder holds WorkSpaces/<name>.cfg, each work space folder
// WorkSpaces/<name>/WorkSets/<set>.cfg, and a work set's root is WorkSpaces/<name>/WorkSets/<set>/.
// Also design files, models and document monikers as 003's issue-resolution code reads them: the
// native core hands a design file or a model as a pointer to its name (UTF-16, zero-ended).
// Also the nodes of the host's XDataTrees (menus, tasks, tools, styles: named nodes in a tree, each
// kept by one handler) and the extenders that follow the session.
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

    public partial class DgnModel : DgnModelRef
    {
        public string ModelName { get; internal set; }
    }

    public partial class DgnModelRef
    {
        DgnModel m_model;

        public static DgnModelRef GetModelRef(IntPtr native)
        {
            return IntPtr.Zero == native ? null : new DgnModelRef { m_model = new DgnModel { ModelName = Marshal.PtrToStringUni(native), m_native = native }, m_native = native };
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

namespace Bentley.DgnPlatformNET
{
    public partial class DgnFile
    {
        IntPtr m_native;

        /// <summary>The native file: a pointer to its name.</summary>
        public IntPtr GetNative()
        {
            if (IntPtr.Zero == m_native)
                m_native = Marshal.StringToHGlobalUni(GetFileName());
            return m_native;
        }
    }

    /// <summary>Adds element parameters to the session; told when the session starts and ends and when design files open and close.</summary>
    public partial interface IElementParamsExtender
    {
        string ClassName { get; }
        void SessionStart();
        void SessionShutdown();
        void HandleNewDesignFileEvent(bool designFileOpened);
    }

    /// <summary>Adds user interface to the session; told when the session starts and ends and when design files open and close.</summary>
    public partial interface IUIExtender
    {
        string ClassName { get; }
        void SessionStart();
        void SessionShutdown();
        void HandleNewDesignFileEvent(bool designFileOpened);
    }
}

namespace Bentley.DgnPlatformNET.XDataTree
{
    /// <summary>What a data tree processor lets be done with its trees.</summary>
    [Flags]
    public enum DataTreeProcessorFlags
    {
        AllowNothing = 0,
        AllowReporting = 1,
        AllowEverything = 0xFFFF,
    }

    /// <summary>A named node of a data tree, kept by one handler; children when it allows them.</summary>
    public partial class XDataTreeNode
    {
        readonly XDataTreeChildNodesCollection m_children;

        public XDataTreeNode(string name, uint handlerId, bool allowChildren)
        {
            m_children = new XDataTreeChildNodesCollection(this);
            Name = name;
            HandlerID = handlerId;
            AllowChildren = allowChildren;
        }

        public string Name { get; private set; }
        public uint HandlerID { get; private set; }
        public bool AllowChildren { get; private set; }
        public XDataTreeChildNodesCollection ChildNodes { get { return m_children; } }
    }
}

// Also element colors as 003's element template code loads them from a color struct (the struct holds
// the raw color index as its ColorIndex member), the DGN EC instance behind a property value, and the
// owner of a data tree (its file's dictionary model).
namespace Bentley.DgnPlatformNET
{
    /// <summary>What kinds of color an element color may hold.</summary>
    [Flags]
    public enum ColorSupports { Line = 1, Fill = 2, Gradient = 4, Material = 8 }

    public partial class ElementColor
    {
        ColorSupports m_supports;

        public ElementColor(ColorSupports supports) { m_supports = supports; }

        /// <summary>Takes the color from a color struct; false when the struct holds no color index.</summary>
        public bool LoadFromStruct(Bentley.ECObjects.Instance.IECStructValue colorStruct, DgnModel model)
        {
            Bentley.ECObjects.Instance.IECPropertyValue index = colorStruct["ColorIndex"];
            if (null == index || index.IsNull)
                return false;
            m_index = index.IntValue;
            return true;
        }
    }

    /// <summary>The color of a filled element.</summary>
    public partial class ElementFillColor : ElementColor
    {
        public ElementFillColor(ColorSupports supports) : base(supports) { }
    }
}

namespace Bentley.DgnPlatformNET.Elements
{
    public partial class Element
    {
        public DgnModelRef DgnModelRef { get; internal set; }
    }
}

namespace Bentley.DgnPlatformNET.DgnEC
{
    /// <summary>An EC instance that belongs to a DGN element.</summary>
    public partial interface IDgnECInstance : Bentley.ECObjects.Instance.IECInstance
    {
        Bentley.DgnPlatformNET.Elements.Element Element { get; }
    }

    public partial class DgnECManager
    {
        /// <summary>The DGN EC instance a property value belongs to; null when its instance is none.</summary>
        public static IDgnECInstance ExtractDgnECInstanceFromPropertyValue(Bentley.ECObjects.Instance.IECPropertyValue propertyValue)
        {
            return null == propertyValue ? null : propertyValue.Instance as IDgnECInstance;
        }
    }
}

namespace Bentley.DgnPlatformNET.XDataTree
{
    /// <summary>What holds data trees: a design file, through its dictionary model.</summary>
    public partial class ECIXDataTreeOwner
    {
        public ECIXDataTreeOwner(DgnModel dictionaryModel) { DictionaryModel = dictionaryModel; }
        public DgnModel DictionaryModel { get; private set; }
    }

    public partial class XDataTreeNode
    {
        public ECIXDataTreeOwner Owner { get; set; }
    }
}

// Also what 003's data grids read of data tree nodes (their EC instances, re-read after a clear; whether
// their owner is read-only), of DGN EC instances (their file) and of item type libraries (the host
// stand-in's files hold none).
namespace Bentley.DgnPlatformNET.XDataTree
{
    public partial class ECIXDataTreeOwner
    {
        public bool IsReadOnly { get; set; }
    }

    public partial class XDataTreeNode
    {
        readonly Bentley.ECObjects.Instance.ECInstanceList m_originalInstances = new Bentley.ECObjects.Instance.ECInstanceList();
        Bentley.ECObjects.Instance.ECInstanceList m_instances;

        /// <summary>The EC instances the node holds.</summary>
        public Bentley.ECObjects.Instance.ECInstanceList OriginalECInstanceList { get { return m_originalInstances; } }

        /// <summary>The node's EC instances as read (again after ClearECInstanceList).</summary>
        public Bentley.ECObjects.Instance.ECInstanceList ECInstanceList
        {
            get
            {
                if (null == m_instances)
                {
                    m_instances = new Bentley.ECObjects.Instance.ECInstanceList();
                    m_instances.AddRange(m_originalInstances);
                }
                return m_instances;
            }
        }

        public void ClearECInstanceList() { m_instances = null; }
    }
}

namespace Bentley.DgnPlatformNET.DgnEC
{
    public partial interface IDgnECInstance
    {
        DgnFile File { get; }
    }

    /// <summary>Records with an EC instance the design file it comes from.</summary>
    public static partial class DgnFileForECInstanceAccessor
    {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Bentley.ECObjects.Instance.IECInstance, DgnFile> s_files =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Bentley.ECObjects.Instance.IECInstance, DgnFile>();

        public static void SetIn(Bentley.ECObjects.Instance.IECInstance instance, DgnFile file)
        {
            s_files.Remove(instance);
            s_files.Add(instance, file);
        }

        public static bool TryGetFrom(Bentley.ECObjects.Instance.IECInstance instance, out DgnFile file)
        {
            return s_files.TryGetValue(instance, out file);
        }
    }
}

namespace Bentley.DgnPlatformNET
{
    /// <summary>The item types a design file defines, as an EC schema.</summary>
    public partial class ItemTypeLibrary
    {
        public Bentley.ECObjects.Schema.IECSchema ECSchema { get; private set; }

        /// <summary>Whether a schema holds item types (none of the host stand-in's files define any).</summary>
        public static bool IsItemTypeSchema(string schemaName) { return false; }

        /// <summary>The item type library of that schema in a file (none: the host stand-in's files define no item types).</summary>
        public static ItemTypeLibrary FindBySchemaName(string schemaName, DgnFile file) { return null; }
    }
}
