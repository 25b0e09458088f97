/*
 * Supplies file dialog filter strings, each computed once on first read and then cached in a
 * private field. It also decides whether a design file format may be offered to a given dialog.
 */
using System;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using Bentley.MstnGeneral;
using System.Runtime.InteropServices;
using Bentley.DgnPlatform;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Represents a class for file dialog filters.
    /// </summary>
    public partial class FileDialogFilter
    {
        #region Public members and methods

        /// <summary>
        /// Represents the default constructor for Bentley.Internal.MstnPlatformNET.FileDialogFilter
        /// </summary>
        public FileDialogFilter()
        {
        }

        /// <summary>
        /// Gets the file filter.
        /// </summary>
        public string Filter
        {
            get
            {
                // GetFilter runs only while _filter is null, so the first read pays the cost and
                // later reads return the cached string.
                if (null == this._filter)
                {
                    this._filter = GetFilter();
                }
                System.GC.KeepAlive(this);
                return this._filter;
            }
        }

        /// <summary>
        /// Gets the seed file filter.
        /// </summary>
        public string SeedFilter
        {
            get
            {
                // Uses the same caching as Filter but keeps its result separately in _filterSeed.
                if (null == this._filterSeed)
                {
                    this._filterSeed = GetSeedFilter();
                }
                System.GC.KeepAlive(this);
                return this._filterSeed;
            }
        }
        #endregion

        #region Private members and methods

        private string _filter;

        private string _filterSeed;

        [return: MarshalAs(UnmanagedType.U1)]
        private static bool AcceptableFormatForDialog(DgnFileFormatType dgnFileFormat, int microStationDialogId, int defFileId)
        {
            // The dialog id is tested first, so for -139 the result is decided here whatever
            // defFileId is. For example, dialog -139 with format 8 returns false, and dialog -139
            // with any other format returns true.
            if (-139 == microStationDialogId)
            {
                byte num;
                if (dgnFileFormat == (DgnFileFormatType)8)
                {
                    num = 0;
                }
                else
                {
                    num = 1;
                }

                return num != 0;
            }

            // Reached only when the dialog id is not -139. With definition id -107, format 8 is
            // refused and any other format is accepted; for example, dialog 5, definition -107 and
            // format 3 returns true.
            if (-107 == defFileId)
            {
                byte num2;
                if (dgnFileFormat == (DgnFileFormatType)8)
                {
                    num2 = 0;
                }
                else
                {
                    num2 = 1;
                }

                return num2 != 0;
            }

            // Every other combination of dialog id and definition id accepts all formats.
            return true;
        }
        #endregion
    }
}
