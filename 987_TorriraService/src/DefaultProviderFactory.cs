/*
 * Builds SQL Server connections, commands, adapters and parameters behind the IProviderFactory
 * interface, which callers reach through ProviderFactory.Instance from the service broker. Project
 * connections depend on shared state: SetProjectContext must first record a server for a project
 * ID in a static table, or GetProjectConnection throws. System-database connections instead look
 * up the primary SQL server of the system directory server and build the data source from host,
 * named instance and port. The command helpers bind a connection or transaction and set text or
 * stored-procedure mode.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using DirectoryServer;
using Torrira.Common.Sql;
using Torrira.Service;


namespace Torrira.Service
{
	public class ProviderFactory
	{
		public const string ServiceName = "ProviderFactory";
		
		/// <summary>
		/// Resolves the registered factory by ServiceName on every call; the cast throws if the
		/// service registered under that name does not implement IProviderFactory.
		/// </summary>
		public static IProviderFactory Instance
		{
			get 
			{
				return ((IProviderFactory)( ServiceBroker.Instance.GetService( ServiceName ) ));
			}
		}

		public ProviderFactory()
		{
		}
	}
}

namespace Torrira.Service
{	
	public class DefaultProviderFactory : BasicService, IProviderFactory
	{
		/// <summary>
		/// Holds the SQL server chosen for one project; a null server here makes
		/// GetProjectConnection return null rather than throw.
		/// </summary>
		private class ProjectContext
		{
			private IVxSQLServer _sqlServer = null;
			public ProjectContext (IVxSQLServer sqlServer)
			{
				this._sqlServer = sqlServer;
			}

			public IVxSQLServer SqlServer
			{
				set
				{
					_sqlServer = value;
				}
				get
				{
					return _sqlServer;
				}
			}
		}

		/// <summary>
		/// Maps a project ID, stored as its decimal string, to its ProjectContext; being static, it
		/// is shared by every DefaultProviderFactory instance.
		/// </summary>
		private static Hashtable _arProjectContext = new Hashtable();

		/// <summary>
		/// Adds or replaces the entry, so a later call for the same project overrides an earlier
		/// one.
		/// </summary>
		public void SetProjectContext(int projectID, IVxSQLServer sqlServer)
		{
			if(_arProjectContext.ContainsKey(projectID.ToString()))
			{
				_arProjectContext[projectID.ToString()] = new ProjectContext(sqlServer);
			}
			else
			{
				_arProjectContext.Add(projectID.ToString(), new ProjectContext(sqlServer));
			}
		}

		/// <summary>
		/// Sets the context only when the project has none yet; the delegate is invoked only in
		/// that case, so an existing server is never replaced.
		/// </summary>
		public void SetProjectContext(int projectId, Func<IVxSQLServer> sqlServer)
		{
			if (!_arProjectContext.ContainsKey(projectId.ToString()))
			{
				_arProjectContext[projectId.ToString()] = new ProjectContext(sqlServer());
			}
		}

		#region " GetConnection "
		public IDbConnection GetConnection( )
		{
			 // The connection string comes from the configuration key persistence.connection; the
			 // connection is returned unopened.
			 return new SqlConnection( ConfigService.Instance.GetString("persistence.connection") );
		}
		public IDbConnection GetConnection(ISqlServer server)
		{
            return new SqlConnection(server.GetConnectionString(server.SystemDatabase(), true));
		}
		public IDbConnection GetSystemDBConnection()
		{
            // Passes uint.MaxValue, the same value GetProjectConnection writes as 0xFFFFFFFF.
            SqlServer sqlServer = (SqlServer)DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetPrimarySqlServer().SqlServer;
            
            string hostname;
            hostname = sqlServer.HostName();

            // A host that already contains a comma is used unchanged. Otherwise the instance is
            // added only if no backslash is present, and the port only when it is set and not the
            // default 1433; e.g. host db1, instance SQL, port 1500 gives db1\SQL,1500, while port
            // 1433 gives db1\SQL.
            if (-1 == hostname.IndexOf(','))
            {
                if (-1 == hostname.IndexOf('\\') && !string.IsNullOrEmpty(sqlServer.NamedInstance()))
                {
                    hostname = hostname + "\\";
                    hostname = hostname + sqlServer.NamedInstance();
                }

                if (sqlServer.Port() > 0 && sqlServer.Port() != 1433)
                {
                    hostname = hostname + ",";
                    hostname = hostname + sqlServer.Port().ToString();
                }
            }
            return new SqlConnection("Data source=" + hostname + ";user id=" + sqlServer.UserName() + ";password=" + sqlServer.Password()
                                        + ";initial catalog=" + sqlServer.SystemDatabase());

        }
        /// <summary>
        /// Same data-source building as the parameterless overload, but the directory server is
        /// looked up with the given credentials.
        /// </summary>
        public IDbConnection GetSystemDBConnection(string username, string context, string password)
        {
            SqlServer sqlServer = (SqlServer)DirectoryServerService.Instance.GetSystemDirectoryServer(username, context, password).GetPrimarySqlServer().SqlServer;

            string hostname;
            hostname = sqlServer.HostName();

            if (-1 == hostname.IndexOf(','))
            {
                if (-1 == hostname.IndexOf('\\') && !string.IsNullOrEmpty(sqlServer.NamedInstance()))
                {
                    hostname = hostname + "\\";
                    hostname = hostname + sqlServer.NamedInstance();
                }

                if (sqlServer.Port() > 0 && sqlServer.Port() != 1433)
                {
                    hostname = hostname + ",";
                    hostname = hostname + sqlServer.Port().ToString();
                }
            }
            return new SqlConnection("Data source=" + hostname + ";user id=" + sqlServer.UserName() + ";password=" + sqlServer.Password()
                                        + ";initial catalog=" + sqlServer.SystemDatabase());

        }
        public IDbConnection GetProjectConnection(int projectID)
        {
            return GetProjectConnection(projectID, true);
        }
        /// <summary>
        /// Connects to the project's own catalog on the server stored by SetProjectContext; throws
        /// when no context was set for the ID.
        /// </summary>
        public IDbConnection GetProjectConnection(int projectID, bool pooling)
        {
            if (_arProjectContext.ContainsKey(projectID.ToString()))
            {
                IVxSQLServer sqlServer = ((ProjectContext)_arProjectContext[projectID.ToString()]).SqlServer;
                if (sqlServer == null) return null;
                // The interviewer field looked up by the project ID supplies the numeric ID used
                // in the catalog name and the name shown in the application name.
                IVxInterviewerField prop = DirectoryServerService.Instance.GetSystemDirectoryServer(0xFFFFFFFF).GetInterviewerField(System.Convert.ToUInt32(projectID));
                // With no interviewer field the catalog becomes "Torrira_Project_0" and the
                // project name is empty.
                uint propid = (prop == null) ? 0 : prop.ID;
                // Double quotes are stripped because the application name is wrapped in double
                // quotes inside the connection string.
                string proj = (prop == null) ? string.Empty : prop.Name.Replace("\"", string.Empty);

                string appName = string.Format("Application: {0}, Project Database: Torrira_Project_{1}, ProjectName: {2}",
                                            DirectoryServerService.CallingApplication ?? "", propid, proj);

                // Caps the application name at 128 characters; the application and catalog text
                // come first, so a long project name is what gets cut.
                if (appName.Length > 128)
                {
                    appName = appName.Substring(0, 128);
                }
                // Only the named instance is appended to the host here, not the port; Connect
                // Timeout is 120 seconds.
                return new SqlConnection("Persist Security Info=True;Connect Timeout=120;Data source=" + sqlServer.HostName + (!string.IsNullOrEmpty(sqlServer.NamedInstance) ? "\\" + sqlServer.NamedInstance : "") + ";user id=" + sqlServer.UserName + ";password=" + sqlServer.Password
                                 + ";initial catalog=Torrira_Project_" + propid.ToString() + ";Application Name=\"" + appName + "\"");
                
            }
            throw new Exception("The project context is not set");
        }

        #endregion

        #region GetCommand
        /// <summary>
        /// The connection is cast to SqlConnection, so a connection of another provider type throws
        /// InvalidCastException.
        /// </summary>
        public IDbCommand GetCommand(IDbConnection connection)
        {
            IDbCommand command = new SqlCommand();
            ((SqlCommand)command).Connection = (SqlConnection)connection;
            return command;
        }
        public IDbCommand GetSqlCommand(IDbConnection connection, string sqlString)
        {
            SqlCommand command = new SqlCommand(sqlString);
            command.Connection = (SqlConnection)connection;
            command.CommandType = CommandType.Text;
            return command;
        }

        public IDbCommand GetStoredProcCommand(string storedProcName, IDbConnection connection)
        {
            SqlCommand command = (SqlCommand)GetCommand(connection);
            command.CommandText = storedProcName;
            command.CommandType = CommandType.StoredProcedure;
            return command;
        }
        /// <summary>
        /// Takes the connection from the transaction so the command and its transaction always
        /// share one connection.
        /// </summary>
        public IDbCommand GetCommand(IDbTransaction transaction)
        {
            SqlCommand command = new SqlCommand();
            command.Transaction = (SqlTransaction)transaction;
            command.Connection = (SqlConnection)transaction.Connection;
            return command;
        }
        public IDbCommand GetStoredProcCommand(string storedProcName, IDbTransaction transaction)
        {
            SqlCommand command = (SqlCommand)GetCommand(transaction);
            command.CommandText = storedProcName;
            command.CommandType = CommandType.StoredProcedure;
            return command;
        }

        /// <summary>
        /// A null transaction falls back to the connection-only overload; otherwise the connection
        /// argument is ignored and the transaction's own connection is used.
        /// </summary>
        public IDbCommand GetStoredProcCommand(string storedProcName, IDbTransaction transaction, IDbConnection connection)
        {
            if (transaction == null)
            {
                return GetStoredProcCommand(storedProcName, connection);
            }
            else
            {
                return GetStoredProcCommand(storedProcName, transaction);
            }
        }
        #endregion

        #region ExecuteReader
        /// <summary>
        /// Commands run as given; SqlClient requires the command's connection to be open already.
        /// </summary>
        public IDataReader GetReader(IDbCommand command)
        {
            return (IDataReader)command.ExecuteReader();
        }
        public Int32 ExecuteNonQuery(IDbCommand command)
        {
            return command.ExecuteNonQuery();
        }

        public object ExecuteScalar(IDbCommand command)
        {
            return command.ExecuteScalar();
        }
        #endregion

        #region "GetAdapter"

        public IDbDataAdapter GetAdapter()
        {
            return new SqlDataAdapter();
        }
        public IDbDataAdapter GetAdapter(IDbCommand selectCommand)
        {
            return new SqlDataAdapter((SqlCommand)selectCommand);
        }

        #endregion

        #region Parameters
        /// <summary>
        /// The source column defaults to the parameter name.
        /// </summary>
        public IDataParameter GetParameterSource(string parameterName, System.Data.DbType dbType)
        {
            return GetParameterSource(parameterName, dbType, parameterName);
        }
        public IDataParameter GetParameterSource(string parameterName, System.Data.DbType dbType, string sourceColumn)
        {
            SqlParameter parameter = new SqlParameter();
            // The @ prefix is added here, so callers pass bare names; e.g. id becomes @id.
            parameter.ParameterName = "@" + parameterName;
            parameter.DbType = dbType;
            parameter.SourceColumn = sourceColumn;
            return parameter;
        }

        public IDataParameter GetParameterValue(string parameterName, System.Data.DbType dbType, Object value)
        {
            SqlParameter parameter = new SqlParameter();
            parameter.ParameterName = "@" + parameterName;
            parameter.DbType = dbType;
            parameter.Value = value;
            return parameter;
        }
        #endregion

    }
}
