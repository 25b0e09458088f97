/*
 * Connects to a DgnIndexer host over WCF net.tcp, reads its configuration, opens an EC repository
 * connection and a persistence service proxy against it, and locates the query schema. Once set
 * up, it runs EC queries and converts file paths between the server's local directories and UNC
 * shares, using the configuration's directory map. CreateSession fills every connection field and
 * m_config, so ExecuteQuery, the accessors and the path methods depend on it having run first.
 * Dispose tears down the proxies and the repository connection that CreateSession opened.
 */
using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using System.ServiceModel;
using Bentley.Serialization;
using Bentley.ECSystem.Configuration;

namespace Bentley.DgnIndexer
{
    partial class ECQueryHelper : IDisposable
    {
        /// <summary>
        /// CreateSession rejects a server configuration whose Version is greater than this value.
        /// </summary>
        private const int m_QueryHelperConfigVersion = 1;
        private const string m_QueryHelperSchemaName = "DgnindexQueryschema";
        private const int m_QueryHelperSchemaVersionMajor = 1;
        private const int m_QueryHelperSchemaVersionMinor = 0;
        private const string m_QueryHelperSchemaDefinition = "DgnindexQueryschema.01.00";
        private const string m_QueryHelperMappingDefinition = "DgnindexQueryschema.01.00_DgnIndexer.01.00";
        /// <summary>
        /// Name of the property on each query result instance that holds a file path; ExecuteQuery
        /// rewrites it.
        /// </summary>
        private const string m_FilePathSpec = "FILEPATH";

        /// <summary>
        /// These are null until CreateSession assigns them, and stay null from the point where
        /// CreateSession returns early.
        /// </summary>
        private Bentley.ECSystem.Session.ECSession m_session;
        private Bentley.ECSystem.Repository.RepositoryConnection m_repoConnection;
        private Bentley.ECSystem.Repository.RepositoryConnectionRemoteServiceProxy m_repoProxy;
        private Bentley.EC.Persistence.PersistenceServiceProxy m_persistanceProxy;
        private Bentley.ECObjects.Schema.IECSchema m_schema;
        private object m_schemaContext;
        /// <summary>
        /// Used both as the host part of the net.tcp address and as the server name in UNC paths
        /// such as \\host\share.
        /// </summary>
        private string m_hostname;
        private int m_port;
        private DgnIndexerConfig m_config;

