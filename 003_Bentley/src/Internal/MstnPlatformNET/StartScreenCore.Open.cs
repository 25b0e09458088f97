/*
 * The start screen's open requests (IStartScreenCore): the file the start screen application picked, or
 * the seed it picked, becomes the session's design file.
 */
using System.Runtime.InteropServices;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
{
    public partial class StartScreenCore
    {
        /// <summary>
        ///  Opens the moniker's file as the design file (the session opens a file whole: the model name,
        ///  read-only and quick-load requests are not kept).
        /// </summary>
        public virtual void OpenMonikerAndModel(DgnDocumentMoniker moniker, string modelName, [MarshalAs(UnmanagedType.U1)] bool openAsReadOnly, [Optional] bool? quickLoadRef)
        {
            Session.Instance.NewDesignFile(moniker.FileName);
        }

        /// <summary>
        ///  Opens a design file from the seed the moniker names.
        /// </summary>
        public virtual void OpenFileFromSeed(DgnDocumentMoniker moniker)
        {
            Session.Instance.NewDesignFile(moniker.FileName);
        }
    }
}
