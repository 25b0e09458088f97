/*
 * Holds fixed LevelID constants: Tables groups the ids 1 to 11 plus 16, and LevelIDs itself holds
 * ApplicationInfo as 20. Each class assigns its readonly fields once in its own static
 * constructor, which C# runs before the first use of that class's static members. Reading
 * Tables.Level therefore does not run the outer static constructor.
 */
using Bentley.Ustn.Element;
namespace Bentley.Internal.MicroStation
    {
    public class LevelIDs
        {
        public static class Tables
            {
            static Tables()
                {
                Level            = (LevelID)1;
                Font             = (LevelID)2; 
                TextStyle        = (LevelID)3;
                Filter           = (LevelID)4;
                DimensionStyle   = (LevelID)5;
                MultiLineStyle   = (LevelID)6;
                LineStyleName    = (LevelID)7;
                LineStyleDef     = (LevelID)8;
                Dictionary       = (LevelID)9;
                RegApp           = (LevelID)10;
                ColorBook        = (LevelID)11;
                // The numbering jumps from 11 to 16 here, so no table in this class is named 12 to
                // 15.
                SymbolStyle      = (LevelID)16;                
                }

            public static readonly LevelID  Level  ;
            public static readonly LevelID  Font;
            public static readonly LevelID  TextStyle;
            public static readonly LevelID  Filter;
            public static readonly LevelID  DimensionStyle;
            public static readonly LevelID  MultiLineStyle;
            public static readonly LevelID  LineStyleName;
            public static readonly LevelID  LineStyleDef;
            public static readonly LevelID  Dictionary;
            public static readonly LevelID  RegApp;
            public static readonly LevelID  ColorBook;
            public static readonly LevelID  SymbolStyle;            
            }

        static LevelIDs()
            {
            ApplicationInfo = (LevelID)20;
            }
        /// <summary>
        /// An instance carries no state; every value is reached through the static fields.
        /// </summary>
        public LevelIDs ()
            {
            }
        public static readonly LevelID ApplicationInfo;
        }
    }
