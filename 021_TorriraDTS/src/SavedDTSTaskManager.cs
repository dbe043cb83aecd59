/*
 * Stores and retrieves DTS task configurations in a system database, with export tasks and import
 * tasks kept in two separate tables. The public methods pick the table and forward to private
 * helpers. Each helper builds SQL text, runs one query on a client from
 * DataAccess.GetSystemDbClient and disposes that client. Loading takes the most recently modified
 * matching row.
 */
using System;
using System.Data;

using Torrira.DTS.Adaptor;
using Torrira.DTS.Configuration;

using Torrira.Common.DataAccessLayer;

namespace Torrira.DTS
{
	public class SavedDTSTaskManager
	{
		public SavedDTSTaskManager()
		{
		}

		public const string TableName_ExportTasks = "DTSTaskExport";
		public const string TableName_ImportTasks = "DTSTaskImport";

		
		/// <summary>
		/// Loads the newest row for the user and project into _config and returns its file and
		/// adaptor names through the ref parameters; when no row matches, _config and both ref
		/// values stay as they were.
		/// </summary>
		private void LoadSavedConfiguration(string _tableName,
			ref string _sourceFileName,ref string _adaptorName,
			DTSTaskConfiguration _config,int _userId,int _projectId)
		{
			// The taskId condition gives the query a where clause, so each later filter can be
			// appended with and.
			string str = "select adaptorName,sourceFileName,configuration from " + _tableName 
				+ " where taskId like '%'";
			// A user or project id of zero or less adds no filter, so any user or project matches;
			// for example, userId 5 and projectId 0 give where taskId like '%' and userId=5 order
			// by modifiedOn desc.
			if(_userId > 0)
			{
				if(str.Length > 0) str += " and ";
				str += "userId="+_userId.ToString();
			}
			if(_projectId > 0)
			{
				if(str.Length > 0) str += " and ";
				str += "projectId="+_projectId.ToString();
			}
			if(str.Length > 0) {
				str += " order by modifiedOn desc ";
			}

			VxDbClient dbClient = DataAccess.GetSystemDbClient();
			DataSet ds = dbClient.ExecuteQuery(str);

			// Only the first row is read, and the order by makes that the row with the latest
			// modifiedOn.
			if(ds.Tables[0].Rows.Count>0)
			{
				string xmlStr = (string)ds.Tables[0].Rows[0]["configuration"];
				_config.LoadFromXML(xmlStr);
				_sourceFileName = (string)ds.Tables[0].Rows[0]["sourceFileName"];
				_adaptorName = (string)ds.Tables[0].Rows[0]["adaptorName"];
			}
			
			dbClient.Dispose();
		}


		private void LoadSavedConfigurationForAdaptor (string _tableName,
			ref string _sourceFileName, string _adaptorName,
			DTSTaskConfiguration _config, int _userId, int _projectId)
		
		{
	
			string str = "select adaptorName,sourceFileName,configuration from " + _tableName 
				+ " where taskId like '%'";
			if(_userId > 0)
			{
				if(str.Length > 0) str += " and ";
				str += "userId="+_userId.ToString();
			}
			if(_projectId > 0)
			{
				if(str.Length > 0) str += " and ";
				str += "projectId="+_projectId.ToString();
			}
			VxDbParameter[] prms = new VxDbParameter[0];
			// A blank or whitespace-only adaptor name drops this filter, so the newest row of any
			// adaptor is picked; a non-blank name is sent as a parameter.
			if(_adaptorName.Trim().Length > 0)
			{
				if(str.Length > 0) str += " and ";
				str += "adaptorName=@adaptorName ";
				prms = new VxDbParameter[]{
					new VxDbParameter(VxDbType.NVARCHAR,"@adaptorName",_adaptorName)
				};
			}
			if(str.Length > 0) {
				str += " order by modifiedOn desc ";
			}

			VxDbClient dbClient = DataAccess.GetSystemDbClient();
			DataSet ds = dbClient.ExecuteQuery(str,prms);

			// The stored adaptor name is not read back here; the caller's value stands.
			if(ds.Tables[0].Rows.Count>0)
			{
				string xmlStr = (string)ds.Tables[0].Rows[0]["configuration"];
				_config.LoadFromXML(xmlStr);
				_sourceFileName = (string)ds.Tables[0].Rows[0]["sourceFileName"];
			}
			
			dbClient.Dispose();
		}



		private void SaveConfiguration(string _tableName,
			string _adaptorName,
			string _taskName,string _sourceFileName,DTSTaskConfiguration _config)
		{
			// Update first and insert only when @@rowcount shows no row changed, so each user,
			// project and adaptor keeps one row whose modifiedOn is refreshed on every save.
			string q = " update " + _tableName + " set taskName=@taskName,sourceFileName=@sourceFileName,configuration=@configuration,modifiedOn=GETUTCDATE() where userId=@userId and projectId=@projectId and adaptorName=@adaptorName";
			q += " if (@@rowcount = 0) ";
			q += " insert into " + _tableName + " (adaptorName,taskName,userId,projectId,sourceFileName,configuration,modifiedOn) values(@adaptorName,@taskName,@userId,@projectId,@sourceFileName,@configuration,GETUTCDATE())";

			VxDbClient dbClient = DataAccess.GetSystemDbClient();
			VxDbParameter[] prms = new VxDbParameter[]{
				new VxDbParameter(VxDbType.NVARCHAR,"@adaptorName",_adaptorName),
				new VxDbParameter(VxDbType.NVARCHAR,"@taskName",_taskName),
				new VxDbParameter(VxDbType.NVARCHAR, "@userId", (object)_config.UserId),
				new VxDbParameter(VxDbType.NVARCHAR, "@projectId", (object)_config.ProjectId),
				new VxDbParameter(VxDbType.NVARCHAR, "@sourceFileName", _sourceFileName),
				new VxDbParameter(VxDbType.NVARCHAR, "@configuration", _config.SaveToXML())
			};
			dbClient.ExecuteQuery(q,prms);
			dbClient.Dispose();
		}


		public void SaveExportConfiguration(string _adaptorName,string _taskName,string _sourceFileName,DTSBaseExportTaskConfiguration _config)
		{
			SaveConfiguration(TableName_ExportTasks,_adaptorName,_taskName,_sourceFileName,_config);
		}

		public void SaveImportConfiguration(string _adaptorName,string _taskName,string _sourceFileName,DTSBaseImportTaskConfiguration _config)
		{
			SaveConfiguration(TableName_ImportTasks,_adaptorName,_taskName,_sourceFileName,_config);
		}


		public void LoadSavedExportConfiguration(ref string _sourceFileName,ref string _adaptorName,DTSTaskConfiguration _config,int _userId,int _projectId)
		{
			LoadSavedConfiguration(TableName_ExportTasks,ref _sourceFileName,ref _adaptorName,_config,_userId,_projectId);
		}

		public void LoadSavedExportConfigurationForAdaptor(ref string _sourceFileName,string _adaptorName,DTSTaskConfiguration _config,int _userId,int _projectId)
		{
			LoadSavedConfigurationForAdaptor(TableName_ExportTasks,ref _sourceFileName,_adaptorName,_config,_userId,_projectId);
		}


		public void LoadSavedImportConfiguration(ref string _sourceFileName,ref string _adaptorName,DTSTaskConfiguration _config,int _userId,int _projectId)
		{
			LoadSavedConfiguration(TableName_ImportTasks,ref _sourceFileName,ref _adaptorName,_config,_userId,_projectId);
		}

	}
}
