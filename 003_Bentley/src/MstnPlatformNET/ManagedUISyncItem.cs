using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Runtime.InteropServices;
using Bentley.Internal.MstnPlatformNET;

namespace Bentley.MstnPlatformNET
{
    /// <summary>
    /// Class for specifing what UI Sync events should be handled
    /// </summary>
    public class UISyncInterest
    {
        /// <summary>
        /// member to store the sync group index
        /// </summary>
        private uint m_SyncGroupIndex;

        /// <summary>
        /// member to store the sync item mask
        /// </summary>
        private uint m_SyncItemMask;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="syncGroupIndex"></param>
        /// <param name="syncItemMask"></param>
        public UISyncInterest(uint syncGroupIndex, uint syncItemMask)
        {
            m_SyncGroupIndex = syncGroupIndex;
            m_SyncItemMask = syncItemMask;
        }
       

        /// <summary>
        /// Accessor for the sync group index member
        /// </summary>
        public uint SyncGroupIndex
        {
            get { return m_SyncGroupIndex; }
        }

        /// <summary>
        /// Accessor for the sync item mask member
        /// </summary>
        public uint SyncItemMask
        {
            get { return m_SyncItemMask; }
        }

        /// <summary>
        /// Users this interest spec indicate this event type is specified in the the corresponding group event mask?
        /// </summary>
        /// <param name="eventMasks"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsSpecifiedInEventMasks(uint[] eventMasks)
        {
            if( null == eventMasks)
                return false;
            if (m_SyncGroupIndex < 0 || m_SyncGroupIndex >= eventMasks.Length)
                return false;

            uint mask = eventMasks[m_SyncGroupIndex];
            if (0 == (mask & m_SyncItemMask))
                return false;

            // The event is defined in the dgn, we can now use it!
            return true;
        }
        /// <summary>
        /// Test for equivalent
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // Same instance is always equal
            if( (object)this == obj)
                return true;
            
            if( obj.GetType() != GetType() )
                return false;

          UISyncInterest p = obj as UISyncInterest;

          // Return true if mask and index match:
          return (m_SyncGroupIndex == p.m_SyncGroupIndex) && (m_SyncItemMask == p.m_SyncItemMask);
        }
        /// <summary>
        /// Generate the has code
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return m_SyncGroupIndex.GetHashCode() + m_SyncItemMask.GetHashCode();
        }
    };

    /// <summary>
    /// Class for specifing a list of UI Sync item events that will be managed
    /// </summary>
    public partial class UISyncInterestList
    {
        /// <summary>
        /// List of UI Sync interest items
        /// </summary>
        private System.Collections.Generic.List<UISyncInterest> m_syncInterests;

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source"></param>
        public UISyncInterestList( UISyncInterestList source )
        {
            m_syncInterests = new System.Collections.Generic.List<UISyncInterest>();
            if (null == source)
                return;

            foreach (UISyncInterest interestItem in source.m_syncInterests)
            {
                m_syncInterests.Add(interestItem);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public UISyncInterestList()
        {
            m_syncInterests = new System.Collections.Generic.List<UISyncInterest>();
        }

        /// <summary>
        /// Add an item of interest to the list of item(s) of interest managed by this UISyncManager
        /// 
        /// If the range of (group, item) values results in them being already managed by an earlier call to AddItemOrItemSetOfInterest,
        /// the additional items will be ignored.
        /// </summary>
        /// <param name="eventOfInterested"></param>
        public void AddSyncInterest(UISyncInterest eventOfInterested)
        {
            if (null == eventOfInterested)
                return;

            // Look thru the current collection for a match
            foreach( UISyncInterest item in m_syncInterests)
            {   if( (item.SyncGroupIndex == eventOfInterested.SyncGroupIndex)
                &&  (item.SyncItemMask == eventOfInterested.SyncItemMask))
                {   // Indicate the item already exists
                    return;
                }
            }

            // Add it to the existing list
            m_syncInterests.Add(eventOfInterested);
        }

        /// <summary>
        /// Get the combined events mask for a given sync group
        /// </summary>
        /// <param name="syncGroupIndex"></param>
        /// <returns></returns>
        public uint GetEventMask(uint syncGroupIndex)
        {
            uint rslt = 0;

            // Look for the target sync group and accumulate the mask bits for each such in the combined mask
            foreach( UISyncInterest item in m_syncInterests)
            {   if( item.SyncGroupIndex == syncGroupIndex)
                {   rslt |= item.SyncItemMask;
                }
            }

            // Return the combined event mask for the target sync group
            return rslt;
        }

        /// <summary>
        /// Returns true if any item in the interest list is specified in the dgn, otherwise returns false
        /// </summary>
        /// <param name="eventMasks">Array of event masks, indexed by group, one item per sync group</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ContainsInterestedEvent(uint[] eventMasks)
        {
            foreach( UISyncInterest item in m_syncInterests)
            {   if( item.IsSpecifiedInEventMasks(eventMasks))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Creates a new UISyncInterestList containing the contents of left and right UISyncInterestList
        /// </summary>
        /// <param name="left">Left UISyncInterestList</param>
        /// <param name="right">right UISyncInterestList</param>
        /// <returns>new UISyncInterestList</returns>
        public static UISyncInterestList Merge( UISyncInterestList left, UISyncInterestList right )
        {
            UISyncInterestList newList = new UISyncInterestList();
            if (null != left)
            {
                foreach (UISyncInterest leftItem in left.m_syncInterests)
                {
                    newList.m_syncInterests.Add(leftItem);
                }
            }

            if (null != right)
            {
                foreach (UISyncInterest rightItem in right.m_syncInterests)
                {
                    // Look for exact match
                    bool isMatched = false;
                    foreach (UISyncInterest newlistItem in newList.m_syncInterests)
                    {
                        if ((newlistItem.SyncGroupIndex == rightItem.SyncGroupIndex) && (newlistItem.SyncItemMask == rightItem.SyncItemMask))
                        {
                            isMatched = true;
                            break;
                        }
                    }

                    if (!isMatched)
                        newList.m_syncInterests.Add(rightItem);
                }
            }
            return newList;
        }

        /// <summary>
        /// Convert all items to a string
        /// </summary>
        /// <returns></returns>
        public string GetAsString()
        {
            string rslt = string.Empty;
            foreach( UISyncInterest item in m_syncInterests)
            {   string itemStg = UMDialogManager.GetSyncInterestAsString(item.SyncGroupIndex, item.SyncItemMask );
                if( !string.IsNullOrEmpty(itemStg))
                {   if( !string.IsNullOrEmpty(rslt) )
                    {   rslt = rslt + "|";  // Add a separator before the event item
                    }
                    rslt = rslt + itemStg;
                }
            }
            return rslt;
        }

        /// <summary>
        /// Write this object to xml
        /// </summary>
        /// <param name="xwriter"></param>
        public void WriteToXml(XmlWriter xwriter)
        {
            xwriter.WriteStartElement("SyncItemEvent");
            {
                xwriter.WriteString(GetAsString());
            }
            xwriter.WriteEndElement();
        }

        /// <summary>
        /// Create an object from a string
        /// </summary>
        /// <param name="maskSpec"></param>
        /// <returns></returns>
        public static UISyncInterestList CreateFromString( string maskSpec )
        {
            return CreateFromString(maskSpec, (UISyncInterestList)null);
        }
    };   
}
