/*
 * Holds pattern settings: a name, a hatch count, a native parameter block, a pointer to hatch line
 * data and an origin point. Of these, only the name has a property.
 */
using System;

namespace Bentley.Internal.MicroStation
    {
    public class PatternParams
        {
        public enum PatternTypes{Hatch, CrossHatch, Area};

        private string m_PatternName;
        private int m_numHatches;
        private PInvoke.UstnComplex.patternParams m_params;
        private IntPtr m_hatchLines;
        private PInvoke.UstnGeometryCore.DPoint3d m_origin;

        /// <summary>
        /// The getter never returns null, because an unset or null name reads back as an empty
        /// string; the setter stores null as given.
        /// </summary>
        public string Name
            {
            get
                {
                if (null != m_PatternName)
                    return m_PatternName;
                return string.Empty;
                }
            set
                {
                m_PatternName = value;
                }
            }
        }
    }
