namespace Bentley.Internal.MstnPlatformNET
    {
    /// <summary>
    /// Model for holding that represents attributes of a single MRU queue entry.  
    /// A "label" is like it sounds: the readable name of a task/command. An "XCommandID" is not for human
    /// consumption. However, the "XcommandId" and the "label" may be exactly the same, in the case that
    /// there is no placecommand hooked up to activate the "task" given the xcID. 
    /// </summary>
    public class MRUItemModel
        {
        private string m_mruLabel;
        private string m_mruXCommandId;

        /// <summary>
        /// Initialize an MRU Item Model, so that it contains a default label and commandID. This default
        /// constructor does NOT use the MRUQueue at all.
        /// </summary>
        public MRUItemModel(string label, string xcommandId)
            {
            this.m_mruLabel = label;
            this.m_mruXCommandId = xcommandId;
            }

        /// <summary>
        /// Get the readable label associated with this MRU entry.
        /// </summary>
        public string GetLabel ()
            {
            return m_mruLabel;
            }

        /// <summary>
        /// Get the XCommandID of the command/task associated with the queue entry.
        /// </summary>
        public string GetXCommandId ()
            {
            return m_mruXCommandId;
            }
        }
    }
