/*
 * Abstract model receiver sized by mesh and vertex counts plus a double-valued vertex offset. It
 * has paired writable-array and process methods for vertices, texture coordinates and meshes, and
 * this class enforces no call order between the pairs.
 */
using System.Runtime.CompilerServices;
namespace CALTALOR
{
    public abstract class BModel
    {
        public abstract void Initialize(int meshesCount, int vertexCount, double[] vertexOffset);

        public enum BLmodelattr
        {
            BL_MODEL_ATTR_BUILDING_BASE_POINT_LIST = 1,
            BL_MODEL_ATTR_SHARED_TEXTURES = 2,
            BL_MODEL_ATTR_BUILDING_BLOCK_ID_LIST = 6, 
        }

        /// <summary>
        /// Attribute keys are typed as PrilaZoModel.BLmodelattr, not the nested enum above, with
        /// one overload for each element type.
        /// </summary>
        public abstract void SetAttribute(PrilaZoModel.BLmodelattr attributeName, bool[] value);
        public abstract void SetAttribute(PrilaZoModel.BLmodelattr attributeName, byte[] value);
        public abstract void SetAttribute(PrilaZoModel.BLmodelattr attributeName, int[] value);
        public abstract void SetAttribute(PrilaZoModel.BLmodelattr attributeName, double[] value);
        public abstract void SetAttribute(PrilaZoModel.BLmodelattr attributeName, string[] value);

        public abstract int[] GetWritableVertexArray();
        public abstract void ProcessVertexArray();

        public abstract int[] GetWritableTexCoordsArray();
        public abstract void ProcessTexCoordsArray();

        public abstract BMesh GetWritableMesh();
        public abstract void ProcessMesh();
    }
}
