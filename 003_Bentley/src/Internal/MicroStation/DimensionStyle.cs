using System;
using System.Diagnostics.CodeAnalysis;
using Bentley.Ustn;
using Bentley.MicroStation.Exceptions;
namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// Provides easy access to formatting information for use in creation of linear dimensions
    /// </summary>
    public partial class DimensionStyle : IDisposable
    {
        #region Members
        /// <summary>
        /// The native pointer.
        /// </summary>
        unsafe private dgndimstyle* m_style;
        /// <summary>
        /// Whether we own this instance.
        /// </summary>
        private bool m_owned = false;
        #endregion
       
        /// <summary>
        /// Constructor based upon the data IntPtr.
        /// </summary>
        unsafe public DimensionStyle(IntPtr dataPtr)
        {
            m_style = (dgndimstyle*)dataPtr.ToPointer();
        }
        /// <summary>
        /// Constructor based upon the dgndimstyle pointer.
        /// </summary>
        unsafe public DimensionStyle(dgndimstyle* style)
        {
            m_style = style;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        unsafe public DimensionStyle() 
        {
        }
        
        /// <summary>
        /// Is this the Active dimstyle or some other style?
        /// </summary>
        /// <returns>True if this is the Active dimstyle, else false.</returns>
        unsafe public bool IsActive()
        {
            return (NativeMethods.mdlDimStyle_isActive(m_style) != 0) ? true : false;
        }
        /// <summary>
        /// use the active dimension formatting settings on the current file
        /// </summary>
        unsafe static public DimensionStyle ActiveSetting()
        {
            //return a dimension style containing the active settings for the first model of the file
            return new DimensionStyle(NativeMethods.mdlDimStyle_getActive());
        }
        /// <summary>
        /// save settings to the element
        /// </summary>
        unsafe public void Save()
        {
            //can save this style to its file if it is not the current active dim style
            if (NativeMethods.mdlDimStyle_isActive(m_style) == 0)
            {
                MdlInteropException.HandleStatus(NativeMethods.mdlDimStyle_replace(m_style, 0, NativeMethods.mdlDimStyle_getModelRef(m_style)));
            }
            //else its the active dim style, no element to access or save with
        }
        #region IDisposable

        /// <summary>
        /// Implement the Dispose() function to support IDisposable pattern.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable
    }
}
