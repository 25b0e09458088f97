using Bentley.Ustn;
using System;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation
{
	/// <summary>
	/// Represents a Reference model attachment managed class
	/// </summary>
	public class ReferenceAttachment : ModelReference
	{
        #region Public subTypes
        /// <summary>
        /// Enumeration of possible member values for refNestMode member of DRefNestMode structure
        /// </summary>
        public enum RefNestMode
        {
            None = 0,

            /// <summary>Copy references into nested references, if any.</summary>
            Copy = 1,

            /// <summary>Display reference attachments, and display and nest references, if any.</summary>
            Display = 2
        }

        /// <summary>
        /// Activation status of a reference attachment
        /// </summary>
        public enum RefActivateStatus
        {
            WriteLocked = 2,

            Activated = 1,

            /// <summary>Attachment is read-only.</summary>
            ReadOnly = 0
        }

        /// <summary>
        /// Enumeration of display graphics member display options of DRefFlags (DI-25-43(Class: DRefFlags, Member: display))
        /// </summary>
        public enum RefNestOverride
        {
            /// <summary>(do not display if nested by a live nested attachment.)</summary>
            AsRequired = 0,

            /// <summary>(display nested references even if not active in master file.)</summary>
            Always = 1,

            /// <summary>(do not display any live nested references.)</summary>
            Never = 2
        }

        /// <summary>
        /// Display level symbologies
        /// </summary>
        public enum RefNewLevelDisplay
        {
            /// <summary>Display from earlier local configurations</summary>
            FromConfig = 0,

            /// <summary>Display symbologies from earlier local configurations for new levels being displayed</summary>
            Always = 1,

            /// <summary>Do not display symbologies from earlier local configurations for new levels being displayed</summary>
            Never = 2
        }

        /// <summary>
        /// Line Style parameters on attachment
        /// </summary>
        public enum RefGlobalLineStyleScale
        {
            /// <summary>Master file Linestyle scale setting</summary>
            Master = 0,

            /// <summary>Reference file sets Linestyle scale setting</summary>
            Reference = 3,

            /// <summary>No effect</summary>
            None = 1,

            /// <summary>Master and Attachment both scale Linestyles</summary>
            Both = 2
        }

        /// <summary>
        /// Enumeration of Hidden Line Caching options member of DRefFlags structure
        /// (MDL-2-14-4 hlineCachingOption)
        /// </summary>
        public enum RefVisibleEdgeDisplay
        {
            Legacy = 2,

            Cached = 1,

            /// <summary>Update visible edges on the fly</summary>
            Dynamic = 0,
        }
        #endregion Public subTypes

        #region Public Constructor

        /// <summary>
        /// ReferenceAttachment constructor
        /// </summary>
        /// <param name="modelRef">ModelReference</param>
        public ReferenceAttachment(IntPtr modelRef) :base(modelRef)
        {
            bool success = false;
            try
            {
                unsafe
                {
                    if (LowLevelMdlModelRef.isReference((DgnModelRef*)modelRef.ToPointer()) != 0)
                        {
                            success = true;
                            return;
                        }
                }
                throw new System.InvalidOperationException("Not a Reference ModelRef.");
            }
            finally
            {
                if (!success)
                {
                    Dispose(true);
                }
            }
        }

        /// <summary>
        /// ReferenceAttachment constructor
        /// </summary>
        /// <param name="modelRef">ModelReference</param>
        public unsafe ReferenceAttachment(DgnModelRef* modelRef)
            : base(modelRef)
        {
            bool success = false;
            try
            {
                if (LowLevelMdlModelRef.isReference(modelRef) != 0)
                {
                    success = true;
                    return;
                }
                throw new System.InvalidOperationException("Not a Reference ModelRef.");
            }
            finally
            {
                if (!success)
                {
                    Dispose(true);
                }
            }
        }
        #endregion Public Constructor

        #region Public Methods
        /// <summary>
        /// Is attachment modifiable (true if attachment can be moved)
        /// </summary>
        public unsafe bool Modifiable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                DgnModelRef* parent = LowLevelMdlModelRef.getParent(m_modelRefP);
                if (parent == null)
                    return false;

                return (LowLevelMdlModelRef.isReadOnly(parent) == 0) ? true : false;
            }
        }

        /// <summary>
        /// Sets display state of attachment
        /// </summary>
        public unsafe bool Display
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 1, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Controls whether or not an attachment can be snapped to.
        /// </summary>
        public unsafe bool Snap
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 2, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Controls whether or not an attachment can be accessed when using the "Locate" commands.
        /// </summary>
        public unsafe bool Locate
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 3, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Define attachment treatment: Element, or model reference
        /// </summary>
        public unsafe bool TreatAsElement
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 67, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Enable True Model Scale (Mirroring)
        /// </summary>
        public unsafe bool TrueScale
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 24, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Is front clip enabled on attachment
        /// </summary>
        public unsafe bool ClipFront
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 35, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Is back clip enabled on attachment
        /// </summary>
        public unsafe bool ClipBack
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 34, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Plot reference as 3D
        /// </summary>
        public unsafe bool PlotAs3D
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 63, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Use Active Annotation Scale Setting
        /// </summary>
        public unsafe bool UseActiveAnnotationScale
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 71, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Are lights enabled on attachment
        /// </summary>
        public unsafe bool UseLights
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 32, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Display raster references in this attachment
        /// </summary>
        public unsafe bool DisplayRasterRefs
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 30, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Ignore Reference updates during File Nesting
        /// </summary>
        public unsafe bool IgnoreWhenLiveNesting
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 33, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Scale Linestyles
        /// </summary>
        public unsafe bool ScaleLineStyles
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                byte val = (byte)(value ? 0 : 1);
                LowLevelMdlRefFile.setParameters(val, 5, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        /// <summary>
        /// Expose actual level names of attachment instead of anonymous names
        /// </summary>
        public unsafe bool Anonymous
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                LowLevelMdlRefFile.setParameters(value, 25, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write
            }
        }

        private unsafe void SetFlag([MarshalAs(UnmanagedType.U1)] bool flag, int paramName)
        {
            LowLevelMdlRefFile.setParameters(flag, paramName, m_modelRefP);
            LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);
        }

        private unsafe void SetInt(int value, int paramName)
        {
            LowLevelMdlRefFile.setParameters(value, paramName, m_modelRefP);
            LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);
        }

        /// <summary>
        /// How to display levels which are added to the display set when attachment is chosen
        /// </summary>
        public unsafe RefNewLevelDisplay NewLevelDisplay
        {
            set
            {
                LowLevelMdlRefFile.setParameters(value, 65, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write    
            }
        }

        /// <summary>
        /// Global line style scale of attachment
        /// </summary>
        public unsafe RefGlobalLineStyleScale GlobalLineStyleScale
        {
            set
            {
                LowLevelMdlRefFile.setParameters(value, 66, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write    
            }
        }

        /// <summary>
        /// Nest override of attachment
        /// </summary>
        public unsafe RefNestOverride NestOverride
        {
            set
            {
                LowLevelMdlRefFile.setParameters(value, 64, m_modelRefP);
                LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write    
            }
        }
        #endregion Public Methods

        #region Public Properties
        /// <summary>
        /// Set level of attachment
        /// </summary>
        public unsafe uint Level
        {
            set
            {
                if (LowLevelMdlRefFile.setParameters(value, 48, m_modelRefP) == 0)
                {
                    LowLevelMdlRefFile.writeAttachmentExtended(m_modelRefP, 1, 0, false);   // add primitive; don't write    
                }
            }
        }

        /// <summary>
        /// Get or Set visible edge settings when shading
        /// </summary>
        public unsafe RefVisibleEdgeDisplay VisibleEdgeDisplay
        {
            get
            {
                return (RefVisibleEdgeDisplay)LowLevelMdlRefFile.getHiddenLineCachingOption(LowLevelMdlRefFile.getInfo(m_modelRefP));
            }
            set
            {
                if (LowLevelMdlRefFile.isVisibleEdgeDisplaySupported(m_modelRefP))
                {
                    LowLevelMdlRefFile.setHiddenLineCachingOption(LowLevelMdlRefFile.getInfo(m_modelRefP), (HiddenLineCachingOption)(int)value, 0);
                    LowLevelMdlRefFile.updateReference(m_modelRefP, MstnDrawMode.NORMALDRAW);
                }
            }
        }

        /// <summary>
        /// Is visible edge display allowed for given reference file/view
        /// Based on output mode and reference activation state
        /// </summary>
        public unsafe bool IsVisibleEdgeDisplayAllowed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                const bool locate = true;

                if (locate == Session.Instance.IsCapabilityEnabled(557))
                    {
                    DgnModelRef* parent = LowLevelMdlModelRef.getParent(m_modelRefP);
                    if (parent != null)
                        {
                        byte readOnly = (LowLevelMdlModelRef.isReadOnly(parent) == 0) ? (byte)1:(byte)0;
                        if (1 == readOnly && locate == LowLevelMdlRefFile.isVisibleEdgeDisplaySupported(m_modelRefP))
                            return true;
                        }
                    }

                return false;
                }
        }
        #endregion Public Properties
    }
}
