/*
 * Abstract mesh receiver, sized by a shape count, that hands out writable shapes.
 */
namespace CALTALOR
{
    public abstract class BMesh
    {
        public abstract void Initialize(int shapesCount, BTextureLoader textureLoader);
        public abstract BShape GetWritableShape();
        public abstract void ProcessShape();
    }
}
