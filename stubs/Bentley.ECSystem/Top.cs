// Stand-in for the CAD host maker's managed library Bentley.ECSystem: sessions, connection information,
// repository connections opened over WCF (the RepositoryConnection service a repository server offers)
// and the paged container query results come in: the members the top-level files of 003 call.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Bentley.ECSystem
{
    public partial class PageableContainer<T>
    {
        protected readonly List<T> m_items = new List<T>();

        public int Count { get { return m_items.Count; } }

        public IEnumerable<T> ElementsInAllPages { get { return m_items; } }
    }
}

namespace Bentley.ECSystem.Session
{
    public partial class ECSession
    {
        public ECSession() { Id = Guid.NewGuid().ToString(); }
        public string Id { get; }
    }

    public static partial class SessionManager
    {
        public static ECSession CreateSession() { return new ECSession(); }
    }
}

namespace Bentley.ECSystem.Configuration
{
    [DataContract]
    public partial class ConnectionFieldInfo
    {
        public ConnectionFieldInfo(string name, string value) { Name = name; Value = value; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Value { get; set; }
    }

    [DataContract]
    public partial class ConnectionInfo
    {
        public ConnectionInfo(int fieldCount) { Fields = new ConnectionFieldInfo[fieldCount]; }
        [DataMember] public ConnectionFieldInfo[] Fields { get; set; }
    }
}

namespace Bentley.ECSystem.Repository
{
    /// <summary>The RepositoryConnection service of a repository server.</summary>
    [ServiceContract]
    public partial interface IRepositoryConnectionService
    {
        /// <summary>Opens the repository at the location through the plugin; the connection's id.</summary>
        [OperationContract]
        string Open(string sessionId, string pluginId, string location, Configuration.ConnectionInfo connectionInfo);

        [OperationContract]
        void Close(string connectionId);
    }

    public partial class RepositoryConnection
    {
        public RepositoryConnection(string id, string location) { Id = id; Location = location; }
        public string Id { get; }
        public string Location { get; }
    }

    public partial class RepositoryConnectionServiceClient : ClientBase<IRepositoryConnectionService>
    {
        public RepositoryConnectionServiceClient(Binding binding, EndpointAddress address) : base(binding, address) { }
        public IRepositoryConnectionService Service { get { return Channel; } }
    }

    /// <summary>Opens and closes repository connections through a server's RepositoryConnection service.</summary>
    public partial class RepositoryConnectionRemoteServiceProxy : IDisposable
    {
        public RepositoryConnectionRemoteServiceProxy(Binding binding, EndpointAddress address)
        {
            Client = new RepositoryConnectionServiceClient(binding, address);
        }

        public RepositoryConnectionServiceClient Client { get; }

        public RepositoryConnection Open(Session.ECSession session, string pluginId, string location, Configuration.ConnectionInfo connectionInfo, object extendedData)
        {
            return new RepositoryConnection(Client.Service.Open(session.Id, pluginId, location, connectionInfo), location);
        }

        public void Close(RepositoryConnection connection, object extendedData)
        {
            if (null != connection)
                Client.Service.Close(connection.Id);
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
