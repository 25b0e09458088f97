using System;
using System.Collections.Generic;
using Bentley.DgnPlatform;

namespace Bentley.Internal.MstnPlatformNET
{
    public partial class FileDialogFilter
    {
        const int SeedFileDialogId = -139;
        const int DesignFileDefFileId = -107;

        /// <summary>The OpenFileDialog filter of every file format the host opens.</summary>
        private static string GetFilter()
        {
            return FormatFilter(0, 0);
        }

        /// <summary>The OpenFileDialog filter of the formats the seed file dialog accepts for a design file.</summary>
        private static string GetSeedFilter()
        {
            return FormatFilter(SeedFileDialogId, DesignFileDefFileId);
        }

        static string FormatFilter(int microStationDialogId, int defFileId)
        {
            List<string> entries = new List<string>();
            DgnFileFormatType format;
            string description, pattern;
            for (int i = 0; Module1.mdlFileFormats_get(i, out format, out description, out pattern); ++i)
            {
                if (AcceptableFormatForDialog(format, microStationDialogId, defFileId))
                    entries.Add(description + " (" + pattern + ")|" + pattern);
            }
            return String.Join("|", entries);
        }
    }
}
