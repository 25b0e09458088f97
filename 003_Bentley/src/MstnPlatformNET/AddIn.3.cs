namespace Bentley.MstnPlatformNET
{
    using System;
    using System.Runtime.InteropServices;
    using System.Globalization;
    using Bentley.Interop.MicroStationDGN;
    using Bentley.GeometryNET;
    using Bentley.DgnPlatformNET;
    using Bentley.MstnPlatformNET.InteropServices;
    using Bentley.Internal.DgnPlatformNET;

    /// <summary>
    /// Used to tag a C/C++ DLL event handler that supplies the implementation of the IModelUserHandler.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class AddInAttribute : Attribute
    {
        const int MaxTaskIdLength = 48;

        String m_mdlTaskID;
        String m_derivativePassword;
        bool m_applicationTypeSpecified;
        MdlApplicationType m_applicationType;

        /// <summary>
        /// 
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public AddInAttribute () { }

        /// <summary>
        /// 
        /// </summary>
        public virtual String MdlTaskID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_mdlTaskID; }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (value.Length >= MaxTaskIdLength)
                    value = value.Substring (0, MaxTaskIdLength - 1);

                m_mdlTaskID = value.ToUpper (CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// </summary>
        public String Password
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_derivativePassword; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_derivativePassword = value; }
        }

        /// <summary></summary>
        internal virtual Boolean ApplicationTypeSpecified
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_applicationTypeSpecified; }
        }

        /// <summary>
        /// Application will be assigned executable or non-executable to designate how it can behave when called via a wrapper.
        /// </summary>
        public MdlApplicationType ApplicationType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_applicationType; }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                m_applicationTypeSpecified  = true;
                m_applicationType           = value;
            }
        }
    };

    /// <summary>
    /// Assembly is loaded by invoking the method w/ the specified name
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
    public class AddInClassAttribute : Attribute
    {
        String m_className;

        /// <summary>
        /// 
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public AddInClassAttribute () { }

        /// <summary>
        /// </summary>
        public virtual String ClassName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_className; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_className = value; }
        }
    };

    public class LineStyleParams
    {
        const UInt32 VARIABLE_SCALE             = 0x00000001;
        const UInt32 VARIABLE_DASH_SCALE        = 0x00000002;
        const UInt32 VARIABLE_GAP_SCALE         = 0x00000004;
        const UInt32 VARIABLE_STARTWIDTH        = 0x00000008;
        const UInt32 VARIABLE_ENDWIDTH          = 0x00000010;
        const UInt32 VARIABLE_DIST_PHASE        = 0x00000020;
        const UInt32 VARIABLE_FRACT_PHASE       = 0x00000040;
        const UInt32 CONTINUOUS_PHASE_ORIGIN    = 0x00000080;
        const UInt32 CONTINUOUS_LENGTH_RELATIVE = 0x00000100;
        const UInt32 CONTINUOUS_NO_CUSTOMENDS   = 0x00000200;
        const UInt32 THICK_CAPS_OFF             = 0x00000800;
        const UInt32 THICK_MAXWIDTH             = 0x00001000;
        const UInt32 THICK_TO_MATERIAL          = 0x00002000;
        const UInt32 THICK_ENDWIDTH_CENTEROFF   = 0x40000000;
        const UInt32 THICK_HIGH_FLAG            = 0x80000000;

        public UInt32 modifiers;                // Use VARIABLE_ and CONTINUOUS_ to indicate which fields are valid.
        public UInt32 reserved;                 // to correct the compiler alignment
        public double scale;                    // main pattern scale
        public double dashScale;                // dash length scaling factor
        public double gapScale;                 // gap length scaling factor
        public double startWidth;               // starting width
        public double endWidth;                 // ending width
        public double distPhase;                // Distance to move into pattern.
        public double fractPhase;               // Fraction of pattern's total length to move into pattern.
        public UInt32 lineMask;                 // Line style index to find.
        public uint mlineFlags;                 // flags for multi-line
        public DPoint3d normal;                 // normal to use to orient thick line (if 0,0,0, recalculate)
        public DMatrix3d matrix3d;              // ext Transformation matrix

        /// <summary>
        /// 
        /// </summary>
        public LineStyleParams()
        {
            modifiers = 0;
            reserved = 0;
            scale = 1.0;
            dashScale = 1.0;
            gapScale = 1.0;
            startWidth = 0.0;
            endWidth = 0.0;
            distPhase = 0.0;
            fractPhase = 0.0;
            lineMask = 0;
            mlineFlags = 0;
            normal.X = 0.0;
            normal.Y = 0.0;
            normal.Z = 0.0;
            matrix3d = DMatrix3d.Identity;
        }

        /// <summary>
        /// </summary>
        [return:MarshalAs (UnmanagedType.U1)]
        [System.Diagnostics.DebuggerStepThrough]
        public override bool Equals(object obj)
        {
            if ((null == obj) || (typeof (LineStyleParams) != obj.GetType ()))
                return false;

            LineStyleParams rhs = obj as LineStyleParams;

            if (modifiers != rhs.modifiers) return false;
            if (reserved != rhs.reserved) return false;
            if (scale != rhs.scale) return false;
            if (dashScale != rhs.dashScale) return false;
            if (gapScale != rhs.gapScale) return false;
            if (startWidth != rhs.startWidth) return false;
            if (endWidth != rhs.endWidth) return false;
            if (distPhase != rhs.distPhase) return false;
            if (fractPhase != rhs.fractPhase) return false;
            if (lineMask != rhs.lineMask) return false;
            if (mlineFlags != rhs.mlineFlags) return false;

            return true;
        }
        /// <summary>
        /// Similarity Function
        /// </summary>
        /// <remarks>
        ///Performs a "similar" comparison that only compares flags that are set in obj's modifiers, and ignores 
        ///modifiers set to this but not set in obj. This allows a comparison to be done based on the subset of 
        ///LineStyleParams you want compared.
        /// </remarks>
        [return:MarshalAs (UnmanagedType.U1)]
        [System.Diagnostics.DebuggerStepThrough]
        public virtual bool SimilarTo(object obj)
        {
            if ((null == obj) || (typeof (LineStyleParams) != obj.GetType ()))
                return false;

            LineStyleParams rhs = (LineStyleParams) ((LineStyleParams) obj).MemberwiseClone ();

            UInt32 modOb = rhs.modifiers;

            if (0 == (modOb & VARIABLE_SCALE))
                rhs.scale = 1.0;
            if (0 == (modOb & VARIABLE_DASH_SCALE))
                rhs.dashScale = 1.0;
            if (0 == (modOb & VARIABLE_GAP_SCALE))
                rhs.gapScale = 1.0;
            if (0 == (modOb & VARIABLE_STARTWIDTH))
                rhs.startWidth = 0.0;
            if (0 == (modOb & VARIABLE_ENDWIDTH))
                rhs.endWidth = 0.0;
            if (0 == (modOb & VARIABLE_DIST_PHASE))
                rhs.distPhase = 0.0;
            if (0 == (modOb & VARIABLE_FRACT_PHASE))
                rhs.fractPhase = 0.0;

            if (scale != rhs.scale) return false;
            if (dashScale != rhs.dashScale) return false;
            if (gapScale != rhs.gapScale) return false;
            if (startWidth != rhs.startWidth) return false;
            if (endWidth != rhs.endWidth) return false;
            if (distPhase != rhs.distPhase) return false;
            if (fractPhase != rhs.fractPhase) return false;
            if (lineMask != rhs.lineMask) return false;
            if (mlineFlags != rhs.mlineFlags) return false;

            UInt32 modTh = modifiers;

            if (0 != ((modTh ^ modOb) & CONTINUOUS_PHASE_ORIGIN)) return false;
            if (0 != ((modTh ^ modOb) & CONTINUOUS_LENGTH_RELATIVE)) return false;
            if (0 != ((modTh ^ modOb) & CONTINUOUS_NO_CUSTOMENDS)) return false;
            if (0 != ((modTh ^ modOb) & THICK_CAPS_OFF)) return false;
            if (0 != ((modTh ^ modOb) & THICK_MAXWIDTH)) return false;
            if (0 != ((modTh ^ modOb) & THICK_TO_MATERIAL)) return false;
            if (0 != ((modTh ^ modOb) & THICK_ENDWIDTH_CENTEROFF)) return false;
            if (0 != ((modTh ^ modOb) & THICK_HIGH_FLAG)) return false;

            return true;
        }
    };

    /// <summary>
    /// To avoid having to pass many named arguments to functions, one can pass this "parameter block".
    /// </summary>
    public class NamedArgument
    {
        /// <summary>
        /// Name of the argument.
        /// </summary>
        public String Name;

        /// <summary>
        /// The value of the argument. Each argument must be of one of the supported RPC types 
        /// (inetger, floating point, or string type)
        /// </summary>
        public object Argument;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public NamedArgument()
        { }
    };
}
