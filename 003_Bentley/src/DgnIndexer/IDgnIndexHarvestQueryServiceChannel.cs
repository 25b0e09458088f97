/*
 * The client channel of the harvest query service: the service contract together with the WCF client
 * channel (so that the channel can be closed), as ChannelFactory creates it.
 */
namespace Bentley.DgnIndexer {
    internal interface IDgnIndexHarvestQueryServiceChannel : IDgnIndexHarvestQueryService, System.ServiceModel.IClientChannel {
    }
}
