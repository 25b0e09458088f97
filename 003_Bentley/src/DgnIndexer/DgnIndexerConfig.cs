/*
 * Declares the serializable shape of the indexer settings. A DgnIndexerConfig holds a connection
 * string, a location, a version number, a list of extensions and an array of DirectoryMapEntry
 * items, each pairing a local directory with an UncName and a recursion flag. Both classes are
 * data contracts, so a DataContractSerializer reads and writes only the properties marked
 * DataMember, through their getters and setters. Each class also keeps an ExtensionDataObject, so
 * members it does not know survive a read followed by a write.
 */
using System;
using System.Runtime.Serialization;

namespace Bentley.DgnIndexer
{
    /// <summary>
    /// Members missing from the input keep their defaults: null for the two strings and false for
    /// IsRecursive.
    /// </summary>
    [DataContract]
    internal class DirectoryMapEntry : IExtensibleDataObject
    {
        string m_localDirectory;
        string m_uncName;
        bool m_isRecursive;

        [DataMember]
        public virtual string LocalDirectory
        {
            get
            {
                return m_localDirectory;
            }

            set
            {
                m_localDirectory = value;
            }
        }

        [DataMember]
        public virtual string UncName
        {
            get
            {
                return m_uncName;
            }

            set
            {
                m_uncName = value;
            }
        }

        [DataMember]
        public virtual bool IsRecursive
        {
            get
            {
                return m_isRecursive;
            }

            set
            {
                m_isRecursive = value;
            }
        }

        /// <summary>
        /// On read, the serializer fills this with any unrecognised members and writes them back on
        /// save; it needs no DataMember because IExtensibleDataObject covers it.
        /// </summary>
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
    }


    [DataContract]
    internal class DgnIndexerConfig : IExtensibleDataObject
    {
        string m_connectionString;
        int m_version;
        /// <summary>
        /// This is null when the input has no DirectoryMap element, and an empty array when the
        /// element is present but empty, so callers must handle both cases before looping.
        /// </summary>
        DirectoryMapEntry[] m_directoryMap;
        string m_location;
        string[] m_extensionList;


        [DataMember]
        public virtual string ConnectionString
        {
            get
            {
                return m_connectionString;
            }

            set
            {
                m_connectionString = value;
            }
        }

        [DataMember]
        public virtual string Location
        {
            get
            {
                return m_location;
            }

            set
            {
                m_location = value;
            }
        }

        /// <summary>
        /// Nothing here checks this value, and a missing element reads as 0.
        /// </summary>
        [DataMember]
        public virtual int Version
        {
            get
            {
                return m_version;
            }

            set
            {
                m_version = value;
            }
        }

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
        public virtual DirectoryMapEntry[] DirectoryMap
        {
            get
            {
                return m_directoryMap;
            }
            set
            {
                m_directoryMap = value;
            }
        }

        [DataMember]
        public virtual string[] ExtensionList
        {
            get
            {
                return m_extensionList;
            }
            set
            {
                m_extensionList = value;
            }
        }
    }
}
