/*
 * Wraps a complex element with mesh geometry and caches whether it is a single DWG-style face with
 * per-edge visibility flags. GetCachedDwgFaceData reruns its native face lookup only when the
 * element's LastModified value differs from the stored m_lastDwgFaceCheck, so repeated checks on
 * an unchanged element reuse the earlier flags. FaceIndex and VertexIndex just return stored
 * fields.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;

using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  A ComplexElement-based element with mesh geometry semantics.
    /// </summary>
    public partial class Mesh : ComplexElement, IElementVolume
    {
        #region Constructors
        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe Mesh(Bentley.Ustn.Element.ElemHandle* el, object parent) : base(el, parent)
        {
        }

        /// <summary>
        /// Default constructor, does nothing.
        /// </summary>
        public Mesh()
        {
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Test for DWG faces that were tagged to preserve special visibility edges
        /// </summary>
        private unsafe void GetCachedDwgFaceData()
        {
            // LastModified is the cache key; when it matches the last check, all flags keep their
            // earlier values.
            double currentLastModified = this.LastModified;
            if (currentLastModified != m_lastDwgFaceCheck)
            {
                // default state
                m_isDwgFace = false;
                m_visibilityEdge4 = false;
                m_visibilityEdge3 = false;
                m_visibilityEdge2 = false;
                m_visibilityEdge1 = false;

                // The face and hidden-edge counts tested next are read after this call.
                this.GetCachedCounts();

                // Only a mesh with exactly one face and at least one hidden edge is examined; any
                // other mesh keeps the defaults.
                if (1 == m_faceCount && m_hiddenEdgeCount > 0)
                {
                    Int32 count;
                    _embeddedIntArray* faceIndexes;

                    msElementDescr* descr;

                    descr = Module1.bpb(this.ReadonlyHandle, 0);
                    // Once grabbed, the array is dropped after all the nested checks, whichever
                    // branch is taken.
                    faceIndexes = Module1.jmdlEmbeddedIntArray_grab();

                    // A zero return means the loop of face 0 was read into faceIndexes.
                    if (Module1.mdlMesh_getFaceLoop(descr, faceIndexes, 2,
                                                    0 /* whichFace */ ) == 0)
                    {
                        count = Module1.jmdlEmbeddedIntArray_getCount(faceIndexes);

                        if (count > 0)
                        {
                            // Only triangles and quads count as DWG faces; a loop of 3 leaves edge
                            // 4 false, e.g. entries {5, -2, 7} give edges true, false, true.
                            if (count == 3 || count == 4)
                            {
                                int* loopDataP;

                                loopDataP = Module1.jmdlEmbeddedIntArray_getPtr(faceIndexes, 0 /* index */ );
                                if (loopDataP != null)
                                {
                                    // A positive entry marks that edge visible; zero or negative
                                    // marks it hidden.
                                    m_visibilityEdge1 = (loopDataP[0] > 0);
                                    m_visibilityEdge2 = (loopDataP[1] > 0);
                                    m_visibilityEdge3 = (loopDataP[2] > 0);
                                    if (count == 4)
                                    {
                                        m_visibilityEdge4 = (loopDataP[3] > 0);
                                    }
                                    m_isDwgFace = true;
                                }
                            }
                        }
                    }

                    Module1.jmdlEmbeddedIntArray_drop(faceIndexes);
                }

                // Stored even when the lookup failed, so the same modification is not examined
                // again.
                m_lastDwgFaceCheck = currentLastModified;
            }
        }
        #endregion

        #region DWG Visibility Properties
        /// <summary>
        /// Gets the 0-based index of the face in this DWG mesh
        /// </summary>
        public int FaceIndex
        {
            get
            {
                return m_faceIndex;
            }
        }

       
        /// <summary>
        /// Gets the 0-based index of the vertex in this DWG mesh
        /// </summary>
        public int VertexIndex
        {
            get
            {
                return m_vertexIndex;
            }
        }
        #endregion
    }
}
