/*
 * Creates the database client used by SQLConfigService from a fixed settings file under the common
 * program files folder. Each call to CreateSystemDbClient rereads that file, takes
 * SessionSQLConnectionString from it and gives a new VxDbClient the connection string built by
 * VxDbConnection. Any failure is rethrown as a plain Exception that carries only the original
 * message, without the original exception.
 */
using System;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace Torrira.Service
{
	public class SystemDBConnection
	{
		protected static IConfiguration _configSQL = null;
		private static string _file = "SQLConfigService.config";
		private static string _sqlConnectionString = null;

		public static string GetSQLConfigServiceFile()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles).ToString() + "\\Torrira Shared\\Torrira.ApplicationManager\\" + _file;
		}


		public static VxDbClient CreateSystemDbClient()
		{
			try
			{
				string configPath = GetSQLConfigServiceFile();
				_configSQL = new Configuration(configPath);
				_sqlConnectionString = _configSQL.GetString("SessionSQLConnectionString");
				VxDbClient client = new VxDbClient();
				VxDbConnection connection = new VxDbConnection(VxDbType.Sql, _sqlConnectionString);
				client.ConnectionString = connection.ConnectionString;
				return client;
			}
			catch (Exception ex)
			{
				throw new Exception("Torrira.Service.SQLConfigService: Error during CreateSystemDbClient. " + ex.Message);
			}
		}
	}
}
