using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using Bentley.Geometry;
using Bentley.Geometry.Algorithms;
using Bentley.Ustn;
using Bentley.Ustn.ElementTypes;
using Bentley.Ustn.Scanlib;
using Bentley.Ustn.Textlib;
using Bentley.Ustn.UI;
using Bentley.Ustn.Dlogids;
using Bentley.Ustn.Filelib;
using Bentley.Ustn.LinkManager;
using Bentley.Ustn.Attributes;
using Bentley.Ustn.Elements;
using Bentley.Ustn.Graphics;
using Bentley.Ustn.Settings;
using Bentley.Ustn.VBAInterfaces;
using Bentley.Ustn.StyleManager;
using Bentley.Ustn.MessageCenter;
using Bentley.Internal.ECL;
using Bentley.Ustn.Privates;

namespace Bentley.Internal.MicroStation.Elements
{
#region HatchRegion
/// <summary>
/// 
/// <para>Provides hatching capabilities that are compatible with DWG.</para>
/// </summary>
public partial class HatchRegion : Cell
{
    /// <summary>
    /// <para>Identifies the source of the hatch parameters.</para>
    /// </summary>
    new public enum PatternSource
    {
        /// <summary>
        /// The pattern definition was extracted from the HatchRegions's Cell.
        /// </summary>
        FromCell = 0,

        /// <summary>
        /// The pattern definition was extracted from a PAT file.
        /// </summary>
        FromFile = 1,

        /// <summary>
        /// The pattern is filled, and has no pattern definition.
        /// </summary>
        Filled = 2,

        /// <summary>
        /// The pattern was defined with a user defined method.
        /// </summary>
        UserDefined = 3,

        /// <summary>
        /// The pattern source has not yet been determined or is not available.
        /// </summary>
        Unknown = 4
    }

    /// <summary>
    /// <para>The island styles used when hatching a region.</para>
    /// </summary>
    public enum IslandStyle
    {
        /// <summary>
        /// Ignore indicates that each region is cut one by one,
        /// disregarding whether it is an island or an outside region.
        /// </summary>
        Ignore = 2,
        
        /// <summary>
        /// Outer indicates that only the outer most region bound is filled.
        /// </summary>
        Outer = 1,

        /// <summary>
        /// Normal indicates that all non-intersecting parts of the region are filled.
        /// </summary>
        Normal = 0,
    }

    /// <summary>
    /// Returns value meaning 'the hatching is not standard hatch pattern'.
    /// </summary>
    public static string GetUserDefined()
    {
        return string.Copy("User-Defined");
    }

    /// <summary>
    /// Determines whether or not the specified element is a valid hatch region.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool IsValid(msElementUnion* elem)
    {
        if (null == NativeMethods.mdlLinkage_extractFromElement(0, elem, 22232,
            0, 0, 0, 0))
            return false;

        return true;
    }

    void SynchronizeCellName()
    {
        string prefix = "DWG Hatch: ";
        if (0==string.Compare(CellName, 0,  
            prefix,0,10,
            true,
            System.Globalization.CultureInfo.InvariantCulture
            ))
        {
            CellName = prefix + m_patternName;
        }
    }

    #region --------------- Header Data --------------

    /// <summary>
    /// Gets the name of the hatch pattern. If the hatching pattern is user-defined, the return value will be 'User-Defined'.
    /// </summary>
    public string HatchName
    {
        get
        {
            if (0 == m_numHatches)
                Initialize();

            if (null != m_patternName)
            {
                if (m_patternName.Equals("_USER"))
                    return GetUserDefined();

                return string.Copy(m_patternName);
            }
            return string.Empty;
        }
    }


    /// <summary>
    /// Sets or gets whether the hatching is a cross hatch.
    /// </summary>
    /// <remarks>
    /// <para>This property setter calls the CreateUserPattern() method if IsCross is changed.</para>
    /// </remarks>
    public bool IsCross
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            if (0 == m_numHatches)
                Initialize();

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
    
    private string m_patternName; // Name of the hatch pattern, if applicable.

   
    private bool m_isFilled; // Returns true if the hatch region is filled.

    private bool m_isCross; // Tells whether the referenced pattern is a cross.
    private int m_numHatches; // Number of lines in the hatching pattern - used internally
    private PatternParams m_params; // The parameters used to construct the pattern.
    private HatchLines m_hatchLines; // The hatch lines of the pattern.

    private _dPoint3d m_origin; // Pattern's Origin.
    private _dPoint3d m_normal; // Pattern's Normal.
    private _dPoint3d m_elementPoint; // Point from which the pattern lines originate

    private DPoint3d m_originOnHatch; // The pattern's lines' origin in the plane of the pattern.
    private DPoint3d m_originOnEcs; // Gets the Origin of the hatch region after it has been converted to its ECS.

    #endregion --------------- Header Data --------------
    #region -------------- New API ----------------------

    private DMatrix3d GetMatrixFromArbitraryAxis(ref DVector3d zAxis)
    {
        DVector3d Xaxis = 
            DVector3d.Zero;

        if(Math.Abs(zAxis.x) < 1.0 / 64.0 && Math.Abs(zAxis.y) < 1.0 / 64.0)
        {
	        Xaxis.y = 1.0;
        }
        else
        {
	        Xaxis.z = 1.0;
        }

        DVector3d zNormalizedAxis = zAxis;
        zNormalizedAxis.NormalizeInPlace();

        DVector3d Yaxis =
        DVector3d.FromNormalizedCrossProduct(
        ref Xaxis,
        ref zNormalizedAxis);
        
        DVector3d Xvector = 
        DVector3d.FromNormalizedCrossProduct(
        ref zNormalizedAxis,
        ref Yaxis);

        DMatrix3d toHatch = new DMatrix3d();
        toHatch.InitColumns(ref Yaxis, ref Xvector, ref zNormalizedAxis);
        return toHatch;
    }



    /// <summary>
    /// Gets the point representing the origin of the line pattern.
    /// </summary>
    public DPoint3d PatternOriginOnEcs
    {
        get
        {
            if (0 == m_numHatches)
                Initialize();

            return m_originOnEcs;
        }
    }

    /// <summary>
    /// Returns true if the Hatch is filled.
    /// </summary>
    public bool IsFilled
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            if (0 == m_numHatches)
                Initialize();

            return m_isFilled;
        }
    }

    private void UpdateBoundaryVisibility()
    {
        IIterator iter = GetChildrenIterator();
        if ((null != iter) && iter.MoveNextElement())
        {
            Element element = iter.CurrentElement;
            if(null!=element)
                element.Visible = m_isFilled;
        }
    }

    private void FillRegion(IIterator iterator)
    {
        if (null != iterator)
        {
            while (iterator.MoveNextElement())
            {
                Element element = iterator.CurrentElement;
                if (null != element)
                {
                    Cell nested = element as Cell;
                    if (null == nested)
                    {
                        if (element.IsClosed)
                        {
                            if (element.IsSolid)
                            {
                                if ((m_isFilled && (FillModeType.Filled != element.FillMode))
                                    || (!m_isFilled && (FillModeType.Filled == element.FillMode)))
                                    element.FillMode = m_isFilled ? FillModeType.Filled : FillModeType.None;
                            }
                        }
                    }
                    else
                    {
                        FillRegion(nested.GetChildrenIterator());
                    }
                }
            }
        }
    }

    #endregion -------------- New API ----------------------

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
