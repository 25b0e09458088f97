/*
 * Wraps a native cone element handle as an Element that also takes the volume and rotation
 * interfaces; both constructors do nothing beyond the base Element constructors.
 */
using Bentley.Geometry;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.MicroStation;
using Bentley.MicroStation.Internal.Element;
using Bentley.MicroStation.Interfaces.Measurement;

namespace Bentley.Internal.MicroStation.Elements
{
    public class Cone : Element, IElementVolume, IElementRotation
    {
        private double m_volume;

        private double m_surfaceArea;

        private double m_lastMeasurementTaken;

        internal unsafe Cone(ElemHandle* el, object parent) : base(el, parent)
        {
        }

        public Cone()
        {
        }
    }
}
