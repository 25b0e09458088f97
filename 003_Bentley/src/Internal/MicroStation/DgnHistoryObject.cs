/*
 * Gives read access to the design-history revisions of a native DGN file: the author, note and
 * date of each revision, by index. Construction builds a native revision vector only when
 * designHistory_exists reports history for the file; otherwise the vector stays null and every
 * indexed accessor throws. Each accessor checks that the vector exists and that the index lies
 * from 0 to DesignHistoryRevisionCount - 1 before calling into the vector. Otherwise it raises the
 * MicroStation IndexOutOfRangeException.
 */
namespace Bentley.Internal.MicroStation
{
    using Bentley.MicroStation.Exceptions;
    using Bentley.Ustn;
    using System;
    using System.Runtime.CompilerServices;

    public partial class DgnHistoryObject
    {
        private unsafe RevisionInfoVector* m_revisionInfoVector;

        private unsafe void Initialize(Bentley.DgnFile* dgnFileObj)
        {
            // The vector is cleared first, so a file without history leaves it null, and the
            // accessors treat that as out of range.
            this.m_revisionInfoVector = null;
            if (Module1.designHistory_exists(dgnFileObj))
            {
                // The vector is allocated and built in place, and constructed becomes true only
                // after revisionInfoVector_construct returns, so an exception makes the finally
                // block free the memory. A null allocation leaves the vector null.
                RevisionInfoVector* memory = (RevisionInfoVector*) Module1.@new(4);
                RevisionInfoVector* vector = null;
                bool constructed = false;
                try
                {
                    if (memory != null)
                    {
                        vector = Module1.revisionInfoVector_construct(memory, dgnFileObj);
                    }
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete(memory);
                    }
                }
                this.m_revisionInfoVector = vector;
            }
        }

        public unsafe DgnHistoryObject(IntPtr dgnFileObj)
        {
            // The IntPtr must point at a native DgnFile; it is reinterpreted as that pointer
            // without any check.
            this.Initialize((Bentley.DgnFile*) dgnFileObj.ToPointer());
        }

        public unsafe DgnHistoryObject(Bentley.DgnFile* dgnFileObj)
        {
            this.Initialize(dgnFileObj);
        }

        private unsafe void CheckRevisionIndexInRange(int indexIn)
        {
            // With three revisions, indexes 0, 1 and 2 pass, while -1 and 3 throw.
            if ((null == this.m_revisionInfoVector) || ((indexIn < 0) || (indexIn >= this.DesignHistoryRevisionCount)))
            {
                throw new Bentley.MicroStation.Exceptions.IndexOutOfRangeException("Index to DesignHistoryObject is out of range.");
            }
        }

        [SpecialName]
        public unsafe string get_DesignHistoryRevisionAuthor(int indexIn)
        {
            if ((null != this.m_revisionInfoVector) && ((indexIn >= 0) && (indexIn < this.DesignHistoryRevisionCount)))
            {
                // new string copies the native text into a managed string.
                return new string(Module1.revisionInfoVector_getAuthor(this.m_revisionInfoVector, indexIn));
            }
            throw new Bentley.MicroStation.Exceptions.IndexOutOfRangeException("Index to DesignHistoryObject is out of range.");
        }

        [SpecialName]
        public unsafe string get_DesignHistoryRevisionNote(int indexIn)
        {
            if ((null != this.m_revisionInfoVector) && ((indexIn >= 0) && (indexIn < this.DesignHistoryRevisionCount)))
            {
                return new string(Module1.revisionInfoVector_getNote(this.m_revisionInfoVector, indexIn));
            }
            throw new Bentley.MicroStation.Exceptions.IndexOutOfRangeException("Index to DesignHistoryObject is out of range.");
        }

        /// <summary>
        /// IndexerName exposes this indexer to other .NET languages under the name
        /// DesignHistoryRevisionDate.
        /// </summary>
        [IndexerName("DesignHistoryRevisionDate")]
        public unsafe DateTime this[int indexIn]
        {
            get
            {
                if ((null != this.m_revisionInfoVector) && ((indexIn >= 0) && (indexIn < this.DesignHistoryRevisionCount)))
                {
                    // Builds a fixed base at midnight on 1 January of year 0x7b2 and adds the
                    // native time to it as milliseconds, so the native value must count
                    // milliseconds from that base. The result has DateTimeKind.Unspecified.
                    DateTime time = new DateTime(0x7b2, 1, 1, 0, 0, 0, 0);
                    DateTime time2 = time;
                    return time2.AddMilliseconds(Module1.revisionInfoVector_getTime(this.m_revisionInfoVector, indexIn));
                }
                throw new Bentley.MicroStation.Exceptions.IndexOutOfRangeException("Index to DesignHistoryObject is out of range.");
            }
        }
    }
}
