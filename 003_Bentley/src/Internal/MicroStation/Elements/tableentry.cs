/*
 * ViewTypeData pairs a type string with an icon string. TableEntry is the Element base that
 * LineStyle and TextStyle derive from, and it declares write-only virtual Name and Description
 * setters for them to override.
 */
using System;

using Bentley.Ustn.Element;

namespace Bentley.Internal.MicroStation.Elements
    {
    public class ViewTypeData
        {
        /// <summary>
        /// These fields are public and writable even though the Type and Icon properties are
        /// get-only, so a value can change after construction.
        /// </summary>
        public string m_type;
        public string m_icon;
        public ViewTypeData(string type, string icon)
            {
            m_type = type;
            m_icon = icon;
            }
        public string Type
            {
            get
                {
                return m_type;
                }
            }
        public string Icon
            {
            get
                {
                return m_icon;
                }
            }
        }
    public class TableEntry : Element
        {
        unsafe internal TableEntry(ElemHandle* el, object parent) : base(el, parent)
            {
            }

        public virtual string Name
            {
            set
                {
                }
            }
        public virtual string Description
            {
            set
                {
                }
            }
        }
    }
