// Stand-in for the CAD host maker's managed library Bentley.ECObjects: the expression symbol members that the
// older generation's symbol sets call to publish their symbols (a context holding named symbols).
using System;
using System.Collections.Generic;

namespace Bentley.ECObjects.Expressions
{
    /// <summary>A symbol an expression can name.</summary>
    public abstract partial class Symbol
    {
        protected Symbol(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>The symbols of an expression context, by name.</summary>
    public partial class ECContext
    {
        private readonly Dictionary<string, Symbol> m_symbols = new Dictionary<string, Symbol>(StringComparer.OrdinalIgnoreCase);

        public void AddSymbol(Symbol symbol) { m_symbols[symbol.Name] = symbol; }
    }

    /// <summary>A named context of symbols (Session.X, ActiveView.Y).</summary>
    public partial class NamespaceSymbol : Symbol
    {
        public NamespaceSymbol(string name, ECContext context) : base(name) { Context = context; }
        public ECContext Context { get; }
    }

    /// <summary>A type whose static methods symbols call.</summary>
    public partial class TypeIdentifier
    {
        public TypeIdentifier(Type type) { Type = type; }
        public Type Type { get; }
    }

    /// <summary>A symbol that calls a static method of a type.</summary>
    public partial class StaticMethodSymbol : Symbol
    {
        public StaticMethodSymbol(string name, TypeIdentifier type, string methodName) : base(name)
        {
            Type = type;
            MethodName = methodName;
        }
        public TypeIdentifier Type { get; }
        public string MethodName { get; }
    }
}
