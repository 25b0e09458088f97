// Stand-in for the CAD host's native core: the list row the newer generation's line style wraps (a row of the
// host's list models, whose cells Module1.ListCell reads).
namespace Bentley.MstnPlatform
{
    public partial struct ListRow { }
}
