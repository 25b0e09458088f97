/*
 * Declares an internal WCF service contract with three operations: read the indexer configuration,
 * read its status, and ask for a rescan of a list of directories.
 */
using Bentley.DgnIndexer;
namespace Bentley.DgnIndexer {
   [System.ServiceModel.ServiceContractAttribute()]
    internal interface IDgnIndexHarvestQueryService {
        [System.ServiceModel.OperationContractAttribute()]
        DgnIndexerConfig GetConfig();
        [System.ServiceModel.OperationContractAttribute()]
        DgnIndexerStatus GetStatus();
        [System.ServiceModel.OperationContractAttribute()]
        void Rescan(string[] dirList);
    }
}
