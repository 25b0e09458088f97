using System;
using Bentley.ECObjects.Instance;
using System.Collections;
using Bentley.ECObjects.UI;

/// <summary>
/// This class implements a filter to apply to an ECPropertyPane
/// </summary>
public class CategoryPropertyFilter : IECPresentationFilter
{
    private ArrayList m_ReadOnlyCategories;
    private ArrayList m_HiddenCategories;

    /**
    * Constructs a filter listing no categories hidden or read-only
    */
    public CategoryPropertyFilter()
    {
        m_ReadOnlyCategories = null;
        m_HiddenCategories = null;
    }

    /**
    * Filter a property before it is applied in the control
    * @param requestor the name of the calling application
    * @param controlType the type of the calling control - currently either PROPERTY_GRID or PROPERTY_PANE
    * @param propertyEnabler association string from ecprops file equal to this object or the ECProperty name itself
    * @param category the category the property is defined in
    * @param stateFileName the name of the file from which the caller will derive its state
    * @param propertyValue the property value being filtered
    * @param instanceListSet the set of instance lists this property will populate
    * @return the filter return value indicating how the filter wishes the caller to treat the property
    * @bsimethod
    */
    public virtual PresentationFilterReturnValue FilterProperty(string requestor, string controlType, string propertyEnabler, 
        string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet)
    {
        if (null == category)
        {
            return PresentationFilterReturnValue.PROPERTY_STANDARD;
        }

        ArrayList arrayList;

        arrayList = m_ReadOnlyCategories;
        if (null != arrayList)
        {
            if (arrayList.Contains(category))
            {
                return PresentationFilterReturnValue.PROPERTY_READ_ONLY;
            }
        }

        arrayList = m_HiddenCategories;
        if (null != arrayList)
        {
            if (arrayList.Contains(category))
            {
                return PresentationFilterReturnValue.PROPERTY_NOT_VISIBLE;   // Never Show for this category
            }
        }

        return PresentationFilterReturnValue.PROPERTY_STANDARD;
    }

    /**
    * Method for adding a read-only category to filter's list of read-only properties
    * @param category Category to make read-only
    * @bsimethod
    */
    public void AddReadOnlyCategoryName(string category)
    {
        if (null == m_ReadOnlyCategories)
        {
            m_ReadOnlyCategories = new ArrayList();
        }
        else if (m_ReadOnlyCategories.Contains(category))
        {
            return;
        }

        m_ReadOnlyCategories.Add(category);
    }

    /**
    * Method for clearing categories from the read-only filter list
    * @bsimethod
    */
    public void ClearReadOnlyCategoryNames()
    {
        m_ReadOnlyCategories = null;
    }

    /**
    * Method for adding a hidden category to filter's list of hidden categories
    * @param category Category to hide
    * @bsimethod
    */
    public void AddHiddenCategoryName(string category)
    {
        if (null == m_HiddenCategories)
        {
            m_HiddenCategories = new ArrayList();
        }
        else if (m_HiddenCategories.Contains(category))
        {
            return;
        }

        m_HiddenCategories.Add(category);
    }

    /**
    * Method for clearing names from the hidden filter list
    * @bsimethod
    */
    public void ClearHiddenCategoryNames()
    {
        m_HiddenCategories = null;
    }
}
