using System;
using System.Runtime.InteropServices;
using Bentley.Geometry;
using Bentley.Internal;
using Bentley.Internal.MicroStation.Geometry;
using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
{
    /// <summary>
    ///  Element type corresponding to a DWG hatch element in MicroStation.
    /// </summary>
    public partial class HatchRegion : Cell
    {
        private void SynchronizeCellName()
        {
            string hatchPrefix = "DWG Hatch: ";

            if (0 == String.Compare(this.CellName, 0, hatchPrefix, 0, 10, true, System.Globalization.CultureInfo.InvariantCulture))
                this.CellName = hatchPrefix + m_patternName;
        }

        private DMatrix3d GetMatrixFromArbitraryAxis(ref DVector3d zAxis)
        {
            // Pick the world axis that is not nearly parallel to the z axis.
            DVector3d orthoAxis = DVector3d.Zero;

            if (Math.Abs(zAxis.x) < 1.0 / 64.0 && Math.Abs(zAxis.y) < 1.0 / 64.0)
                orthoAxis.y = 1.0;
            else
                orthoAxis.z = 1.0;

            DVector3d normalizedZAxis = zAxis;
            normalizedZAxis.NormalizeInPlace();

            // Get the x axis using the cross product between the picked axis and the z axis
            DVector3d xAxis = DVector3d.FromNormalizedCrossProduct(ref orthoAxis, ref normalizedZAxis);
            
            // Get the y axis using the cross product between the z axis and the x axis.
            DVector3d yAxis = DVector3d.FromNormalizedCrossProduct(ref normalizedZAxis, ref xAxis);

            // Fill out the matrix.
            DMatrix3d matrix = new DMatrix3d();
            matrix.InitColumns(ref xAxis, ref yAxis, ref normalizedZAxis);
            return matrix;
        }

        public static unsafe string GetUserDefined()
        {
            return string.Copy("User-Defined");
        }

        /// <summary>
        ///  Returns true of the given element is a legitimate HatchRegion, false otherwise.
        /// </summary>
        /// <param name="elem">
        ///  A pointer to an MSElementUnion affirmed to contain hatch data.
        /// </param>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool IsValid(msElementUnion* elem)
        {
            return (null != Module1.mdlLinkage_extractFromElement(null, elem, 22232, 0, 0, 0, 0));
        }
        #region Properties

        /// <summary>
        ///  Returns a copy of the name of this hatch region, if it's a DWG Hatch, otherwise returns the empty string.
        /// </summary>
        public string HatchName
        {
            get
            {
                if (m_numHatches == 0)
                    this.Initialize();
                if ((string)null != m_patternName)
                {
                    if (m_patternName.Equals("_USER"))
                        return string.Copy("User-Defined");
                    else
                        return string.Copy(m_patternName);
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        ///  Determines if this hatch region has cross-lines.
        /// </summary>
        public bool IsCross
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (m_numHatches == 0)
                    this.Initialize();
                return m_isCross;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (m_isCross != value)
                {
                    m_isCross = value;
                    CreateUserPattern();
                }
            }
        }

        /// <summary>
        ///  Returns the pattern origin on ECS.
        /// </summary>
        public DPoint3d PatternOriginOnEcs
        {
            get
            {
                if (m_numHatches == 0)
                    this.Initialize();
                return m_originOnEcs;
            }
        }

        /// <summary>
        ///  Returns true if this hatch region is filled (probably use FillMode instead....)
        /// </summary>
        public bool IsFilled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (m_numHatches == 0)
                    this.Initialize();
                return m_isFilled;
            }
        }
        #endregion

        #region Helper Methods

        private void UpdateBoundaryVisibility()
        {
            IIterator chIter = this.GetChildrenIterator();
            if (null != chIter)
            {
                if (chIter.MoveNextElement())
                {
                    Element boundary = chIter.CurrentElement;
                    if (null != boundary)
                        boundary.IsVisible = this.m_isFilled;
                }
            }
        }

        /// <summary>
        ///  Helper method that recurses to find the first closed, non-hole element in the iterator's list, 
        ///  and sets it's fill to match this one.
        /// </summary>
        /// <param name="iterator">
        ///  An IIterator interface typically retrieved from the GetChildrenIterator() method of this class.
        /// </param>
        private void FillRegion(IIterator iterator)
        {
            if (null != iterator)
            {
                while (iterator.MoveNextElement())
                {
                    Element element = iterator.CurrentElement;
                    if (null != element)
                    {
                        Cell childCell = element as Cell;
                        if (null == childCell)
                        {
                            if (element.IsClosed)
                            {
                                if (element.IsSolid)
                                {
                                    if (m_isFilled && FillModeType.Filled != element.FillMode || !m_isFilled && FillModeType.Filled == element.FillMode)
                                    {
                                        FillModeType fillMode = m_isFilled ? FillModeType.Filled : FillModeType.Opaque;
                                        element.FillMode = fillMode;
                                    }
                                }
                            }
                        }
                        else
                        {
                            IIterator childIterator = childCell.GetChildrenIterator();
                            if (null != childIterator)
                                FillRegion(childIterator);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
