/*
 * Carries the indexer's reported state as a data contract. QueueLength is the only DataMember, so
 * it is the only value serialized, and the ExtensionDataObject keeps unknown members so they are
 * written back unchanged.
 */
using System.Runtime.Serialization;

namespace Bentley.DgnIndexer
{
    [DataContract]
    internal class DgnIndexerStatus : IExtensibleDataObject
    {
        int m_queueLength;
        int m_indexSize;

        ExtensionDataObject m_extensionDataObject;

        public virtual ExtensionDataObject ExtensionData
        {
            get
            {
                return m_extensionDataObject;
            }
            set
            {
                m_extensionDataObject = value;
            }
        }

        [DataMember]
        public virtual int QueueLength
        {
            get
            {
                return m_queueLength;
            }

            set
            {
                m_queueLength = value;
            }
        }
    }
} //namespace Bentley.DgnIndexer
