/*
 * The add-in members the newer generation's AddIn file calls that it does not hold: its command table
 * read from the add-in assembly, the unload hook that lets the host ask the add-in before it goes,
 * loading through the host, the model-changed raise, and the constructors of the event arguments
 * built from the host's records.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Bentley.MstnPlatformNET
{
    public abstract partial class AddIn
    {
        /// <summary>Reads the command table of this add-in's assembly into the host.</summary>
        private void LoadCommandTable ()
        {
            ReadCommandTable (GetType ().Assembly, 0, 0);
        }

        /// <summary>
        /// Reads the key-in tree resources ("*.commands.xml") of an assembly and tells the host their
        /// key-ins; returns how many it read.
        /// </summary>
        private static int ReadCommandTable (Assembly assembly, int firstCommandNumber, int commandClass)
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
                    Module1.mdlParse_addCommandTableKeyin (assembly.GetName ().Name, handler.GetAttribute ("Keyin"));
                    count++;
                }
            }
            return count;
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
