// Stand-in for the CAD host's native core: the text file the work-set settings logger writes to, the
// settings provider of the managed work-set administration, and the product id of the running host.
using System;
using System.IO;
using System.Runtime.InteropServices;

public struct BeTextFile { public IntPtr writer; }

namespace Bentley.MstnPlatform
{
    public struct MASAdminSetupProvider { }
}

internal partial class Module1
{
    /// <summary>The product id the host runs as.</summary>
    internal static int s_productId = 1000;

    internal static int GetMyAppProductId() { return s_productId; }

    internal static unsafe void BeTextFile_putLine(BeTextFile* file, string line)
    {
        ((StreamWriter)GCHandle.FromIntPtr(file->writer).Target).WriteLine(line);
    }

    internal static unsafe void BeTextFile_close(BeTextFile* file)
    {
        GCHandle handle = GCHandle.FromIntPtr(file->writer);
        ((StreamWriter)handle.Target).Close();
        handle.Free();
        delete(file);
    }
}
