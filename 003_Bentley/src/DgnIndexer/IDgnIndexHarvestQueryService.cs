/*
 * Marks a WCF contract, so each attributed method becomes a remotely callable service operation.
 */
namespace Bentley.DgnIndexer {
    [System.ServiceModel.ServiceContract]
    internal interface IDgnIndexHarvestQueryService {
        [System.ServiceModel.OperationContract]
        Bentley.DgnIndexer.DgnIndexerConfig GetConfig();
    
        [System.ServiceModel.OperationContract]
        Bentley.DgnIndexer.DgnIndexerStatus GetStatus();
    
        /// <summary>
        /// Without IsOneWay the call is still request-reply, so the client waits for the service to
        /// finish.
        /// </summary>
        [System.ServiceModel.OperationContract]
        void Rescan(string[] dirList);
    }
}
