/*
 * Creates and holds one static SystemAddIn built from a native MDL descriptor. Instance returns
 * null until CreateSingleton has run, and each further call replaces the stored instance. Run
 * ignores its command line and returns 0.
 */
namespace Bentley.MicroStation
{
    using System;

    public sealed class SystemAddIn : AddIn
    {
        public static unsafe void CreateSingleton(IntPtr mdlDescriptor)
        {
            Module1.mdlSystem_getMdlTaskID((mdlDesc*) mdlDescriptor.ToPointer());
            s_systemAddIn = new SystemAddIn(mdlDescriptor);
        }

        public SystemAddIn(IntPtr mdlDescriptor) : base(mdlDescriptor)
        {
        }

        public static SystemAddIn Instance =>
            s_systemAddIn;

        protected sealed override int Run(string[] commandLine)
        {
            return 0;
        }

        private static SystemAddIn s_systemAddIn;
    }
}
