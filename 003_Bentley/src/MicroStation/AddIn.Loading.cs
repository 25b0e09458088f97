/*
 * The add-in members the loader and the host reach that the AddIn file itself does not hold:
 * finding an add-in by task id, loading and unloading through the host, the unload hook that lets
 * the host ask an add-in before it goes, and the launch step (construct with the descriptor, then Run).
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

using Bentley.Internal.MicroStation;
using Bentley.Ustn;

namespace Bentley.MicroStation
{
    public abstract unsafe partial class AddIn
    {
        static AddIn GetAddInByTaskId(String taskId)
        {
            return Bentley.Internal.MicroStation.DotNetShim.AppManager.FindAddInByTaskId(taskId);
        }

        /// <summary>Loads an add-in as a child of the given task; returns the host's status (0 when loaded).</summary>
        static unsafe int LoadAddInByParent(string pathP, string taskIdP, string appDomainP, string pArgument, mdlDesc* parentDesc)
        {
            return Module1.mdlSystem_loadMdlProgram(pathP, ConcatenateTaskIDAndAppDomain(taskIdP, appDomainP), pArgument);
        }

        /// <summary>Asks the host to unload the task; 0 when it is gone.</summary>
        public static unsafe int UnloadAddIn(String taskId)
        {
            mdlDesc* desc = Module1.FindTask(taskId);
            return null == desc ? -1 : Module1.ustnmdl_remove(desc, (int)UnloadReasons.Command);
        }

        private unsafe void SetUnloadHook()
        {
            m_OnUnloadGeneratorDelegate = new MdlUnloadProgramDelegate(generateUnloadEvents);
            Module1.mdlSystem_setFunction(m_mdlDesc, Module1.SYSTEM_UNLOAD_PROGRAM, m_OnUnloadGeneratorDelegate);
        }

        private unsafe int generateCompressDesignFileEvent(sbyte* outErrMsg, int preOrPost)
        {
            CompressDesignFileEventArgs eventArgs = new CompressDesignFileEventArgs(outErrMsg, preOrPost);
            raise_CompressDesignFileEvent(this, eventArgs);
            return (int)eventArgs.ResponseCode;
        }

        public partial class ReferenceModifiedEventArgs
        {
            internal unsafe ReferenceModifiedEventArgs(referenceFile* oldReferenceFileIn, referenceFile* newReferenceFileIn, DgnModelRef* modelRefIn, bool changesWritten)
            {
                m_oldReferenceFile = (IntPtr)oldReferenceFileIn;
                m_newReferenceFile = (IntPtr)newReferenceFileIn;
                m_modelRef = modelRefIn;
                m_referenceAttachment = (Module1.mdlModelRef_isReference(modelRefIn) != 0) ? new ReferenceAttachment(modelRefIn) : null;
                m_changesWritten = changesWritten;
            }
        }

        /// <summary>Constructs the add-in type with its descriptor, hands it to the launcher, and runs it.</summary>
        internal static int Launch(Type addInType, IntPtr mdlDescriptor, string[] commandLine)
        {
            AddIn addIn = (AddIn)Activator.CreateInstance(addInType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { mdlDescriptor }, null);
            addIn.SetAddInInstanceInLauncher();
            return addIn.Run(commandLine);
        }
    }
}
