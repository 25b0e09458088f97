using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Windows.Forms;

using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Geometry;
using Bentley.Internal.MicroStation.ApplicationBlocks;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  Base class of view units.
    /// </summary>
    public partial class View : ComplexElement, IElementRotation, IDynamicViewSettingsHost, ILevelMaskHost
    {
        #region Constructors

        /// <summary>
        ///  Wraps the given element handle.
        /// </summary>
        internal unsafe View(Bentley.Ustn.Element.ElemHandle* el, object parent) : base(el, parent)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Origin of a view unit is the lower left (X,Y) corner of the viewer. Its value is in world coordinates.
        /// The origin of a section is a point on the cutting plane.
        /// </summary>
        public Bentley.Geometry.DPoint3d Origin 
        {
            get { Bentley.Geometry.DPoint3d p = new Bentley.Geometry.DPoint3d(); GetOrigin(ref p); return p; }
            set { SetOrigin(ref value); }
        }
        
        /// <summary>
        /// X, Y, and Z sizes of a viewer in world
        /// coordinates.
        /// </summary>
        public Bentley.Geometry.DPoint3d Delta 
        {
            get { Bentley.Geometry.DPoint3d d = new Bentley.Geometry.DPoint3d(); GetDelta(ref d); return d; }
            set { SetDelta(ref value); }
        }
        
        /// <summary>
        ///  Rotation of the view unit.
        /// </summary>
        public Bentley.Geometry.DMatrix3d Rotation 
        {
            get { Bentley.Geometry.DMatrix3d m = new Bentley.Geometry.DMatrix3d(); GetRotation(ref m); return m; }
            set { SetRotation (ref value); }
        }
        
        /// <summary>
        ///  Location of a camera for a 'camera' view.
        /// </summary>
        public Bentley.Geometry.DPoint3d CameraPosition 
        {
            get { Bentley.Geometry.DPoint3d p = new Bentley.Geometry.DPoint3d(); GetCameraPosition(ref p); return p; }
            set { SetCameraPosition(ref value); }
        }

        /// <summary>
        /// True of this view clips, false otherwise.
        /// </summary>
        public bool Markers
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { DynamicViewSettings dynSettings = GetDynamicViewSettings(); return dynSettings.GetStateFromXAttr( DynamicViewSettings.DynamicState.Clip ); }
            [param: MarshalAs(UnmanagedType.U1)]
            set { }
        }
        #endregion
    }
}
