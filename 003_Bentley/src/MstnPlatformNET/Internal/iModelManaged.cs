/*
 * Plain holder for an iModel's descriptive fields, including owner and URL, all stored as strings.
 * The constructor sets none of them.
 */
using Bentley.MstnPlatformNET;
using System.Net.Http;
using Newtonsoft.Json;

namespace Bentley.MstnPlatformNET.Internal
    {
    public class iModelManaged
        {
        public string Name;
        public string Description;
        public string Id;
        public string Date;
        public string Owner;
        public string URL;

        public iModelManaged() { }
        };
    }
