/*
 * Routes error, info and debug messages through one ShowMessage call, and a lazily created single
 * instance is the entry point. Each severity has two overloads: one takes a MessageAlert directly,
 * and the other maps a bool to a MessageAlert.
 */
namespace Bentley.MstnPlatformNET
{
    /// <summary>
    /// Provides a managed interface for display of drop-down error dialogs that can provie detailed
    /// error information in addition to the error message.
    /// </summary>
    public partial class MessageCenter
    {
        static MessageCenter s_Instance = null;

        private MessageCenter()
        {
        }

        public static MessageCenter Instance
        {
            get
            {
                // Created on first access and reused after that; the constructor is private, so
                // this property is the only way to get an instance.
                if (null != s_Instance)
                {
                    return s_Instance;
                }

                s_Instance = new MessageCenter();

                return s_Instance;
            }
        }

        public string StatusCommand
        {
            get
            {
                // Always the empty string; this class tracks no status.
                return string.Empty;
            }
        }

        public void ShowErrorMessage(string briefMessage, string detailedMessage, bool openAlertBox)
        {
            // false maps to ActivityLog and true maps to ActivityLogAlertBox; the other bool
            // overloads use the same mapping.
            MessageAlert alertType = (openAlertBox == false) ? MessageAlert.ActivityLog : MessageAlert.ActivityLogAlertBox;

            this.ShowMessage(MessageType.Error, briefMessage, detailedMessage, alertType);
        }

        /// <summary>
        /// Passes alertType through unchanged, for callers that need a value other than the two the
        /// bool overload can choose.
        /// </summary>
        public void ShowErrorMessage(string briefMessage, string detailedMessage, MessageAlert alertType)
        {
            this.ShowMessage(MessageType.Error, briefMessage, detailedMessage, alertType);
        }

        public void ShowInfoMessage(string briefMessage, string detailedMessage, bool openAlertBox)
        {
            MessageAlert alertType = (openAlertBox == false) ? MessageAlert.ActivityLog : MessageAlert.ActivityLogAlertBox;

            this.ShowMessage(MessageType.Info, briefMessage, detailedMessage, alertType);
        }

        public void ShowInfoMessage(string briefMessage, string detailedMessage, MessageAlert alertType)
        {
            this.ShowMessage(MessageType.Info, briefMessage, detailedMessage, alertType);
        }

        public void ShowDebugMessage(string briefMessage, string detailedMessage, bool openAlertBox)
        {
            MessageAlert alertType = (openAlertBox == false) ? MessageAlert.ActivityLog : MessageAlert.ActivityLogAlertBox;

            this.ShowMessage(MessageType.Debug, briefMessage, detailedMessage, alertType);
        }

        public void ShowDebugMessage(string briefMessage, string detailedMessage, MessageAlert alertType)
        {
            this.ShowMessage(MessageType.Debug, briefMessage, detailedMessage, alertType);
        }
    }
}
