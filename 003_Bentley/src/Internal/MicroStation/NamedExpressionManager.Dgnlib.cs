/*
 * The named expression looked for in the session's DGN libraries (the one named, or any). The host
 * stand-in reads no library contents, so the expression comes from the registered providers unless
 * the search is limited to the library.
 */
namespace Bentley.Internal.MicroStation
{
    public partial class NamedExpressionManager
    {
        static public NamedExpression GetExpressionFromDgnlibFile (string name, string dgnlibName, bool limitSearchToPreferredFile)
        {
            return limitSearchToPreferredFile ? null : GetExpressionFromProvider (name);
        }
    }
}
