// Stand-in for the CAD host maker's index server: the harvest query service contract and its data, as
// the server publishes them (the same contract names as the client's).
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Bentley.DgnIndexer
{
    [DataContract]
    public class DirectoryMapEntry
    {
        [DataMember] public string LocalDirectory { get; set; }
        [DataMember] public string UncName { get; set; }
        [DataMember] public bool IsRecursive { get; set; }
    }

    [DataContract]
    public class DgnIndexerConfig
    {
        [DataMember] public string ConnectionString { get; set; }
        [DataMember] public string Location { get; set; }
        [DataMember] public int Version { get; set; }
        [DataMember] public DirectoryMapEntry[] DirectoryMap { get; set; }
        [DataMember] public string[] ExtensionList { get; set; }
    }

    [DataContract]
    public class DgnIndexerStatus
    {
        [DataMember] public int QueueLength { get; set; }
    }

    [ServiceContract]
    public interface IDgnIndexHarvestQueryService
    {
        [OperationContract] DgnIndexerConfig GetConfig();
        [OperationContract] DgnIndexerStatus GetStatus();
        [OperationContract] void Rescan(string[] dirList);
    }
}
