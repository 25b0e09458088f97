/*
 * Publishes workspace queries to the expression evaluator. It creates a child ECContext and adds
 * it to the global context as a namespace named Workspace. It then fills that context with
 * StaticMethodSymbol entries, each binding an expression name to a static method of
 * WorkspaceSymbols.
 */
using System.Runtime.InteropServices;
using Bentley.MstnPlatformNET;
using Bentley.DgnPlatformNET;

using Bentley.ECObjects.Expressions;

namespace Bentley.Internal.MstnPlatformNET
{
    public partial class WorkspaceSymbols
    {
        public static void PublishSymbols(ref ECContext globalContext)
            {
            // Create ExpressionContext to hold the Workspace symbols
            ECContext workspaceContext = new ECContext();

            // Add a Workspace namespace symbol to the Global ExpressionContext
            NamespaceSymbol workspaceSymbol = new NamespaceSymbol ("Workspace", workspaceContext);
            globalContext.AddSymbol (workspaceSymbol);

            // Add method symbols to the Workspace ExpressionContext
            TypeIdentifier workspaceTypeId = new TypeIdentifier (typeof(Bentley.Internal.MstnPlatformNET.WorkspaceSymbols));
            // The expression name IsReadOnly is bound to a method with a different name,
            // IsReadOnlyWorkspace.
            workspaceContext.AddSymbol (new StaticMethodSymbol ("IsReadOnly", workspaceTypeId, "IsReadOnlyWorkspace"));
            // For the three WorkSet queries, each constant serves as both the expression name and
            // the target method name, so the two cannot drift apart.
            const string targetMethodName1 = "GetWorkSetName";
            workspaceContext.AddSymbol (new StaticMethodSymbol (targetMethodName1, workspaceTypeId, targetMethodName1));
            const string targetMethodName2 = "IsWorkSetConnected";
            workspaceContext.AddSymbol (new StaticMethodSymbol (targetMethodName2, workspaceTypeId, targetMethodName2));
            const string targetMethodName3 = "IsWorkSetConnectedWithUserLoggedIn";
            workspaceContext.AddSymbol (new StaticMethodSymbol (targetMethodName3, workspaceTypeId, targetMethodName3));

            // The expression name GetUserName binds to the method GetUsrName, so formulas use the
            // longer name.
            workspaceContext.AddSymbol (new StaticMethodSymbol ("GetUserName", workspaceTypeId, "GetUsrName"));
            }
        }
}
