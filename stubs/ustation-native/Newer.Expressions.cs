// Stand-in for the CAD host's native core: what named expressions reach natively — the master design
// file, its format and rights, and the XAttributes (text records by major id and name) a design file
// holds. The stand-in's design files are DGN V8 files with all rights (no file protection).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bentley.DgnPlatform
{
    public enum DgnFileFormatType { V8 = 1, V7 = 8 }
}

internal unsafe partial class Module1
{
    /// <summary>The XAttributes of the design files: (file, major id, name) to the record (its text in native memory).</summary>
    static readonly Dictionary<string, IntPtr> s_expressionXAttributes = new Dictionary<string, IntPtr>();
    static string XAttributeKey(void* file, ushort majorId, string name) { return ((IntPtr)file).ToString() + "/" + majorId + "/" + name; }

    internal static int mdlXAttribute_writeText(void* file, ushort majorId, string name, string text)
    {
        if (null == file)
            return (int)RightsStatus.RIGHTS_STATUS_NO_FILE_SET;
        string key = XAttributeKey(file, majorId, name);
        IntPtr old;
        if (s_expressionXAttributes.TryGetValue(key, out old))
            Marshal.FreeHGlobal(old);
        s_expressionXAttributes[key] = Marshal.StringToHGlobalUni(text);
        return 0;
    }

    internal static Bentley.DgnPlatform.XAttributeHandle* mdlXAttribute_find(void* file, ushort majorId, string name)
    {
        IntPtr record;
        return null != file && s_expressionXAttributes.TryGetValue(XAttributeKey(file, majorId, name), out record) ? (Bentley.DgnPlatform.XAttributeHandle*)record : null;
    }

    internal static string mdlXAttribute_getText(Bentley.DgnPlatform.XAttributeHandle* xAttr) { return Marshal.PtrToStringUni((IntPtr)xAttr); }
}

namespace Bentley.Internal.MstnPlatformNET
{
    public unsafe partial class NamedExpressionManager
    {
        static Bentley.DgnFile* mdlDgnFileObj_getMasterFile()
        {
            return null == global::Module1.mdlDesign_getActiveFile() ? null : global::Module1.dgnFileObj_getActive();
        }

        static int mdlDgnFileObj_checkRights(Bentley.DgnFile* file, int rights, int flags)
        {
            return null == file ? (int)RightsStatus.RIGHTS_STATUS_NO_FILE_SET : 0;
        }

        static Bentley.DgnPlatform.DgnFileFormatType mdlDgnFileObj_getFileFormatType(Bentley.DgnFile* file)
        {
            return Bentley.DgnPlatform.DgnFileFormatType.V8;
        }
    }
}
