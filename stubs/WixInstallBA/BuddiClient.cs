// Stand-in for the maker's URL-discovery service client (Bentley.InstllFramework.Common.BuddiClient): it resolves URL
// names from a local table, the file BuddiUrls.txt ("Name=URL" lines) beside this assembly; an unknown name gives null.
using System.IO;

namespace Bentley.InstllFramework.Common
{
    public class BuddiClient
    {
        /// <param name="region">The service region; the local table serves every region.</param>
        public BuddiClient(int region)
        {
        }

        public string GetUrl(string name)
        {
            string table = Path.Combine(Path.GetDirectoryName(typeof(BuddiClient).Assembly.Location), "BuddiUrls.txt");
            if (!File.Exists(table))
                return null;
            foreach (string line in File.ReadAllLines(table))
            {
                string[] pair = line.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim() == name)
                    return pair[1].Trim();
            }
            return null;
        }
    }
}
