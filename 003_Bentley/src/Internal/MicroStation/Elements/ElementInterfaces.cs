//----------------------------------------------------------------------------------------
// ElementInterfaces.cs
//
// Common element interface definition file
//----------------------------------------------------------------------------------------

using Bentley.Geometry;
using Bentley.MicroStation.GraphicsBase;
using Bentley.MicroStation.Tags;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    /// Key identifying an element by its ID.
    /// </summary>
    public class ElementKey
    {
        private long m_elementID;

        public ElementKey(long eid)
        {
            m_elementID = eid;
        }

        public ElementKey()
        {
            m_elementID = 0;
        }

        public long ID
        {
            set { m_elementID = value; }
            get { return m_elementID; }
        }

        public override int GetHashCode()
        {
            long value = m_elementID;
            return (int)(value >> 32) ^ ((int)value);
        }

        public override bool Equals(object obj)
        {
            ElementKey key = obj as ElementKey;
            if (null == key)
            {
                return false;
            }
            return key.m_elementID == this.m_elementID;
        }
    }
    
    /// <summary>
    /// A VBA Element with arbitrary Points. Has a selection extent.
    /// </summary>
    public abstract partial class PointStringBase : Element, IIndexedPoints
    {
        // internal constructors
        internal unsafe PointStringBase(Ustn.Element.ElemHandle* el, object parent) :
            base(el, parent) { }

        // protected constructors
        protected PointStringBase() { }

        #region IIndexedPoints Members

        /// <summary>
        /// Retrieve the points and return in a Point3d array.
        /// </summary>
        /// <returns>An array of points comprising this element. The number of points is determined by a
        ///     call to <see cref="PointCount"/></returns>
        public virtual DPoint3d[] GetPoints()
        {
            return GetPoints(0, this.PointCount);
        }

        /// <summary>
        /// Given an array of points, replace the existing set of points on this curve.
        /// </summary>
        /// <param name="pointArray">An array of points to add to this curve.</param>
        public virtual void SetPoints(DPoint3d[] pointArray)
        {
            SetPoints(pointArray, 0, pointArray.Length, 0);
        }

        /// <summary>
        /// Set specific points. The indices numPoints and wantDisconnect are relevant to visible array (i.e. they do not include
        /// phantom points). Also note that setPoint will remove the phantoms, if you want to set points including phantom points
        /// use the other overload.
        /// </summary>
        /// <param name="pointArray"></param>
        /// <param name="srcNdx"></param>
        /// <param name="numPoints"></param>
        public virtual void SetPoints(DPoint3d[] pointArray, int srcNdx, int numPoints)
        {
            SetPoints(pointArray, srcNdx, numPoints, 0);
        }
        #endregion
    }

    /// <summary>
    /// The internal wrapper class for the MicroStation PointString.
    /// </summary>
    public class PointString : PointStringBase
    {
        internal unsafe PointString(Ustn.Element.ElemHandle* el, object parent) :
            base(el, parent)
        {
        }

        public PointString()
        {
        }
    }

    /// <summary>
    /// The Internal wrapper class for closed MicroStation Shapes.
    /// </summary>
    public partial class Shape : PointStringBase, IAreaPatternHost
    {
        internal unsafe Shape(Ustn.Element.ElemHandle* el, object parent) :
            base(el, parent)
        {
        }

        public Shape()
        {
        }
    }
    
    /// <summary>
    /// The Internal wrapper class for MicroStation CurveVectors.
    /// </summary>
    public class Curve : PointStringBase
    {
        internal unsafe Curve(Ustn.Element.ElemHandle* el, object parent) :
            base(el, parent)
        {
        }

        public Curve()
        {
        }
    }

    /// <summary>
    /// The internal wrapper class for arc (ie, partial ellipse/circle) elements.
    /// </summary>
    public partial class Arc : Element, IElementRotation, IElementNormal
    {
        internal unsafe Arc(Ustn.Element.ElemHandle* el, object parent) :
            base(el, parent)
        {
        }

        public DPoint3d Center
        {
            set { this.SetCenter(ref value); }
            get { DPoint3d temp = new DPoint3d(); this.GetCenter(out temp); return temp; }
        }

        private void GetAxisVector(out DPoint3d vectorOut, bool isPrimaryIn)
        {
            double axis = isPrimaryIn ? Primary : Secondary;
            double halfAxis = 0.5 * axis;

            DVector3d plus;
            DMatrix3d axisMat = new DMatrix3d();
            this.GetRotation(out axisMat);
            int ndx = !isPrimaryIn ? 1 : 0;

            plus = axisMat.GetColumn(ndx);
            plus.ScaleInPlace(halfAxis);

            vectorOut = new DPoint3d();
            vectorOut.Init(ref plus);
        }

        public DPoint3d PrimaryVector
        {
            set
            {
                DVector3d foo = new DVector3d();
                foo.Init(ref value);
                this.SetAxisVector(ref foo, true); 
            }
            get { double halfPrimary = this.Primary*0.5; DPoint3d plus = new DPoint3d(); DMatrix3d axisMat = new DMatrix3d(); this.GetRotation(out axisMat);
                  DVector3d axisVector = axisMat.GetColumn(0);
                  axisVector.ScaleInPlace(halfPrimary); plus.Init(ref axisVector); return plus; }
        }
        public DPoint3d SecondaryVector
        {
            set { DVector3d foo = new DVector3d(); foo.Init(ref value); this.SetAxisVector(ref foo, false); }
            get { double halfSecondary = this.Secondary * 0.5; DPoint3d plus = new DPoint3d(); DMatrix3d axisMat = new DMatrix3d(); this.GetRotation(out axisMat);
                  DVector3d axisVector = axisMat.GetColumn(1);
                  axisVector.ScaleInPlace(halfSecondary); plus.Init(ref axisVector); return plus; }
        }
    }
    
    /// <summary>
    /// The internal wrapper class for closed Ellipse/Circle elements.
    /// </summary>
    public partial class Ellipse : Element, IElementRotation, IAreaPatternHost
    {
        internal unsafe Ellipse(Ustn.Element.ElemHandle* el, object parent) :
            base(el, parent)
        {
        }

        public DPoint3d Center
        {
            set { this.SetCenter(ref value); }
            get { DPoint3d temp = new DPoint3d(); this.GetCenter(out temp); return temp; }
        }
        public DPoint3d StartFinishPoint
        {
            get { DPoint3d temp = new DPoint3d(); this.GetStartFinishPoint(ref temp); return temp; }
        }
 
        private void GetAxisVector(out DPoint3d vectorOut, bool isPrimaryIn)
        {
            double axis = isPrimaryIn ? Primary : Secondary;

            DVector3d plus;
            DMatrix3d axisMat = new DMatrix3d();
            this.GetRotation(out axisMat);
            int ndx = !isPrimaryIn ? 1 : 0;
            
            plus = axisMat.GetColumn(ndx);
            plus.ScaleInPlace(axis);
            vectorOut = new DPoint3d();
            vectorOut.Init(ref plus);
        }

        public DPoint3d PrimaryVector
        {
            set
            {
                DVector3d foo = new DVector3d();
                foo.Init(ref value);
                this.SetAxisVector(ref foo, true); 
            }
            get { double primary = this.Primary; DPoint3d plus = new DPoint3d(); DMatrix3d axisMat = new DMatrix3d(); this.GetRotation(out axisMat);
                  DVector3d axisVector = axisMat.GetColumn(0);
                  axisVector.ScaleInPlace(primary); plus.Init(ref axisVector); return plus; }
        }
        public DPoint3d SecondaryVector
        {
            set { DVector3d foo = new DVector3d(); foo.Init(ref value); this.SetAxisVector(ref foo, false); }
            get { double secondary = this.Secondary; DPoint3d plus = new DPoint3d(); DMatrix3d axisMat = new DMatrix3d(); this.GetRotation(out axisMat);
                  DVector3d axisVector = axisMat.GetColumn(1);
                  axisVector.ScaleInPlace(secondary); plus.Init(ref axisVector); return plus; }
        }
    }
}
