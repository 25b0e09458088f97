/*
 * Lazily creates one shared instance of this class. A static mutex guards creation so that
 * concurrent first reads produce a single object.
 */
namespace Bentley.MstnPlatformNET.Internal
    {
    public class iModel02Authenticator
        {
        private static iModel02Authenticator s_iModel02AuthenticatorInstance = null;
        private static System.Threading.Mutex s_mutexInitialize = new System.Threading.Mutex ();
        unsafe Bentley.MstnPlatform.OIDCAuthenticator* m_OIDCAuthenticator; // keep track of our native address
        private static System.Threading.Mutex s_mutexToken = new System.Threading.Mutex ();

        public static iModel02Authenticator iModel02AuthenticatorInstance
            {
            get
                {
                // The unlocked check skips the mutex once the instance exists.
                if (null == s_iModel02AuthenticatorInstance)
                    {
                    // make instance for only one thread to ensure singleton
                    s_mutexInitialize.WaitOne ();
                    // This is checked again under the mutex because another thread may have
                    // created the instance while this one waited.
                    if (null == s_iModel02AuthenticatorInstance)
                        {
                        s_iModel02AuthenticatorInstance = new iModel02Authenticator ();
                        }
                    s_mutexInitialize.ReleaseMutex ();
                    }
                return s_iModel02AuthenticatorInstance;
                }
            }        
        
        }  
    
    }
