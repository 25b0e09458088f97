using Bentley.DgnIModelNET;

using Bentley.Interop.MicroStationDGN;
using Bentley.MstnPlatformNET.InteropServices;
using Bentley.MstnPlatformNET;
using System;


namespace Bentley.MstnPlatform
{
/// <summary>IDgnFileSupplyRightProvider managed implementation - to be used for out of session rendering or publishing with rights handling.
///     This is a wrapper around native C++ class SupplyRightsProviderV8i(SupplyRightsProvider.h).
///<para>
///     Clients can build their own implementations of DgnIModel sub-classes.
///</para>
/// </summary>
/// <see cref="Bentley.DgnIModelNET.IDgnFileSupplyRightProvider">Bentley.DgnIModelNET.IDgnFileSupplyRightProvider</see>
/// <see cref="Bentley.MstnPlatform.PublishingProviderNET">Bentley.MstnPlatform.PublishingProviderNET</see>
/// <see cref="Bentley.MstnPlatform.PublishingProviderNET">Bentley.MstnPlatform.EngineInfoProviderNET</see>
/// <see cref="Bentley.MstnPlatform.SupplyRightsProviderNET">Bentley.MstnPlatform.IconlibsProviderNET</see>
/// <group>Model Publishing</group>
/// <remarks>
///     For the SynchronousRenderingManager to be useful a IDgnFileSupplyRightProvider must be supplied.
/// This class provides an out of session(not an MDL) implementation of the necessary provider.
///<para>
/// Internally this is a wrapper around the SupplyRightsProvider class.
///</para>
/// </remarks>
/// <see cref="Bentley.DgnIModelNET.SynchronousRenderingManager.PrepareSynchronousRendering(SynchronousContext, SynchronousCreateViewSettings)">SynchronousRenderingManager.PrepareSynchronousRendering(SynchronousContext, SynchronousCreateViewSettings)</see>
/// <see cref="Bentley.DgnIModelNET.SynchronousRenderingManager.ViewToBmpMemory(SynchronousContext, SynchronousViewInfo, int, int)">SynchronousRenderingManager.ViewToBmpMemory(SynchronousContext, SynchronousViewInfo, int, int)</see>
/// <example>
/// The following example shows how to use the SupplyRightsProviderNET class:
/// <code>
///	Bentley.MstnPlatformNET.SessionMgr.InitializeFromConsole(path to ustation.exe);
///
///	PublishingProviderNET publishingProvider = new PublishingProviderNET();
///	SupplyRightsProviderNET providerSupplyRights = (SupplyRightsProviderNET)publishingProvider.GetRightsProvider();
///	EngineInfoProviderNET engineInfoProvider = (EngineInfoProviderNET)publishingProvider.GetEngineInfoProvider();
///
///	[...]
///
///	// -------------Acquire Synchronous Rendering Context-------------
///	context = SynchronousRenderingManager.GetContext();
///	if(context == null)
///	{
///		Console.WriteLine("Rendering context is null.");
///		return;
///	}
///
///	// -------------Create View--------------
///	SynchronousViewInfo newViewInfo = new SynchronousViewInfo();
///	newViewInfo.ViewType = SynchronousViewType.CameraView;
///	newViewInfo.ViewNumber = 1;
///
///	SynchronousCreateViewSettings settings = new SynchronousCreateViewSettings(renderMode, width, height, context);
///	settings.FrameBufferEnabled = false;
///	settings.DrawOnlySpecified = &quot;&quot;;
///	settings.DrawOnlyNotSpecified = &quot;&quot;;
///	settings.ViewInfo = newViewInfo;
///
///	bool rval = SynchronousRenderingManager.PrepareSynchronousRendering(context, settings);
///	if(!rval)
///	{
///		Console.WriteLine("Failed to prepare for out of session rendering.");
///		return;
///	}
///
///	[...]
///
///	// -------------Apply settings for Cone-------------
///	RenderingAttributesManager.ApplyRenderingAttributesSettings(settingsCone);
///
///	[...]
///
///	// -------------Create Render Image-------------
///	SynchronousViewInfo viewInfo = new SynchronousViewInfo();
///	viewInfo.ViewType = SynchronousViewType.CameraView;
///	// set view flags
///	viewInfo.ViewNumber = 1;
///
///	IDgnBitmap bitmap = SynchronousRenderingManager.ViewToBmpMemory(context, viewInfo, width, height);
///	if(bitmap == null)
///	{
///		Console.WriteLine("Failed to create bitmap that view was rendered to.");
///		return;
///	}
/// </code>
/// </example>
///     
public class SupplyRightsProviderNET : IDgnFileSupplyRightProvider
{
        /// <summary>Unmanaged Implementation - to be used for out of session publishing with rights handling.
        ///     This is a wrapper around native C++ class SupplyRightsProvider.
        ///<para>
        ///     Clients can build their own implementations of IDgnFileSupplyRightProvider sub-classes.
        ///</para>
        /// </summary>
        /// <see cref="Bentley.DgnIModelNET.SupplyRightsProviderNET.SupplyRightsProviderNET">SupplyRightsProviderNET.SupplyRightsProviderNET</see>
        /// <see cref="Bentley.DgnIModelNET.PublishingProviderNET.GetRightsProvider">PublishingProviderNET.GetRightsProvider</see>
        /// <see cref="Bentley.DgnIModelNET.IDgnFileSupplyRightProvider.IDgnFileSupplyRightProvider"/>
        /// <see cref="Bentley.MstnPlatform.PublishingProviderNET">Bentley.MstnPlatform.PublishingProviderNET</see>
        /// <see cref="Bentley.MstnPlatform.PublishingProviderNET">Bentley.MstnPlatform.EngineInfoProviderNET</see>
        /// <see cref="Bentley.MstnPlatform.IconlibsProviderNET">Bentley.MstnPlatform.IconlibsProviderNET</see>
        /// <group>Model Publishing</group>
        /// <remarks>
        ///     For the SynchronousRenderingManager and IDgnModelPublishers (to use rights handling) to be useful a IDgnFileSupplyRightProvider 
        /// must be supplied. 
        ///<para>
        /// This class provides an out of session(not an mdl) implementation of the necessary provider.
        ///</para>
        /// </remarks>
        /// <example>
        /// The following example shows how to use the SupplyRightsProviderNET class:
        /// <code>
        ///	Bentley.MstnPlatformNET.SessionMgr.InitializeFromConsole(path to ustation.exe);
        ///
        ///	PublishingProviderNET publishingProvider = new PublishingProviderNET();
        ///	SupplyRightsProviderNET providerSupplyRights = (SupplyRightsProviderNET)publishingProvider.GetRightsProvider();
        ///	EngineInfoProviderNET engineInfoProvider = (EngineInfoProviderNET)publishingProvider.GetEngineInfoProvider();
        ///
        ///	[...]
        ///
        ///	// -------------Acquire Synchronous Rendering Context-------------
        ///	context = SynchronousRenderingManager.GetContext();
        ///	if(context == null)
        ///	{
        ///		Console.WriteLine("Rendering context is null.");
        ///		return;
        ///	}
        ///
        ///	// -------------Create View--------------
        ///	SynchronousViewInfo newViewInfo = new SynchronousViewInfo();
        ///	newViewInfo.ViewType = SynchronousViewType.CameraView;
        ///	newViewInfo.ViewNumber = 1;
        ///
        ///	SynchronousCreateViewSettings settings = new SynchronousCreateViewSettings(renderMode, width, height, context);
        ///	settings.FrameBufferEnabled = false;
        ///	settings.DrawOnlySpecified = &quot;&quot;;
        ///	settings.DrawOnlyNotSpecified = &quot;&quot;;
        ///	settings.ViewInfo = newViewInfo;
        ///
        ///	bool rval = SynchronousRenderingManager.PrepareSynchronousRendering(context, settings);
        ///	if(!rval)
        ///	{
        ///		Console.WriteLine("Failed to prepare for out of session rendering.");
        ///		return;
        ///	}
        ///
        ///	[...]
        ///
        ///	// -------------Apply settings for Cone-------------
        ///	RenderingAttributesManager.ApplyRenderingAttributesSettings(settingsCone);
        ///
        ///	[...]
        ///
        ///	// -------------Create Render Image-------------
        ///	SynchronousViewInfo viewInfo = new SynchronousViewInfo();
        ///	viewInfo.ViewType = SynchronousViewType.CameraView;
        ///	// set view flags
        ///	viewInfo.ViewNumber = 1;
        ///
        ///	IDgnBitmap bitmap = SynchronousRenderingManager.ViewToBmpMemory(context, viewInfo, width, height);
        ///	if(bitmap == null)
        ///	{
        ///		Console.WriteLine("Failed to create bitmap that view was rendered to.");
        ///		return;
        ///	}
        /// </code>
        /// </example>
        public unsafe SupplyRightsProviderNET()
        {
            m_supplyRights = IntPtr.Zero;
            m_rightP = MstnPlatformNativeMethods.NewSupplyRightsProvider();
            GC.KeepAlive(this);
        }

