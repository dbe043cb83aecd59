/*
 * Builds the configuration from application-manager database tables instead of a file. Startup
 * skips the base class's file setup, logs the start and calls GetConfig. GetConfig names the
 * application from its web path or from the process module name, queries the settings for this
 * machine and application, writes them as XML elements under ApplicationConfig, and stores the
 * parsed document as the inner _config that the inherited getters read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Diagnostics;
using System.Web;

using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace Torrira.Service
{
	public class SQLConfigService : DefaultConfigService, ISQLConfigService
	{
		public override void Startup(string name, IConfiguration configuration)
		{
			this.name = name;

			VxLogger.Instance.LogMessage("Starting Service " + name);

			// Get the configuration from the DB.
			GetConfig();
		}

		public void GetConfig()
		{
			VxDbClient dbClient = null;
			dbClient = SystemDBConnection.CreateSystemDbClient();
			DataSet ds = new DataSet();

			string appname = "";
			try
			{
				// HttpContext.Current is null outside a web request, so the catch block is used
				// there. Example: "/Shop" becomes "Shop", and the module "MyApp.exe" becomes
				// "MyApp".
				appname = HttpContext.Current.Request.ApplicationPath.TrimStart(new char[] { '/' });
			}
			catch
			{
				Process p = Process.GetCurrentProcess();
				appname = p.MainModule.ModuleName.Remove(p.MainModule.ModuleName.IndexOf(".exe"), 4);
			}
			// Single quotes are doubled so that names containing an apostrophe stay inside their
			// SQL string literals.
			string query = string.Format(
			@"select AppManagerSettingList.Name, settingValue,encrypted  
				from AppManagerApplication INNER JOIN
				AppManagerSettingsValue ON AppManagerApplication.appId = AppManagerSettingsValue.appId INNER JOIN
				AppManagerSettingList ON AppManagerSettingsValue.appsettingId = AppManagerSettingList.appsettingId RIGHT OUTER JOIN
				AppManagerServer ON AppManagerApplication.serverId = AppManagerServer.serverId  
				where (AppManagerServer.serverName = '{0}') AND (AppManagerApplication.appName = '{1}')", System.Environment.MachineName.Replace("'", "''"), appname.Replace("'", "''"));

			dbClient.ExecuteQuery(query, ds.Tables.Add("ApplicationConfig"), false);

			XmlDocument xmlConfig = new XmlDocument();
			// The client's own connection string goes in first as SessionSQLConnectionString,
			// ahead of the database rows.
			string xmldata = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><!--Torrira.ApplicationManager Configuration FileCreated by Torrira.Service--><ApplicationConfig>" +
				"	<SessionSQLConnectionString>" + dbClient.ConnectionString + "</SessionSQLConnectionString>";


			foreach (DataRow row in ds.Tables["ApplicationConfig"].Rows)
			{
				// When the third column is "1", the value is replaced by the output of
				// VxString.VxMethod2 if that call returns true; otherwise the stored text is used.
				if (row[2].ToString() == "1")
				{
					string decrytVal = string.Empty;
					if (VxString.VxMethod2(row[1].ToString(), out decrytVal))
					{
						row[1] = decrytVal;
					}
					xmldata += "<" + row[0].ToString() + ">" + row[1].ToString() + "</" + row[0].ToString() + ">";
				}
				else
				{
					xmldata += "<" + row[0].ToString() + ">" + row[1].ToString() + "</" + row[0].ToString() + ">";
				}


			}

			xmldata += "</ApplicationConfig>";
			xmlConfig.LoadXml(xmldata);
			_config = new Configuration(xmlConfig);
		}
	}
}
