using System.Threading;
using System.Security.Cryptography;
using System;

namespace Bentley.Internal.MicroStation
{	
	internal class DerivativeSecurity
	{
        public static string FoldAssemblyNameAndMdlTaskID (string assemblyRootName, string mdlTaskID)
        {   // Convert to upper case so it also works in case-insensitive OSs.
            return Bentley.General.Hash.FileSystemSafeMD5String (String.Format (System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", assemblyRootName, mdlTaskID).ToUpper (System.Globalization.CultureInfo.InvariantCulture));
        }
	}
}

namespace Bentley.MicroStation
{
	public class MixedModeInitializer
	{
		public static void LoadUsedMixedModeAssembliesIntoCurrentAppDomain ()
		{
			// Take advantage of the fact that Bentley.MicroStation.MixedMode's AppDomain.GetDomainID ()
			// has been saved away before it joins Microsoft's multhreaded managed code apartment.  We
			// can call it now to "precache" its value in the current thread's TLS.
			System.Threading.Thread.GetDomainID ();
		}
	}
}

namespace Bentley.MicroStation.Hosting
{
    public class HostProcessActivator : MarshalByRefObject
    {
	    public int Initialize ()	            {return global::Module1.ustationDLL_initialize (); }	// native code needs a stub for native->CLR adapter.
        public int Terminate  ()	            {return global::Module1.ustationDLL_terminate  (); }	// native code needs a stub for native->CLR adapter.

        public override object InitializeLifetimeService ()
        {
            return null;
        }
    }
}
