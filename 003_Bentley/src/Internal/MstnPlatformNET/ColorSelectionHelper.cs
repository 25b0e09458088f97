using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using Bentley.ECObjects.Schema;
using Bentley.Windowing;
using System.Windows.Forms;
using Bentley.GeometryNET;

namespace Bentley.Internal.MstnPlatformNET
	{
    /// <summary>Holds a cache of the available color books and their entries for the current DgnFile.</summary>
    internal partial class PerFileColorBookCache
    {
        private Dictionary<string, List<ColorBookEntry>> m_AvailableColorBookDictionary;       // maps color book name to book

        internal Dictionary<string, List<ColorBookEntry>> ColorBookDictionary { get { return m_AvailableColorBookDictionary; } }

        // Attach a PERFILECOLORBOOKCACHE to the specified, returns non-null if successfully attached and leaves instance uninitialized
        internal static PerFileColorBookCache GetForFile(DgnFile dgnfile, bool regenerateCache)
        {
            if (null == dgnfile)
            {
                dgnfile = Session.Instance.GetActiveDgnFile();
                if (null == dgnfile)
                {
#if DEBUG
                    Trace.WriteLine("No active(with focus) file to extract color book data from!");
#endif
                    return null;
                }
            }

            PerFileColorBookCache colorBookCache = dgnfile.FindApplicationData(AppDataKey) as PerFileColorBookCache;
            if (null != colorBookCache)
            {
                if (regenerateCache)
                {
                    dgnfile.RemoveApplicationData(AppDataKey);
                    IDisposable disposeCache = colorBookCache as IDisposable;
                    if (null != disposeCache)
                        disposeCache.Dispose();
                    colorBookCache = null;      // have removed the cache so we need to create it anew
                }
            }

            if (null == colorBookCache)
            {
                colorBookCache = new PerFileColorBookCache(dgnfile, true);
                dgnfile.SetApplicationData(AppDataKey, colorBookCache);
            }

            return colorBookCache;
        }

        internal static void RemoveFromFile(DgnFile dgnfile)
        {
            if (null == dgnfile)
            {
                dgnfile = Session.Instance.GetActiveDgnFile();
                if (null == dgnfile)
                    return;
            }

            PerFileColorBookCache colorBookCache = dgnfile.FindApplicationData(AppDataKey) as PerFileColorBookCache;
            if (null != colorBookCache)
            {
                dgnfile.RemoveApplicationData(AppDataKey);
                IDisposable disposeCache = colorBookCache as IDisposable;
                if (null != disposeCache)
                    disposeCache.Dispose();
            }
        }

        private static readonly String AppDataKey = "PerFileColorBookCache";

    }   // PerFileColorBookCache

    /// <summary>Utility to equip access to color book details.</summary>
    public class ColorBookHelper
    {
        /// <summary>Get a dictionary of color book name mapped to the dictionary of entries in the book contained within the specified DGN file.</summary>
        /// <param name="dgnfile">The DGN file to find color books for.</param>
        /// <param name="regenerateCache">In most cases we want to use a cached color book dictionary. However, if there are books added or removed from the reference files we want to 
        /// forcibly update it.</param>
        /// <returns>A dictionary holding the color book entries mapped to a given color book name for the specified DGN file, or null if no DGN file is available.</returns>
        public static Dictionary<string, List<ColorBookEntry>> GetAvailableColorBookDictionary(DgnFile dgnfile, bool regenerateCache)
        {
            PerFileColorBookCache cache = PerFileColorBookCache.GetForFile(dgnfile, regenerateCache);
            if (null == cache)
                return null;

            return cache.ColorBookDictionary;
        }

        /// <summary>Get a list of the color book entries contained in a color book ordered by index within the book. Note that these items include the color itself and a 
        /// user visible name for the color.</summary>
        /// <param name="dgnfile">The DGN file to find color books for.</param>
        /// <param name="colorBookName">The name of a color book.</param>
        /// <param name="regenerateCache">In most cases we want to use a cached color book dictionary. However, if there are books added or removed from the reference files we want to 
        /// forcibly update it.</param>
        /// <returns>List containing the color book entries, ordered by index within the book, or null if the book name is empty or the book is not found.</returns>
        public static List<ColorBookEntry> GetAvailableColorBookEntries(DgnFile dgnfile, string colorBookName, bool regenerateCache)
        {
            if (string.IsNullOrWhiteSpace(colorBookName))
                return null;

            var colorEntries = new List<ColorBookEntry>();
            PerFileColorBookCache cache = PerFileColorBookCache.GetForFile(dgnfile, regenerateCache);
            if ((null != cache) && (null != cache.ColorBookDictionary))
                cache.ColorBookDictionary.TryGetValue(colorBookName, out colorEntries);
            return colorEntries;
        }

        /// <summary>Eliminate any cached color book information already found in the specified file. The information is regenerated next time its needed.</summary>
        /// <param name="dgnfile">The file to find and remove a cache of color book data.</param>
        public static void ClearCachedColorBookDictionary(DgnFile dgnfile)
        {
            PerFileColorBookCache.RemoveFromFile(dgnfile);
        }
    }   // ColorBookHelper
}       // end namespace
