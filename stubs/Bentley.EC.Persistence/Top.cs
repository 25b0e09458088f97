// Stand-in for the CAD host maker's managed library Bentley.EC.Persistence: queries with their where
// criteria, query results, and the persistence service reached over WCF (the Persistence service a
// repository server offers: the schema context of a connection, and queries): the members the
// top-level files of 003 call.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;
using Bentley.EC.Persistence.Query;

namespace Bentley.EC.Persistence
{
    public partial class QueryResults : Bentley.ECSystem.PageableContainer<IECInstance>
    {
        public QueryResults(IEnumerable<IECInstance> instances)
        {
            m_items.AddRange(instances);
        }
    }

    // ---- what travels between the proxy and the server
    [DataContract]
    public partial class SchemaData
    {
        [DataMember] public string Name;
        [DataMember] public int VersionMajor;
        [DataMember] public int VersionMinor;
        [DataMember] public ClassData[] Classes;
    }

    [DataContract]
    public partial class ClassData
    {
        [DataMember] public string Name;
        [DataMember] public string[] Properties;
    }

    /// <summary>A property expression (Property set) or a group of criteria (Children set); JoinAfter joins it with the next one.</summary>
    [DataContract]
    public partial class CriterionData
    {
        [DataMember] public string Property;
        [DataMember] public int Operator;
        [DataMember] public string Value;
        [DataMember] public CriterionData[] Children;
        [DataMember] public int JoinAfter;
    }

    [DataContract]
    public partial class InstanceData
    {
        [DataMember] public Dictionary<string, string> Values;
    }

    [ServiceContract]
    public partial interface IPersistenceService
    {
        [OperationContract]
        SchemaData[] GetSchemaContext(string connectionId);

        [OperationContract]
        InstanceData[] ExecuteQuery(string connectionId, string className, CriterionData[] criteria);
    }

    public abstract partial class PersistenceService
    {
        public abstract object GetSchemaContext(RepositoryConnection connection);
        public abstract QueryResults ExecuteQuery(RepositoryConnection connection, ECQuery query);
    }

    public partial class PersistenceServiceClient : ClientBase<IPersistenceService>
    {
        public PersistenceServiceClient(Binding binding, EndpointAddress address) : base(binding, address) { }
        public IPersistenceService Service { get { return Channel; } }
    }

    /// <summary>The persistence service of a repository server, reached over WCF.</summary>
    public partial class PersistenceServiceProxy : PersistenceService, IDisposable
    {
        readonly Dictionary<string, IECSchema> m_schemas = new Dictionary<string, IECSchema>();

        public PersistenceServiceProxy(Binding binding, EndpointAddress address)
        {
            Client = new PersistenceServiceClient(binding, address);
        }

        public PersistenceServiceClient Client { get; }

        /// <summary>The schemas of the connection's repository, as a schema context.</summary>
        public override object GetSchemaContext(RepositoryConnection connection)
        {
            SchemaData[] schemas = Client.Service.GetSchemaContext(connection.Id);
            if (null == schemas)
                return null;
            var context = new Bentley.ECObjects.XML.SchemaContext();
            foreach (SchemaData s in schemas)
            {
                var classes = new List<IECClass>();
                foreach (ClassData c in s.Classes)
                    classes.Add(new ECClass(c.Name, c.Properties));
                context.Schemas.Add(new ECSchema(s.Name, s.VersionMajor, s.VersionMinor, classes));
            }
            return context;
        }

        public override QueryResults ExecuteQuery(RepositoryConnection connection, ECQuery query)
        {
            var instances = new List<IECInstance>();
            foreach (InstanceData data in Client.Service.ExecuteQuery(connection.Id, query.SearchClass.Name, ToData(query.WhereClause)))
            {
                var instance = new ECInstance();
                foreach (KeyValuePair<string, string> v in data.Values)
                    instance[v.Key].NativeValue = v.Value;
                instances.Add(instance);
            }
            return new QueryResults(instances);
        }

        static CriterionData[] ToData(WhereCriteria criteria)
        {
            if (null == criteria)
                return new CriterionData[0];
            var data = new CriterionData[criteria.Count];
            for (int i = 0; i < criteria.Count; i++)
            {
                data[i] = new CriterionData { JoinAfter = (int)criteria.GetLogicalOperatorAfter(i) };
                if (criteria[i] is PropertyExpression e)
                {
                    data[i].Property = e.Property.Name;
                    data[i].Operator = (int)e.Operator;
                    data[i].Value = e.Value;
                }
                else
                    data[i].Children = ToData((WhereCriteria)criteria[i]);
            }
            return data;
        }

        public void CloseChannel()
        {
            if (CommunicationState.Opened == Client.State)
                Client.Close();
        }

        void IDisposable.Dispose()
        {
            Client.Abort();
        }
    }
}

namespace Bentley.EC.Persistence.Query
{
    public enum RelationalOperator { EQ = 5, ISNULL = 6, LIKE = 7 }

    public enum LogicalOperator { AND = 0, OR = 1 }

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

        /// <summary>The operator joining criterion <paramref name="index"/> with the next one (AND unless set).</summary>
        public void SetLogicalOperatorAfter(int index, LogicalOperator op)
        {
            m_operators[index] = op;
        }

        public LogicalOperator GetLogicalOperatorAfter(int index)
        {
            LogicalOperator op;
            m_operators.TryGetValue(index, out op);
            return op;
        }
    }

    /// <summary>A query for the instances of one class that meet the where clause (all of them when it is empty).</summary>
    public partial class ECQuery
    {
        public ECQuery(IECClass searchClass) { SearchClass = searchClass; WhereClause = new WhereCriteria(); }
        public IECClass SearchClass { get; }
        public WhereCriteria WhereClause { get; set; }
    }
}
