using System;

using Bentley.Ustn;
using Bentley.Ustn.Text;
using Bentley.Geometry;
using Bentley.MicroStation;

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// The Settings object.
    /// </summary>
	public partial class Settings
	{
		/// <summary>
		/// Does not construct
		/// </summary>
		private Settings() {}
		
		private static unsafe double ConvertToUors (double @in)
		{
			return (@in * RefUtil.mdlModelRef_getUorPerMaster (RefUtil.mdlModelRef_getActive()));
		}
		
		private static unsafe double ConvertFromUors (double @in) 
		{
			return (@in / RefUtil.mdlModelRef_getUorPerMaster (RefUtil.mdlModelRef_getActive()));
		}		

		/// <summary/>
		/// <value>
		/// The <c>Settings.LineStyle</c> property represents the line style of settings which stored 
		/// as <c>Int32</c> type.
		/// </value>
		public static int LineStyle 
		{
			set 
			{
					Utilities.mossSettings_setInt ((Int32)value, (Int32)3);
			}
		}
		
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.LineWeight</c> property represents the line weight of settings which 
		/// stored as <c>Int32</c> type.
		/// </value>
		public static int LineWeight 
		{
			set 
			{
				Utilities.mossSettings_setInt ((Int32)value, (Int32)4);
			}
		}
		
		
		public static unsafe UInt32 GetLevelIdFromName (String val)
		{
			return GetLevelIdFromName(val, RefUtil.mdlModelRef_getActive(), true);
		}
		
		public static unsafe UInt32 GetLevelIdFromName(String val, Boolean setUndoMark) 
		{
			return GetLevelIdFromName(val, RefUtil.mdlModelRef_getActive(), setUndoMark);
		}
		
		
		public static unsafe String Level 
		{
			set 
			{
				RefUtil.mdlLevel_setActive(GetLevelIdFromName(value, RefUtil.mdlModelRef_getActive(), true));			
			}
		}
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.GridUnits</c> property represents the grid units of settings which stored 
		/// as <c>double</c> type.
		/// </value>
		public static double GridUnits 
		{
			set 
			{
				Utilities.mossSettings_setDouble((Double)value, (Int32)8);
			}
		}
		
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.GridReference</c> property represents the reference plane of active grid 
		/// settings which stored as <c>Int32</c> type.
		/// </value>
		public static unsafe int GridReference 
		{
			set 
			{
				RefUtil.mdlParams_setActive((Int32)value, (Int32)0x00009);
			}
		}
		
		/// <summary/>
		/// <value>
		/// The <c>ActivePointType</c> property represents the data point type of settings which 
		/// stored as <c>PointType</c> type.
		/// </value>
		public static unsafe PointType ActivePointType 
		{
			set 
			{
				RefUtil.tcb->ptdata.type = (Int32)value;
				RefUtil.mdlDialog_synonymsSynch ((UInt32)RefUtil.NULL, -3601, (UInt32)RefUtil.NULL);
			}

			get
			{
				return (PointType)RefUtil.tcb->ptdata.type;
			}
		}
		
		
        /// <summary/>
		/// <value>
		/// The <c>Settings.TagIncrement</c> property represents the increment value of tag settings 
		/// which stored as <c>Int32</c> type.
		/// </value>
		public static int TagIncrement 
		{
			set 
			{
				Utilities.mossSettings_setInt ((Int32)value, (Int32)0x00013);
			}
		}
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.Tab</c> property represents the tab value of tag settings 
		/// which stored as <c>Int32</c> type.
		/// </value>
		public static int Tab 
		{
			set 
			{
				Utilities.mossSettings_setInt ((Int32)value, (Int32)0x00014);
			}
		}

		/// <summary/>
		/// <value>
		/// The <c>Settings.PatternScale</c> property represents the pattern scale of settings which stored 
		/// as <c>double</c> type.
		/// </value>
		public static double PatternScale 
		{
			set 
			{
				if (value > 0)
					Utilities.mossSettings_setDouble((Double)value, (Int32)29);
			}
		}
		
		/// <summary>
		/// <para/>
		/// Area mode hole
		/// </summary>
		public static Boolean AreaModeHole
		{
			set
			{
				Utilities.mossSettings_setInt((Int32)(Convert.ToInt32(value)), (Int32)31);
			}
		}

		public static ElementClassType ElementClass
		{
			set
			{
				Utilities.mossSettings_setInt((Int32)value, (Int32)33);
			}
		}

		public static SurfaceCapModeType CapMode
		{
			set
			{
				Utilities.mossSettings_setInt((Int32)value, (Int32)34);
			}
		}

		public static FillModeType FillMode
		{
			set
			{
				Utilities.mossSettings_setInt((Int32)value, (Int32)37);
			}
		}

		/// <summary/>
		/// <value>
		/// The <c>Settings.FillColor</c> property represents the color component of fill settings 
		/// which stored as <c>Int32</c> type.
		/// </value>
		public static int FillColor 
		{
			set 
			{
				Utilities.mossSettings_setInt ((Int32)value, (Int32)0x2e);
			}
		}
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.TerminatorScale</c> property represents the terminator scale of settings which stored 
		/// as <c>double</c> type.
		/// </value>
		public static double TerminatorScale 
		{
			set 
			{
				if (value > 0)
					Utilities.mossSettings_setDouble((Double)value, (Int32)39);
			}
		}

		public static int CurrentGraphicGroup
		{
			set
			{
				Utilities.mossSettings_setCGGroup((Int32)value);
			}
		}

		public static int LocateTolerance
		{
			get
			{
				return Utilities.mossSettings_getLocateTolerance();
			}
			set
			{
				Utilities.mossSettings_setLocateTolerance((Int32)value);
			}
		}
		
		public static unsafe CoordinateFormatType CoordinateFormat
		{
			set
			{
				RefUtil.tcb->units.coord = (System.Int16)((((UInt32)value << 8 ^ (System.UInt16)RefUtil.tcb->units.coord) & 0x300) ^ (System.UInt16)RefUtil.tcb->units.coord);
			}

			get
			{
				return CoordinateFormatType.SubUnits;
			}
		}

		/// <summary>
		/// <para/>
		/// Coordinate accuracy
		/// </summary>
		public static unsafe CoordinateAccuracyType CoordinateAccuracy
		{
			set
			{
				SByte acc;
				Int32 cvalue = (Int32)value;
				
				if ((cvalue >= 1) && (cvalue <= 6))
				{
					RefUtil.tcb->units.coord &= unchecked((Int16)0xfbff);
					acc = (SByte)cvalue;
					if (CoordinateAccuracyType.CoordinateAccuracy4 == value) acc = 0;
					RefUtil.tcb->units.coord &= unchecked((Int16)0xe7ff);
					RefUtil.tcb->units.accuracy = acc;
				}
				else if (cvalue >= 300)
				{
					RefUtil.tcb->units.coord &= unchecked((Int16)0xfbff);
					RefUtil.tcb->units.coord &= unchecked((Int16)0xe7ff);   // clear bits
					RefUtil.tcb->units.coord |= 0x800;	// fmt = decimal fraction
					RefUtil.tcb->units.accuracy = (sbyte)(cvalue - 300);
				}
				else if ((cvalue >= 7) || (CoordinateAccuracyType.CoordinateAccuracyHalf == value))
				{
					RefUtil.tcb->units.coord |= 0x0400;
					if (CoordinateAccuracyType.CoordinateAccuracy0th == value)
					{
						RefUtil.tcb->units.coord &= unchecked((Int16)0xe7ff);
						RefUtil.tcb->units.coord |= 0x1000;
						RefUtil.tcb->units.accuracy = 0;
					}
					else
					{
						RefUtil.tcb->units.coord &= unchecked((Int16)0xe7ff);
						RefUtil.tcb->units.accuracy = (sbyte)cvalue;
					}
				}

			}

			get
			{
				CoordinateAccuracyType actval = CoordinateAccuracyType.CoordinateAccuracy4;
				UInt16 a, b;
				UInt16 ff = (UInt16)RefUtil.tcb->units.coord;
				b = (UInt16)(RefUtil.tcb->units.coord >> 10 & 0x0001);
				if ((int)((UInt16)(ff & 0x1800)) == 0x800)  
					actval = (CoordinateAccuracyType)((RefUtil.tcb->units.coord & 255) + 300);
				else if ((int)b == 0)
				{
					a = (UInt16)((UInt16)RefUtil.tcb->units.coord & 255);
					if (a != 0) 
					{
						actval = (CoordinateAccuracyType)(a);
					}
				}
				else if ((int)b == 1)
				{
					a = (UInt16)(RefUtil.tcb->units.coord);
					if ((int)((UInt16)(a & 0x1800)) == 0x1000) 
					{
						actval = CoordinateAccuracyType.CoordinateAccuracy0th;
					}
					else
					{
						actval = (CoordinateAccuracyType)(a & 255);
					}
				}

				return (actval);
			}
		}

		public static unsafe AngleFormatType AngleFormat
		{
			set
			{
				RefUtil.tcb->units.angle = (Int16) value;
			}

			get
			{
				return (AngleFormatType) RefUtil.tcb->units.angle;
			}
		}

		public static unsafe AngleModeType AngleMode
		{
			set
			{
				RefUtil.dirFormat_setMode(&RefUtil.tcb->azimuthFmt, (int)value);
			}

			get
			{
				return (AngleModeType)(RefUtil.dirFormat_getMode(&RefUtil.tcb->azimuthFmt));
			}
		}

		public static unsafe AngleAccuracyType AngleAccuracy
		{
			set
			{
				RefUtil.tcb->units.angleacc = (Int16)((Int32)value);
			}

			get
			{
				return (AngleAccuracyType)(RefUtil.tcb->units.angleacc);
			}
		}

        /// <summary/>
		/// <value>
		/// The <c>Settings.MaterialName</c> property always returns an empty string; setting it
		/// has no effect.
		/// </value>
		public static string MaterialName 
		{
			get
			{
				return String.Empty; 
			}
			set 
			{
			}
		}
		
		
		public static string Palette 
		{
			get
			{
				return String.Empty;
			}
			set 
			{
			}
		}

		/// <summary/>
		/// <value>
		/// The <c>Settings.KeyPointDivisor</c> property represents the key point divisor of settings which stored 
		/// as <c>Int32</c> type.
		/// </value>
		public static int KeyPointDivisor 
		{
			set 
			{
				Utilities.mossSettings_setInt ((Int32)value, (Int32)26);
			}
		}
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.UnitRoundOff</c> property represents the unit round off of settings which stored 
		/// as <c>double</c> type.
		/// </value>
		public static double UnitRoundOff 
		{
			set 
			{
				Utilities.mossSettings_setDouble((Double)value, (Int32)12);
			}
		}
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.StreamDelta</c> property represents the stream delta of settings which stored 
		/// as <c>double</c> type.
		/// </value>
		public static double StreamDelta 
		{
			set 
			{
				Utilities.mossSettings_setDouble((Double)value, (Int32)21);
			}
		}
		
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.StreamTolerance</c> property represents the stream tolerance of settings which stored 
		/// as <c>double</c> type.
		/// </value>
		public static double StreamTolerance 
		{
			set 
			{
				Utilities.mossSettings_setDouble((Double)value, (Int32)22);
			}
		}
		
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.StreamArea</c> property represents the stream area of settings which stored 
		/// as <c>double</c> type.
		/// </value>
		public static double StreamArea 
		{
			set 
			{
				Utilities.mossSettings_setDouble((Double)value, (Int32)24);
			}
		}
		
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.PatternTolerance</c> property represents the pattern tolerance of settings which stored 
		/// as <c>double</c> type.
		/// </value>
		public static double PatternTolerance 
		{
			set 
			{
				Utilities.mossSettings_setDouble((Double)value, (Int32)43);
			}
		}
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.UnitRoundRatio</c> property represents the UnitRoundRatio of settings 
		/// which stored as <c>double</c> type.
		/// </value>
		public static double UnitRoundRatio 
		{
			set 
			{
				Utilities.mossSettings_setDouble((Double)value, (Int32)72);
			}
		}
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.GridOrientation</c> property represents the GridOrientation of grid 
		/// settings which stored as <c>GridOrientationType</c> type.
		/// </value>
		public static GridOrientationType GridOrientation 
		{
			set 
			{
				Utilities.mossSettings_setInt ((Int32)value, (Int32)0x46);
			}
		}
		
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.MlineStyleName</c> property represents the multi-line style name of 
		/// settings which stored as <c>String</c> type.
		/// </value>
		public static unsafe String MlineStyleName 
		{
			get 
			{
				Char* styleNameP = RefUtil.mdlMlineStyle_getName();
				String styleName = new String(styleNameP);

				return styleName;
			}
		}
		
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.IsoPlaneMode</c> property represents the isometric plane mode of settings which stored 
		/// as <c>IsoPlaneModeType</c> type.
		/// </value>
		public static IsoPlaneModeType IsoPlaneMode 
		{
			get 
			{
				return (IsoPlaneModeType)(Utilities.mdlParams_getLock(519) + 1);
			}
			set 
			{
				Utilities.mdlParams_setLock((Int32)value-1, (Int32)519);
			}
		}

		/// <summary>
		/// <para/>
		/// Use annotation scale
		/// </summary>
		public static Boolean UseAnnotationScale
		{
			set
			{
				Utilities.mdlParams_setLock(value ? 1 : 0, (Int32)520);
			}
			get
			{
				return ((0 != Utilities.mdlParams_getLock((Int32)520)) ? true : false);
			}
		}
		
		public static TextJustificationType TextJustification
		{
			set
			{
				Utilities.mossSettings_setInt ((Int32)value, (Int32)0x0d);
			}
		}

		public static NodeJustificationType NodeJustification
		{
			set
			{
				Utilities.mossSettings_setInt ((Int32)value, (Int32)0x0e);
			}
		}

		/// <summary/>
		/// <value>
		/// The <c>Settings.LineLength</c> property represents the line length of settings which stored 
		/// as <c>Int32</c> type.
		/// </value>
		public static int LineLength 
		{
			set 
			{
				Utilities.mossSettings_setInt ((Int32)value, (Int32)0x10);
			}
		}
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.CharacterSpacing</c> property represents the character spacing of settings which stored 
		/// as <c>double</c> type.
		/// </value>
		public static double CharacterSpacing 
		{
			get 
			{
				return Utilities.mdlText_getSpacingToUors(TextStyleProperty.OrientationASCII);
			}
		}
		

		public static Boolean UseVerticalText
		{
			get
			{
				return Utilities.mdlText_isActiveTermProperty((TextStyleProperty)TextStylePropertyMask.Vertical);
			}
		}

		public static Boolean UnderlineText
		{
			get
			{
				return Utilities.mdlText_isActiveTermProperty((TextStyleProperty)TextStylePropertyMask.Underline);
			}
		}

		public static Boolean UseFractions
		{
			get
			{
				return Utilities.mdlText_isActiveTermProperty((TextStyleProperty)TextStylePropertyMask.Fraction);
			}
		}
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.Transparency</c> property represents the element transparency of settings which stored 
		/// as <c>double</c> type.
		/// </value>
		public static unsafe double Transparency 
		{
			set 
			{
				if ((value >= 0.0) && (value <= 100.0))
				{
					RefUtil.mdlPScanCacheP_setActiveElemTransparency (RefUtil.getElementTransparencyCache(RefUtil.g_currSettings), value);
					RefUtil.mdlDialog_synonymsSynch ((UInt32)RefUtil.NULL, -313, (UInt32)RefUtil.NULL);
				}
			}

			get
			{
				return RefUtil.mdlPScanCacheP_getActiveElemTransparency (RefUtil.getElementTransparencyCache(RefUtil.g_currSettings));
			}
		}
		
		
		/// <summary/>
		/// <value>
		/// The <c>Settings.Priority</c> property represents the priority of Cache setting which 
		/// stored as <c>Int32</c> type.
		/// </value>
		public static unsafe Int32 Priority 
		{
			set 
			{
				if ((value >= -7864288) && (value <= 7864288))
				{
					RefUtil.mdlPScanCacheP_setActiveElemPriority (RefUtil.getElementPriorityCache(RefUtil.g_currSettings), value);
					RefUtil.mdlDialog_synonymsSynch ((UInt32)RefUtil.NULL, -314, (UInt32)RefUtil.NULL);
				}
			}

			get
			{
				return (RefUtil.mdlPScanCacheP_getActiveElemPriority (RefUtil.getElementPriorityCache(RefUtil.g_currSettings)));
			}
		}
	}
}
