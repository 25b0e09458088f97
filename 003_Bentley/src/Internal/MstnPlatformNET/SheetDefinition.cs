/*
 * Wraps a DgnModel and reports whether it is enabled as a sheet by asking the native sheet API
 * whether the model has a sheet cell header.
 */
using System;
using Bentley.DgnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
    {
    public class SheetDefinition
        {
        private DgnModel            m_model;

        internal 
        SheetDefinition
        (
        DgnModel        model
        )
            {
            m_model = model;
            }

        public DgnModel DgnModel
            {
            get { return m_model; }
            }

        public unsafe bool IsEnabled 
            {
            [return: System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)] get
                {
                // Gets the native pointer through the DgnModelRef cast and passes it on as a
                // native DgnModel pointer; KeepAlive keeps this wrapper reachable until the call
                // returns.
                IntPtr intptr = ((Bentley.DgnPlatformNET.DgnModelRef)m_model).GetNative();
                bool ret = SheetApi.HasSheetCellHeader ((Bentley.DgnPlatform.DgnModel*)intptr.ToPointer());
                GC.KeepAlive (this); 
                return ret;
                }
            }
        }
    }
