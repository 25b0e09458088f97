// Stand-in for the CAD host maker's managed library Bentley.DgnIModelNET: the publishing provider an
// out-of-session publisher asks for its engine information, icon libraries and file rights providers
// (each made by the host's provider on first request), and the provider interfaces.
using System;

namespace Bentley.DgnIModelNET
{
    public partial interface IIModelEngineInfoProvider { }

    public partial interface IDgnIconLibsProvider { }

    public partial interface IDgnFileSupplyRightProvider { }

    public abstract partial class IIModelPublishingProvider : IDisposable
    {
        protected abstract IIModelEngineInfoProvider _GetEngineInfoProvider();
        protected abstract IDgnIconLibsProvider _GetIconLibProvider();
        protected abstract IDgnFileSupplyRightProvider _GetRightsProvider();

        public IIModelEngineInfoProvider GetEngineInfoProvider() { return _GetEngineInfoProvider(); }
        public IDgnIconLibsProvider GetIconLibProvider() { return _GetIconLibProvider(); }
        public IDgnFileSupplyRightProvider GetRightsProvider() { return _GetRightsProvider(); }

        protected virtual void Dispose(bool disposing) { }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
