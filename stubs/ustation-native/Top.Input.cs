// Stand-in for the CAD host's native core: the input queue's filter hook (mdlInput_setFunction) and the
// command authority that tells which commands this product allows (MdlCommands). The commands not
// allowed are the host's configuration variable MS_DISALLOWED_KEYINS (';'-separated key-ins; a command
// is not allowed when it is one of them or starts with one of them followed by a blank). Also the
// application class of a task (kept per task), the undo entry's copy and destroy, and the input journal:
// while recording is on, each input the host runs is written, one a line as typed, into the journal file
// InputJournal<N>.txt of the session's temporary folder (N: the file number, one up at each reset).
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: InternalsVisibleTo("Ustation.Top.Tests")]

internal partial class Module1
{
    internal const int INPUT_COMMAND_FILTER = 1;

    static IntPtr s_commandFilter;

    internal static unsafe int mdlInput_setFunction(int type, void* function)
    {
        if (INPUT_COMMAND_FILTER != type)
            return -1;
        s_commandFilter = (IntPtr)function;
        return 0;
    }

    /// <summary>Passes a typed command through the input filter, if one is set; true when the filter blocks it.</summary>
    internal static unsafe bool FilterInputCommand(string text, int source)
    {
        if (IntPtr.Zero == s_commandFilter)
            return false;
        inputq_element element = new inputq_element();
        element.source = source;
        byte[] ansi = System.Text.Encoding.Default.GetBytes(text);
        int n = Math.Min(ansi.Length, 255);
        for (int i = 0; i < n; i++)
            element.cmdstr[i] = (sbyte)ansi[i];
        var filter = Marshal.GetDelegateForFunctionPointer<Bentley.Internal.MicroStation.InputCommandFilterDelegateUnsafe>(s_commandFilter);
        return 0 != filter(&element);
    }
}

namespace Bentley.PowerPlatform
{
    internal static class MdlCommands
    {
        internal static bool IsCommandAllowed(string command, int source)
        {
            string disallowed = Environment.GetEnvironmentVariable("MS_DISALLOWED_KEYINS");
            if (string.IsNullOrEmpty(disallowed))
                return true;
            string text = command.Trim();
            foreach (string keyin in disallowed.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string k = keyin.Trim();
                if (0 == k.Length)
                    continue;
                if (text.Equals(k, StringComparison.OrdinalIgnoreCase) || text.StartsWith(k + " ", StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }
    }
}

internal partial class Module1
{
    static readonly System.Collections.Generic.Dictionary<IntPtr, int> s_appClasses = new System.Collections.Generic.Dictionary<IntPtr, int>();

    /// <summary>Sets the task's application class (-1 only asks); returns the class now in force (User, 0, until set).</summary>
    internal static unsafe int mdlSystem_setMdlAppClass(mdlDesc* desc, int appClass)
    {
        if (-1 != appClass)
            s_appClasses[(IntPtr)desc] = appClass;
        int current;
        return s_appClasses.TryGetValue((IntPtr)desc, out current) ? current : 0;
    }
}

internal partial class Module1
{
    // the undo entry's copy and destroy (a 4-byte native record)
    internal static unsafe void undoEntry_copy(Bentley.UndoEntry* entry, Bentley.UndoEntry* other) { *entry = *other; }
    internal static unsafe void undoEntry_destroy(Bentley.UndoEntry* entry) { *entry = default(Bentley.UndoEntry); }
}

internal partial class Module1
{
    static string s_inputJournalStarted;

    /// <summary>The file the input journal is written into now.</summary>
    internal static string InputJournalPath
    {
        get { return Path.Combine(Bentley.General.Switchboard.StandardFileLocations.LocalUserTemporaryPath, "InputJournal" + InputJournalFileNumber + ".txt"); }
    }

    /// <summary>Writes an input the host runs (a key-in, a data point "xy=X,Y[,Z]", a reset) into the journal while recording is on; a new file starts empty.</summary>
    internal static void JournalInput(string input)
    {
        if (!inputJournal_isRecording())
            return;
        string path = InputJournalPath;
        if (path != s_inputJournalStarted)
        {
            File.WriteAllText(path, "");
            s_inputJournalStarted = path;
        }
        File.AppendAllText(path, input + Environment.NewLine);
    }
}
