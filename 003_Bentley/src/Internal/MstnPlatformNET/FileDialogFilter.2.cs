using Bentley.Internal.MstnPlatformNET;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Class that provides an extension filter for OpenFileDialog
    /// </summary>
    public partial class FileDialogFilter
    {
        #region Private Members
        private string _filter;
        private string _filterSeed;
        #endregion

        #region Public Properties
        /// <summary>
        /// Get all supported file extensions for the OpenFileDialog
        /// </summary>
        public string Filter
        {
            get
            {
                // ** Filter has not been set, so query for supported formats
                if (_filter == null)
                {
                    _filter = GetFilter ();
                }

                return _filter;
            }
        }

        /// <summary>
        /// Get the supported extensions that can be copied
        /// </summary>
        public string SeedFilter
        {
            get
            {
                // ** Seed filter has not been set, so query for supported formats
                if (_filterSeed == null)
                {
                    _filterSeed = GetSeedFilter ();
                }

                return _filterSeed;
            }
        }
        #endregion

        #region Public Static Private Methods
        /// <summary>
        /// Check whether a file's extension is acceptable for the dialog by ID
        /// </summary>
        /// <param name="dgnFileFormat">The file's format</param>
        /// <param name="microStationDialogId">MicroStation's fileDialogID</param>
        /// <param name="defFileId">MicroStation's defFileId</param>
        /// <returns>True if acceptable, false otherwise</returns>
        static private bool AcceptableFormatForDialog (Bentley.DgnPlatform.DgnFileFormatType dgnFileFormat, int microStationDialogId, int defFileId)
        {
            // Check if the dialog is the seed file dialog
            // In this case DgnV7 is not acceptable
            if (-139 == microStationDialogId)
                return Bentley.DgnPlatform.DgnFileFormatType.V7 != dgnFileFormat;

            // Check if the default file type in MicroStation is DGN
            if (-107 == defFileId)
                return Bentley.DgnPlatform.DgnFileFormatType.V7 != dgnFileFormat;

            return true;
        }
        #endregion
    }
}
