/*
 * Builds VxDbClient objects for the reporting, system, reporting temp, USM and per-project
 * databases. The fixed databases come from configured connection strings that are decrypted in
 * CreateClient, which can also swap in another catalog name. Per-project clients first query the
 * system database: VX_sp_GetProjectDatabaseId turns the project id into a project database id, and
 * SQL_SERVER_INFO_QUERY then pivots that server's settings into one row, from which a connection
 * string or a bracketed server name is built. Each result is cached per project id in a static
 * dictionary, so later calls skip the system-database queries. Every client uses ReadUncommitted
 * isolation and a command timeout read from SqlQueryTimeOutInSeconds, 600 by default.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Torrira.Common.DataAccessLayer;
using Torrira.Service;
using VxNetString;
using Torrira.Common;

namespace Torrira.Data.Reporting
{
	public class DbConnection
	{
		/// <summary>
		/// string.Format fills {0} with the project database id. The first select reads that
		/// project's SqlServerId setting, and the second turns the server object's name/value rows
		/// into columns such as ServerHostName, NamedInstance, UserName and Password. The builders
		/// below read these from row 0, so if no server row comes back they throw on Rows[0].
		/// </summary>
		private const string SQL_SERVER_INFO_QUERY = @" declare @projectDBID int; 
 declare @sqlServerid int;  
   
 set  @projectDBID  =   {0} ; 
  
 set @sqlServerid =  (select top 1 p.[StaticValue]  
 FROM [tblObjects] AS o   
 	INNER JOIN [tblPages] AS p ON p.[k_Id]=o.[k_Id]   
 	WHERE	o.K_id = @projectDBID AND 
 				o.[Type]=2 AND  
 				p.[Kind]=10008 AND  
 				p.[Name]='SqlServerId'  ) 
  
 SELECT * 
 FROM 
 (	 
 	SELECT p.k_Id,o.name as SqlServerName, p.Name,p.StaticValue FROM TblObjects o 
 	inner join tblPages p on o.k_id = p.k_id 
 	where p.kind = 10012 and p.k_id = @sqlServerid 
 ) src 
 PIVOT  
 (  
 	MAX( [StaticValue])   
 	FOR [Name] in (ServerId, ServerHostName, NamedInstance, Port, SystemDatabaseName, UserName, [Password], Vxd_PageState, Vxd_PageType, WindowsAuthenticaton ) 
 ) as piv 
 ORDER BY k_Id;";

		/// <summary>
		/// Keyed by the caller's project id, not by the resolved project database id. Entries are
		/// added once and never removed or refreshed in this class.
		/// </summary>
		private static Dictionary<int, string> projectToConnectionString = new Dictionary<int, string>();
		/// <summary>
		/// Holds "" for projects on SqlServer01, otherwise a bracketed host or host\instance
		/// prefix.
		/// </summary>
		private static Dictionary<int, string> projectToSqlServerName = new Dictionary<int, string>();
		/// <summary>
		/// Kept apart from projectToConnectionString because the same project id maps to a
		/// master-catalog string here.
		/// </summary>
		private static Dictionary<int, string> projectToMasterConnectionString = new Dictionary<int, string>();

		/// <summary>
		/// Creates a database client object using the ReportingDB connection string.
		/// </summary>
		public static VxDbClient CreateReportingDbClient()
		{
			return CreateClient("ReportingDB");
		}

		public static VxDbClient CreateTorriraSystemDbClient()
		{
			// The second argument names a config key whose value replaces "TorriraSystem" in the
			// TorriraSystemDB connection string; see CreateClient.
			return CreateClient("TorriraSystemDB", "TorriraSystemCatalog");
		}

		public static VxDbClient CreateReportingTempDbClient()
		{
			// Uses the TorriraSystemDB string with its catalog taken from ReportingTempCatalog.
			// When that key is unset, the catalog is the ReportingDB catalog name plus "TempDB".
			return CreateClient("TorriraSystemDB", "ReportingTempCatalog");
		}

		public static VxDbClient CreateUsmDbClient()
		{
			return CreateClient("UsmDB");
		}

		/// <summary>
		/// Produces "Torrira_Project_&lt;interviewer project uid&gt;", prefixed with
		/// "[host\instance]." when the project lives on a server other than SqlServer01, so it can
		/// be used as a linked-server qualified name.
		/// </summary>
		public static string GetProjectFullDbName(int _projectId)
		{

			VxDbClient db = CreateTorriraSystemDbClient();

			#region Get Project Torrira Project environment id
			DirectoryServer.DirectoryServerClient dsClient = Manager.SystemDirectoryServer;

			// Casts the first cell to int, so an unknown k_id throws instead of giving a default.
			int surveyParentId = (int)db.ExecuteQuery("Select parentId from tblobjects where k_id = " + _projectId).Tables[0].Rows[0][0];
			// The parent object id is used as the directory-server container id, and its
			// InterviewerProjectId becomes the number in the database name.
			DirectoryServer.ProjectManagement.ProjectContainer project = new DirectoryServer.ProjectManagement.ProjectContainer(dsClient, (uint)surveyParentId);
			uint projectUid = project.InterviewerProjectId;
			#endregion

			string fullName = "Torrira_Project_" + projectUid;
			string serverName = GetSqlServerNameForProject(_projectId);
			// For example, an empty prefix gives "Torrira_Project_42", and a prefix gives
			// "[host\inst].Torrira_Project_42".
			if (!string.IsNullOrEmpty(serverName.Trim()))
			{
				fullName = serverName + "." + fullName;
			}

			return fullName;


		}

		/// <summary>
		/// Resolves the server on the first call for a project and serves it from the cache
		/// afterwards.
		/// </summary>
		private static string GetSqlServerNameForProject(int _projectId)
		{
			string serverName = "";
			if (!projectToSqlServerName.ContainsKey(_projectId))
			{
				VxDbClient db = CreateTorriraSystemDbClient();
				int projectDbId = _projectId;

				#region Get Project Database Id
				DataSet projectDS = db.ExecuteQuery("EXEC VX_sp_GetProjectDatabaseId " + _projectId);

				// When the procedure returns no row, the project id itself stays in use as the
				// project database id.
				if (projectDS.Tables[0].Rows.Count > 0)
				{
					projectDbId = (int)projectDS.Tables[0].Rows[0][0];
				}
				#endregion

				#region Get Project Database connection information and code
				DataSet sqlServerDS = db.ExecuteQuery(string.Format(SQL_SERVER_INFO_QUERY, projectDbId));
				// The DataSet is already filled, so the connection can be closed before its rows
				// are read.
				db.CloseConnection();

				// The comparison is exact and case-sensitive. Only a server named exactly
				// "SqlServer01" keeps the empty prefix.
				if ((string)sqlServerDS.Tables[0].Rows[0]["SqlServerName"] != "SqlServer01")
				{
					serverName = "[" + (string)sqlServerDS.Tables[0].Rows[0]["ServerHostName"];

					object serverInstance = sqlServerDS.Tables[0].Rows[0]["NamedInstance"];
					// A null, DBNull or blank instance means the default instance, so no backslash
					// is added.
					if (serverInstance != DBNull.Value && serverInstance != null && ((string)serverInstance).Trim() != "")
					{
						serverName = serverName + @"\" + (string)serverInstance;
					}
					serverName += "]";
				}
				#endregion

				projectToSqlServerName.Add(_projectId, serverName);
			}
			else
			{
				serverName = projectToSqlServerName[_projectId];
			}

			return serverName;
		}

		/// <summary>
		/// Creates a Database client object to the database where the project with the id _projectId is stored
		/// </summary>
		public static VxDbClient CreateProjectDbClient(int _projectId)
		{
			string connectionString = "";
			// The first call for a project runs two system-database queries, and later calls reuse
			// the cached string. A new client is still built on every call.
			if (!projectToConnectionString.ContainsKey(_projectId))
			{
				VxDbClient db = CreateTorriraSystemDbClient();
				int projectDbId = _projectId;

				#region Get Project Database Id
				DataSet projectDS = db.ExecuteQuery("EXEC VX_sp_GetProjectDatabaseId " + _projectId);

				if (projectDS.Tables[0].Rows.Count > 0)
				{
					projectDbId = (int)projectDS.Tables[0].Rows[0][0];
				}
				#endregion

				#region Get Project Database connection information and code
				DataSet sqlServerDS = db.ExecuteQuery(string.Format(SQL_SERVER_INFO_QUERY, projectDbId));
				db.CloseConnection();

				connectionString = BuildConnectionString(sqlServerDS, projectDbId);
				#endregion

				projectToConnectionString.Add(_projectId, connectionString);
			}
			else
			{
				connectionString = projectToConnectionString[_projectId];
			}

			// The connection string goes straight into the constructor here, unlike CreateClient,
			// which routes it through VxDbConnection.
			VxDbClient dbClient = new VxDbClient(VxDbType.Sql, connectionString, VxDbClient.VxDbClientIsolationLevel.ReadUncommitted);
			int timeout = ReportingConfigServices.ConfigService.GetInt("SqlQueryTimeOutInSeconds", 600); // seconds
			dbClient.CommandTimeout = timeout;
			return dbClient;
		}

		/// <summary>
		/// The catalog uses the resolved project database id, so id 17 gives "Torrira_project_17".
		/// The host takes the form host or host\instance, built the same way as the server prefix
		/// but without brackets.
		/// </summary>
		private static string BuildConnectionString(DataSet _sqlServerInfo, int _projectDbId)
		{
			string initialCatalog = "Torrira_project_" + _projectDbId;
			// The 120-second Connection Timeout limits only opening the connection. Callers set
			// the command timeout separately.
			string connectionStringFormat = @"Connection Timeout=120;Data Source={0};Initial Catalog={1};User Id={2};Password={3}";

			string serverHostName = (string)_sqlServerInfo.Tables[0].Rows[0]["ServerHostName"];

			object serverInstance = _sqlServerInfo.Tables[0].Rows[0]["NamedInstance"];
			if (serverInstance != DBNull.Value && serverInstance != null && ((string)serverInstance).Trim() != "")
			{
				serverHostName = serverHostName + @"\" + (string)serverInstance;
			}

			string serverUser = (string)_sqlServerInfo.Tables[0].Rows[0]["UserName"];
			// The Password column is passed through VxNetString.Util.Method_2 with false before it
			// goes into the string.
			string serverPassord = VxNetString.Util.Method_2((string)_sqlServerInfo.Tables[0].Rows[0]["Password"], false);
			return string.Format(connectionStringFormat, serverHostName, initialCatalog, serverUser, serverPassord);

		}


		/// <summary>
		/// Performs the same lookup and caching as CreateProjectDbClient, but the string targets
		/// the server's master catalog.
		/// </summary>
		public static VxDbClient CreateMasterDbClient(int _projectId)
		{
			string connectionString = "";
			if (!projectToMasterConnectionString.ContainsKey(_projectId))
			{
				VxDbClient db = CreateTorriraSystemDbClient();
				int projectDbId = _projectId;

				#region Get Project Database Id
				DataSet projectDS = db.ExecuteQuery("EXEC VX_sp_GetProjectDatabaseId " + _projectId);

				if (projectDS.Tables[0].Rows.Count > 0)
				{
					projectDbId = (int)projectDS.Tables[0].Rows[0][0];
				}
				#endregion

				#region Get Project Database connection information and code
				DataSet sqlServerDS = db.ExecuteQuery(string.Format(SQL_SERVER_INFO_QUERY, projectDbId));
				db.CloseConnection();

				connectionString = BuildMasterConnectionString(sqlServerDS, projectDbId);
				#endregion

				projectToMasterConnectionString.Add(_projectId, connectionString);
			}
			else
			{
				connectionString = projectToMasterConnectionString[_projectId];
			}

			VxDbClient dbClient = new VxDbClient(VxDbType.Sql, connectionString, VxDbClient.VxDbClientIsolationLevel.ReadUncommitted);
			int timeout = ReportingConfigServices.ConfigService.GetInt("SqlQueryTimeOutInSeconds", 600); // seconds
			dbClient.CommandTimeout = timeout;
			return dbClient;
		}

		/// <summary>
		/// _projectDbId is not used in the result, which depends only on host, instance and
		/// credentials.
		/// </summary>
		private static string BuildMasterConnectionString(DataSet _sqlServerInfo, int _projectDbId)
		{
			string connectionStringFormat = @"Connection Timeout=120;Data Source={0};Initial Catalog=master;User Id={1};Password={2}";

			string serverHostName = (string)_sqlServerInfo.Tables[0].Rows[0]["ServerHostName"];

			object serverInstance = _sqlServerInfo.Tables[0].Rows[0]["NamedInstance"];
			if (serverInstance != DBNull.Value && serverInstance != null && ((string)serverInstance).Trim() != "")
			{
				serverHostName = serverHostName + @"\" + (string)serverInstance;
			}

			string serverUser = (string)_sqlServerInfo.Tables[0].Rows[0]["UserName"];
			string serverPassord = VxNetString.Util.Method_2((string)_sqlServerInfo.Tables[0].Rows[0]["Password"], false);
			return string.Format(connectionStringFormat, serverHostName, serverUser, serverPassord);

		}

		// Returns the ReportingDB connection string by decrypting the connection string stored in the configuration
		public static string ConnectionString_ReportingDB()
		{
			return Manager.ReturnDecryptedConnectionString(ReportingConfigServices.ConfigService.GetString("ReportingDB"));
		}

		private static VxDbClient CreateClient(string _connectionName)
		{
			return CreateClient(_connectionName, null);
		}

		/// <summary>
		/// A null _catalogName leaves the configured string as it is. Any failure is rethrown as a
		/// new Exception that carries only the inner message text.
		/// </summary>
		private static VxDbClient CreateClient(string _connectionName, string _catalogName)
		{
			try
			{
				// Catalog substitution is a plain text replace. It changes every occurrence of
				// "TorriraSystem" in the decrypted string, including any in a server or user
				// name.
				string connectionString = Manager.ReturnDecryptedConnectionString(ReportingConfigServices.ConfigService.GetString(_connectionName));
				if (_catalogName != null)
				{
					string catalogName;

					if (_catalogName == "ReportingTempCatalog")
					{
						// The default temp catalog comes from the ReportingDB catalog: "Reporting"
						// would give "ReportingTempDB".
						System.Data.SqlClient.SqlConnectionStringBuilder reportingDBBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(Manager.ReturnDecryptedConnectionString(ReportingConfigServices.ConfigService.GetString("ReportingDB")));
						string reportingSystemDBName = reportingDBBuilder.InitialCatalog;
						catalogName = ReportingConfigServices.ConfigService.GetString("ReportingTempCatalog", reportingSystemDBName + "TempDB");
					}
					else
					{
						catalogName = ReportingConfigServices.ConfigService.GetString(_catalogName);
					}
					connectionString = connectionString.Replace("TorriraSystem", catalogName);
				}

				// The string passes through VxDbConnection, and the client receives that object's
				// ConnectionString.
				VxDbClient dbClient = new VxDbClient(VxDbClient.VxDbClientIsolationLevel.ReadUncommitted);
				VxDbConnection connection = new VxDbConnection(VxDbType.Sql, connectionString);
				dbClient.ConnectionString = connection.ConnectionString;

				int timeout = ReportingConfigServices.ConfigService.GetInt("SqlQueryTimeOutInSeconds", 600); // seconds
				dbClient.CommandTimeout = timeout;
				return dbClient;
			}
			catch (Exception e)
			{
				throw new Exception("Torrira.Common.Service.Implementation.WebConfigService: Error during CreateSystemDbClient. " + e.Message);
			}
		}
	}
}
