/*
 * Exposes an attachment element's settings as typed properties, each backed by a base Element
 * accessor called with a fixed integer key. Strings go through GetString/SetString, booleans
 * through GetFlag/SetFlag, and numbers through GetInteger/SetInteger. Nothing is cached here, so
 * every get or set goes straight to those accessors. ScaleLineStyles is stored inverted, LevelID
 * and AttachMethod are converted from the stored integer, and ModelName has no setter.
 */
namespace Bentley.Internal.MicroStation.Elements
    {
    using Bentley.Ustn.Element;
    using Bentley.Geometry;

    public partial class Attachment : Element, IElementRotation
        {
        /// <summary>
        /// The parameter is a raw native handle pointer, so callers must be in an unsafe context;
        /// the handle and parent are passed unchanged to Element.
        /// </summary>
        unsafe internal Attachment (ElemHandle *el, object parent): base (el, parent)
            {
            }


        public string LogicalName
            {
            get 
                {
                return GetString (22);
                }
            set
                {
                SetString (value, 22);
                }
            }

        public string AttachName
            {
            get 
                {
                return GetString (13);
                }
            set
                {
                SetString (value, 13);
                }
            }

        /// <summary>
        /// Unlike the neighbouring string properties, this one has no setter, so key 31 is never
        /// written through this class.
        /// </summary>
        public string ModelName
            {
            get 
                {
                return GetString (31);
                }
            }

        public string Description
            {
            get 
                {
                return GetString (21);
                }
            set
                {
                SetString (value, 21);
                }
            }

        public string SymbologyTemplate
            {
            get 
                {
                return GetString (81);
                }
            set
                {
                SetString (value, 81);
                }
            }

        public bool Display
            {
            get 
                {
                return GetFlag (1);
                }
            set
                {
                // 01 is the decimal literal 1, the same key the getter reads.
                SetFlag (value, 01);
                }
            }

        public bool Snap
            {
            get 
                {
                return GetFlag (2);
                }
            set
                {
                SetFlag (value, 2);
                }
            }

        public bool Locate
            {
            get 
                {
                return GetFlag (3);
                }
            set
                {
                SetFlag (value, 3);
                }
            }

        public bool TreatAsElement
            {
            get 
                {
                return GetFlag (67);
                }
            set
                {
                SetFlag (value, 67);
                }
            }

        public bool TrueScale
            {
            get 
                {
                return GetFlag (24);
                }
            set
                {
                SetFlag (value, 24);
                }
            }

        public bool UseLights
            {
            get 
                {
                return GetFlag (32);
                }
            set
                {
                SetFlag (value, 32);
                }
            }

        public bool DisplayRasterReferences
            {
            get 
                {
                return GetFlag (30);
                }
            set
                {
                SetFlag (value, 30);
                }
            }

        public bool IgnoreWhenLiveNesting
            {
            get 
                {
                return GetFlag (33);
                }
            set
                {
                SetFlag (value, 33);
                }
            }

        /// <summary>
        /// The stored flag 5 holds the opposite of this property: the getter negates it, and the
        /// setter writes true to the flag only when value is false. Example: setting
        /// ScaleLineStyles = true makes flagValue 0, so SetFlag(false, 5) is called and the getter
        /// then returns !false, which is true.
        /// </summary>
        public bool ScaleLineStyles
            {
            get 
                {
                return !GetFlag (5);
                }
            set
                {
                byte flagValue = 1;
                if (value)
                    flagValue = 0;

                SetFlag(flagValue != 0, 5);
                }
            }

        public bool UseAnnotationScale
            {
            get 
                {
                return GetFlag (71);
                }
            set
                {
                SetFlag (value, 71);
                }
            }

        public virtual void SetRotation (ref DMatrix3d rotation)
            {
            }

        public override LevelID LevelID
            {
            get
                {
                // The stored int goes through uint before becoming a LevelID, so in an unchecked
                // context a stored -1 is read as the unsigned 4294967295.
                return (LevelID) (uint) GetInteger (48);
                }
            set
                {
                // Reverses the getter's conversion, so an id above int.MaxValue is stored as a
                // negative int and comes back unchanged.
                SetInteger ((int) (uint) value,48 );
                }
            }
            
        public virtual AttachmentMethod AttachMethod
            {
            get
                {
                // The cast accepts any stored integer, so a value with no named member, such as
                // 40, comes back as an AttachmentMethod holding 40 rather than Unknown.
                return (AttachmentMethod) GetInteger (73);
                }
            set
                {
                SetInteger ((int)value , 73);
                }
            }
        /// <summary>
        /// Values 1 to 8 name fixed orientations, and the SavedView entries 13 to 20 and NamedFence
        /// entries 22 to 29 repeat that order shifted by 12 and 21, so Top 1 matches SavedViewTop
        /// 13 and NamedFenceTop 22. Every number from 0 to 32 is used, and Interactive stands apart
        /// at 63.
        /// </summary>
        public enum AttachmentMethod
            {
            Interactive                = 63,
            Programmatic               = 32,
            GeographicProjected        = 31,
            GeographicTransformed      = 30,
            NamedFenceRightIso         = 29,
            NamedFenceIso              = 28,
            NamedFenceBack             = 27,
            NamedFenceFront            = 26,
            NamedFenceRight            = 25,
            NamedFenceLeft             = 24,
            NamedFenceBottom           = 23,
            NamedFenceTop              = 22,
            NamedFence                 = 21,
            SavedViewRightIso          = 20,
            SavedViewIso               = 19,
            SavedViewBack              = 18,
            SavedViewFront             = 17,
            SavedViewRight             = 16,
            SavedViewLeft              = 15,
            SavedViewBottom            = 14,
            SavedViewTop               = 13,
            ValidatedSavedView         = 12,
            UnvalidatedSavedView       = 11,
            CoincidentWorld            = 10,
            Coincident                 = 9,
            RightIso                   = 8,
            Isometric                  = 7,
            Back                       = 6,
            Front                      = 5,
            Right                      = 4,
            Left                       = 3,
            Bottom                     = 2,
            Top                        = 1,
            Unknown                    = 0
            }
        }
    }
