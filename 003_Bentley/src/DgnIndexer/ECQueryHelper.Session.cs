/*
 * The members of ECQueryHelper that its file uses but does not hold: the path resolution ahead of the
 * directory-map lookup (configuration variables expanded, forward slashes as backslashes), and the
 * handler for a server channel that closes, which drops this host's helper from the interop query
 * handler's cache so that the next connection attaches anew.
 */
using System;

namespace Bentley.DgnIndexer
{
    partial class ECQueryHelper
    {
        private void GetResolvedPath(ref string pathResolved, string path)
        {
            pathResolved = String.IsNullOrEmpty(path) ? path : Environment.ExpandEnvironmentVariables(path).Replace('/', '\\');
        }

        private void ConnectionClosing(Object sender, EventArgs ev)
        {
            MstnInteropQueryHandler.GetInstance().RemoveConnection(m_hostname);
        }
    }
}
