/*
 * Registers workspace queries with the expression engine under a Workspace namespace.
 * Expression-visible names are bound to static methods of this class in a child context, which the
 * global context reaches through the namespace symbol.
 */
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Expressions;

namespace Bentley.Internal.MicroStation
{
public partial class WorkspaceSymbols
{
    public static void PublishSymbols(ref ECContext globalContext)
    {
        ECContext context = new ECContext();
        NamespaceSymbol workspaceSymbol = new NamespaceSymbol("Workspace", context);
        globalContext.AddSymbol(workspaceSymbol);

        TypeIdentifier typeId = new TypeIdentifier(typeof(WorkspaceSymbols));

        context.AddSymbol(new StaticMethodSymbol("IsReadOnly", typeId, "IsReadOnlyWorkspace"));
        context.AddSymbol(new StaticMethodSymbol("GetProjectName", typeId, "GetProjectName"));
        context.AddSymbol(new StaticMethodSymbol("GetUserName", typeId, "GetUsrName"));
    }

}

}
