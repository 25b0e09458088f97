// Stand-in for the CAD host's native core: the recent lists of a workset's file-open dialogs and the file
// formats the host opens; the name of the current command.
using System;

internal unsafe partial class Module1
{
    /// <summary>The recent lists of the file type; the host stand-in has no worksets, so every workset reads the one history.</summary>
    internal static defaultfileinfo* mdlDialog_getDefaultFileInfoByWorkSet(uint fileType, string workSetName, string workSpaceName)
    {
        return mdlDialog_getDefaultFileInfo(fileType);
    }

    static readonly Bentley.DgnPlatform.DgnFileFormatType[] s_fileFormats = { Bentley.DgnPlatform.DgnFileFormatType.V8, Bentley.DgnPlatform.DgnFileFormatType.V7 };
    static readonly string[] s_fileFormatNames = { "Design Files", "V7 Design Files" };

    /// <summary>The index-th file format the host opens: false past the last.</summary>
    internal static bool mdlFileFormats_get(int index, out Bentley.DgnPlatform.DgnFileFormatType format, out string description, out string pattern)
    {
        bool found = index >= 0 && index < s_fileFormats.Length;
        format = found ? s_fileFormats[index] : 0;
        description = found ? s_fileFormatNames[index] : null;
        pattern = found ? "*.dgn" : null;
        return found;
    }
}

internal unsafe partial class Module1
{
    /// <summary>Names the current command (what undo lists the next steps under).</summary>
    internal static void mdlState_setCurrentCommandName(string name)
    {
        s_commandName = (char*)System.Runtime.InteropServices.Marshal.StringToHGlobalUni(name ?? "");
    }
}

namespace Bentley
{
    public unsafe partial struct DgnFile
    {
        /// <summary>How many design files the host's most-recently-used list holds.</summary>
        internal static uint GetMRUCount() { return (uint)global::Module1.mdlDialog_getDefaultFileInfo(0xffffff9b)->numFileEntries; }
    }
}
