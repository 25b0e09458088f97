/*
 * Plain holder for one version's descriptive fields, all kept as strings, including the date. The
 * constructor leaves every field null.
 */
using Bentley.MstnPlatformNET;

namespace Bentley.MstnPlatformNET.Internal
    {
    public class VersionManaged
        {
        public string Name;
        public string Description;
        public string Id;
        public string Date;
        public string ChangesetId;
        public string UserCreated;

        public VersionManaged() { }
        };
    }
