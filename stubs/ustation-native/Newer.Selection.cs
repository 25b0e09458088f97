// Stand-in for the CAD host's native core: the selection set, capability, type-name and model functions the newer
// generation's selection symbols reach through the SLTHKernel.MicroStationDLLWrapper wrapper, and the handler type.
// The selection is the host's one (the COM API's, read in Module1.Design.cs).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SLTHKernel
{
    internal static unsafe class MicroStationDLLWrapper
    {
        internal enum CapabilityCode : uint { Lock = 1 }

        internal static class mdlSelect
        {
            internal static bool IsActive() { return 0 != Module1.mdlSelect_isActive(); }
            internal static int NumSelected() { return Module1.mdlSelect_numSelected(); }
            /// <summary>The selected element at the index (null past the last): one library element per stored element.</summary>
            internal static Bentley.DgnPlatformNET.Elements.Element GetElement(int index)
            {
                List<IntPtr> selected = Module1.SelectedElementRefs();
                if (index < 0 || index >= selected.Count)
                    return null;
                Bentley.DgnPlatformNET.Elements.Element element;
                if (!s_elements.TryGetValue(selected[index], out element))
                    s_elements[selected[index]] = element = new Bentley.DgnPlatformNET.Elements.Element();
                return element;
            }
            static readonly Dictionary<IntPtr, Bentley.DgnPlatformNET.Elements.Element> s_elements = new Dictionary<IntPtr, Bentley.DgnPlatformNET.Elements.Element>();
        }

        internal static class mdlCapability
        {
            internal static bool IsEnabled(uint capability) { return 0 != Module1.mdlCapability_isEnabled(capability); }
        }

        internal static class mdlSystem
        {
            /// <summary>The native name of the run-time type, "class X".</summary>
            internal static char* GetTypeName(Type typeId) { return (char*)Marshal.StringToHGlobalUni("class " + typeId.FullName); }
        }

        internal static class mdlModelRef
        {
            internal static Bentley.Ustn.DgnModelRef* GetActive() { return Module1.mdlModelRef_getActive(); }
            internal static ref Bentley.DgnFile GetDgnFile(Bentley.Ustn.DgnModelRef* modelRef) { return ref *Module1.mdlModelRef_getDgnFile(modelRef); }
        }
    }
}

namespace Bentley
{
    public partial struct DgnFile
    {
        /// <summary>The host stand-in opens design files only as masters, never as overlays.</summary>
        internal bool IsOverlayFile() { return false; }
    }
}

namespace Bentley.DgnPlatform
{
    /// <summary>An element handler; its run-time type id is its type.</summary>
    public partial class Handler
    {
        public Type GetRTTypeId() { return GetType(); }
    }
}