        private unsafe SupplyRightsProvider* m_rightP;
        private IntPtr m_supplyRights;
}

/// <summary>IconlibsProvider general implementation.
///<para>
///     Clients can build their own implementations of IDgnIconLibsProvider sub-classes.
///</para>
/// </summary>
/// <see cref="Bentley.MstnPlatform.PublishingProviderNET">Bentley.MstnPlatform.PublishingProviderNET</see>
/// <see cref="Bentley.MstnPlatform.PublishingProviderNET">Bentley.MstnPlatform.EngineInfoProviderNET</see>
/// <see cref="Bentley.MstnPlatform.SupplyRightsProviderNET">Bentley.MstnPlatform.IconlibsProviderNET</see>
/// <see cref="Bentley.DgnIModelNET.IDgnIconLibsProvider.IDgnIconLibsProvider"/>
/// <group>Model Publishing</group>
/// <remarks>
///     To add new custom types for your IconProvider in your own implementation you can add the icon types directly to the 
/// corresponding derived class. The base constructor calls the private function "InitPredefinedIcons" at initalization and before
/// any derived class related initalizations are done. Therefore any calls to
/// functions like "AddPredefinedIcon" do not need to be transferred to the base class and can access the actual object on which
/// "InitPredefinedIcons" is called. <para /> Here is an example how to add the ImageManager by the rendering team: <para />
/// 
/// <code> 
/// protected override void InitPredefinedIcons() 
///	{ 
///		AddPredefinedIcon(ImageManager.PredefinedIconType.GlobeIconID, 0x80001068, 148); 
///		AddPredefinedIcon(ImageManager.PredefinedIconType.MapmarkerIconID, 0x80001066, 134); 
///		AddPredefinedIcon(ImageManager.PredefinedIconType.ViewCubeIconID, 0x80001079, 10167); 
///	} 
///</code>
/// </remarks>
public class IconlibsProviderNET : IDgnIconLibsProvider
{
}

/// <summary>Wrapper around native publishing class - EngineInfoProvider
///     This structure holds the necessary information in order to work with
///     the extenal engine. </summary>
/// <see cref="Bentley.DgnIModelNET.PublishingProviderNET.GetEngineInfoProvider">PublishingProviderNET.GetEngineInfoProvider</see>
/// <see cref="Bentley.DgnIModelNET.IIModelEngineInfoProvider.IIModelEngineInfoProvider">Bentley.DgnIModelNET.IIModelEngineInfoProvider</see>
/// <see cref="Bentley.MstnPlatform.PublishingProviderNET">Bentley.MstnPlatform.PublishingProviderNET</see>
/// <see cref="Bentley.MstnPlatform.PublishingProviderNET">Bentley.MstnPlatform.EngineInfoProviderNET</see>
/// <see cref="Bentley.MstnPlatform.IconlibsProviderNET">Bentley.MstnPlatform.IconlibsProviderNET</see>
/// <see cref="Bentley.MstnPlatform.SupplyRightsProviderNET">Bentley.MstnPlatform.IconlibsProviderNET</see>
/// <group>Model Publishing</group>
/// <remarks>
///     This class provides for the retrieval of engine information which holds
///     the necessary information in order to work with buildings.
/// </remarks>
public class PublishingProviderNET : IIModelPublishingProvider
{
        /// <summary>
        /// Creates an EngineInfoProviderNET object
        /// </summary>
        /// <returns>A newly created EngineInfoProviderNET</returns>
        protected sealed override IIModelEngineInfoProvider _GetEngineInfoProvider()
        {
            if (m_EngineInfoProvider == null)
            {
                m_EngineInfoProvider = new EngineInfoProviderNET();
            }

            return m_EngineInfoProvider;
        }

