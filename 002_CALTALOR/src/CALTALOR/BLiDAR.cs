/*
 * Exposes LiDAR points to outside code as a public class whose fields are copied one by one from
 * an internal PrilaZoLiDARPoint. It also declares an abstract receiver that accepts those points
 * one at a time. Because the copying constructor is internal, only this assembly can create
 * points, while consumers subclass BLiDAR to receive them.
 */
using System.Runtime.CompilerServices;
namespace CALTALOR
{
    public class BLiDARPoint
    {

        public double x;
        public double y;
        public bool have_dz;
        public double z;
        public double dz; 
        public int intensity;
        public byte currentReturn;
        public byte numReturnsOfGivenPulse;
        public enum BLiDARScanDirectionFlag
        {
            FROM_LEFT_TO_RIGHT = 0,
            FROM_RIGHT_TO_LEFT = 1
        }
        public BLiDARScanDirectionFlag scanDirectionFlag;
        public bool isEdgeOfFlightLine;
        public enum BLiDARClassification
        {
            NEVER_CLASSIFIED = 0,
            UNCLASSIFIED = 1,
            GROUND = 2,
            LOW_VEGETATION = 3,
            MEDIUM_VEGETATION = 4,
            HIGH_VEGETATION = 5,
            BUILDING = 6,
            LOW_POINT_NOISE = 7,
            MODEL_KEY_POINT = 8,
            WATER = 9,
            /// <summary>
            /// There are no members for 10 and 11, but the cast in the constructor still carries
            /// such values through as unnamed enum values.
            /// </summary>
            OVERLAP_POINTS = 12
        }
        public BLiDARClassification classification;
        public bool synthetic;
        public bool keyPoint;
        public bool withheld;

        public bool have_RGB;
        public byte R;
        public byte G;
        public byte B; 

        /// <summary>
        /// Enum fields are filled by plain numeric casts from the source, so a scan direction of 2
        /// arrives unchanged rather than being mapped or rejected.
        /// </summary>
        internal BLiDARPoint(PrilaZoLiDARPoint obj)
        {
            x = obj.x;
            y = obj.y;

            have_dz = obj.have_dz;
            z = obj.z;
            dz = obj.dz;

            intensity = obj.intensity;

            currentReturn = obj.currentReturn;
            numReturnsOfGivenPulse = obj.numReturnsOfGivenPulse;
            scanDirectionFlag = (BLiDARScanDirectionFlag)obj.scanDirectionFlag;
            isEdgeOfFlightLine = obj.isEdgeOfFlightLine;
            classification = (BLiDARClassification)obj.classification;

            synthetic = obj.synthetic;
            keyPoint = obj.keyPoint;
            withheld = obj.withheld;

            have_RGB = obj.have_RGB;
            R = obj.R;
            G = obj.G;
            B = obj.B;
        }
    }

    public abstract class BLiDAR
    {
        public abstract void AddLiDARPoint(BLiDARPoint point);
    }
}
