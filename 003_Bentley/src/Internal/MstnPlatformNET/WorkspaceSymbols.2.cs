/*
 * Adds a "Workspace" namespace symbol to a given expression context. The namespace's own
 * sub-context gets static method symbols, and each symbol pairs an exposed name with the name of a
 * method on WorkspaceSymbols.
 */
using Bentley.ECObjects;
using Bentley.ECObjects.Expressions;
using System.Runtime.InteropServices;
using Bentley.MstnPlatform;

namespace Bentley.Internal.MstnPlatformNET {
  /// <summary>Publishes symbols for Bentley.MstnPlatformNET.WorkSpace and WorkSet.</summary>
  public class WorkspaceSymbols {
		public static void PublishSymbols(ref ECContext globalContext) {
			ECContext equationSubContext = new ECContext();
			NamespaceSymbol workspaceNs = new NamespaceSymbol("Workspace", equationSubContext);
			globalContext.AddSymbol(workspaceNs);

			// Every symbol below uses this one type, so each named method must be a static method
			// of WorkspaceSymbols.
			TypeIdentifier typeId = new TypeIdentifier(typeof(WorkspaceSymbols));
			equationSubContext.AddSymbol(new StaticMethodSymbol("IsReadOnly", typeId, "IsReadOnlyWorkspace"));
			// One local supplies both the exposed name and the method name, so the two always
			// match.
			string GetWorkSetName = "GetWorkSetName";
			equationSubContext.AddSymbol(new StaticMethodSymbol(GetWorkSetName, typeId, GetWorkSetName));
			// Here the exposed name and the method name differ.
			equationSubContext.AddSymbol(new StaticMethodSymbol("GetUserName", typeId, "GetUsrName"));
			string IsWorkSetConnected = "IsWorkSetConnected";
			equationSubContext.AddSymbol(new StaticMethodSymbol(IsWorkSetConnected, typeId, IsWorkSetConnected));
			string IsWorkSetConnectedWithUserLoggedIn = "IsWorkSetConnectedWithUserLoggedIn";
			equationSubContext.AddSymbol(new StaticMethodSymbol(IsWorkSetConnectedWithUserLoggedIn, typeId, IsWorkSetConnectedWithUserLoggedIn));
		}
  }
}
