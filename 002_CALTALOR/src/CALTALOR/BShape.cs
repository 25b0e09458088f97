/*
 * Abstract shape receiver set up with a shape type, a vertex count and colour bytes, then given
 * typed attributes and a writable array of vertex indexes.
 */
namespace CALTALOR
{
    public abstract class BShape
    {

        public enum BLshapetype
        {
            /// <summary>
            /// Triangle arrays are the only shape type listed here.
            /// </summary>
            BL_TRIANGLES_ARRAY = 0,
        };

        public abstract void Initialize(PrilaZoShape.BLshapetype shapeType, int vertexCount, byte[] colorComponents);

        public enum BLshapeattr
        {
            BL_SHAPE_ATTR_BUILDING_PART_TYPE = 1,
            BL_SHAPE_ATTR_BUILDING_PART_ID = 2,
            BL_SHAPE_ATTR_BUILDING_BLOCK_ID_INDEX = 4,
        }

        /// <summary>
        /// Keys use PrilaZoShape.BLshapeattr, and the overloads cover bool, byte, int, double and
        /// string arrays.
        /// </summary>
        public abstract void SetAttribute(PrilaZoShape.BLshapeattr attributeName, bool[] value);
        public abstract void SetAttribute(PrilaZoShape.BLshapeattr attributeName, byte[] value);
        
        public enum BLbuildingpart
        {
            /// <summary>
            /// The values are character codes, so as integers facade is 70, roof 82, socket 83 and
            /// pediment 80.
            /// </summary>
            BL_SHAPE_ATTR_BUILDING_PART_TYPE_VALUE_FACADE = 'F',
            BL_SHAPE_ATTR_BUILDING_PART_TYPE_VALUE_ROOF = 'R',
            BL_SHAPE_ATTR_BUILDING_PART_TYPE_VALUE_SOCKET = 'S',
            BL_SHAPE_ATTR_BUILDING_PART_TYPE_VALUE_PEDIMENT = 'P',
        }

        public abstract void SetAttribute(PrilaZoShape.BLshapeattr attributeName, int[] value);
        public abstract void SetAttribute(PrilaZoShape.BLshapeattr attributeName, double[] value);
        public abstract void SetAttribute(PrilaZoShape.BLshapeattr attributeName, string[] value);
        
        public abstract int[] GetWritableVertexesIndexes();
    }
}
