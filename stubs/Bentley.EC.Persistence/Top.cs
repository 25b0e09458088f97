// Stand-in for the CAD host maker's managed library Bentley.EC.Persistence (query criteria and results):
// the members the top-level files of 003 call.
using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence
{
    public partial class QueryResults : Bentley.ECSystem.PageableContainer<IECInstance>
    {
        public QueryResults(IEnumerable<IECInstance> instances)
        {
            m_items.AddRange(instances);
        }
    }
}

namespace Bentley.EC.Persistence.Query
{
    public enum RelationalOperator { }

    public enum LogicalOperator { }

    public abstract partial class WhereCriterion
    {
    }

    public partial class PropertyExpression : WhereCriterion
    {
        public PropertyExpression(RelationalOperator op, IECProperty property, string value)
        {
            Operator = op;
            Property = property;
            Value = value;
        }

        public RelationalOperator Operator { get; }
        public IECProperty Property { get; }
        public string Value { get; }
    }

    public partial class WhereCriteria : WhereCriterion
    {
        readonly List<WhereCriterion> m_criteria = new List<WhereCriterion>();
        readonly Dictionary<int, LogicalOperator> m_operators = new Dictionary<int, LogicalOperator>();

        public int Count { get { return m_criteria.Count; } }

        public WhereCriterion this[int index] { get { return m_criteria[index]; } }

        public void Add(WhereCriterion criterion)
        {
            m_criteria.Add(criterion);
        }

        /// <summary>The operator joining criterion <paramref name="index"/> with the next one.</summary>
        public void SetLogicalOperatorAfter(int index, LogicalOperator op)
        {
            m_operators[index] = op;
        }
    }
}
