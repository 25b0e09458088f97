namespace Bentley.MstnPlatformNET
{
using System;
using System.Runtime.InteropServices;
using Bentley.Interop.MicroStationDGN;
using MdlActiveInt32      = global::ActiveInt32Params;
using MdlActiveUInt32     = global::ActiveUInt32Params;
using MdlActiveDouble     = global::ActiveDoubleParams;
using MdlActiveBool       = global::ActiveBoolParams;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Internal;

/// <summary>
///   Settings are an important part of a MicroStation application.  A few locate settings are also valid for drop related settings.
/// </summary>
public unsafe partial class Settings
{
    private const int    LockIsoPlane              = 519;
    private const int    LockAnnotationScale       = 520;
    private const UInt32 PcsSynchFilterSet         = 0;
    private const int    PcsTransparencyDialogId   = -313;
    private const int    PcsPriorityDialogId       = -314;
    private const int    PriorityOverrideLimit     = 7864288;

    private Settings ()
        {
        }

    private static double ConvertToUors (double @in)
        {
        return global::Module1.mdlModelRef_getUorPerMaster (global::Module1.mdlModelRef_getActive ()) * @in;
        }

    private static double ConvertFromUors (double @in)
        {
        return @in / global::Module1.mdlModelRef_getUorPerMaster (global::Module1.mdlModelRef_getActive ());
        }

    /// <summary>
    /// Sets active line style
    /// </summary>
    public static int LineStyle
        {
        set 
            {
            global::Module1.mossSettings_setInt32 (value, MdlActiveInt32.ACTIVE_STYLE);
            }
        }

    /// <summary>
    /// Gets or sets active line weight.
    /// </summary>
    public static int LineWeight
        {
        get {return (int)global::Module1.mossSettings_getUInt32 (MdlActiveUInt32.ACTIVE_WEIGHT);}
        set 
            {
            global::Module1.mossSettings_setUInt32 ((UInt32)value, MdlActiveUInt32.ACTIVE_WEIGHT);
            }
        }

    /// <summary>
    ///<para>
    /// These methods behave in the same way as the MDLAPI function mdlLevel_getIdFromName or
    ///</para>
    ///<para>
    /// mdlLevel_getIdFromNameEx. They do not execute any MDL commands.
    ///</para>
    /// </summary> 
    public static UInt32 GetLevelIdFromName (String val)
        {
        return GetLevelIdFromName (val, global::Module1.mdlModelRef_getActive (), true);
        }

    /// <summary>
    ///<para>
    /// These methods behave in the same way as the MDLAPI function mdlLevel_getIdFromName or
    ///</para>
    ///<para>
    /// mdlLevel_getIdFromNameEx. They do not execute any MDL commands.
    ///</para>
    /// </summary>    
    public static UInt32 GetLevelIdFromName (String val, [MarshalAs (UnmanagedType.U1)] bool setUndoMark)
        {
        return GetLevelIdFromName (val, global::Module1.mdlModelRef_getActive (), setUndoMark);
        }

    /// <summary>
    ///<para>
    /// Set the active level
    ///</para>
    ///<para>
    /// This is simply implemented by calling mdlLevel_setActive
    ///</para>
    /// </summary>       
    public static LevelId ActiveLevelId
        {
        set {global::Module1.mdlLevel_setActive ((UInt32)value);}
        }

    /// <summary>
    ///<para>
    /// Get the name of the active level, or set the active level by name
    ///</para>
    ///<para>
    /// The name is resolved to a level id which is then made active with mdlLevel_setActive.
    ///</para>
    /// </summary>     
    public static String Level
        {
        get {return global::Module1.mdlLevel_getName (global::Module1.mdlModelRef_getActive (), global::Module1.mdlLevel_getActive ());}
        set {global::Module1.mdlLevel_setActive (GetLevelIdFromName (value, global::Module1.mdlModelRef_getActive (), true));}
        }

    /// <summary>
    /// Gets or sets active angle.  The angle set is in degrees, the API does the conversion.
    /// </summary>
    public static double Angle
        {
        get { return (Math.PI / 180.0) * global::Module1.mossSettings_getDouble (MdlActiveDouble.ACTIVE_ANGLE); }
        set {value = (180.0 / Math.PI) * value; global::Module1.activeParams_setAndNotify (value, MdlActiveDouble.ACTIVE_ANGLE); }
        }

    /// <summary>
    /// Gets or sets grid units.
    /// </summary>
    public static double GridUnits
        { 
        get { return global::Module1.mossSettings_getDouble (MdlActiveDouble.GRIDUNITS); }
        set {global::Module1.mossSettings_setDouble(value, MdlActiveDouble.GRIDUNITS); }
        }

    /// <summary>
    /// Gets or sets Grid Reference.  View numbers(1-8) gets the grid reference from the view.
    /// </summary>
    public static int GridReference
        {
        get { return (int) global::Module1.mossSettings_getUInt32 (MdlActiveUInt32.GRIDREF); }
        set {global::Module1.activeParams_setAndNotify ((UInt32)value, MdlActiveUInt32.GRIDREF);}
        }

    /// <summary>
    /// Gets or sets tag increment.
    /// </summary>
    public static int TagIncrement
        {
        get { return (int) global::Module1.mossSettings_getUInt32 (MdlActiveUInt32.ACTIVE_TAGINCR); }
        set {global::Module1.mossSettings_setUInt32 ((UInt32)value, MdlActiveUInt32.ACTIVE_TAGINCR);}
        }

    /// <summary>
    /// Gets or sets tab marks.
    /// </summary>
    public static int Tab
        {
        get { return (int) global::Module1.mossSettings_getUInt32 (MdlActiveUInt32.ACTIVE_TAB); }
        set {global::Module1.mossSettings_setUInt32 ((UInt32)value, MdlActiveUInt32.ACTIVE_TAB);}
        }

    /// <summary>
    /// Sets hatch/fill/gradient geometry scaling factor. 
    /// </summary>
    public static double PatternScale
        {
        set
            {
            if (value > 0.0)
                global::Module1.mossSettings_setDouble(value, MdlActiveDouble.SCALE);
            }
        }

    /// <summary>
    /// Sets the area mode to feature or hole for area patterning.
    /// </summary>     
    public static bool AreaModeHole
        {
        set {global::Module1.mossSettings_setBool(value, MdlActiveBool.AREAHOLE);}
        }

    /// <summary>
    /// Sets the element class .
    /// </summary>
    public static DgnElementClass ElementClass
        {
        set
            {
            Int32 classIntEx = (int) value;
            global::Module1.mossSettings_setUInt32 ((UInt32)classIntEx, MdlActiveUInt32.CLASS);
            }
        }

    /// <summary>
    /// Sets the cap mode for cap patterns.
    /// </summary>
    public static SurfaceCapModeType CapMode
        {
        set
            {
            Boolean capEnabled = (SurfaceCapModeType.Capped == value);
            global::Module1.mossSettings_setBool(capEnabled, MdlActiveBool.DO_CAPS);
            }
        }

    /// <summary>
    /// Sets the cell fill mode. 
    /// </summary>
    public static FillModeType FillMode
        {
        set{global::Module1.mossSettings_setUInt32 ((UInt32)value, MdlActiveUInt32.FILL_MODE);}
        }

    /// <summary>
    /// Sets the fill color. 
    /// </summary>
    public static int FillColor
        {
        set{global::Module1.mossSettings_setUInt32 ((UInt32)value, MdlActiveUInt32.FILLCOLOR);}
        }

    /// <summary>
    /// Sets terminator scaling factor.
    /// </summary>
    public static double TerminatorScale
        {
        set
            {
            if (value > 0.0)
                global::Module1.mossSettings_setDouble (value, MdlActiveDouble.TERMSCALE);
            }
        }

    /// <summary>
    /// Gets or sets Line Axis in which to mirror about.
    /// </summary>
    public static double AxisAngle
        {
        get { return (Math.PI / 180.0) * global::Module1.mossSettings_getDouble (MdlActiveDouble.MIRTOL_ZANGLE); }
        set 
            {
            value = (180.0 / Math.PI) * value;
            global::Module1.activeParams_setAndNotify (value, MdlActiveDouble.MIRTOL_ZANGLE); 
            }
        }

    /// <summary>
    /// Gets or sets how far to translate line axis along its perpendicular towards a mirrored element to obtain its new position.
    /// </summary>
    public static double AxisOrigin
        {
        get { return (Math.PI / 180.0) * global::Module1.mossSettings_getDouble (MdlActiveDouble.AXIS_ORIGIN); }
        set 
            {
            value = (180.0 / Math.PI) * value;
            global::Module1.activeParams_setAndNotify (value, MdlActiveDouble.AXIS_ORIGIN); 
            }
        }

    /// <summary>
    /// Select element by graphic group. 
    /// </summary>
    public static int CurrentGraphicGroup
        {
        set 
            {
            global::Module1.mossSettings_setCGGroup (value);
            }
        }

    /// <summary>
    /// Sets locate tolerance. 
    /// </summary>
    public static int LocateTolerance
        {
        get { return global::Module1.mossSettings_getLocateTolerance (); }
        set {global::Module1.mossSettings_setLocateTolerance (value);}
        }

    /// <summary>
    /// Gets the linear format style.
    /// </summary>
    public static unsafe DgnUnitFormat LinearFormat
        {
        get { return (DgnUnitFormat)global::Module1.modelInfo_getLinearFormat (global::Module1.modelRef_getModelInfo (global::Module1.activeModel_getModelRef ())); }
        }

    /// <summary>
    /// Gets the precision to display linear values.
    /// </summary>
    public static unsafe PrecisionFormat LinearPrecision
        {
        get { return (PrecisionFormat) global::Module1.modelInfo_getLinearPrecision (global::Module1.modelRef_getModelInfo (global::Module1.activeModel_getModelRef ())); }
        }

    /// <summary>
    /// Gets the angle mode.
    /// </summary>
    public static unsafe AngleMode AngleMode
        {
        get { return (AngleMode) global::Module1.modelInfo_getAngleMode (global::Module1.modelRef_getModelInfo (global::Module1.activeModel_getModelRef ())); }
        }

    /// <summary>
    /// Gets the precision to dipslay angle values.
    /// </summary>
    public static unsafe AnglePrecision AnglePrecision
        {
        get { return (AnglePrecision) global::Module1.modelInfo_getAnglePrecision (global::Module1.modelRef_getModelInfo (global::Module1.activeModel_getModelRef ())); }
        }

    /// <summary>
    /// Gets the name of the active material.
    /// </summary>
    public static String MaterialName
        {
        get
            {
            return String.Empty;
            }
        set
            {
            }
        }

    /// <summary>
    /// Gets the name of the active palette.
    /// </summary>
    public static String Palette
        {
        get
            {
            return String.Empty;
            }
        set
            {
            }
        }

    /// <summary>
    /// Gets or sets snap keypoint divisor.
    /// </summary>
    public static int KeyPointDivisor
        {
        get { return (int) global::Module1.mossSettings_getUInt32 (MdlActiveUInt32.SNAPDIVISOR); }
        set {global::Module1.mossSettings_setUInt32 ((UInt32)value, MdlActiveUInt32.SNAPDIVISOR);}
        }

    /// <summary>
    /// Gets or sets the snap mode override in the active model.
    /// </summary>
    public static SnapMode SnapOverride
        {
        get { return (SnapMode) global::Module1.mossSettings_getUInt32 (MdlActiveUInt32.OVERRIDE_SNAPMODE); }
        set {global::Module1.activeParams_setAndNotify ((UInt32)value, MdlActiveUInt32.OVERRIDE_SNAPMODE);}
        }

    /// <summary>
    /// Gets or sets the snap mode in the active model.
    /// </summary>
    public static SnapMode SnapMode
        {
        get { return (SnapMode) global::Module1.mossSettings_getUInt32 (MdlActiveUInt32.SNAPMODE); }
        set {global::Module1.activeParams_setAndNotify ((UInt32)value, MdlActiveUInt32.SNAPMODE);}
        }
    

    /// <summary>
    /// Gets or sets rounding setting for units display. 
    /// </summary>
    public static double UnitRoundOff
        {
        get { return global::Module1.mossSettings_getDouble (MdlActiveDouble.UNITROUNDOFF); }
        set {global::Module1.mossSettings_setDouble (value, MdlActiveDouble.UNITROUNDOFF);}
        }

    /// <summary>
    /// Gets or sets the distance used to generate a stream of data points while the stream is still in progress.
    /// </summary>
    public static double StreamDelta
        {
        get { return global::Module1.mossSettings_getDouble (MdlActiveDouble.STREAMDELTA); }
        set {global::Module1.mossSettings_setDouble (value, MdlActiveDouble.STREAMDELTA);}
        }

    /// <summary>
    /// Gets or sets the tangency angle for streams.  Smaller angle settings will generate more data points than larger angle settings.
    /// </summary>
    public static double StreamTolerance
        {
        get { return global::Module1.mossSettings_getDouble (MdlActiveDouble.STREAMTOL); }
        set {global::Module1.mossSettings_setDouble (value, MdlActiveDouble.STREAMTOL);}
        }

    /// <summary>
    /// Gets or sets minimim area threshold if you only want to stream areas.
    /// </summary>
    public static double StreamArea
        {
        get { return global::Module1.mossSettings_getDouble (MdlActiveDouble.STREAMAREA); }
        set {global::Module1.mossSettings_setDouble (value, MdlActiveDouble.STREAMAREA);}
        }

    /// <summary>
    /// Sets placement option for computing the angle of the pattern line in the pattern and pattern cell 
    /// element dialogs.  Calculate the angle based on the X axis of the pattern coordinate system or 
    /// calculate the angle based on the segment direction.
    /// </summary>
    public static double PatternTolerance
        {
        set {global::Module1.mossSettings_setDouble (value, MdlActiveDouble.PATTERN_ANGLE_TOL);}
        }

    /// <summary>
    /// Sets snap to grid rectangularly rounding.
    /// </summary>
    public static double UnitRoundRatio
        {
        set {global::Module1.mossSettings_setDouble(value, MdlActiveDouble.GRIDRATIO_DENOM);}
        }
    
    /// <summary>
    /// Gets or sets angle for stream mode. 
    /// </summary>
    public static double StreamAngle
        {
        get { return global::Module1.mossSettings_getDouble (MdlActiveDouble.STREAM_ANGLE); }
        set {global::Module1.activeParams_setAndNotify (value, MdlActiveDouble.STREAM_ANGLE);}
        }

    /// <summary>
    /// Gets or sets the grid angle.
    /// </summary>
    public static double GridAngle
        {
        get { return global::Module1.mossSettings_getDouble (MdlActiveDouble.GRIDANGLE); }
        set { global::Module1.activeParams_setAndNotify(value, MdlActiveDouble.GRIDANGLE); }
        }

    /// <summary>
    /// Sets the grid ratio.  Values outside the range (0, 100000] are ignored.
    /// </summary>
    public static double GridRatio
        {
        set 
            { 
            if (value > 0.0 && value <= 100000.0)
                {
                global::Module1.activeParams_setAndNotify (value, MdlActiveDouble.GRIDRATIO); 
                }
            }
        }

    /// <summary>
    /// Gets or sets grid orientation for the view.
    /// </summary>
    public static GridOrientationType GridOrientation
        {
        get { return (GridOrientationType) global::Module1.mossSettings_getUInt32 (MdlActiveUInt32.GRID_ORIENTATION); }
        set { global::Module1.mossSettings_setUInt32 ((UInt32)value, MdlActiveUInt32.GRID_ORIENTATION); }
        }

    /// <summary>
    /// Gets the grid mode of the active model.
    /// </summary>
    public static int GridMode
        {
        get { return global::Module1.mossSettings_getGridMode (); }
        }


    /// <summary>
    /// Sets Determines if dimension element class will be set on appear in the edit dimension settings dialogs.
    /// </summary>
    public static bool DimensionsIGDSCompatible
        {
        set { global::Module1.activeParams_setAndNotify (value, MdlActiveBool.CLASSOFF_DIM_WHENDIM); }
        }

    /// <summary>
    /// Sets appear settings dialog
    /// </summary>
    public static bool MultilinesIGDSCompatible
        {
        set {global::Module1.activeParams_setAndNotify (value, MdlActiveBool.CLASSOFF_MULTILINEWHENML);}
        }

    /// <summary>
    ///<para>
    /// Sets active iso plane.
    /// </para>
    /// </summary>
    public static IsoPlaneValue IsoPlaneMode
        {
        get { return (IsoPlaneValue) (1 + global::Module1.mdlParams_getLock (LockIsoPlane)); }
        set {global::Module1.mdlParams_setLock ((Int32)value - 1, LockIsoPlane);}
        }

    /// <summary>
    ///Whether annotation scaling is currently enabled.
    /// </summary>
    public static bool UseAnnotationScale
        {
        set 
            {
            Int32 isOn = value ? 1 : 0;
            global::Module1.mdlParams_setLock (isOn, LockAnnotationScale);
            }
        get { return 0 != global::Module1.mdlParams_getLock (LockAnnotationScale); }
        }

    /// <summary>
    /// Sets text justification.  
    /// </summary>
    public static TextElementJustification TextJustification
        {
        set
            {
            Int32 jf = (Int32) value;
            global::Module1.mossSettings_setUInt32 ((UInt32)jf, MdlActiveUInt32.TEXT_JUST);
            }
        }

    /// <summary>
    /// Sets element note node justifcation.  Works with active_node_set_cmd.
    /// </summary>
    public static TextElementJustification NodeJustification
        {
        set
            {
            Int32 jf = (Int32) value;
            global::Module1.mossSettings_setUInt32 ((UInt32)jf, MdlActiveUInt32.NODE_TEXT_JUST);
            }
        }

    /// <summary>
    /// Sets line length. 
    /// </summary>
    public static int LineLength
        {
        set { global::Module1.mossSettings_setUInt32 ((UInt32)value, MdlActiveUInt32.ACTIVE_LINELENGTH); }
        }

    /// <summary>
    /// Sets line line spacing.
    /// </summary>
    public static double LineSpacing
        {
        set { global::Module1.activeParams_setAndNotify(value, MdlActiveDouble.ACTIVE_LINESPACE); }
        }

    /// <summary>
    /// Transparency property for PCS settings
    /// </summary>
    public static unsafe double Transparency
        {
        set
            {
            if ((value >=0) && (value <=100))
                {
                global::Module1.elementTransparencyCache_setActive (global::Module1.activeSettings_getElementTransparencyCache (global::Module1.activeSettings_getCurrent ()), value);
                global::Module1.mdlDialog_synonymsSynch (PcsSynchFilterSet, PcsTransparencyDialogId, 0L);
                }
            }
        get
            {
            return global::Module1.elementTransparencyCache_getActive (global::Module1.activeSettings_getElementTransparencyCache (global::Module1.activeSettings_getCurrent ()));
            }
        }


    /// <summary>
    /// Priority property for PCS settings
    /// </summary>
    public static unsafe int Priority
        {
        set
            {
            // Valid values lie between -PriorityOverrideLimit and PriorityOverrideLimit; 0 disables the override
            if ((value >= -PriorityOverrideLimit) && (value <= PriorityOverrideLimit))
                {
                global::Module1.elementPriorityCache_setActive (global::Module1.activeSettings_getElementPriorityCache (global::Module1.activeSettings_getCurrent ()), value);
                global::Module1.mdlDialog_synonymsSynch (PcsSynchFilterSet, PcsPriorityDialogId, 0L);
                }
            }
        get { return global::Module1.elementPriorityCache_getActive (global::Module1.activeSettings_getElementPriorityCache (global::Module1.activeSettings_getCurrent ())); }
        }

    /// <summary>
    /// Sets the active color to the specified ElementColor.
    /// </summary>
    public static unsafe void SetActiveColor (ElementColor color)
        {
        DgnModel targetDgnModel = DgnModelRef.GetModelRef ((IntPtr)(void*)global::Module1.activeModel_getModelRef()).GetDgnModel ();
        Color = color.GetRawColorIndex (targetDgnModel);
        }
}
/// <summary>
/// Tags .Net assemblies that need to be supplied an instance of the class at Load time.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
public class InstanceOnLoadAttribute : Attribute
    {   /// <summary>
        /// Constructor.
        /// </summary>
    public InstanceOnLoadAttribute () { }
    }
}
