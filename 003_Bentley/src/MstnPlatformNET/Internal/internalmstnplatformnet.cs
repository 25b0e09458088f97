/*
 * Defines plain data holders for models, versions and changesets on a cloud model hub, a singleton
 * client manager for that hub, and a check for change subscriptions. iModel02ClientManager is
 * created on the first read of iModel02ClientManagerInstance. Its constructor records the region
 * code and project GUID and then sets up file I/O, and Dispose(true) tears that file I/O down. The
 * data classes only carry strings and do no validation.
 */
using System;
using System.Linq;
using Bentley.MstnPlatform;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;

namespace Bentley.MstnPlatformNET.Internal
    {
    /// <summary>Value type to describe iModel managed data that resides in the iModelHub cloud.</summary>
    public class iModelManaged
        {
        /// <summary>Name of the Model.</summary>
        public String Name;
        /// <summary>Description of the Model.</summary>
        public String Description;
        /// <summary>ID of the iModel.</summary>
        public String Id;
        /// <summary>Utc collected date of the iModel.</summary>
        public String Date;
        /// <summary>UserId of the owner.</summary>
        public String Owner;
        /// <summary>URL of the iModel.</summary>
        public String URL;
        };

    /// <summary>Value type to describe version managed data in the iModelHub cloud.</summary>
    public class VersionManaged
        {
        /// <summary>Name of the Model.</summary>
        public String Name;
        /// <summary>Description of the Model.</summary>
        public String Description;
        /// <summary>ID of the iModel.</summary>
        public String Id;
        /// <summary>Utc collected date of the iModel.</summary>
        public String Date;
        /// <summary>Id of the changeset corresponding to the version.</summary>
        public String ChangesetId;
        /// <summary>User who created the version.</summary>
        public String UserCreated;
        };

    /// <summary>
    /// Manages login sessions, and file ID's for iModel02.
    /// Singleton class.
    /// </summary>
    public partial class iModel02ClientManager : IDisposable
        {
        /// <summary>
        /// Single shared instance; it is null until iModel02ClientManagerInstance is first read.
        /// </summary>
        private static iModel02ClientManager _iModel02ClientManagerInstance = null;
        /// <summary>
        /// Get the singleton object. Called whenever there is an operation involving DGN files.
        /// </summary>
        public static iModel02ClientManager iModel02ClientManagerInstance
            {
            get
                {
                //To prevent multiple copies existing simultaneously. ( i.e. We ensure a state where there is only one iModel02 client manager exists in a given time. )
                if (_iModel02ClientManagerInstance == null)
                    {
                    // Construction runs the region, project and file I/O setup, so the first read
                    // of this property pays that cost and later reads do not.
                    _iModel02ClientManagerInstance = new iModel02ClientManager ();
                    }

                return _iModel02ClientManagerInstance;
                }
            }

        //Default Constructor
        private iModel02ClientManager ()
            {
            // The region code and project GUID are both assigned before InitializeIModel02FileIO
            // is called, so they are already set while file I/O is being initialised.
            m_region = Module1.GetBuddiRegionCode ();
            m_projectGUID = GetProjectGUID ();
            InitializeIModel02FileIO ();
            }

        unsafe private Bentley.DgnPlatform.DgnFileType* m_Handler;
        private string m_region;
        private string m_projectGUID;
        /// <summary>
        /// The constructor does not assign this field, so it stays null until it is set elsewhere.
        /// </summary>
        private string m_iModelGUID;

        //Queries

        /// <summary>
        /// Determines if iModel02 local sync functionalities are enabled.
        /// </summary>
        /// <returns>Returns true if local sync is enabled. False otherwise.</returns>
        public bool IsLocalSyncEnabled ()
            {
            // Both Module1 checks must pass; the && operator skips Module1.fqz when Module1.fra
            // returns false.
            bool returnValue = (Module1.fra () &&
                Module1.fqz ());
            System.GC.KeepAlive (this);
            return returnValue;
            }

        /// <summary>
        /// Explicit Dispose routine when the app is done with the iModel02ClientManager.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose (bool disposing)
            {
            // Only a disposing call tears down file I/O; when disposing is false, nothing is done.
            if (disposing)
                {
                UninitializeIModel02FileIO ();
                }
            }

        /// <summary>
        /// Actual Dispose routine when the app is done with the iModel02ClientManager.
        /// </summary>
        public void Dispose ()
            {
            // Always execute for explicit call from application, e.g. the using statement.
            Dispose (true);
            // Finalization is suppressed once file I/O has been torn down.
            System.GC.SuppressFinalize (this);
            // Keeps the manager reachable until the teardown call has returned.
            System.GC.KeepAlive (this);
            }
        }

    /// <summary>Value type to report iModel managed data.</summary>
    public class iModelChangeManaged
        {
        /// <summary>
        /// The fields are public and mutable; the constructor copies its arguments in order without
        /// checks, so null values are kept as given.
        /// </summary>
        public String m_iModelid;
        public String m_changeSetid;
        public String m_filename;
        public String m_changesetDescr;
        public String m_author;

        /// <summary>
        /// Initialization constructor with parameters
        /// </summary>
        public iModelChangeManaged (String iModelid, String changeSetid, String filename, String changesetDescr, String author)
            {
            m_iModelid = iModelid;
            m_changeSetid = changeSetid;
            m_filename = filename;
            m_changesetDescr = changesetDescr;
            m_author = author;
            }
        };

    /// <summary>iModel specific Changes managed routines</summary>
    public class iModelChangeTracker
        {
        /// <summary>
        /// Passes the result of Module1.fqq straight to Module1.fqp and returns that answer.
        /// </summary>
        unsafe public static Boolean HasAnySubscription () { return Module1.fqp (Module1.fqq ()); }
        }
    }
