/*
 * Wraps native MicroStation routines behind a single shared Session object and defines a
 * sequential-layout line-style parameter record. Session.Instance resolves one instance per key:
 * it checks a static cache, then Switchboard.SingletonMap, and only then creates and registers a
 * new object, which the lifetime override keeps alive for the life of the AppDomain. Most Session
 * members forward straight to one native call and turn native integer flags into booleans or
 * native character buffers into managed strings. The nested enums hold native input-source codes
 * and capability numbers. LineStyleParams offers an exact field-by-field Equals and a SimilarTo
 * that first resets the other object's parameters that have no modifier bit set.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static Module1;
using Bentley.MicroStation;
using Bentley.Geometry;
using Bentley;
using Bentley.Windowing;

namespace Bentley.Internal.MicroStation
{
    // The Session class provides general information and control of the 
    // MicroStation Session. 
    //
    public sealed partial class Session : MarshalByRefObject
    {
        /// <summary>
        /// Key under which the instance is stored in Switchboard.SingletonMap; any lookup with the
        /// same key in the map yields the same Session object.
        /// </summary>
        private static string s_singletonKey = "Bentley.Internal.MicroStation.Session";
        /// <summary>
        /// Local cache of the instance; it stays null until Instance is first read, and after that
        /// the getter returns it without touching the map.
        /// </summary>
        private static Session s_Instance = null;
        /// <summary>
        /// Private, so Instance is the only way to obtain a Session.
        /// </summary>
        private Session() { }

        /// <summary>
        /// Resolves in three steps: the static cache, then the shared map, then a new object that
        /// is stored in the map so later lookups by the key find it.
        /// </summary>
        public static Session Instance
        {
            get
            {
                if (null != s_Instance)
                {
                    return s_Instance;
                }

                // The `as` cast yields null both when the key has no entry and when the entry is
                // not a Session, and either way a new instance is created and stored under the
                // same key.
                s_Instance = Bentley.General.Switchboard.SingletonMap.GetData(s_singletonKey) as Session;
                if (null != s_Instance)
                {
                    return s_Instance;
                }

                s_Instance = new Session();
                Bentley.General.Switchboard.SingletonMap.SetData(s_singletonKey, s_Instance);
                return s_Instance;
            }
        }

        // This member overrides Object.InitializeLifetimeService 
        // to allow the object to live forever.
        //
        public override Object InitializeLifetimeService()
        {
            // The end effect of returning null here is that the object 
            //     will live as long as the AppDomain is alive.

            return null;
        }

        public void CompressDgnFile()
        {
            // Parameterless forwarders like this one return nothing, so any failure on the native
            // side is not reported to the caller here.
            mdlSystem_compressDgnFile();
        }

        public unsafe String GetCurrentCommandName()
        {
            // The String(char*) constructor copies characters up to the first null terminator, so
            // the result does not change if the native buffer is later reused.
            return new String(mdlState_getCurrentCommandName());
        }

        public void RestartCurrentCommand()
        {
            mdlState_restartCurrentCommand();
        }

        public void SetUndoMark()
        {
            mdlUndo_mark();
        }

        public void StartUndoGroup()
        {
            mdlUndo_startGroup();
        }

        public void EndUndoGroup()
        {
            mdlUndo_endGroup();
        }

        public void ProcessDependencies()
        {
            mdlDependency_processAffected();
        }

        public void CloseDesignFile()
        {
            mdlSystem_closeDesignFile();
        }

        /// <summary>
        /// Returns String.Empty both when no design file is active and when the file reports no
        /// name, so the result cannot tell these two cases apart.
        /// </summary>
        public String GetActiveFileName()
        {
            unsafe
            {
                // The native handle comes back untyped and is cast to DgnFile* so that it can be
                // checked for null and passed to the name lookup.
                DgnFile* activeDgnFile = (DgnFile*)session_getActiveDgnFile();
                if (null == activeDgnFile)
                {
                    return String.Empty;
                }
                char* fullFileNameStr = dgnFileObj_wGetName(activeDgnFile);
                if (fullFileNameStr != null)
                {
                    return new String(fullFileNameStr);
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        // Determine if the active model is 3D.
        //
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe Boolean IsMasterFile3D()
        {
            // Reads the dimension field of the native tcb block through the static import of
            // Module1; only the value 3 gives true, so 2 or any other value counts as not 3D.
            return 3 == (Int16)(tcb->dimension);
        }

        /// <summary>
        /// Walks a native chain: the active design file, its first model reference, that model's
        /// cache, then the element stored at file position 0, and returns that element's ID.
        /// </summary>
        public unsafe UInt64 ActiveFileHeaderID
        {
            get
            {
                IElementRef* cache = dgnCache_findElemByFilePos(mdlModelRef_getCache(msDgnFile_getFirstModelRef((DgnFile*)session_getActiveDgnFile())), 0u, 0);
                if (null == cache)
                {
                    // Zero stands for "no element found", so an element whose real ID is 0 would
                    // give the same result.
                    return 0;
                }
                return (ulong)elementRef_getElemID(cache);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsActiveModelReadOnly()
        {
            // The native routine returns an integer flag, and any nonzero value maps to true.
            return 0 != mdlActiveModel_isReadonly();
        }

        public Boolean IsSelectionSetActive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Same nonzero-is-true conversion as IsActiveModelReadOnly.
                return 0 != mdlSelect_isActive();
            }
        }

        public void EnqueueKeyinFrom(String keyin, InputSource source)
        {
            // Forwards to the three-argument overload with false as its last argument, so the
            // choice this flag makes is always the false case here.
            EnqueueKeyinFrom(keyin, source, false);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsCapabilityEnabled(int capability)
        {
            // The int is reinterpreted as unsigned, so a negative argument such as -1 reaches the
            // native side as 4294967295.
            return 0 != mdlCapability_isEnabled((uint)capability);
        }

        public void SetCapability(int capability, [MarshalAs(UnmanagedType.U1)] Boolean enabled)
        {
            // The managed bool is turned into the native integer flag, 1 for true and 0 for false.
            mdlCapability_set((uint)capability, enabled ? 1 : 0);
        }

        /// <summary>
        /// One-time guard for InstallMicroStationFileLocationProvider; it is set only after the
        /// provider has been registered.
        /// </summary>
        static bool s_installedMSFLP = false;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called in DGNECObjectCreator.")]
        internal static void InstallMicroStationFileLocationProvider()
        {
            if (!s_installedMSFLP)
            {
                // Registers a new MicroStationFileLocations as the standard file-location
                // provider; later calls skip this because the flag is already set.
                Bentley.General.Switchboard.SetStandardFileLocations(new MicroStationFileLocations(), true, false);
                s_installedMSFLP = true;
            }
        }

        /// <summary>
        /// Adds the platform directory separator only when it is missing, e.g. on Windows "C:\data"
        /// becomes "C:\data\" while "C:\data\" is returned unchanged; a null path throws on the
        /// EndsWith call.
        /// </summary>
        private static string AppendSeparator(string path)
        {
            var separator = new string(System.IO.Path.DirectorySeparatorChar, 1);
            return (path.EndsWith(separator) ? path : path + separator);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called in DGNECObjectCreator.")]
        internal static void CreateSpecialFolders()
        {
            // The provider is installed before the two locations are read, so those property reads
            // go through the provider that was just registered.
            InstallMicroStationFileLocationProvider();
            var f1 = Bentley.General.Switchboard.StandardFileLocations.LocalUserApplicationDataPath;
            var f2 = Bentley.General.Switchboard.StandardFileLocations.LocalUserTemporaryPath;
        }

        /// <summary>
        /// Wraps the native product number in a distinct type so it cannot be mixed with other ints
        /// without an explicit cast; a default ProductID holds 0.
        /// </summary>
        public struct ProductID
        {
            internal int m_id;
            public static explicit operator int(ProductID value)
            {
                return value.m_id;
            }
            public static explicit operator ProductID(int value)
            {
                return new ProductID { m_id = value };
            }
        }

        public ProductID Product
        {
            get
            {
                // The native product ID is cast to int first and then wrapped through the explicit
                // conversion operator.
                return (ProductID)(int)mdlVersion_getProductID();
            }
        }

        public int PreferredTaskIconWidth
        {
            get
            {
                // The native size setting is mapped to a base pixel size: 0 gives 16, 2 gives 32,
                // and 1 or any other value gives 24.
                int taskIconSize = mdlDialog_getTaskNavigationIconSize();
                int width;
                switch (taskIconSize)
                {
                    case 0: width = 16; break;
                    case 2: width = 32; break;
                    default: width = 24; break;
                }
                // The base size is passed to the native DPI routine, so the returned width can be
                // larger than 16, 24 or 32 on high-DPI displays.
                return mdlWindow_getDPIAdjustedIconSize(width);
            }
        }

        /// <summary>
        /// Uses the same mapping and DPI step as PreferredTaskIconWidth, so the two results are
        /// equal unless the native setting changes between the two calls.
        /// </summary>
        public int PreferredTaskIconHeight
        {
            get
            {
                int taskIconSize = mdlDialog_getTaskNavigationIconSize();
                int height;
                switch (taskIconSize)
                {
                    case 0: height = 16; break;
                    case 2: height = 32; break;
                    default: height = 24; break;
                }
                return mdlWindow_getDPIAdjustedIconSize(height);
            }
        }

        public bool ShowMainInTaskNavigation
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Only exactly 1 counts as true, so a native value such as 2 gives false, unlike
                // the nonzero tests used by IsSelectionSetActive and IsCapabilityEnabled.
                return (1 == mdlDialog_getShowMainInTaskNavigation());
            }
        }

        public bool ShowNavToolsInTaskNavDialog
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Same exact-1 test as ShowMainInTaskNavigation.
                return (1 == mdlDialog_getShowNavToolsInTaskNavigation());
            }
        }

        #region Nested Types
        /// <summary>
        /// Native input-source codes; the members are not listed in numeric order, and only their
        /// values matter when they are passed on.
        /// </summary>
        public enum InputSource
        {
            Application = 403,
            Keyboard = 400,
            CmdFile = 401,
            Dialog = 416,
            ControlStripMenu = 410,
            CursorButtonMenu = 408,
            FunctionKeyMenu = 407,
            HierarchicalMenu = 411,
            MDL = 418,
            OperatingSystem = 420,
            PaletteMenu = 414,
            PulldownMenu = 409,
            PRDFPI = 419,
            Process = 417,
            ScreenMenu = 406,
            Startup = 415,
            TabletMenu = 405,
            UserCommand = 404,
            WindowIcon = 413
        }

        /// <summary>
        /// Head is 0 and EndOfQueue is -1, matching the values they carry when passed to native
        /// code.
        /// </summary>
        public enum InputQueuePosition
        {
            Head = 0,
            EndOfQueue = -1
        }

        /// <summary>
        /// Each member's value is a capability number; because IsCapabilityEnabled and
        /// SetCapability take a plain int, a member must be cast to int before it is passed.
        /// </summary>
        public enum CapabilityType
        {
            Reference_HiddenLine = 557,
            UI_IgnoreMenusFromDgnLibs = 512,
            UI_IgnoreMenusFromRscModFile = 511,
            UI_LoadFromActiveFile = 510,
            /// <summary>
            /// Has the same value, 361, as RasterCapabilityType.Raster_applyrotationandaffinity, so
            /// both names produce the same int when cast.
            /// </summary>
            Raster_RotationAffinity = 361,
            Wordproc_field_printproperties = 465,
            Wordproc_field_modelproperties = 461,
            Custom_keypoints = 431,
            Dimstyle_requirestandard = 387,
            Tags_copy_with_base = 331,
            Large_design_plane = 316,
            Bspline_display_control = 172,
            Invisgeom_byelement = 171,
            Grid_orientation = 170,
            Allow_non_shx_styles = 123,
            Dwgincompatible_linestyles = 122,
            Create_compound_style = 121,
            Create_point_style = 120,
            Placetext_display_toggles = 119,
            Wordprocessor_use_rscfractions = 116,
            Named_groups = 45,
            Cellpattern = 42,
            Dddesign = 41,
            Celllib_allowupgradev7 = 33,
            Dgn_blocks = 32,
            Table_description = 29,
            Level_plot = 28,
            Graphic_group = 27,
            Bylevel = 18,
            Bycell = 17,
            Scale_axis_indep = 16,
            Curve_in_cmplxch = 10,
            Tag_nocell_elems = 9,
            Parasolid = 8,
            Type2_cell = 7,
            Type87_raster = 6,
            Type90_all = 5,
            Mask_clip = 4,
            Self_reference = 3,
            Default_fonts = 2,
            Igds_linestyle = 1,
            Colortable = 0
        };

        /// <summary>
        /// These smaller enums group further capability numbers by area, and the same int cast
        /// applies when they are passed to the capability methods.
        /// </summary>
        public enum ColorCapabilityType
        {
            Color_show_backgroundColor = 505,
            Color_multi_gradient = 504,
            Color_show_gradienttab = 503,
            Color_show_booktab = 502,
            Color_show_truecolortab = 501,
            Color_show_indexedtab = 500
        };

        public enum DesignLinksCapabilityType
        {
            Dgnlink_follow_toconfigvar = 454,
            Dgnlink_follow_tolinkset = 453,
            Dgnlink_nondgn_regionlinks = 452,
            Dgnlink_multilinks_per_elem = 451
        };

        public enum DimensionCapabilityType
        {
            Dimension_Tol_margins = 386,
            Dimension_Term_sides = 169,
            Dimension_Text_height_scale = 168,
            Dimension_Neg_extoffset = 167,
            Dimension_Text_width = 166,
            Dimension_Font = 165,
            Dimension_Minimum_leader = 164,
            Dimension_Text_margin = 163,
            Dimension_Custom_symbols = 162,
            Dimension_Capsule_frame = 161,
            Dimension_Lstyle_override = 160,
            Dimension_Text_weight = 159,
            Dimension_Unit_format = 158,
            Dimension_Unit_label = 157,
            Dimension_Ballnchain = 156,
            Dimension_Underline_text = 155,
            Dimension_Cellterm_height = 154,
            Dimension_Arc_length = 153,
            Dimension_Arc_above = 152,
            Dimension_Alt_label = 151,
            Dimension_Secondary_zeros = 150,
            Dimension_Metric_format = 149,
            Dimension_Working_units = 148,
            Dimension_Term_joint = 147,
            Dimension_Term_first = 146,
            Dimension_Term_symbol = 145,
            Dimension_Term_attribs = 144,
            Dimension_Arbitary = 143,
            Dimension_Dimline_level = 142,
            Dimension_Custom_prefix = 141,
            Dimension_Nostyle = 140
        };

        public enum ElementCapabilityType
        {
            Element_transparency = 173,
            Element_priority = 174,
            Element_class = 40,
            Element_lock = 35,
            Element_association = 34
        };

        public enum LevelCapabilityType
        {
            Levels_element_access = 286,
            Levels_transparency = 285,
            Levels_priority = 284,
            Levels_viewdisplay = 283,
            Levels_allow_create = 282,
            Levels_allow_delete = 281,
            Levels_create = 280,
            Level_library_detach = 279,
            Level_library_attach = 278,
            Levels_override_symbology = 276,
            Levels_overrides_per_level = 275,
            Levels_vpfreeze = 274,
            Levels_description = 273,
            Levels_numbers = 272,
            Levels_globalfreeze = 271,
            Levels_globaldisplay = 270
        };

        public enum LineStyleCapabilityType
        {
            Linestyle_create_textstyle = 126,
            Linestyle_create_stdtxt = 125,
            Linestyle_scaledwidth = 124
        };

        public enum ModelCapabilityType
        {
            Model_Annotation_scale_lock = 193,
            Model_Annotation_scale = 192,
            Model_Edit_properties_sheet = 191,
            Model_Edit_properties_design = 190,
            Model_Delete_last_sheet = 189,
            Model_Delete_last_design = 188,
            Model_Delete_sheet = 187,
            Model_Delete_design = 186,
            Model_Change_type = 185,
            Model_Create_3d = 184,
            Model_Create_2d = 183,
            Model_Without_viewgroup = 182,
            Model_Create_sheet = 181,
            Model_Create_design = 180
        };

        public enum MultilineCapabilityType
        {
            Multiline_weights = 225,
            Multiline_capsymbology = 224,
            Multiline_linestylemods = 223,
            Multiline_allow_active = 222,
            Multiline_requirestandardstyle = 221,
            Multiline_nostyle = 220
        };


        public enum NoteCapabilityType
        {
            Note_frame_scale = 389,
            Note_manualjustification = 388,
            Note_manualattachment = 385,
            Note_all_frame_types = 384,
            Note_lowermargin = 383,
            Note_leftmargin = 382,
            Note_elbowlength = 381
        };

        public enum RasterCapabilityType
        {
            Raster_georeferencepriority = 362,
            Raster_applyrotationandaffinity = 361,
            Raster_invert = 360,
            Raster_all_types = 26,
            Raster_print = 25,
            Raster_print_gamma = 24,
            Raster_disp_gamma = 23,
            Raster_project = 22,
            Raster_background = 21,
            Raster_transp_full_control = 20,
            Raster_tint = 19
        };

        public enum ReferenceCapabilityType
        {
            Ref_transparency = 317,
            Ref_priority = 318,
            Ref_save_path_rel = 15,
            Ref_disp_per_view = 14,
            Ref_from_url = 13,
            Ref_aux_info = 12,
            Ref_scalelinestyle = 11,
            Reference_viewleveldisplay = 49,
            Reference_attachlevel = 48,
            Ref_adjustcolors = 47,
            Ref_rasterdisplay_off = 46,
            Ref_nesting_options = 44,
            Ref_nondefault_model = 43,
            Reference_linestylescale = 315,
            Reference_dwg = 314,
            Reference_v8 = 313,
            Reference_3dto2d = 312
        };

        public enum SharedCellsCapabilityType
        {
            Sharedcells_from_references = 31,
            Sharedcells_from_attached_lib = 30
        };

        public enum TextCapabilityType
        {
            Text_ttfVertical = 570,
            Text_Autostackfractions = 115,
            Text_Upsidedown = 110,
            Text_Backwards = 109,
            Text_Parenttextstyles = 108,
            Text_Lineoffset_y = 106,
            Text_Lineoffset_x = 105,
            Text_Fractions = 104,
            Text_Fixedspacing = 103,
            Text_Intercharcterspacing = 102,
            Text_Linespacingtype = 101,
            Text_Linespacing = 100,
            Text_Linelength = 99,
            Text_Subscript = 98,
            Text_Superscript = 97,
            Text_Background_weight = 95,
            Text_Background_style = 94,
            Text_Background_fill_color = 93,
            Text_Background_color = 92,
            Text_Background_border_y = 91,
            Text_Background_border_x = 90,
            Text_Background = 89,
            Text_Slantangle = 88,
            Text_Italics = 87,
            Text_Vertical = 86,
            Text_Overline_offset = 85,
            Text_Overline_weight = 84,
            Text_Overline_color = 83,
            Text_Overline_style = 82,
            Text_Overline = 81,
            Text_Underline_offset = 80,
            Text_Underline_weight = 79,
            Text_Underline_color = 78,
            Text_Underline_style = 77,
            Text_Underline = 76,
            Text_Bold = 75,
            Text_Color = 57,
            Text_Width = 56,
            Text_Height = 55,
            Text_Shxbigfonts = 54,
            Text_Fonts_truetype = 53,
            Text_Fonts_shx = 52,
            Text_Fonts_rsc = 51,
            Text_Fonts = 50
        };

        public enum TextJustificationCapabilityType
        {
            Justification = 58,
            Fulljustification = 107,
            Nodejustification = 74,
            Justification_rb = 73,
            Justification_rc = 72,
            Justification_rt = 71,
            Justification_rmb = 70,
            Justification_rmc = 69,
            Justification_rmt = 68,
            Justification_cb = 67,
            Justification_cc = 66,
            Justification_ct = 65,
            Justification_lmb = 64,
            Justification_lmc = 63,
            Justification_lmt = 62,
            Justification_lb = 61,
            Justification_lc = 60,
            Justification_lt = 59
        };

        public enum TextStyleCapabilityType
        {
            Textstyle_nostyle = 347,
            Textstyle_style_dwgsettings = 343,
            Textstyle_style_dgnsettings = 342,
            Textstyle_active_dwgsettings = 341,
            Textstyle_active_dgnsettings = 340
        };

        public enum UnitsCapabilityType
        {
            Units_Scientific_accuracy = 444,
            Units_Label = 443,
            Units_Sub = 442,
            Units_Dgncoordreadout = 441,
            Units_Dgnformat = 440
        };

        public enum ViewCapabilityType
        {
            Viewattributes = 311,
            Cells_attribute_changes = 310,
            Savedviews_update_for_sheets = 304,
            Savedviews_props_for_sheets = 303,
            Savedviews_delete_for_sheets = 302,
            Savedviews_apply_to_sheets = 301,
            Savedviews_create_for_sheets = 300,
            View_rotate_sheet_model_view = 203,
            Viewgroup_update = 202,
            Viewgroup_deletion = 201,
            Viewgroup_creation = 200
        };
        #endregion
    }

    //after changes to the v10 LineStyleParams structure, the v8i version is here to allow
    //for persistence of old app settings that may be in a format that is no longer valid.
    //It should not be used for any other purposes, and therefore the number should never be modified.
    [StructLayout(LayoutKind.Sequential)]
    public class LineStyleParams
    {
        /// <summary>
        /// With sequential layout, the order and types of these fields set the memory layout used
        /// when the object is marshaled, so reordering or retyping a field changes that layout.
        /// </summary>
        public UInt32 modifiers;
        public UInt32 reserved;
        public Double scale;
        public Double dashScale;
        public Double gapScale;
        public Double startWidth;
        public Double endWidth;
        public Double distPhase;
        public Double fractPhase;
        public UInt32 lineMask;
        public UInt32 mlineFlags;
        public DPoint3d normal;
        public DMatrix3d matrix3d;
        /// <summary>
        /// Gives neutral values: the three scale factors are 1.0, widths and phases are 0.0, every
        /// flag word is 0, the normal is the zero vector, and the matrix is the identity.
        /// </summary>
        public LineStyleParams()
        {
            this.modifiers = 0;
            this.reserved = 0;
            this.scale = 1.0;
            this.dashScale = 1.0;
            this.gapScale = 1.0;
            this.startWidth = 0.0;
            this.endWidth = 0.0;
            this.distPhase = 0.0;
            this.fractPhase = 0.0;
            this.lineMask = 0; //no components are masked off by default
            this.mlineFlags = 0;
            this.normal.z = 0.0;
            this.normal.y = 0.0;
            this.normal.x = 0.0;
            this.matrix3d = Bentley.Geometry.DMatrix3d.Identity;
        }

        /// <summary>
        /// Requires the exact runtime type LineStyleParams, so an instance of a derived class never
        /// compares equal; normal and matrix3d are not compared, so two objects that differ only
        /// there are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (null != obj && typeof(LineStyleParams) == obj.GetType())
            {
                LineStyleParams other = obj as LineStyleParams;
                if (this.modifiers != other.modifiers) return false;
                if (this.reserved != other.reserved) return false;
                // Doubles are compared exactly, so values that differ in the last bit are unequal,
                // and a NaN field makes an object unequal even to a copy of itself.
                if (this.scale != other.scale) return false;
                if (this.dashScale != other.dashScale) return false;
                if (this.gapScale != other.gapScale) return false;
                if (this.startWidth != other.startWidth) return false;
                if (this.endWidth != other.endWidth) return false;
                if (this.distPhase != other.distPhase) return false;
                if (this.fractPhase != other.fractPhase) return false;
                if (this.lineMask != other.lineMask) return false;
                if (this.mlineFlags != other.mlineFlags) return false;                                      
                return true;
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SimilarTo(object obj)
        {
            // Like Equals, only an object whose runtime type is exactly LineStyleParams can match.
            if (null != obj && typeof(LineStyleParams) == obj.GetType())
            {
                // MemberwiseClone makes a shallow copy, so the resets below change the copy and
                // leave the caller's object as it was.
                LineStyleParams other = (LineStyleParams)((LineStyleParams)obj).MemberwiseClone();
                UInt32 otherModifiers = other.modifiers;
                // Each of the low seven modifier bits guards one parameter of the copy; when a bit
                // is clear, that value is reset to its default. Example: other.modifiers = 0x1
                // with scale 2.0 and dashScale 5.0 keeps scale 2.0 but resets dashScale to 1.0, so
                // it matches this object if this object has scale 2.0 and dashScale 1.0. Only the
                // copy is reset; this object's values are compared as they stand.
                if (0 == (otherModifiers & 0x1u))
                    other.scale = 1.0;
                if (0 == (otherModifiers & 0x2u))
                    other.dashScale = 1.0;
                if (0 == (otherModifiers & 0x4u))
                    other.gapScale = 1.0;
                if (0 == (otherModifiers & 0x8u))
                    other.startWidth = 0.0;
                if (0 == (otherModifiers & 0x10u))
                    other.endWidth = 0.0;
                if (0 == (otherModifiers & 0x20u))
                    other.distPhase = 0.0;
                if (0 == (otherModifiers & 0x40u))
                    other.fractPhase = 0.0;

                // The above block now sets the default value for a non-existent parameter.
                //Intentionally not checking equivalence of modifiers, or b-fields for 3.7 -- but for the rest, except reserved...
                if (this.scale != other.scale) return false;
                if (this.dashScale != other.dashScale) return false;
                if (this.gapScale != other.gapScale) return false;
                if (this.startWidth != other.startWidth) return false;
                if (this.endWidth != other.endWidth) return false;
                if (this.distPhase != other.distPhase) return false;
                if (this.fractPhase != other.fractPhase) return false;
                if (this.lineMask != other.lineMask) return false;
                if (this.mlineFlags != other.mlineFlags) return false;
                // From here, the remaining modifier bits are compared by XOR between this object's
                // value and the other's original value, so a set result bit means the two differ
                // in that bit.
                UInt32 k = this.modifiers;
                // Each of 0x80, 0x100, 0x200, 0x800, 0x1000, 0x2000 and 0x40000000 must be set in
                // both or clear in both; bit 0x400, the low seven bits and bits not listed here
                // are not compared.
                if (0 != ((k ^ otherModifiers) & 0x80u))
                    return false;
                if (0 != ((k ^ otherModifiers) & 0x100u))
                    return false;
                if (0 != ((k ^ otherModifiers) & 0x200u))
                    return false;
                if (0 != ((k ^ otherModifiers) & 0x800u))
                    return false;
                if (0 != ((k ^ otherModifiers) & 0x1000u))
                    return false;
                if (0 != ((k ^ otherModifiers) & 0x2000u))
                    return false;
                if (0 != ((k ^ otherModifiers) & 0x40000000u))
                    return false;
                // Bit 0 of ~(k >> 31) is the inverse of this object's top bit, so XOR with the
                // other's top bit gives 1 only when the two top bits are equal. Example: both set
                // gives 0 ^ 1 = 1 (true), and this set with other clear gives 0 ^ 0 = 0 (false).
                return 0 != ((~(k >> 31) ^ otherModifiers >> 31) & 1);  //if saved lm is on, enabled must match
            }
            return false;
        }

    }
}
