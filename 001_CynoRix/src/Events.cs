/*
 * Connects the add-in to MicroStation design-file events so map elements in the viewport are
 * refreshed when a file opens. SetEventHandlers subscribes to the add-in's managed
 * NewDesignFileEvent, and ClearEventHandlers removes that same subscription. A second handler,
 * with native imports, targets the MDL callback route for the same event.
 */
using System;
using System.Runtime.InteropServices;

using Bentley.MicroStation;

namespace CynoRix
{
    sealed internal class Imports
    {
        [DllImport("USTATION.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern IntPtr mdlSystem_getCurrMdlDesc();

        [DllImport("STDMDLBLTIN.DLL", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        internal extern static int mdlSystem_newDesignFileAndModel(string designFile, IntPtr modelName);

        internal delegate void HandleDesignFileEvent(string filename, int state);

        internal const int SYSTEM_NEW_DESIGN_FILE = 1;
        /// <summary>
        /// EntryPoint binds this name to the native mdlSystem_setFunction. Passing
        /// SYSTEM_NEW_DESIGN_FILE as functionType selects the new-design-file callback slot.
        /// </summary>
        [DllImport("USTATION.DLL", EntryPoint = "mdlSystem_setFunction" ,CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mdlSystem_setNewDesignFileFunction(int functionType, HandleDesignFileEvent eventDelegate);
    }
    
    sealed internal class Events
    {
        /// <summary>
        /// Keeping the delegate in a static field lets ClearEventHandlers unsubscribe the exact
        /// instance that was added.
        /// </summary>
        static AddIn.NewDesignFileEventHandler s_newFileEventHandler;

        static void HandleMdlDesignFileEvent(string filename, int state)
        {
            System.Windows.Forms.MessageBox.Show(state.ToString());
            EvvoTixViewport.UpdateMapElements();
        }

        static void MyAddin_NewDesignFileEvent(AddIn sender, AddIn.NewDesignFileEventArgs eventArgs)
        {
            // The event fires at several stages of a file change. Map elements are refreshed only
            // once the new file has finished opening.
            if (eventArgs.WhenCode == AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen)
            {
                EvvoTixViewport.UpdateMapElements();
            }
        }

        static void VerifyMdlDescriptor()
        {
            CynoRix.MyAddin.GetMdlDescriptor();

            // get MDL descriptor for the current DGN file
            IntPtr currMdlDesc = Imports.mdlSystem_getCurrMdlDesc();
        }

        internal static void SetEventHandlers()
        {
            // handle this new design file event
            s_newFileEventHandler = MyAddin_NewDesignFileEvent;
            // Each call adds another subscription, so calling this twice without
            // ClearEventHandlers in between would refresh the map twice per file open.
            CynoRix.MyAddin.NewDesignFileEvent += s_newFileEventHandler;
        }

        internal static void ClearEventHandlers()
        {
            // handle this new design file event
            if (null != s_newFileEventHandler)
            {
                CynoRix.MyAddin.NewDesignFileEvent -= s_newFileEventHandler;
                s_newFileEventHandler = null;
            }
        }
    }
}
