// Stand-in for the CAD host maker's managed library Bentley.ECObjects: an instance of the maker's
// object schema system, as far as 003's issue-resolution code reads it (its id).
namespace Bentley.ECObjects.Instance
{
    public partial interface IECInstance
    {
        string InstanceId { get; }
    }
}
