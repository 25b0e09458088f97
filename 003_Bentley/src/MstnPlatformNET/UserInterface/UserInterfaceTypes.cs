/*
 * The shapes of the user-interface manager's activation events (a task activated by its path, a tool
 * activated by its path together with how it was activated), and the model dimension a user-interface
 * item is restricted to (0 means no restriction).
 */
namespace Bentley.MstnPlatformNET.UserInterface
{
    public enum ToolActivationType { }

    public enum UserInterfaceDimensionType { TwoD = 1, ThreeD = 2 }

    public delegate void TaskActivatedEventHandler (string taskPath);

    public delegate void ToolActivatedEventHandler (string toolPath, ToolActivationType activationType);
}
