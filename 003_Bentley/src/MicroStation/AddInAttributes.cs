using System;

namespace Bentley.MicroStation
    {
    /// <summary>
    /// The AddInAttribute is the primary carrier for all 
    /// declarative MicroStation information
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=false)]
    public class AddInAttribute : Attribute
        {
        /// <summary>
        /// Gets/Sets the name of the key-in tree to create
        /// </summary>
        /// <returns>
        /// The name of the key-in tree
        /// </returns>
        public string KeyinTree
            {
            get
                {
                return m_keyInTreeName;
                }
            set
                {
                m_keyInTreeName = value;
                }
            }
            
        /// <summary>
        /// Gets/Sets the MDLTask id
        /// </summary>
        public virtual string MdlTaskID
            {
            get
                {
                return m_mdlTaskID;
                }
            set
                {
                if (value.Length >= 16) 
                    {
                    // MdlTaskIDs can only hold 16 bytes including the null terminator
                    value = value.Substring(0,15);
                    }
                m_mdlTaskID = value.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                }            
            }

        /// <summary>
        /// Gets/Sets the password for derivitive gating
        /// </summary>
        public string Password
            {
            get
                {
                return m_derivitivePassword;
                }
            set
                {
                m_derivitivePassword = value;
                }
            }
            
        /// <summary>
        /// Gets whether the application type was set.
        /// </summary>
        /// <returns>
        /// True if the application type was specified. 
        /// </returns>
        internal virtual bool ApplicationTypeSpecified
            {
                get
                {
                return m_applicationTypeSpecified;
                }
            }
        public MdlApplicationType ApplicationType
            {                
            get
                {
                return m_applicationType;
                }
            set
                {
                m_applicationTypeSpecified = true;
                m_applicationType = value;
                }
            }

        private string          m_keyInTreeName;
        private string          m_mdlTaskID;
        private string          m_derivitivePassword;
        private bool            m_applicationTypeSpecified;
        private MdlApplicationType   m_applicationType;
        

        public AddInAttribute()
            {
            }
            
        }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false, Inherited=false)]
    public class AddInClassAttribute : Attribute
        {

        /// <summary>
        /// Name of BMA to load 
        /// </summary>
        public virtual string ClassName
            {
            get
                {
                return m_className;
                }
            set
                {
                m_className = value;
                }
            }

        private string       m_className;

        public AddInClassAttribute()
            {
            }
        }

    /// <summary>
    /// connection between addin methods and their call style
    /// </summary>
    public class NamedArgument
        {
        /// <summary>
        /// method name
        /// </summary>
        public string Name;
        /// <summary>
        /// method argument
        /// </summary>
        public object Argument;
        }

    /// <summary>
    /// Attribute that is applied to a Type that controls whether or not an instance
    /// of the class will be marked as being created on load
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=false)]
    public class InstanceOnLoadAttribute: Attribute
        {
        }

    }
