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
 * Each key-in goes into the host's key-in table, one per process, under the add-in's task: the host
 * runs the handler with the longest matching words, in the add-in's own app domain, and drops a
 * task's key-ins when it unloads.
 */
using System;
using System.IO;
using System.Xml;

using Bentley.MicroStation;

namespace Bentley.Internal.MicroStation
{
    public static class CommandTables
        {
        /// <summary>Runs a key-in's handler under the managed exception handler, as the host calls it.</summary>
        class Entry
            {
            internal MstnCmdDelegate Handler;

            internal unsafe void Run (char* unparsed)
                {
                CoreHook.get_InstanceDelegate (CoreHook.IsExceptionHandlerOn) (Handler, new string (unparsed));
                }
            }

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
                AddKeyin (addIn.MdlTaskId, keyin, cmd);
                }
            }

        /// <summary>Gives a key-in of a task and its handler to the host's key-in table.</summary>
        internal static unsafe void AddKeyin (string taskId, string keyin, MstnCmdDelegate handler)
            {
            Entry entry = new Entry ();
            entry.Handler = handler;
            global::Module1.AddKeyin (taskId, keyin, new Bentley.Internal.MstnPlatformNET.MstnCmdDelegateUnsafe (entry.Run));
            }

        /// <summary>The key-ins of a task, as its key-in tree gives them.</summary>
        public static string[] GetKeyins (string taskId)
            {
            return global::Module1.GetKeyins (taskId);
            }

        /// <summary>Runs the handler of a key-in; false when no loaded add-in has it.</summary>
        public static bool Dispatch (string keyin)
            {
            return global::Module1.DispatchKeyin (keyin);
            }
        }
}
