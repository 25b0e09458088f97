using System;
using System.Collections;
using System.Runtime.InteropServices;
using Bentley.Interop.MicroStationDGN;

using Bentley.Ustn;
using Bentley.MicroStation.Exceptions;

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// An object used for retrieving data from a given .dgn file.
    /// </summary>
    public partial class DgnFileObject : IDisposable, IDgnFileObject
    {
        #region Members
        unsafe private DgnFile* m_dgnFileObj;
        private DgnHistoryObject m_dgnHistoryObj;
        private ModelReference m_modelReference;
        private bool m_needToClose;
        private bool m_disposed = false;
        private ArrayList m_levelArray;
        private ArrayList m_textstyleArray;
        private ArrayList m_linestyleArray;
        private ArrayList m_dimstyleArray;
        private ArrayList m_sharedcelldefArray;
        

        #endregion

        #region Private Helper Methods
        /// <summary>
        /// Private initialize function.
        /// </summary>
        unsafe private void Initialize(DgnFile* dgnFileObj, [MarshalAs(UnmanagedType.U1)] bool needToClose)
        {
            this.m_dgnFileObj = dgnFileObj;
            this.m_needToClose = needToClose;
        }

        private class TableContext
        {
            public string name;
            public string description;
            public long elementId;
        }
        #endregion
        public enum FileFormat
        {
            IMAGE = 8,
            OBJ = 7,
            THREEDS = 6,
            PDF = 5,
            DXF = 4,
            DWG = 3,
            V8 = 2,
            V7 = 1,
            Unknown = -1,
            Current = 0
        }

        struct UserSharedCellData
        {
            public ArrayList cellDefArray;
        };

        struct UserTableEntryData
        {
            unsafe public msElementDescr** ppTableElmdscr;
        };

        struct UserNamedGroupData
        {
            // For older MicroStation
            public System.Collections.ArrayList namedGroupArray;

            // For newer MicroStation
            unsafe public DgnModelRef* modelRef;
        };

        struct UserViewData
        {
            public ArrayList pList;
            public int modelId;
        };

        #region Constructors

        /// <summary>
        /// Constructor based upon a native dgnFileObj pointer and a bool for whether that
        /// native pointer is unmanaged and needs to be remembered when disposing the managed object.
        /// </summary>
        /// <param name="dgnFileObj">The native DgnFile pointer.</param>
        /// <param name="needToClose">A flag for whether this object should close the native DgnFile pointer.</param>
        unsafe public DgnFileObject(DgnFile* dgnFileObj, [MarshalAs(UnmanagedType.U1)] bool needToClose)
        {
            this.Initialize(dgnFileObj, needToClose);
        }

        /// <summary>
        /// Constructor based upon a ModelReference.
        /// </summary>
        /// <param name="pModelRef">ModelReference.</param>
        unsafe public DgnFileObject(ModelReference pModelRef)
        {
            DgnModelRef* modelRef = pModelRef.DgnModelRefPtr;
            DgnFile* dgnFileObj = NativeMethods.mdlModelRef_getDgnFile(modelRef);

            this.m_dgnFileObj = dgnFileObj;
            this.m_needToClose = false;

        }

        #endregion
        unsafe private void freeDgnFile()
        {
            if (!m_disposed)
            {

                DgnFile* dgnFileObj = m_dgnFileObj;
                if (IntPtr.Zero != (IntPtr)dgnFileObj)
                {
                    if (m_needToClose)
                    {
                        NativeMethods.msDgnFile_release(dgnFileObj);
                    }
                    m_dgnFileObj = null;
                }
                m_disposed = true;  // prevent multiple destructor calls if error in releasing...
            }
            // else you're done

        }

        /// <summary>
        /// Get a DgnFileObject for the MasterFile.
        /// </summary>
        /// <returns>DgnFileObject.</returns>
        unsafe public static DgnFileObject GetMasterFile()
        {
            return new DgnFileObject(NativeMethods.mdlDgnFileObj_getMasterFile(), false);
        }

        /// <summary>
        /// Release the DgnFile.
        /// </summary>
        public void ReleaseFile()
        {
            if (null != this)
            {
                //dispose the dgnFileObject once it is used
                this.Dispose();
            }
        }

        /// <summary>
        /// Get a ModelIterator for the current DgnFileObject.
        /// </summary>
        /// <returns>ModelIterator</returns>
        unsafe public ModelIterator CreateModelIterator()
        {
            return new ModelIterator(NativeMethods.mdlModelIterator_create(m_dgnFileObj));
        }

        /// <summary>
        /// Get a ModelIterator for the current DgnFileObject, without supporting model deletes during the iteration.
        /// </summary>
        /// <returns>ModelIterator</returns>
        unsafe public ModelIterator CreateConstantModelIterator()
        {
            return new ModelIterator(NativeMethods.mdlModelIterator_createConstant(m_dgnFileObj));
        }

        /// <summary>
        /// IDgnFileObject interface implementation. Gets the raw IntPtr of the DgnFile.
        /// </summary>
        unsafe public virtual IntPtr DgnFileIntPtr
        {
            get
            {
                return (IntPtr)m_dgnFileObj;
            }
        }
        unsafe public DgnFile* NativeDgnFile
        {
            get
            {
                return m_dgnFileObj;
            }
        }

        /// <summary>
        /// Author. 
        /// </summary>
        public string Author
        {
            get { return getDocumentStringProperty(DocumentProperty.Author, DocumentPropertySet.SummaryInformation); }
        }

        /// <summary>
        /// Client.
        /// </summary>
        public string Client
        {
            get { return getDocumentStringProperty(DocumentProperty.CustomerName, DocumentPropertySet.DocumentSummaryInformation); }
            set { saveDocumentStringProperty(DocumentProperty.CustomerName, DocumentPropertySet.DocumentSummaryInformation, value); }
        }

        /// <summary>
        /// Comments.
        /// </summary>
        public string Comments
        {
            get { return getDocumentStringProperty(DocumentProperty.Comments, DocumentPropertySet.SummaryInformation); }
            set { saveDocumentStringProperty(DocumentProperty.Comments, DocumentPropertySet.SummaryInformation, value); }
        }

        /// <summary>
        /// Company.
        /// </summary>
        public string Company
        {
            get { return getDocumentStringProperty(DocumentProperty.Company, DocumentPropertySet.DocumentSummaryInformation); }
            set { saveDocumentStringProperty(DocumentProperty.Company, DocumentPropertySet.DocumentSummaryInformation, value); }
        }

        /// <summary>
        /// CreateDate.
        /// </summary>
        public DateTime CreateDate
        {
            get { return getDocumentDateTimeProperty(DocumentProperty.CreateDate); }
        }

        /// <summary>
        /// Editor.
        /// </summary>
        public string Editor
        {
            get { return getDocumentStringProperty(DocumentProperty.Editor, DocumentPropertySet.SummaryInformation); }
        }

        /// <summary>
        /// Filename.
        /// </summary>
        unsafe public string Filename
        {
            get
            {
                return new string(NativeMethods.dgnFileObj_wGetName(m_dgnFileObj));
            }
        }

        /// <summary>
        /// Last Design History entry number.
        /// </summary>
        unsafe public string HistoryRevision
        {
            get
            {
                char* historyRevision = NativeMethods.dgnFileObj_getHistoryRevision(m_dgnFileObj);
                if (IntPtr.Zero == (IntPtr)historyRevision)
                    return null;
                return new string(historyRevision);
            }
        }

        /// <summary>
        /// Keywords.
        /// </summary>
        public string Keywords
        {
            get { return getDocumentStringProperty(DocumentProperty.Keywords, DocumentPropertySet.SummaryInformation); }
            set { saveDocumentStringProperty(DocumentProperty.Keywords, DocumentPropertySet.SummaryInformation, value); }
        }

        /// <summary>
        /// LastSavedBy.
        /// </summary>
        public string LastSavedBy
        {
            get { return getDocumentStringProperty(DocumentProperty.LastSavedBy, DocumentPropertySet.SummaryInformation); }
            set { saveDocumentStringProperty(DocumentProperty.LastSavedBy, DocumentPropertySet.SummaryInformation, value); }
        }

        /// <summary>
        /// Manager.
        /// </summary>
        public string Manager
        {
            get { return getDocumentStringProperty(DocumentProperty.Manager, DocumentPropertySet.DocumentSummaryInformation); }
            set { saveDocumentStringProperty(DocumentProperty.Manager, DocumentPropertySet.DocumentSummaryInformation, value); }
        }

        /// <summary>
        /// PlotDate.
        /// </summary>
        public DateTime PlotDate
        {
            get { return getDocumentDateTimeProperty(DocumentProperty.PlotDate); }
        }

        /// <summary>
        /// RevisionNumber.
        /// </summary>
        public string RevisionNumber
        {
            get { return getDocumentStringProperty(DocumentProperty.NumberOfSessions, DocumentPropertySet.SummaryInformation); }
        }

        /// <summary>
        /// SaveDate.
        /// </summary>
        public DateTime SaveDate
        {
            get { return getDocumentDateTimeProperty(DocumentProperty.SaveDate); }
        }

        /// <summary>
        /// Subject.
        /// </summary>
        public string Subject
        {
            get { return getDocumentStringProperty(DocumentProperty.Subject, DocumentPropertySet.SummaryInformation); }
            set { saveDocumentStringProperty(DocumentProperty.Subject, DocumentPropertySet.SummaryInformation, value); }
        }

        /// <summary>
        /// Title.
        /// </summary>
        public string Title
        {
            get { return getDocumentStringProperty(DocumentProperty.Title, DocumentPropertySet.SummaryInformation); }
            set { saveDocumentStringProperty(DocumentProperty.Title, DocumentPropertySet.SummaryInformation, value); }
        }
        unsafe public DgnHistoryObject DesignHistoryObject
        {
            get
            {
                if (null == m_dgnHistoryObj)
                {
                    m_dgnHistoryObj = new DgnHistoryObject(m_dgnFileObj);
                }
                return m_dgnHistoryObj;
            }
        }
        unsafe public static bool CheckIfMasterFile(string fileNameIn)
        {
            DgnFile* dgnFileObj = NativeMethods.mdlDgnFileObj_getMasterFile();
            if (IntPtr.Zero == (IntPtr)dgnFileObj)
                return false;

            if (!fileNameIn.Equals(new string(NativeMethods.dgnFileObj_wGetName(dgnFileObj))))
                return false;

            return true;
        }

        /// <summary>
        /// Returns the Level Count in a file.
        /// </summary>
        public int LevelCount
        {
            get
            {
                if (null == m_levelArray)
                {
                    m_levelArray = new ArrayList();
                    ScanTable(DgnIndexTable.Level);
                }
                return m_levelArray.Count;
            }
        }

        /// <summary>
        /// Returns the TextStyleCount in a file.
        /// </summary>
        public int TextStyleCount
        {
            get
            {
                if (null == m_textstyleArray)
                {
                    m_textstyleArray = new ArrayList();
                    ScanTable(DgnIndexTable.Textstyle);
                }

                return m_textstyleArray.Count;

            }
        }

        /// <summary>
        /// Returns the LineStylecount in a file.
        /// </summary>
        public int LineStyleCount
        {
            get
            {
                if (null == m_linestyleArray)
                {
                    m_linestyleArray = new ArrayList();
                    ScanTable(DgnIndexTable.Linestyle);
                }
                return m_linestyleArray.Count;

            }


        }

        /// <summary>
        /// Returns the Dimensionstyle Count in a file.
        /// </summary>
        public int DimensionStyleCount
        {
            get
            {
                if (null == m_dimstyleArray)
                {
                    m_dimstyleArray = new ArrayList();
                    ScanTable(DgnIndexTable.Dimstyle);
                }
                return m_dimstyleArray.Count;


            }

        }

        /// <summary>
        /// Returns the Level Name corresponding to the Index.
        /// </summary>
        unsafe public string GetLevelName(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return null;

            if (null == m_levelArray)
            {
                m_levelArray = new ArrayList();
                ScanTable(DgnIndexTable.Level);

            }

            return (m_levelArray[indexIn] as TableContext).name;
        }


        /// <summary>
        /// Retrieves the Level Description corresponding to the Index.
        /// </summary>
        unsafe public string GetLevelDescription(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return null;


            if (null == m_levelArray)
            {
                m_levelArray = new ArrayList();
                ScanTable(DgnIndexTable.Level);

            }
            return (m_levelArray[indexIn] as TableContext).description;

        }

        /// <summary>
        /// Gets the ElementId of the Level whose Index is passed.
        /// </summary>
        unsafe public long GetLevelElementId(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return 0;

            if (null == m_levelArray)
            {
                m_levelArray = new ArrayList();
                ScanTable(DgnIndexTable.Level);
            }
            return (m_levelArray[indexIn] as TableContext).elementId;

        }

        /// <summary>
        /// Retrieves the TextStyleName corresponding to the Index.
        /// </summary>
        unsafe public string GetTextStyleName(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return null;

            if (null == m_textstyleArray)
            {
                m_textstyleArray = new ArrayList();
                ScanTable(DgnIndexTable.Textstyle);
            }

            return (m_textstyleArray[indexIn] as TableContext).name;
        }

        /// <summary>
        /// Retrieves the TextStyleDescription corresponding to the Index.
        /// </summary>
        unsafe public string GetTextStyleDescription(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return null;

            if (null == m_textstyleArray)
            {
                m_textstyleArray = new ArrayList();
                ScanTable(DgnIndexTable.Textstyle);
            }

            return (m_textstyleArray[indexIn] as TableContext).description;
        }

        /// <summary>
        /// Gets the ELementId of the TextStyle corresponding to the Index Passed.
        /// </summary>
        unsafe public long GetTextStyleElementId(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return 0;

            if (null == m_textstyleArray)
            {
                m_textstyleArray = new ArrayList();
                ScanTable(DgnIndexTable.Textstyle);
            }

            return (m_textstyleArray[indexIn] as TableContext).elementId;

        }

        /// <summary>
        /// Retrieves the LineStyle name corresponding to the Index
        /// </summary>
        unsafe public string GetLineStyleName(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return null;


            if (null == m_linestyleArray)
            {
                m_linestyleArray = new ArrayList();
                ScanTable(DgnIndexTable.Linestyle);
            }

            return (m_linestyleArray[indexIn] as TableContext).name;



        }

        /// <summary>
        /// Retrieves the LineStyle Description corresponding to the LineStyle Index passed.
        /// </summary>
        unsafe public string GetLineStyleDescription(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return null;

            if (null == m_linestyleArray)
            {
                m_linestyleArray = new ArrayList();
                ScanTable(DgnIndexTable.Linestyle);
            }

            if ((indexIn >= this.m_linestyleArray.Count) || indexIn < 0)
                return null;

            return (m_linestyleArray[indexIn] as TableContext).description;


        }

        /// <summary>
        /// retrieves the ELementId of the LineStyle corresponding to the index passed.
        /// </summary>
        unsafe public long GetLineStyleElementId(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return 0;
            if (null == m_linestyleArray)
            {
                m_linestyleArray = new ArrayList();
                ScanTable(DgnIndexTable.Linestyle);
            }
            if ((indexIn >= this.m_linestyleArray.Count) || indexIn < 0)
                return 0;

            return (m_linestyleArray[indexIn] as TableContext).elementId;



        }

        /// <summary>
        /// Retrieves the DimensionStyle name corresponding to the Index Passed.
        /// </summary>
        unsafe public string GetDimensionStyleName(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return null;

            if (null == m_dimstyleArray)
            {
                m_dimstyleArray = new ArrayList();
                ScanTable(DgnIndexTable.Dimstyle);
            }

            return (m_dimstyleArray[indexIn] as TableContext).name;
        }

        /// <summary>
        /// Retrieves the DimensionStyle Description corresponding to the Index Passed.
        /// </summary>
        unsafe public string GetDimensionStyleDescription(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return null;

            if (null == m_dimstyleArray)
            {
                m_dimstyleArray = new ArrayList();
                ScanTable(DgnIndexTable.Dimstyle);
            }

            return (m_dimstyleArray[indexIn] as TableContext).description;
        }

        /// <summary>
        /// Gets the ElementId of the DImensionStyle corresponding to the Index Passed.
        /// </summary>
        unsafe public long GetDimensionStyleElementId(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return 0;

            if (null == m_dimstyleArray)
            {
                m_dimstyleArray = new ArrayList();
                ScanTable(DgnIndexTable.Dimstyle);
            }

            return (m_dimstyleArray[indexIn] as TableContext).elementId;
        }

        /// <summary>
        /// Returns the Shared Cell Defition Count.
        /// </summary>
        unsafe public int SharedCellDefCount
        {
            get
            {
                if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                    return 0;

                if (null == m_sharedcelldefArray)
                {
                    m_sharedcelldefArray = new ArrayList();
                    this.ScanSharedCellDefs();
                }

                return m_sharedcelldefArray.Count;
            }
        }

        /// <summary>
        /// Retrieves the Shared Cell DefinitionName corresponding to the Index.
        /// </summary>
        unsafe public string GetSharedCellDefName(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return null;

            if (null == m_sharedcelldefArray)
            {
                m_sharedcelldefArray = new ArrayList();
                ScanSharedCellDefs();
            }

            return (m_sharedcelldefArray[indexIn] as TableContext).name;
        }

        /// <summary>
        /// Retrieves the Shared Cell DefinitionDescription corresponding to the Index.
        /// </summary>
        unsafe public string GetSharedCellDefDescription(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return null;

            if (null == m_sharedcelldefArray)
            {
                m_sharedcelldefArray = new ArrayList();
                ScanSharedCellDefs();
            }

            return (m_sharedcelldefArray[indexIn] as TableContext).description;
        }


        /// <summary>
        /// Gets the ElementId of the Shared Cell Def corresponding to the Index Passed
        /// </summary>
        unsafe public long GetSharedCellDefElementId(int indexIn)
        {
            if (IntPtr.Zero == (IntPtr)m_dgnFileObj)
                return 0;

            if (null == m_sharedcelldefArray)
            {
                m_sharedcelldefArray = new ArrayList();
                ScanSharedCellDefs();
            }

            return (m_sharedcelldefArray[indexIn] as TableContext).elementId;

        }

        unsafe public int CheckRights(DgnFileRightsMask rightsMask, ResultMessageDestination messageDestination)
        {
            DgnFile* dgnFile = m_dgnFileObj;
            if (IntPtr.Zero == (IntPtr)dgnFile) return (int)RightsStatus.RIGHTS_STATUS_NO_FILE_SET;
            return NativeMethods.mdlDgnFileObj_checkRights(dgnFile, (uint)rightsMask, (MessageDestination)messageDestination);
        }
        #region IDisposable

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
        {
            if (b)
            {
                this.freeDgnFile();
            }
            else
            {
                this.freeDgnFileGC();
            }
        }


        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable
    }
}
