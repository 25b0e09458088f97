using System.Runtime.InteropServices;

using Bentley.DgnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
{
    /// <summary>
    /// Interface to manage MicroStation StartScreen.
    /// </summary>
    public interface IStartScreenApp
    {
        /// <summary>
        /// Shows this instance.
        /// </summary>
        void Show();

        /// <summary>
        /// Determines whether this instance is open.
        /// </summary>
        /// <returns><c>true</c> if this instance is open; otherwise, <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsOpen();
    }

    /// <summary>
    /// Interface to manage MicroStation around StartScreen.
    /// </summary>
    public interface IStartScreenCore
    {
        /// <summary>
        /// Sets the start screen app.
        /// </summary>
        /// <param name="startScreenApp">The start screen app.</param>
        void SetStartScreenApp(IStartScreenApp startScreenApp);

        /// <summary>
        /// Opens the moniker and model.
        /// </summary>
        /// <param name="moniker">The moniker.</param>
        /// <param name="modelName">Name of the model.</param>
        /// <param name="openAsReadOnly">if set to <c>true</c> open read only.</param>
        /// <param name="quickLoadRef">True to force quick load of references</param>
        void OpenMonikerAndModel(DgnDocumentMoniker moniker, string modelName, [MarshalAs(UnmanagedType.U1)] bool openAsReadOnly, [Optional] bool? quickLoadRef);

        /// <summary>
        /// Opens the file from seed.
        /// </summary>
        /// <param name="moniker">The moniker.</param>
        void OpenFileFromSeed(DgnDocumentMoniker moniker);

        /// <summary>
        /// Determines whether [is application set].
        /// </summary>
        /// <returns><c>true</c> if [is application set]; otherwise, <c>false</c>.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsAppSet();
    }
}