        /// <summary>
        /// Returns the first DirectoryMap entry, in configuration order, whose prefix matches the
        /// path, or null when there is no config, the path is empty, the map array is null or
        /// nothing matches. The getServerLocalPath flag selects which side of each entry is
        /// compared.
        /// </summary>
        private DirectoryMapEntry GetDirectoryMap(string path, bool getServerLocalPath)
        {
            if (null == m_config)
            {
				return null;
            }
            if (String.IsNullOrEmpty(path))
            {
                return null;
            }

            // A path counts as UNC only when it begins with two backslashes.
            bool bIsUnc = false;
            if (path.StartsWith(@"\\"))
            {
                bIsUnc = true;
            }

            DirectoryMapEntry directoryMap;
            DirectoryMapEntry[] directoryMapArray = m_config.DirectoryMap;
            if (null == directoryMapArray)
            {
                return null;
            }
            for (int i = 0; i < directoryMapArray.Length; i++)
            {
				directoryMap = directoryMapArray[i];
                if (bIsUnc)
                {
                    if (!String.IsNullOrEmpty(directoryMap.UncName))
                    {
                        if (!getServerLocalPath)
                        {                           
                            // Example: host "srv" and UncName "dgn" accept "\\SRV\dgn\a.dgn",
                            // because the prefix compare ignores case.
                            string serverName = m_hostname;
                            if (path.StartsWith(@"\\" + serverName + @"\" + directoryMap.UncName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                return directoryMap;
                            }
                        }
                        else
                        {
                            // In this mode a UNC path is compared against the entry's
                            // LocalDirectory, not against its share name.
                            if (path.StartsWith(directoryMap.LocalDirectory, StringComparison.InvariantCultureIgnoreCase))
                            {
                                return directoryMap;
                            }
                        }
                    }
                }
				else
				{
					// A local path needs an entry with a LocalDirectory. When getServerLocalPath
					// is set, the entry also needs a UncName, because GetUncPath builds the share
					// path from it.
					if (!String.IsNullOrEmpty(directoryMap.LocalDirectory) && !(getServerLocalPath && String.IsNullOrEmpty(directoryMap.UncName)))
					{
						if (path.StartsWith(directoryMap.LocalDirectory, StringComparison.InvariantCultureIgnoreCase))
						{
							return directoryMap;
						}
					}
				}
            }
            return null;
		}

        /// <summary>
        /// Only stores the endpoint. No network work happens until CreateSession.
        /// </summary>
        public ECQueryHelper(string hostname, int port)
        {
            m_session = null;
			m_repoConnection = null;
			m_repoProxy = null;
			m_config = null;
			m_persistanceProxy = null;
			m_hostname = hostname;
			m_port = port;
        }

        /// <summary>
        /// Releases resources in this order: the persistence proxy, then the repository connection
        /// (closed through m_repoProxy and then disposed), and last the repository proxy's own
        /// channel. The connection is closed before that channel because the Close call goes
        /// through it. Every step checks for null, so this can run after CreateSession stopped
        /// partway.
        /// </summary>
        private void CleanupECNative()
        {
			if (m_persistanceProxy != null)
			{
				m_persistanceProxy.CloseChannel();
				((IDisposable)m_persistanceProxy).Dispose();
			}

			if (m_repoProxy != null)
			{
				m_repoProxy.Close(m_repoConnection, null);
			}
            IDisposable disposable = m_repoConnection as IDisposable;
			if (disposable != null) disposable.Dispose();

			if (m_repoProxy != null)
			{
				m_repoProxy.CloseChannel();
				((IDisposable)m_repoProxy).Dispose();
			}
        }

		/// <summary>
		/// Returns false when the config channel cannot be created, the config call fails or
		/// returns null, the config version is too new, the schema context is null or the schema is
		/// not found. Exceptions thrown while opening the repository or the persistence proxy are
		/// not caught here.
		/// </summary>
		public bool CreateSession()
		{	
            string address = "net.tcp://" + m_hostname + ":" + m_port;

			NetTcpBinding dgnIndexerBinding			 = new NetTcpBinding();

			EndpointAddress dgnIndexerAddress		 = new EndpointAddress(address + "/DgnIndexer");

			ChannelFactory<IDgnIndexHarvestQueryServiceChannel> factory = new ChannelFactory<IDgnIndexHarvestQueryServiceChannel>(dgnIndexerBinding, dgnIndexerAddress);
			IDgnIndexHarvestQueryServiceChannel channel = factory.CreateChannel();
            
			if (null == channel)
			{
				factory.Abort();
				return false;
			}

            try
            {
                // The config channel exists only to fetch m_config, and it is closed on every path
                // out of this block.
                m_config = channel.GetConfig();
                if (null == m_config)
                {
                    channel.Close();
                    factory.Close();
                    return false;
                }
            }
            catch (TimeoutException)
            {
                // A channel that failed is aborted rather than closed, because a graceful Close on
                // a faulted channel can itself throw.
                channel.Abort();
                factory.Abort();
                return false;
            }
            catch (System.Exception)
            {
                channel.Abort();
                factory.Abort();
                return false;
			}

			channel.Close();
			factory.Close();

			// config contents version 2 contain new elements
			if (m_config.Version > m_QueryHelperConfigVersion)
			{
				// Returns before any repository resource is opened, so nothing needs cleanup.
				// m_config does stay set.
				return false;
			}
			
			// Registers assembly name conversions with DynamicXmlSerializer before any EC proxy is
			// created.
			DynamicXmlSerializer.AddAssemblyConversion("Bentley.ECObjects3", "Bentley.ECObjects.2.0");
			DynamicXmlSerializer.AddAssemblyConversion("Bentley.ECSystem3", "Bentley.ECSystem.2.0");
			DynamicXmlSerializer.AddAssemblyConversion("Bentley.EC.Persistence3", "Bentley.EC.Persistence.2.0");
			
			NetTcpBinding repoBinding	      		 = new NetTcpBinding();
			// About 1 MB for repository messages. The persistence binding below allows 104857600
			// bytes (100 MiB) because query results travel over it.
			repoBinding.MaxReceivedMessageSize       = 1000000;
			// Int32.MaxValue milliseconds is roughly 24.8 days, which in effect disables the send
			// and receive timeouts.
			repoBinding.SendTimeout					 = TimeSpan.FromMilliseconds(Int32.MaxValue);
			repoBinding.ReceiveTimeout				 = TimeSpan.FromMilliseconds(Int32.MaxValue);
            
			EndpointAddress repoAddress		  		 = new EndpointAddress(address + "/ECServices/RepositoryConnection");

			m_repoProxy								 = new RepositoryConnectionRemoteServiceProxy(repoBinding, repoAddress);
            // ConnectionClosing is notified when the underlying WCF channel begins closing.
            m_repoProxy.Client.InnerChannel.Closing += ConnectionClosing;

			m_session								 = SessionManager.CreateSession();
			// The connection carries four fields: the query schema, the application name, the
			// schema mapping and the server's connection string.
			ConnectionInfo connectionInfo			 = new ConnectionInfo(4);
			connectionInfo.Fields[0]				 = new ConnectionFieldInfo("Schema",
																			   m_QueryHelperSchemaDefinition);
			connectionInfo.Fields[1]				 = new ConnectionFieldInfo("Application",
																			   "DgnIndexer");
			connectionInfo.Fields[2]				 = new ConnectionFieldInfo("Mapping",
			                                                                   m_QueryHelperMappingDefinition);
			connectionInfo.Fields[3]				 = new ConnectionFieldInfo("ConnectionString",
																			   m_config.ConnectionString);
			// Opens the repository through the "Bentley.SQLECPlugin" provider at the location
			// given in the server config.
			m_repoConnection						 = m_repoProxy.Open(m_session, "Bentley.SQLECPlugin", m_config.Location, connectionInfo, null);

			NetTcpBinding persistenceBinding		 = new NetTcpBinding();
			persistenceBinding.MaxReceivedMessageSize = 104857600;
			persistenceBinding.SendTimeout			 = TimeSpan.FromMilliseconds(Int32.MaxValue);
			persistenceBinding.ReceiveTimeout		 = TimeSpan.FromMilliseconds(Int32.MaxValue);
            
			EndpointAddress persistenceAddress		 = new EndpointAddress(address + "/ECServices/Persistence");

			m_persistanceProxy						 = new PersistenceServiceProxy(persistenceBinding, persistenceAddress);
			m_persistanceProxy.Client.InnerChannel.Closing += ConnectionClosing;

            object schemaContext				 	 = m_persistanceProxy.GetSchemaContext(m_repoConnection);
			// Stored before the null check, so m_schemaContext is null on that failure path.
			m_schemaContext							 = schemaContext;
			if (null == schemaContext)
			{
				return false;
			}


			// SchemaMatchType.Latest with version 1.0 is passed to LocateSchema, resolved within
			// the repository's schema context.
			m_schema								 = Bentley.ECObjects.ECObjects.LocateSchema(m_QueryHelperSchemaName,
																			  m_QueryHelperSchemaVersionMajor,
																			  m_QueryHelperSchemaVersionMinor,
																			  SchemaMatchType.Latest,
																			  null,
																			  schemaContext);
        
			// True means the session is ready for ExecuteQuery.
			return (m_schema != null);
        }

		/// <summary>
		/// This accessor and the two below return null until CreateSession has assigned the fields.
		/// </summary>
		public RepositoryConnection GetConnection()
		{
			return m_repoConnection;
		}

		public IECSchema GetSchema()
		{
			return m_schema;
		}

		public PersistenceService GetPersistenceService()
		{
			return m_persistanceProxy;
		}

        public QueryResults ExecuteQuery(ECQuery query)
        {
            // Each returned instance is expected to expose a FILEPATH property. Its server-side
            // path is replaced in place with the UNC form from GetUncPath, across all result
            // pages.
            QueryResults queryResults 					 = m_persistanceProxy.ExecuteQuery(m_repoConnection, query);

            // translate server path to client path
            foreach (IECInstance ecInstance in queryResults.ElementsInAllPages)
            {
                ecInstance[m_FilePathSpec].StringValue	 = GetUncPath(ecInstance[m_FilePathSpec].StringValue);
            }

            return queryResults;
        }

		public string HostName
		{
			get
			{
				return m_hostname;
			}
		}

		public int Port
		{
			get
			{
				return m_port;
			}
		}

        /// <summary>
        /// Needs both an extension found in the config's ExtensionList, compared
        /// case-insensitively, and a directory map entry that covers the resolved path. A null or
        /// empty extension skips the extension check. Returns false before CreateSession has loaded
        /// a config.
        /// </summary>
        public bool IsPathSupported(string path, string extension) // extension may be passed null as a don't care condition
        {
            if (null == m_config)
            {
                return false;
            }

            if (null == m_config.ExtensionList)
            {
                return false;
            }

            // An empty extension forces support, so the loop below can never make the extension
            // check fail for it.
            bool bForceSupport = String.IsNullOrEmpty(extension);

            bool bExtensionMatch = false;
            string maskExtension;
            string[] configuredExtensionArray = m_config.ExtensionList;
			for (int i = 0; i < configuredExtensionArray.Length; i++)
            {
                maskExtension = configuredExtensionArray[i];
                if ((null != maskExtension) && (String.Compare(maskExtension, extension, true) == 0))
                {
                    bExtensionMatch = true;
					break;
                }
            }

            if (!(bExtensionMatch || bForceSupport))
            {
                return false; // file extension is not one of the supported extensions
            }

			string pathResolved = null;
            // The directory lookup runs on the path as output by GetResolvedPath, not on the raw
            // argument.
            GetResolvedPath(ref pathResolved, path);

            if (null == GetDirectoryMap(pathResolved, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Example: host "srv", UncName "dgn" and LocalDirectory "D:\Data" turn "\\srv\dgn\A.dgn"
        /// into "d:\data\a.dgn". The whole result is lowercased. When no entry matches, the
        /// original path comes back unchanged.
        /// </summary>
        public string GetServerLocalPath(string path)
		{
			string pathResolved = null;
			GetResolvedPath(ref pathResolved, path);

			DirectoryMapEntry directoryMap = GetDirectoryMap(pathResolved, false);
			if (null == directoryMap)
			{
				return path;
			}

            string serverName = m_hostname;
			// Replace substitutes every occurrence of the lowercased share prefix, not just the
			// leading one. A null UncName becomes an empty share segment.
			string newFilename = pathResolved.ToLower().Replace(@"\\" + serverName.ToLower() + @"\" + (directoryMap.UncName ?? String.Empty).ToLower(), directoryMap.LocalDirectory.ToLower());
			return newFilename;
		}
		/// <summary>
		/// Reverse of GetServerLocalPath. With the same map, "D:\Data\A.dgn" becomes
		/// "\\srv\dgn\a.dgn", lowercased. The path is returned unchanged when no entry matches or
		/// when the host is "localhost".
		/// </summary>
		public string GetUncPath(string path)
		{
			DirectoryMapEntry directoryMap = GetDirectoryMap(path, true);
			if (null == directoryMap)
			{
				return path;
			}

            string serverName = m_hostname;
			if (String.Compare("localhost", serverName, true) == 0)
			{
				return path;
			}

			string newFilename = path.ToLower().Replace(directoryMap.LocalDirectory.ToLower(), @"\\" + m_hostname.ToLower() + @"\" + directoryMap.UncName.ToLower());
			return newFilename;
		}

        /// <summary>
        /// Cleanup happens only on the disposing path. Calling with false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
				CleanupECNative();
			}
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
