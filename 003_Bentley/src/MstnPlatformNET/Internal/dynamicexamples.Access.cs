/*
 * The work-set members that dynamicexamples.cs calls but does not hold: the work spaces of a
 * configuration, reading a macro through a work set accessor, and freeing the native objects of
 * the configuration accessor and the builder strategies.
 */
using System;
using System.Collections.Generic;
using Bentley.DgnPlatformNET;

namespace Bentley.MstnPlatformNET.Internal
    {
    public static partial class WorkSpaceManager
        {
        /// <summary>
        /// The work spaces of the configuration whose folder the named configuration variable gives.
        /// </summary>
        public static IList<DgnWorkSpace> FetchWorkSpacesOfConfiguration (string configurationVariable)
            {
            return Module1.WorkSpaceManager_getWorkSpaces (ConfigurationManager.GetVariable (configurationVariable));
            }
        }

    public partial class WorkSetMacrosAccessor
        {
        /// <summary>
        /// The value of a macro as the work set defines it; null when it is not defined.
        /// </summary>
        unsafe public string GetVariable (MacroAccessStatus status, string name)
            {
            string returnValue = Module1.NonActiveMacrosAccessor_getVariable (m_native, name);
            System.GC.KeepAlive (this);
            return returnValue;
            }
        }

    public partial class NonActiveConfigurationMacrosAccessor
        {
        unsafe void FreeNative ()
            {
            Bentley.MstnPlatform.NonActiveConfigurationMacrosAccessor* theNative;
            if (null != (theNative = m_native))
                {
                Module1.nonActiveMacrosAccessor_destruct ((Bentley.MstnPlatform.NonActiveMacrosAccessor*)theNative);
                Module1.delete ((void*)theNative, 80ul);
                m_native = null;
                }
            }
        }

    public abstract partial class MSWorkSetBuilderStrategyBase
        {
        private protected unsafe void FreeNative ()
            {
            Bentley.MstnPlatform.MSWorkSetBuilderStrategyBase* theNative;
            if (null != (theNative = m_native))
                {
                Module1.delete ((void*)theNative, 8ul);
                m_native = null;
                }
            }
        }
    }
