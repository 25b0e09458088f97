using System;
using System.Security.Permissions;

using Bentley.Geometry;
using Bentley.Ustn;

namespace Bentley.Internal.MicroStation.Elements
{
#region Mesh
/// <summary>
/// <para>Provides access to Microstation meshes.</para>
/// </summary>
public partial class Mesh : ComplexElement, IElementVolume
{
    private void InitMesh()
    {
        m_lastMeasurementTaken = 0.0;
        m_surfaceArea = 0.0;
        m_volume = 0.0;
        m_planar = false;

        m_lastCountTaken = 0.0;
        m_interiorEdgeCount = 0;
        m_boundaryEdgeCount = 0;
        m_hiddenEdgeCount = 0;
        m_visibleEdgeCount = 0;
        m_faceCount = 0;
        m_vertexCount = 0;

        m_lastFaceExtracted = 0.0;
        m_lastFaceIndex = 0;
        m_faceColorIndices = null;
        m_faceParameterIndices = null;
        m_faceNormalIndices = null;
        m_faceVertexIndices = null;
        m_faceDoubleColors = null;
        m_faceNormals = null;
        m_faceVertices = null;
        m_faceParameters = null;
        m_faceIntColors = null;
        m_faceTableColors = null;

        m_lastVertexExtracted = 0.0;
        m_lastVertexIndex = 0;

        m_lastDwgGridCheck = 0.0;
        m_isDwgGrid = false;
        m_nVertexCount = 0;
        m_mVertexCount = 0;
        m_nClose = false;
        m_mClose = false;

        m_lastDwgFaceCheck = 0.0;
        m_isDwgFace = false;
        m_visibilityEdge4 = false;
        m_visibilityEdge3 = false;
        m_visibilityEdge2 = false;
        m_visibilityEdge1 = false;

        m_vertexIndex = 0;
        m_faceIndex = 0;
    }

    private unsafe void GetCachedDwgFaceData()
    {
        double elementLastModified = LastModified;
        if (elementLastModified == m_lastDwgFaceCheck)
            return;

        m_isDwgFace = false;
        m_visibilityEdge4 = false;
        m_visibilityEdge3 = false;
        m_visibilityEdge2 = false;
        m_visibilityEdge1 = false;

        GetCachedCounts();

        if (1 == m_faceCount && m_hiddenEdgeCount > 0)
        {
            msElementDescr* meshDescr = NativeMethods.GetElementDescr(ReadonlyHandle, 0);
            _embeddedIntArray* array = NativeMethods.jmdlEmbeddedIntArray_grab();
            if (0 == NativeMethods.mdlMesh_getFaceLoop(meshDescr, array, 2, 0))
            {
                int count = NativeMethods.jmdlEmbeddedIntArray_getCount(array);
                if (0 < count)
                {
                    // Faces could be tri or quad.
                    if (3 == count || 4 == count)
                    {
                        Int32* pBuffer = NativeMethods.jmdlEmbeddedIntArray_getPtr(array, 0);
                        if (null != pBuffer)
                        {
                            // Boolean visibility
                            m_visibilityEdge1 = (0 < pBuffer[0]);
                            m_visibilityEdge2 = (0 < pBuffer[1]);
                            m_visibilityEdge3 = (0 < pBuffer[2]);
                            m_visibilityEdge4 = (4 == count) && (0 < pBuffer[3]);
                            m_isDwgFace = true;
                        }
                    }
                }
            }
            NativeMethods.jmdlEmbeddedIntArray_drop(array);
        }
        m_lastDwgFaceCheck = elementLastModified;
    }

    /// <summary>
    /// Gets the zero-based index of the current mesh face.
    /// </summary>
    public int FaceIndex { get { return m_faceIndex; } }

    /// <summary>
    /// Gets the zero-based index of the current mesh vertex.
    /// </summary>
    public int VertexIndex { get { return m_vertexIndex; } }

    // These variables are used to cache the measurement and measurement related items.
    private double m_lastMeasurementTaken; // Stores the last time the measurement was taken.
    private double m_volume; // Stores the last volume that was calculated.
    private double m_surfaceArea; // Stores the last surface area that was calculated.
    private bool m_planar; // Stores whether or not the mesh is planar.

    // These variables are used to cache the counts and count related items.
    private double m_lastCountTaken; // Stores the last time the counts were taken.
    private int m_vertexCount; // Stores the number of vertices in the mesh.
    private int m_faceCount; // Stores the number of faces in the mesh.
    private int m_visibleEdgeCount; // Stores the number of visible edges in the mesh.
    private int m_hiddenEdgeCount; // Stores the number of hidden edges in the mesh.
    private int m_boundaryEdgeCount; // Stores the number of boundary edges in the mesh.
    private int m_interiorEdgeCount; // Stores the number of interior edges in the mesh.

    // These variables are used to cache the face and face related items.
    private double m_lastFaceExtracted; // Stores the last time a face was extracted.
    private int m_lastFaceIndex; // Stores the last face index that was extracted.
    private int[] m_faceVertexIndices; // Array stores the vertices indices for the face.
    private int[] m_faceNormalIndices; // Array stores the normal indices for the face.
    private int[] m_faceParameterIndices; // Array stores the parameter indices for the face.
    private int[] m_faceColorIndices; // Array stores the color indices for the face.
    private DPoint3d[] m_faceVertices; // Array stores the vertices for the face.
    private DPoint3d[] m_faceNormals; // Array stores the normals for the face.
    private DPoint2d[] m_faceParameters; // Array stores the parameters for the face.
    private int[] m_faceTableColors; // Array stores the table colors for the face.
    private int[] m_faceIntColors; // Array stores the integer colors for the face.
    private DPoint3d[] m_faceDoubleColors; // Array stores the double colors for the face.

    // These variables are used to cache the vertex data items.
    private double m_lastVertexExtracted; // Stores the last time a vertex was extracted.
    private int m_lastVertexIndex; // Stores the last vertex index that was extracted.
    private DPoint3d m_vertex; // Stores the vertex at the last vertex index that was extracted.

    // These variables are used to cache the DWG grid data items.
    private double m_lastDwgGridCheck; // Stores the last time the DWG grid was checked.
    private bool m_isDwgGrid; // Stores whether the DWG grid is valid or not.
    private Int16 m_mVertexCount; // Stores the number of vertices for the mesh's M dimension.
    private Int16 m_nVertexCount; // Stores the number of vertices for the mesh's N dimension.
    private bool m_mClose; // Stores whether the mesh is closed in the M dimension.
    private bool m_nClose; // Stores whether the mesh is closed in the N dimension.

    // These variables are used to cache the DWG face data items.
    private double m_lastDwgFaceCheck; // Stores the last time the DWG face was checked.
    private bool m_isDwgFace; // Stores whether the mesh is a DWG face or not.
    private bool m_visibilityEdge1;
    private bool m_visibilityEdge2;
    private bool m_visibilityEdge3;
    private bool m_visibilityEdge4;

    // These variables store the current face and vertex indices.
    private int m_faceIndex; // Stores the current face index.
    private int m_vertexIndex; // Stores the current vertex index.

    #region IDisposable Members
    new public void Dispose()
    {
        GC.SuppressFinalize(this);
        Destroy();
    }
    #endregion
}

#endregion

}