        /// <summary>
        /// Creates an IconLibsProviderNET 
        /// </summary>
        /// <returns>A newly created IconlibsProviderNET</returns>
        protected sealed override IDgnIconLibsProvider _GetIconLibProvider()
        {
            if (m_IconLibsProvider == null)
            {
                m_IconLibsProvider = new IconlibsProviderNET();
            }

            return m_IconLibsProvider;
        }

        /// <summary>
        /// Creates a SupplyRightsProviderNET
        /// </summary>
        /// <returns>A newly created SupplyRightsProviderNET</returns>
        protected sealed override IDgnFileSupplyRightProvider _GetRightsProvider()
        {
            if (m_RightsProvider == null)
            {
                m_RightsProvider = new SupplyRightsProviderNET();
            }

            return m_RightsProvider;
        }

        /// <summary>
        /// PublishingProviderNET constructor
        /// </summary>
        public PublishingProviderNET()
        {
            try
            {
                m_RightsProvider = null;
                m_IconLibsProvider = null;
                m_EngineInfoProvider = null;
            }
            catch (Exception)
            {
                this.Dispose(true);
                throw;
            }
        }

        private IDgnFileSupplyRightProvider m_RightsProvider = null;
        private IDgnIconLibsProvider m_IconLibsProvider = null;
        private IIModelEngineInfoProvider m_EngineInfoProvider = null;
}
}
