/*
 * The file list member the data tree processors call that the list's file does not hold: adding the
 * DGN libraries a selector picks.
 */
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
{
    public static class FileNameListDgnLib
    {
        /// <summary>Adds each DGN library of the selector that the list does not hold yet.</summary>
        public static void LoadUsingDgnLibSelector(this FileNameList list, DgnLibSelector selector)
        {
            foreach (Bentley.DgnPlatformNET.DgnFile library in new DgnLibIterator(selector))
            {
                if (null == list.FindByName(library.GetFileName()))
                    list.Add(new FileName(library.GetFileName()));
            }
        }
    }
}
