// Stand-in for the CAD host maker's EC objects library: the expression evaluator and symbol provider
// registry the newer generation's named expressions use (the evaluator itself is in Expressions.cs; the host sets it).
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Bentley.ECObjects.Expressions
{
    public partial interface IExpressionEvaluator
    {
        object EvaluateExpression(string expression, object contextObject, StringCollection requiredSymbolSets);
        object ProcessAssignmentExpression(string expression, object contextObject, StringCollection requiredSymbolSets);
    }

    public partial interface IECSymbolProvider
    {
        string Name { get; }
    }

    /// <summary>The symbol providers expressions can use, by name.</summary>
    public partial class ECSymbolProviderManager
    {
        static readonly ECSymbolProviderManager s_global = new ECSymbolProviderManager();
        readonly List<IECSymbolProvider> m_providers = new List<IECSymbolProvider>();

        public static ECSymbolProviderManager GlobalSymbolProviderManager { get { return s_global; } }
        public IList<IECSymbolProvider> Providers { get { return m_providers; } }

        public void AddSymbolsProvider(IECSymbolProvider provider)
        {
            RemoveSymbolsProvider(provider.Name);
            m_providers.Add(provider);
        }

        public void RemoveSymbolsProvider(string providerName)
        {
            m_providers.RemoveAll(p => p.Name == providerName);
        }
    }
}

namespace Bentley.ECObjects.SchemaPersistence
{
    /// <summary>Schema persistence: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class SchemaPersistenceHelpers { }
}

namespace Bentley.ECObjects.XML
{
    /// <summary>XML persistence: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class XmlHelpers { }
}

namespace Bentley.Collections
{
    /// <summary>An object that carries named values of other parties.</summary>
    public partial interface IExtendable
    {
        System.Collections.Generic.IDictionary<System.Type, object> ExtendedValues { get; }
    }

    /// <summary>The value of kind TAccessor that an extendable object carries.</summary>
    public static partial class NamedValueAccessor<TAccessor, TValue>
    {
        public static void SetIn(IExtendable target, TValue value) { target.ExtendedValues[typeof(TAccessor)] = value; }
        public static void RemoveFrom(IExtendable target) { target.ExtendedValues.Remove(typeof(TAccessor)); }
    }
}

namespace Bentley.ECObjects.Instance
{
    /// <summary>Names the relationship expression (which related instances to follow) an instance carries.</summary>
    public partial class RelationshipExpressionAccessor { }
}

namespace Bentley.ECObjects.Expressions
{
    /// <summary>A symbol that stands for a value.</summary>
    public partial class ValueSymbol : Symbol
    {
        public ValueSymbol(string name, object value) : base(name) { Value = value; }
        public object Value { get; }
    }
}

namespace Bentley.ECObjects.Expressions.Symbols
{
    /// <summary>Expression symbols: 003 imports this namespace but calls none of its members yet.</summary>
    public static partial class SymbolHelpers { }
}
