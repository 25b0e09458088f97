// Stand-in for the CAD host maker's general managed library: deleting a folder with retries.
using System.IO;
using System.Threading;

namespace Bentley.General
{
    public static partial class FileUtilities
    {
        /// <summary>Deletes a folder, trying again (up to maxTries, waiting waitSeconds) while it is in use.</summary>
        public static void DeleteFolder(string path, bool recursive, int waitSeconds, int maxTries)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    Directory.Delete(path, recursive);
                    return;
                }
                catch (IOException)
                {
                    if (attempt >= maxTries)
                        throw;
                    Thread.Sleep(waitSeconds * 1000);
                }
            }
        }
    }
}
