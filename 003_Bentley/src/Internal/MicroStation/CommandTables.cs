/*
 * Loads an add-in's key-in tree and dispatches key-ins to its handlers. The tree is a plain XML file
 * (embedded in the add-in assembly or next to it, see AddIn.GetStreamFromManifestElseCodebase):
 *
 *   <KeyinTree>
 *     <KeyinHandlers>
 *       <KeyinHandler Keyin="CynoRix GoToPoint" Function="CynoRix.KeyinCommands.GoToPoint" />
 *     </KeyinHandlers>
 *   </KeyinTree>
 *
 * Keyin is the key-in words (matched whole-word, case-insensitively); Function is the
 * Namespace.Class.Method of a public static void method taking the rest of the key-in as a string.
 * A key-in goes to the handler with the longest matching words.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

using Bentley.MicroStation;

namespace Bentley.Internal.MicroStation
{
    public static class CommandTables
        {
        class Entry
            {
            internal string[] Words;
            internal MstnCmdDelegate Handler;
            internal AddIn Owner;
            }

        static ArrayList s_entries = new ArrayList ();

        /// <summary>Reads the key-in tree of an add-in and records its handlers; a missing tree loads nothing.</summary>
        public static void LoadKeyinTables (string keyinTreeFqn, AddIn addIn)
            {
            if (null == keyinTreeFqn)
                return;
            Stream stream = AddIn.GetStreamFromManifestElseCodebase (keyinTreeFqn, addIn.GetType ().Assembly);
            if (null == stream)
                return;

            XmlDocument doc = new XmlDocument ();
            using (stream)
                doc.Load (stream);

            foreach (XmlElement handler in doc.SelectNodes ("//KeyinHandler"))
                {
                string keyin = handler.GetAttribute ("Keyin");
                string function = handler.GetAttribute ("Function");
                MstnCmdDelegate cmd = addIn.Hooks.GetCmdDelegateFromStaticMethodName (function, addIn.GetType ().Assembly);
                if (null == cmd)
                    throw new InvalidOperationException (string.Format ("Key-in \"{0}\": no public static method {1}(string)", keyin, function));
                addIn.Hooks.RetainReferenceToPreventCollection (cmd);
                Entry entry = new Entry ();
                entry.Words = SplitWords (keyin);
                entry.Handler = cmd;
                entry.Owner = addIn;
                lock (s_entries)
                    s_entries.Add (entry);
                }
            addIn.UnloadedEvent += new AddIn.UnloadedEventHandler (OnAddInUnloaded);
            }

        static void OnAddInUnloaded (AddIn sender, AddIn.UnloadedEventArgs eventArgs)
            {
            lock (s_entries)
                for (int i = s_entries.Count - 1; i >= 0; i--)
                    if (((Entry)s_entries[i]).Owner == sender)
                        s_entries.RemoveAt (i);
            }

        static string[] SplitWords (string text)
            {
            return text.Split (new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            }

        /// <summary>The key-ins of an add-in, as its key-in tree gives them.</summary>
        public static string[] GetKeyins (AddIn addIn)
            {
            ArrayList keyins = new ArrayList ();
            lock (s_entries)
                foreach (Entry entry in s_entries)
                    if (entry.Owner == addIn)
                        keyins.Add (string.Join (" ", entry.Words));
            return (string[])keyins.ToArray (typeof (string));
            }

        /// <summary>Runs the handler of a key-in; false when no loaded add-in has it.</summary>
        public static bool Dispatch (string keyin)
            {
            string[] words = SplitWords (keyin);
            Entry best = null;
            lock (s_entries)
                foreach (Entry entry in s_entries)
                    {
                    if (entry.Words.Length > words.Length || (null != best && best.Words.Length >= entry.Words.Length))
                        continue;
                    bool match = true;
                    for (int i = 0; i < entry.Words.Length && match; i++)
                        match = 0 == string.Compare (entry.Words[i], words[i], StringComparison.OrdinalIgnoreCase);
                    if (match)
                        best = entry;
                    }
            if (null == best)
                return false;

            string unparsed = string.Join (" ", words, best.Words.Length, words.Length - best.Words.Length);
            CoreHook.get_InstanceDelegate (CoreHook.IsExceptionHandlerOn) (best.Handler, unparsed);
            return true;
            }
        }
}
