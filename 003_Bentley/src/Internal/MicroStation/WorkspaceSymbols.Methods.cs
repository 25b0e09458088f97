namespace Bentley.Internal.MicroStation
{

/// <summary>The older generation's project is the newer one's work set.</summary>
public partial class WorkspaceSymbols
{
    public static string GetProjectName () { return MstnPlatformNET.WorkspaceSymbols.GetWorkSetName (); }
}

}
