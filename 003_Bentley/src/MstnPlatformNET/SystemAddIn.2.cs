using System;

namespace Bentley.MstnPlatformNET
    {
    /// <summary>
    /// <para>Used to manage the lifetime of the application instance.</para>
    /// 
    /// <para>Instantiating a class derived from SystemAddIn causes your application to start running, including managing the message queue. Do not allow multiple instances of your SystemAddIn to be instantiated, as this will cause your application to crash.</para>
    /// </summary>
    /// <example>
    /// <code>
    /// [AddIn(MdlTaskID = "RainDrop")]
    /// class RainDropPointAddin : Bentley.MstnPlatformNET.AddIn
    /// {
    ///     private static RainDropPointAddin s_addin = null;
    /// 
    ///     /// &lt;summary&gt;
    ///     /// Constructor for RainDropPointAddin
    ///     /// &lt;/summary&gt;
    ///     protected RainDropPointAddin(System.IntPtr mdlDesc)
    ///         : base(mdlDesc)
    ///     {
    ///     }
    /// }
    /// </code>
    /// </example>
    public sealed class SystemAddIn : AddIn
        {
        private static SystemAddIn s_systemAddIn = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemAddIn"/> class.
        /// </summary>
        /// <param name="mdlDescriptor">The address of an unmanaged mdlDescriptor.</param>
        public static unsafe void CreateSingleton(System.IntPtr mdlDescriptor)
            {
            // Ensure that MicroStation (re)loads our resources, even tho we are not calling MicroStation's mdlSystem_setMdlTaskID.
            // Without this call, MicroStation won't load our resources on Mdl_Register after being unloaded
            Module1.mdlSystem_getMdlTaskID((mdlDesc*)mdlDescriptor.ToPointer());
            s_systemAddIn = new SystemAddIn(mdlDescriptor);
            }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemAddIn"/> class.
        /// </summary>
        /// <param name="mdlDescriptor">The address of an unmanaged mdlDescriptor.</param>
        public SystemAddIn(System.IntPtr mdlDescriptor) : base(mdlDescriptor)
            {
            }

        /// <summary>
        /// Gets the instance of SystemAddIn.
        /// </summary>
        public static SystemAddIn Instance { get { return s_systemAddIn; } }

        protected sealed unsafe override Int32 Run(string[] commandLine)
            {
            return 0;
            }
        }
    }
