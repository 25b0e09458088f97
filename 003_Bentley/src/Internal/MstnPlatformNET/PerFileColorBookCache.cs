/*
 * Fills the colour book cache of a design file: each colour book the host offers, by name, with its
 * entries (a name and a colour each) in their order within the book. A cache made without filling
 * holds no dictionary.
 */
using System.Collections.Generic;

namespace Bentley.Internal.MstnPlatformNET
    {
    partial class PerFileColorBookCache
        {
        internal unsafe PerFileColorBookCache (Bentley.DgnPlatformNET.DgnFile dgnfile, bool fillCache)
            {
            if (!fillCache)
                return;
            m_AvailableColorBookDictionary = new Dictionary<string, List<Bentley.DgnPlatformNET.ColorBookEntry>> ();
            using (ColorBookEnumerator books = new ColorBookEnumerator ())
                while (books.MoveNext ())
                    {
                    string name = books.Current.Name;
                    global::ColorBook* book = global::Module1.ColorBook_open (name);
                    if (null == book)
                        continue;
                    List<Bentley.DgnPlatformNET.ColorBookEntry> entries = new List<Bentley.DgnPlatformNET.ColorBookEntry> ();
                    for (int index = 0; index < global::Module1.colorBook_getEntryCount (book); index++)
                        {
                        object[] entry = global::Module1.ColorBook_entry (book, index);
                        entries.Add (new Bentley.DgnPlatformNET.ColorBookEntry ((string)entry[0], System.Drawing.Color.FromArgb ((int)entry[1], (int)entry[2], (int)entry[3])));
                        }
                    global::Module1.colorBook_destroy (book, 1);
                    m_AvailableColorBookDictionary[name] = entries;
                    }
            }
        }
    }
