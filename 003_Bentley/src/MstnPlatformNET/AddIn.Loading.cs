/*
 * The add-in members the newer generation's AddIn file calls that it does not hold: its command table
 * read from the add-in assembly (each key-in bound to its handler in the host's key-in table, as the
 * older generation's CommandTables does), the launch step (construct with the descriptor, then Run),
 * the unload hook that lets the host ask the add-in before it goes, loading through the host, the
 * model-changed raise, and the constructors of the event arguments built from the host's records.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Bentley.MstnPlatformNET
{
    public abstract partial class AddIn
    {
        /// <summary>Reads the command table of this add-in's assembly into the host, with its handlers.</summary>
        private void LoadCommandTable ()
        {
            ReadCommandTable (GetType ().Assembly, this);
        }

        private static int ReadCommandTable (Assembly assembly, int firstCommandNumber, int commandClass)
        {
            return ReadCommandTable (assembly, null);
        }

        /// <summary>
        /// Reads the key-in tree resources ("*.commands.xml") of an assembly and tells the host their
        /// key-ins; for a loaded add-in, each key-in's Function (Namespace.Class.Method, a public static
        /// method taking the rest of the key-in) becomes its handler. Returns how many it read.
        /// </summary>
        private static int ReadCommandTable (Assembly assembly, AddIn addIn)
        {
            int count = 0;
            if (assembly.IsDynamic)
                return 0;
            foreach (string name in assembly.GetManifestResourceNames ())
            {
                if (!name.EndsWith ("commands.xml", StringComparison.OrdinalIgnoreCase))
                    continue;
                XmlDocument doc = new XmlDocument ();
                using (Stream stream = assembly.GetManifestResourceStream (name))
                    doc.Load (stream);
                foreach (XmlElement handler in doc.SelectNodes ("//KeyinHandler"))
                {
                    string keyin = handler.GetAttribute ("Keyin");
                    Module1.mdlParse_addCommandTableKeyin (assembly.GetName ().Name, keyin);
                    count++;
                    if (null == addIn)
                        continue;
                    string function = handler.GetAttribute ("Function");
                    Bentley.Internal.MstnPlatformNET.MstnCmdDelegate cmd = addIn.Hooks.GetCmdDelegateFromStaticMethodName (function, assembly);
                    if (null == cmd)
                        throw new InvalidOperationException (string.Format ("Key-in \"{0}\": no public static method {1}(string)", keyin, function));
                    addIn.Hooks.RetainReferenceToPreventCollection (cmd);
                    Bentley.Internal.MicroStation.CommandTables.AddKeyin (addIn.MdlTaskId, keyin,
                        (Bentley.Internal.MicroStation.MstnCmdDelegate) Delegate.CreateDelegate (typeof (Bentley.Internal.MicroStation.MstnCmdDelegate), cmd.Method));
                }
            }
            return count;
        }

        /// <summary>Constructs the add-in type with its descriptor, hands it to the launcher, and runs it.</summary>
        internal static int Launch (Type addInType, IntPtr mdlDescriptor, string[] commandLine)
        {
            AddIn addIn = (AddIn) Activator.CreateInstance (addInType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { mdlDescriptor }, null);
            addIn.SetAddInInstanceInLauncher ();
            return addIn.Run (commandLine);
        }

        private unsafe void SetUnloadHook ()
        {
            m_OnUnloadGeneratorDelegate = new Bentley.Internal.MstnPlatformNET.MdlUnloadProgramDelegate (generateUnloadEvents);
            Module1.mdlSystem_setFunction (m_mdlDesc, Module1.SYSTEM_UNLOAD_PROGRAM, m_OnUnloadGeneratorDelegate);
        }

        /// <summary>Loads an add-in as a child of the given task; returns the host's status (0 when loaded).</summary>
        private static unsafe int LoadAddInByParent (string pathP, string taskIdP, string appDomainP, string pArgument, mdlDesc* parentDesc)
        {
            return Module1.mdlSystem_loadMdlProgram (pathP, ConcatenateTaskIDAndAppDomain (taskIdP, appDomainP), pArgument);
        }

        private void raise_ModelChangedEvent (AddIn sender, ModelChangedEventArgs eventArgs)
        {
            m_eventSet.Fire (m_OnModelChangedGeneratorDelegate, sender, eventArgs);
        }

        public partial class ReloadEventArgs
        {
            internal unsafe ReloadEventArgs (int argc, char** argv)
            {
                CommandLine = new string[argc];
                for (int i = 0; i < argc; i++)
                    CommandLine[i] = new string (argv[i]);
            }
        }

        public partial class ChildTerminatedEventArgs
        {
            internal unsafe ChildTerminatedEventArgs (MdlChildTerminated* childTerminatedP)
            {
                UnloadKind = (UnloadReasons) childTerminatedP->exitReason;
                UnloadStatus = childTerminatedP->exitStatus;
                MdlTaskId = new string (childTerminatedP->taskIdP);
            }
        }

        public partial class XAttributeUndoRedoEventArgs
        {
            internal unsafe XAttributeUndoRedoEventArgs (Bentley.DgnPlatform.XAttributeHandle* xattr, ChangeTrackKind change, bool isUndo,
                                                         Bentley.DgnPlatform.ChangeTrackInfo* info, ChangeTrackSource source)
            {
                m_xAttributeHandle = xattr;
                m_xInstance = null;
                Change = change;
                IsUndo = isUndo;
                Source = source;
                m_infoValid = null != info;
                if (m_infoValid)
                {
                    m_info.ProcessNumber = info->processNumber;
                    m_info.FunctionName = info->functionName;
                    m_info.GroupID = info->groupID;
                }
            }
        }

        public partial class ViewGroupChangeEventArgs
        {
            internal unsafe ViewGroupChangeEventArgs (Bentley.DgnPlatform.ViewGroup* currentViewGroup, Bentley.DgnPlatform.ViewGroup* newViewGroup, VIEWGROUP_ChangeType changeType)
            {
                CurrentViewGroup = null;
                NewViewGroup = null;
                m_change = (ChangeType) changeType;
            }
        }
    }
}
