/*
 * The colour book enumerator walks the two colour books the CadHost stub lists, Basic then Greys,
 * and can reset to the start.
 */
using System.Collections.Generic;
using Bentley.Internal.MstnPlatformNET;
using Xunit;

// The newer generation's colour book enumerator over the host's colour book list.
public class ColorBookTests
{
    public ColorBookTests() { CadHost.Host.Start(); }

    [Fact]
    public void EnumeratorWalksTheHostsColorBooksAndResets()
    {
        using (var books = new ColorBookEnumerator())
        {
            List<string> names = new List<string>();
            while (books.MoveNext())
            {
                // CurrentIndex equals the number of books already read: 0 on the first, 1 on the
                // second.
                Assert.Equal(names.Count, books.CurrentIndex);
                names.Add(books.Current.Name);
            }
            Assert.Equal(new[] { "Basic", "Greys" }, names);
            Assert.Equal(2, books.Count);
            // After MoveNext returns false, Current is null; Reset puts the enumerator back before
            // the first book, so the next MoveNext yields Basic again.
            Assert.Null(books.Current);

            books.Reset();
            Assert.True(books.MoveNext());
            Assert.Equal("Basic", books.Current.Name);
        }
    }
}
