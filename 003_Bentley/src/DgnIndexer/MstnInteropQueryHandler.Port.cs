/*
 * The port of the index servers the interop query handler connects to: the CAD host's configuration
 * variable MS_DGNINDEXER_PORT (0, which no server listens on, when it is not set).
 */
namespace Bentley.DgnIndexer
{
    using System;

    public partial class MstnInteropQueryHandler
    {
        private int GetConnectionPort ()
        {
            int port;
            return Int32.TryParse (Environment.GetEnvironmentVariable ("MS_DGNINDEXER_PORT"), out port) ? port : 0;
        }
    }
}
