/*
 * The add-in's application type, which the AddIn file declares the first-call flag for but does not
 * hold: set through the host's application class of the task; the first read takes the type from the
 * add-in's AddInAttribute when it names one.
 */
using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation
{
    public abstract unsafe partial class AddIn
    {
        public MdlApplicationType ApplicationType
        {
            set
            {
                Module1.mdlSystem_setMdlAppClass (m_mdlDesc, (int)value);
                System.GC.KeepAlive (this);
            }
            get
            {
                if (!m_firstCallToApplicationTypeGetterCompleted)
                {
                    MdlApplicationType appType;
                    if (GetApplicationTypeFromAddInType (out appType, GetType ()))
                        ApplicationType = appType;
                    m_firstCallToApplicationTypeGetterCompleted = true;
                }
                MdlApplicationType mdlApplicationType = (MdlApplicationType)Module1.mdlSystem_setMdlAppClass (m_mdlDesc, -1);
                System.GC.KeepAlive (this);
                return mdlApplicationType;
            }
        }
    }
}
