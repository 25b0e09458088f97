// Stand-in for the CAD host maker's index server. It serves, on net.tcp at 127.0.0.1:PORT,
// /DgnIndexer (configuration, status, rescan), /ECServices/RepositoryConnection and /ECServices/Persistence.
// Its index holds the files (FILES: FILEPATH, FILENAME) with the configured extensions in the mapped
// directories. A rescan queues directories, and the queue is harvested before the next query. Paths in
// the index are written as the server's local directory followed by the relative path, with backslashes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using Bentley.DgnIndexer;
using Bentley.EC.Persistence;
using Bentley.ECSystem.Configuration;
using Bentley.ECSystem.Repository;

namespace DgnIndexerServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class IndexServer : IDgnIndexHarvestQueryService, IRepositoryConnectionService, IPersistenceService, IDisposable
    {
        const string SchemaName = "DgnindexQueryschema";
        static readonly Dictionary<string, string[]> s_classes = new Dictionary<string, string[]>
        {
            { "FILES", new[] { "FILEPATH", "FILENAME" } },
            { "MODELS", new[] { "FILEPATH", "MODELNAME", "MODELTYPE" } },
            { "SAVEDVIEWS", new[] { "FILEPATH", "NAME", "SAVEDVIEWTYPE", "SAVEDVIEWDISCIPLINE", "SAVEDVIEWPURPOSE" } },
            { "DETAILINGSYMBOLS", new[] { "FILEPATH", "NAME" } },
        };

        readonly DgnIndexerConfig m_config;
        readonly Queue<string> m_rescanQueue = new Queue<string>();
        readonly List<Dictionary<string, string>> m_files = new List<Dictionary<string, string>>();
        readonly HashSet<string> m_connections = new HashSet<string>();
        readonly ServiceHost m_host;

        /// <summary>A server over the given directories (local directory → share name, searched recursively); every one is queued for harvest.</summary>
        public IndexServer(int port, IDictionary<string, string> directoryMap, params string[] extensions)
        {
            m_config = new DgnIndexerConfig
            {
                ConnectionString = "index",
                Location = "DgnIndexer",
                Version = 1,
                DirectoryMap = directoryMap.Select(d => new DirectoryMapEntry { LocalDirectory = d.Key, UncName = d.Value, IsRecursive = true }).ToArray(),
                ExtensionList = extensions,
            };
            foreach (string dir in directoryMap.Keys)
                m_rescanQueue.Enqueue(dir);
            string address = "net.tcp://127.0.0.1:" + port;
            // one listener for the port; the endpoints are told apart by the address each message is sent to
            Uri listenUri = new Uri(address + "/");
            var binding = new NetTcpBinding() { MaxReceivedMessageSize = 104857600 };
            m_host = new ServiceHost(this);
            m_host.AddServiceEndpoint(typeof(IDgnIndexHarvestQueryService), binding, address + "/DgnIndexer", listenUri);
            m_host.AddServiceEndpoint(typeof(IRepositoryConnectionService), binding, address + "/ECServices/RepositoryConnection", listenUri);
            m_host.AddServiceEndpoint(typeof(IPersistenceService), binding, address + "/ECServices/Persistence", listenUri);
            m_host.Open();
        }

        public void Dispose() { m_host.Close(); }

        // ---- harvest query service
        public DgnIndexerConfig GetConfig() { return m_config; }

        public DgnIndexerStatus GetStatus() { lock (m_rescanQueue) return new DgnIndexerStatus { QueueLength = m_rescanQueue.Count }; }

        public void Rescan(string[] dirList)
        {
            lock (m_rescanQueue)
                foreach (string dir in dirList)
                    m_rescanQueue.Enqueue(dir);
        }

        void Harvest()
        {
            lock (m_rescanQueue)
                while (m_rescanQueue.Count > 0)
                {
                    string dir = m_rescanQueue.Dequeue();
                    DirectoryMapEntry map = m_config.DirectoryMap.FirstOrDefault(m => dir.StartsWith(m.LocalDirectory, StringComparison.OrdinalIgnoreCase));
                    if (null == map || !Directory.Exists(dir))
                        continue;
                    string root = map.LocalDirectory.TrimEnd('/', '\\');
                    foreach (string file in Directory.GetFiles(dir, "*", map.IsRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                    {
                        if (!m_config.ExtensionList.Any(e => Path.GetExtension(file).TrimStart('.').Equals(e.TrimStart('.'), StringComparison.OrdinalIgnoreCase)))
                            continue;
                        string path = root + "\\" + file.Substring(root.Length).TrimStart('/', '\\').Replace('/', '\\');
                        m_files.RemoveAll(f => f["FILEPATH"].Equals(path, StringComparison.OrdinalIgnoreCase));
                        m_files.Add(new Dictionary<string, string> { { "FILEPATH", path }, { "FILENAME", Path.GetFileName(file) } });
                    }
                }
        }

        // ---- repository connections
        public string Open(string sessionId, string pluginId, string location, ConnectionInfo connectionInfo)
        {
            if (location != m_config.Location || !connectionInfo.Fields.Any(f => f.Name == "Schema" && f.Value.StartsWith(SchemaName + ".")))
                throw new FaultException("No repository " + location + " with schema " + SchemaName);
            string id = Guid.NewGuid().ToString();
            lock (m_connections)
                m_connections.Add(id);
            return id;
        }

        public void Close(string connectionId) { lock (m_connections) m_connections.Remove(connectionId); }

        void CheckConnection(string connectionId)
        {
            lock (m_connections)
                if (!m_connections.Contains(connectionId))
                    throw new FaultException("Connection " + connectionId + " is not open");
        }

        // ---- persistence
        public SchemaData[] GetSchemaContext(string connectionId)
        {
            CheckConnection(connectionId);
            return new[] { new SchemaData { Name = SchemaName, VersionMajor = 1, VersionMinor = 0,
                Classes = s_classes.Select(c => new ClassData { Name = c.Key, Properties = c.Value }).ToArray() } };
        }

        public InstanceData[] ExecuteQuery(string connectionId, string className, CriterionData[] criteria)
        {
            CheckConnection(connectionId);
            Harvest();
            if ("FILES" != className)
                return new InstanceData[0];
            lock (m_rescanQueue)
                return m_files.Where(f => Meets(f, criteria)).Select(f => new InstanceData { Values = new Dictionary<string, string>(f) }).ToArray();
        }

        /// <summary>Left to right: each criterion joined to the ones before by the operator after its predecessor (0 AND, 1 OR).</summary>
        static bool Meets(Dictionary<string, string> instance, CriterionData[] criteria)
        {
            bool result = true;
            for (int i = 0; i < criteria.Length; i++)
            {
                bool meets = null != criteria[i].Children ? Meets(instance, criteria[i].Children) : Meets(instance, criteria[i]);
                result = 0 == i ? meets : 1 == criteria[i - 1].JoinAfter ? result || meets : result && meets;
            }
            return result;
        }

        /// <summary>5 equal, 6 empty, 7 like (% any text, _ one character); all case-insensitive.</summary>
        static bool Meets(Dictionary<string, string> instance, CriterionData expression)
        {
            string value;
            instance.TryGetValue(expression.Property, out value);
            switch (expression.Operator)
            {
                case 5: return string.Equals(value, expression.Value, StringComparison.OrdinalIgnoreCase);
                case 6: return string.IsNullOrEmpty(value);
                case 7:
                    string pattern = "^" + Regex.Escape(expression.Value).Replace("%", ".*").Replace("_", ".") + "$";
                    return null != value && Regex.IsMatch(value, pattern, RegexOptions.IgnoreCase);
                default: throw new FaultException("Operator " + expression.Operator + " is not supported");
            }
        }
    }
}
