using Bentley.MstnPlatformNET.XDataTree;
using CadHost;
using Xunit;

// XDataTree data as a loaded add-in builds and reads it while the host stand-in runs.
public class XDataTreeTests
{
    public XDataTreeTests()
    {
        Host.Start();
        Host.Keyin("mdl load TestAddIn");
    }

    [Fact]
    public void DataTreeNodesAreFoundByPathWhateverTheCase()
    {
        var roots = new SimpleDataTreeNodeCollection(null);
        var tools = new SimpleDataTreeNode("Tools");
        roots.Add(tools);
        var line = new SimpleDataTreeNode("Place Line");
        tools.Nodes.Add(line);

        Assert.Same(line, roots.FindNodeByPath("tools\\PLACE LINE"));
        Assert.Equal("Tools/Place Line", line.FullPath("/"));

        // A missing last part, or no path at all, finds nothing.
        Assert.Null(roots.FindNodeByPath("Tools\\Place Arc"));
        Assert.Null(roots.FindNodeByPath(""));
    }
}
