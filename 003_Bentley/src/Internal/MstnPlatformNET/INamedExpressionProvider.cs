using System.Collections.Specialized;
using Bentley.Internal.MstnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
    {
    /// <summary>
    /// Interface to get named expression.
    /// </summary>
    public interface INamedExpressionProvider
        {
        /// <summary>
        /// Gets the name of this dgnDocument.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }

        /// <summary>
        /// Given a name, find the expression and returns it if found.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>NamedExpression.</returns>
        NamedExpression GetExpressionByName (string name);

        /// <summary>
        /// Get a list of names of available named expressions.
        /// </summary>
        /// <param name="keywordFilter">The keyword filter.</param>
        /// <returns>StringCollection.</returns>
        StringCollection GetAvailableExpressionList (string keywordFilter);
        }
    }
