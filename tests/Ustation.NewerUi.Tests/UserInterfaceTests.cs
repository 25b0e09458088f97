using System.Collections.Generic;
using Bentley.DgnPlatformNET.XDataTree;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.MstnPlatformNET.UserInterface;
using Bentley.MstnPlatformNET.XDataTree;
using Host = CadHost.Host;
using Xunit;

// Tasks and tools of the host's data trees activated by path through the user-interface manager.
public class UserInterfaceTests
{
    static XDataTreeNode Node(string name, uint handlerId, string uiType, string dimension = null)
    {
        var instance = new ECInstance { ClassDefinition = new ECClass(DgnlibUserInterfaceManager.BaseClassName, new string[0]) };
        instance["UIType"].StringValue = uiType;
        if (null != dimension)
            instance[uiType + ".Dimension"].IntValue = (int)System.Enum.Parse(typeof(UserInterfaceDimensionType), dimension);
        var node = new XDataTreeNode(name, handlerId, true);
        node.OriginalECInstanceList.Add(instance);
        return node;
    }

    [Fact]
    public void PathsActivateTheirTaskOrToolUnlessTheToolNeedsAnotherDimension()
    {
        Host.Start();
        Host.NewDesignFile("ui.dgn");
        uint toolBoxes = XDataTreeSessionMgr.ToolBoxDataTrees.HandlerID;
        XDataTreeNode main = Node("Main", toolBoxes, "ToolContainer");
        main.ChildNodes.Add(Node("Place Line", toolBoxes, "NamedTool", "TwoD"));
        main.ChildNodes.Add(Node("Place Slab", toolBoxes, "NamedTool", "ThreeD"));
        Module1.xDataTree_addRootNode("ui.dgn", main);
        Module1.xDataTree_addRootNode("ui.dgn", Node("Drawing", XDataTreeSessionMgr.TaskDataTrees.HandlerID, "ToolContainer"));

        var activated = new List<string>();
        TaskActivatedEventHandler task = path => activated.Add("task " + path);
        ToolActivatedEventHandler tool = (path, how) => activated.Add("tool " + path);
        UserInterfaceMgr.OnActivateTask += task;
        UserInterfaceMgr.OnActivateTool += tool;
        try
        {
            UserInterfaceMgr.ActivateToolByPath("/Drawing");
            UserInterfaceMgr.ActivateToolByPath("Main\\Place Line");
            UserInterfaceMgr.ActivateToolByPath("Main\\Place Slab");
        }
        finally
        {
            UserInterfaceMgr.OnActivateTask -= task;
            UserInterfaceMgr.OnActivateTool -= tool;
        }
        Assert.Equal(new[] { "task /Drawing", "tool Main\\Place Line" }, activated);
    }
}
