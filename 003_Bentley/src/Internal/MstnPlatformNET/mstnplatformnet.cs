/*
 * Caches, for each design file, a dictionary that maps a colour book name to its list of entries,
 * and answers lookups from that dictionary. ColorBookHelper is the public face, and each of its
 * calls goes through PerFileColorBookCache.GetForFile. GetForFile finds the cache stored on the
 * DgnFile as application data under one fixed key, or builds and stores a new one. A null file
 * means the session's active file. Setting regenerateCache, or calling
 * ClearCachedColorBookDictionary, detaches the stored cache and disposes it when it is disposable.
 */
using System;
using System.Collections.Generic;
using Bentley.MstnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
    {
        public class ColorBookHelper
            {
            /// <summary>
            /// Returns the cached dictionary itself, so later lookups on the same file see the same
            /// object; returns null when no file is given and none is active.
            /// </summary>
            public static Dictionary<string, System.Collections.Generic.List<Bentley.DgnPlatformNET.ColorBookEntry>> GetAvailableColorBookDictionary (Bentley.DgnPlatformNET.DgnFile dgnfile, Boolean regenerateCache)
                {
                PerFileColorBookCache theCache = PerFileColorBookCache.GetForFile (dgnfile, regenerateCache);
                if (null == theCache)
                    {
                    return null;
                    }
                return theCache.ColorBookDictionary;
                }

            /// <summary>
            /// Gets the list of entries in a particular ColorBook
            /// </summary>
            /// <param name="dgnfile">the DgnFile in which to look for the ColorBook</param>
            /// <param name="colorBookName">the name of the ColorBook of interest</param>
            /// <param name="regenerateCache">To discard the cached table for the ColorBooks in this DgnFile and rebuild the table</param>
            /// <returns>Returns a list of ColorBookEntries that the specified ColorBook has, or null if failed/nothing found.</returns>
            public static List<Bentley.DgnPlatformNET.ColorBookEntry> GetAvailableColorBookEntries (Bentley.DgnPlatformNET.DgnFile dgnfile, string colorBookName, Boolean regenerateCache)
                {
                // A null, empty or whitespace-only name returns null before any cache is built or
                // regenerated, even when regenerateCache is true.
                if (string.IsNullOrWhiteSpace (colorBookName))
                    {
                    return null;
                    }

                List<Bentley.DgnPlatformNET.ColorBookEntry> cbist = null;
                PerFileColorBookCache theCache = PerFileColorBookCache.GetForFile (dgnfile, regenerateCache);
                if (null != theCache && null != theCache.ColorBookDictionary)
                    {
                    // A name that is not in the dictionary leaves cbist null, so the caller gets
                    // null both for a missing book and for a missing cache.
                    theCache.ColorBookDictionary.TryGetValue (colorBookName, out cbist);
                    }

                return cbist;
                }

            /// <summary>
            /// Dropping the cache makes the next lookup on that file build a new one.
            /// </summary>
            public static void ClearCachedColorBookDictionary (Bentley.DgnPlatformNET.DgnFile dgnfile)
                {
                PerFileColorBookCache.RemoveFromFile (dgnfile);
                }
            }

        partial class PerFileColorBookCache
            {
                /// <summary>
                /// Key under which each DgnFile stores its cache; GetForFile and RemoveFromFile
                /// must use the same key.
                /// </summary>
                static readonly string AppDataKey = ("PerFileColorBookCache");

                private Dictionary<string, System.Collections.Generic.List<Bentley.DgnPlatformNET.ColorBookEntry>> m_AvailableColorBookDictionary;
                internal Dictionary<string, System.Collections.Generic.List<Bentley.DgnPlatformNET.ColorBookEntry>> ColorBookDictionary
                    {
                    get { return m_AvailableColorBookDictionary; }
                    }

                /// <summary>
                /// Returns the stored cache when one exists and regeneration is not requested;
                /// otherwise it builds a fresh cache and stores it on the file. For example, with
                /// regenerateCache false, a second call on the same file returns the object made by
                /// the first call.
                /// </summary>
                internal static PerFileColorBookCache GetForFile (Bentley.DgnPlatformNET.DgnFile dgnfile, Boolean regenerateCache)
                    {
                    if (null == dgnfile)
                        {
                        // A null file falls back to the active file; when there is no active file
                        // there is nothing to attach a cache to.
                        dgnfile = Session.Instance.GetActiveDgnFile ();
                        if (null == dgnfile)
                            {
                            return null;
                            }
                        }

                    PerFileColorBookCache cacheForFile = dgnfile.FindApplicationData (AppDataKey) as PerFileColorBookCache;
                    if (null != cacheForFile)
                        {
                        if (regenerateCache)
                            {
                            // remove old cache and delete
                            dgnfile.RemoveApplicationData (AppDataKey);
                            // The cache is detached from the file before it is disposed, so
                            // FindApplicationData never hands out a disposed object.
                            System.IDisposable asDisposable = cacheForFile as System.IDisposable;
                            if (null != asDisposable)
                                {
                                asDisposable.Dispose ();
                                }
                            cacheForFile = null;
                            }
                        else
                            {
                            return cacheForFile;
                            }
                        }

                    // fill new cache and add to file
                    cacheForFile = new PerFileColorBookCache (dgnfile, true);
                    // Storing the new cache on the file makes later calls with regenerateCache
                    // false reuse it.
                    dgnfile.SetApplicationData (AppDataKey, cacheForFile);

                    return cacheForFile;
                    }

            /// <summary>
            /// Uses the same null-file fallback as GetForFile; a file that has no cache is left
            /// unchanged.
            /// </summary>
            internal static void RemoveFromFile (Bentley.DgnPlatformNET.DgnFile dgnfile)
                {
                if (null == dgnfile)
                    {
                    dgnfile = Session.Instance.GetActiveDgnFile ();
                    if (null == dgnfile)
                        {
                        return;
                        }
                    }

                PerFileColorBookCache cache = dgnfile.FindApplicationData (AppDataKey) as PerFileColorBookCache;
                if (null != cache)
                    {
                    // remove old cache and delete
                    dgnfile.RemoveApplicationData (AppDataKey);
                    System.IDisposable asDisposable = cache as System.IDisposable;
                    if (null != asDisposable)
                        {
                        asDisposable.Dispose ();
                        }
                    }
                }
            }
    }
