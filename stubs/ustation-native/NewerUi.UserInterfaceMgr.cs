// Stand-in for the CAD host's native core: what the newer generation's user-interface manager
// (XDataTree/UserInterfaceMgr.cs) reaches natively — the active task and tool, the open tool boxes, the
// hidden tools of each tool box, memory blocks, criteria records, and the icon, menu and preference
// functions. The host stand-in loads no resource files, draws no menus and keeps no icon data.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>A native tool's icon: a resource icon (type, id, owner task) or a named bitmap.</summary>
public unsafe partial struct ToolData { public uint iconType; public int rscType; public int rscId; public char* iconTaskId; public char* iconName; }
/// <summary>A criteria built from an expression for a design file (both kept as native strings).</summary>
public unsafe partial struct ExpressionUICriteria { public char* expression; public char* dgnFileName; }
public enum MessageListNumber { Bentley = 0 }

/// <summary>The federated sheet index: the host stand-in registers no federated sheet data provider.</summary>
internal static class Utility
{
    internal static bool UseFederatedSheetIndexModel() { return false; }
}

/// <summary>The host's functions the user-interface manager reaches through its API holder.</summary>
internal static unsafe class MicroStationAPI
{
    internal static Bentley.Ustn.DgnModelRef* mdlModelRef_getActive() { return Module1.mdlModelRef_getActive(); }
    internal static int mdlModelRef_is3dModel(Bentley.Ustn.DgnModelRef* modelRef) { return Module1.mdlModelRef_is3D(modelRef); }
    internal static Bentley.DgnPlatform.DgnModel* mdlModelRef_getDgnModel(Bentley.Ustn.DgnModelRef* modelRef) { return Mdlmodelref.mdlModelRef_getDgnModel(modelRef); }
    /// <summary>Ends the active tool: the default command runs.</summary>
    internal static void mdlState_startDefaultCommand() { Module1.ActiveToolPath = null; }
    internal static void mdlOutput_errorNum(MessageListNumber list, int number) { Module1.WriteMessage(string.Format("Error {0} in message list {1}", number, list)); }
}

internal partial class Module1
{
    /// <summary>The active task and tool (their user-interface paths); the tool is null while the default command runs.</summary>
    internal static string ActiveTaskPath;
    internal static string ActiveToolPath;
    /// <summary>The tool boxes open, by path.</summary>
    internal static readonly List<string> OpenToolBoxes = new List<string>();
    /// <summary>The tools hidden in each tool box (by path): owner task, resource type and id.</summary>
    internal static readonly Dictionary<string, HashSet<Tuple<string, int, int>>> HiddenTools = new Dictionary<string, HashSet<Tuple<string, int, int>>>(StringComparer.OrdinalIgnoreCase);
}

namespace Bentley.MstnPlatformNET.XDataTree
{
    public partial class UserInterfaceMgr
    {
        static bool s_iconCaching = true;

        /// <summary>Turns icon caching on or off; returns whether it was on.</summary>
        static bool mdlResource_setIconCacheTimeout(bool value)
        {
            bool was = s_iconCaching;
            s_iconCaching = value;
            return was;
        }
        static void mdlResource_emptyMdlIconDataCache() { }
        /// <summary>The icon data of a resource: 0, no associated icon (no resource file is loaded).</summary>
        static ulong mdlResource_getIconData(int rscType, int rscId, ref string iconTaskId, ref string label, ref string flyoverLabel,
            ref string taskId, ref string unparsed, ref bool treatAsPushButton, ref string iconName, ref string fullKeyin, string fullPath)
        {
            return 0;
        }

        static unsafe void* mdlMem_new(UIntPtr size) { return (void*)Marshal.AllocHGlobal((IntPtr)(long)size.ToUInt64()); }
        static unsafe void mdlMem_free(void* block, UIntPtr size) { Marshal.FreeHGlobal((IntPtr)block); }

        static unsafe ExpressionUICriteria* mdlDgnLib_buildCriteria(ExpressionUICriteria* criteria, char* expression, char* dgnFileName)
        {
            criteria->expression = expression;
            criteria->dgnFileName = dgnFileName;
            return criteria;
        }

        static void mdlDgnLib_refreshTaskTools() { }
        static void mdlDgnLib_refreshMenus() { }
        static void mdlDgnLib_loadApplicationToolsIntoVirtualLib() { }
        /// <summary>Exports the model's icons to a folder (a model of the stand-in holds no icons): 0.</summary>
        static unsafe int mdlDgnLib_exportIconData(Bentley.DgnPlatform.DgnModel* model, char* destinationDirectory) { return 0; }
        static void mdlDialog_interfaceUserPrefFilePushOpen(int option) { }
        static void mdlDialog_interfaceUserPrefFilePopClose() { }

        static void mdlDgnLib_activateTask(string taskPath) { global::Module1.ActiveTaskPath = taskPath; }
        static void mdlDgnLib_activateTool(string toolPath) { global::Module1.ActiveToolPath = toolPath; }

        /// <summary>Opens a tool box (a null path only closes the drop-downs, which the stand-in does not draw).</summary>
        static void mdlDgnLib_openToolBox(string toolBoxPath, int viewNumber, bool openAtCursor)
        {
            if (null != toolBoxPath && !global::Module1.OpenToolBoxes.Contains(toolBoxPath))
                global::Module1.OpenToolBoxes.Add(toolBoxPath);
        }

        static void mdlDgnLib_setToolHidden(string toolBoxPath, string toolBoxOwnerTask, string taskId, int rscType, int rscId, bool hide)
        {
            HashSet<Tuple<string, int, int>> hidden;
            if (!global::Module1.HiddenTools.TryGetValue(toolBoxPath, out hidden))
                global::Module1.HiddenTools[toolBoxPath] = hidden = new HashSet<Tuple<string, int, int>>();
            Tuple<string, int, int> tool = Tuple.Create(taskId, rscType, rscId);
            if (hide)
                hidden.Add(tool);
            else
                hidden.Remove(tool);
        }
    }
}
