// Stand-in for the CAD host's native core: the functions the newer generation's session wrappers call
// (locks, the platform host, input journal, view group history, legacy configuration converter). The
// host stand-in keeps the state a wrapper reads back or that the host itself acts on.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Ustation.Newer.Tests")]

internal unsafe partial class Module1
{
    // ---- locks: one lock table for the session (shared with the older generation's wrappers)
    internal static void mossSettings_setLock(int value, int lockId) { Utilities.mdlParams_setLock(value, lockId); }

    // ---- platform host: the native host a managed Host stands for, until its thread closes
    internal static int PlatformHostCount;
    internal static bool PlatformHostThreadClosed;
    static Bentley.DgnPlatform.DgnPlatformLib.Host* s_platformHost;
    internal static void* ConstructManagedHost()
    {
        s_platformHost = (Bentley.DgnPlatform.DgnPlatformLib.Host*)@new(8);
        PlatformHostCount++;
        PlatformHostThreadClosed = false;
        return s_platformHost;
    }
    internal static void NotifyThreadClose() { if (null != s_platformHost) PlatformHostThreadClosed = true; }
    internal static void DestructManagedHost()
    {
        if (null == s_platformHost)
            return;
        delete(s_platformHost);
        s_platformHost = null;
        PlatformHostCount--;
    }

    // ---- input journal: recording is on when the configuration variable InputJournalRecord is set
    // (and not 0); each reset starts a new output file.
    internal static int InputJournalFileNumber;
    internal static bool fgi()
    {
        string record = Environment.GetEnvironmentVariable("InputJournalRecord");
        return !string.IsNullOrEmpty(record) && "0" != record;
    }
    internal static void ecw() { InputJournalFileNumber++; }

    // ---- view group history of the active view group: views applied earlier (back) and undone (forward)
    internal static readonly List<int>[] ViewGroupHistoryLists = { new List<int>(), new List<int>() };
    internal static int AppliedViewGroupState;
    internal static void fno(Bentley.MstnPlatform.ViewGroupHistory* history, bool back, Bentley.MstnPlatform.ViewSetup viewSetup)
    {
        List<int> from = ViewGroupHistoryLists[back ? 0 : 1];
        if (0 == from.Count)
            return;
        fnn(history, (ulong)(from.Count - 1), back ? Bentley.MstnPlatform.HistoryList.Back : Bentley.MstnPlatform.HistoryList.Forward, viewSetup);
    }
    internal static void fnn(Bentley.MstnPlatform.ViewGroupHistory* history, ulong index, Bentley.MstnPlatform.HistoryList list, Bentley.MstnPlatform.ViewSetup viewSetup)
    {
        List<int> from = ViewGroupHistoryLists[(int)list];
        if (index >= (ulong)from.Count)
            return;
        int state = from[(int)index];
        from.RemoveAt((int)index);
        ViewGroupHistoryLists[1 - (int)list].Add(AppliedViewGroupState);
        AppliedViewGroupState = state;
    }
    internal static bool fnk(Bentley.MstnPlatform.ViewGroupHistory* history, Bentley.MstnPlatform.HistoryList list)
    {
        return 0 != ViewGroupHistoryLists[(int)list].Count;
    }

    // ---- legacy configuration converter (the host holds no legacy configuration to convert)
    internal static void fgl(Bentley.MstnPlatform.BaseLegacyConfigurationConverter* converter) { }
    internal static void dte(Bentley.MstnPlatform.BaseLegacyConfigurationConverter* converter) { }
}

namespace Bentley.MstnPlatform
{
    public partial struct ViewGroupHistory { }
    public enum ViewSetup { }
    public enum HistoryList { Back = 0, Forward = 1 }
}

namespace Bentley.DgnPlatform
{
    public partial struct DgnPlatformLib
    {
        public partial struct Host { }
    }
}
