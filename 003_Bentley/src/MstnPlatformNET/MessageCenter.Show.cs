/*
 * The message kinds and alert choices of MessageCenter, and ShowMessage, which writes the message to
 * the host's message output and, with an alert box asked for, shows it in the host's alert box.
 */
namespace Bentley.MstnPlatformNET
{
    public enum MessageType
    {
        Error = 0,
        Info = 1,
        Debug = 2,
    }

    public enum MessageAlert
    {
        None = 0,
        ActivityLog = 1,
        ActivityLogAlertBox = 2,
    }

    public partial class MessageCenter
    {
        public unsafe void ShowMessage(MessageType messageType, string briefMessage, string detailedMessage, MessageAlert alertType)
        {
            string text = string.IsNullOrEmpty(detailedMessage) ? string.Format("{0}: {1}", messageType, briefMessage)
                                                                : string.Format("{0}: {1} ({2})", messageType, briefMessage, detailedMessage);
            fixed (char* p = text)
            {
                Module1.mdlOutput_statusU(p);
                if (MessageAlert.ActivityLogAlertBox == alertType)
                    Module1.mdlDialog_openAlert(p);
            }
        }
    }
}
