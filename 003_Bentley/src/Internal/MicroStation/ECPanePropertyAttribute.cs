//----------------------------------------------------------------------------------------
// PropertyPaneAttributes.cs
//
// Attributes for specifying property pane entries on elements.
//----------------------------------------------------------------------------------------

using System;
using static Bentley.ECObjects.UI.ECPropertyPane;

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// Attribute for marking that an element should appear on the ECPropertyPane.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ECPanePropertyAttribute : Attribute
    {
        private PropertyExtendedType m_type;
        private int m_sortPriority;
        private bool m_hidden;
        private bool m_ignoreZ;
        private PropertyCategory m_category;
        private string m_displayLabel;

        /// <summary>
        /// Constructor for ECPanePropertyAttribute
        /// </summary>
        public ECPanePropertyAttribute()
        {
            this.m_sortPriority = -1;
            this.m_hidden = false;
            this.m_category = default(PropertyCategory);
            this.m_type = PropertyExtendedType.Automatic;       // default value
        }

        /// <summary>
        /// Used to add custom pane displays for sub properties, where possible.
        /// <para> - For Coordinates and Rotations, valid ExtendedTypes are
        ///     - TwoSidedPoint, OneSidedPoint, OneSidedCoordinate
        ///     - AdvancedTwoSidedPoint, AdvancedOneSidedPoint, AdvancedTwoSidedCoordinate
        ///     - AdvancedOneSidedCoordinate
        /// </para>
        /// <para>Invalid ExtendedTypes:
        ///     - PropertyExtendedType.Automatic, PropertyExtendedType.Default and PropertyExtendedType.Undefined</para>
        /// </summary>
        public PropertyExtendedType ExtendedType
        {
            set { m_type = value; }
            get { return m_type; }
        }

        /// <summary>
        /// Sorting priority, most negative value is first.
        /// </summary>
        public int SortPriority
        {
            set { m_sortPriority = value; }
            get { return m_sortPriority; }
        }

        /// <summary>
        /// A hint as to whether the property should be hidden or not.
        ///
        /// Note that hiding properties is a hack which will only be respected
        /// where allowed by UI
        /// </summary>
        public bool Hidden
        {
            set { m_hidden = value; }
            get { return m_hidden; }
        }

        /// <summary>
        /// Ignore in Z-dimension. Allow no-Z coordinates to be entered.
        /// Only used for types coordinate types: <b>Coordinate</b>, <b>TwoSidedCoordinate</b> and <b>OneSidedCoordinate</b>
        /// </summary>
        public bool IgnoreZ
        {
            set { m_ignoreZ = value; }
            get { return m_ignoreZ; }
        }

        /// <summary>
        /// Property browsing UI category.
        /// </summary>
        public PropertyCategory Category
        {
            set { m_category = value; }
            get { return m_category; }
        }

        /// <summary>
        /// An optional label string which overrides the default label.
        /// </summary>
        public string DisplayLabel
        {
            set { m_displayLabel = value; }
            get { return m_displayLabel; }
        }
    }
}
