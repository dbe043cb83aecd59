using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Torrira.Common.Sql;
using System.IO;
using System.Web;

namespace Torrira.Resources.ResourceManager
{
	/// <summary>
	/// Fetch resource from a given Sql Server
	/// </summary>
	/// <remarks>
	///  This class may or may not use the internal resource cache, it all depend 
	///  if the Caching object has been given. If a CachingObject is present it will
	///  be used to set/get all resource found. The CachingObject is the same reference
	///  as the one used by Torrira.Resources.ResourceManager for maintaining the internal cached
	///  manitain by the system.
	///  
	/// </remarks>
	[Serializable]
	public class SqlResourcesFetcher : Torrira.Resources.ResourceManager.IResourceProvider
	{
		#region Const variables
		private const string SQL_USERNAME     = "SqlUserName";
		private const string SQL_USERPASSWORDE     = "SqlUserPassword";
		private const string SQL_SERVERNAME		= "SqlServerName";
		private const string SQL_DATABASENAME	= "SqlDatabaseName";
		private const string SQL_TABLENAME		= "SqlTableName";
		private const string IMPORT_FILENAME = "LinguisticResources.txt";
		#endregion //Const variables

		#region member variables
		/// <summary>
		/// The Torrira.Resources.ResourceManager.Config object
		/// that hold the user configuration file
		/// </summary>
		private Config							resourceConfig;

		/// <summary>
		/// The ResourceCacheHolder is a optional object given to the fetcher
		/// by Torrira.Resources.ResourceManager was it can lookup or cache object also
		/// </summary>
		/// <remarks>
		///  It is important that the Torrira.Resources.ResourceManager use the same reference object.
		///  It ensure that a cahced item is really a cahced Item since the cache is a reference
		///  to the same memory cache (ResourceCacheHolder) that the Torrira.Resources.ResourceManager use.
		/// </remarks>
		private ResourceCacheHolder				resourceCacheHolder;

		private string sqlConnectionString;
		private string sqlTableName;
		
		#endregion //membe variables
		
		#region Constructors

		public SqlResourcesFetcher()
		{
						
		}

		#endregion //Constructors

		#region IResourceProvider Interface Implemenetation

		/// <summary>
		/// Init the IResourceProvider object. This is necessary
		/// for initalising all the internal Torrira.Resources.ResourceManager stuff.
		/// All thuis algorhytme depend heavily on the arguments you passed.
		/// Acceptable argument are Torrira.Resources.ResourceManager.Config,
		/// Torrira.Resources.ResourceManager.ResourceCacheHolder,any string or Torrira.Common.Sql.ISqlServer.
		/// </summary>
		public void Initialize(Object[] args)
		{
			// Three entries are required even though only Config and ResourceCacheHolder are
			// checked below; the connection source is optional.
			if(args == null ||args.Length <3)
			{
				throw new Exception("Missing arguments, you must provide valid "
					+"Torrira.Resources.ResourceManager.Config and a "
					+"Torrira.Resources.ResourceManager.ResourceCacheHolder and a ISqlServer objects");
			}
			bool isConfigFound = false;
			bool isCachingFound = false;
			
			for(int i = 0; i < args.Length; i ++)
			{
				if (args[i] != null)
				{
					// Matched by exact full type name, so a subclass of Config is not recognised.
					if(args[i].GetType().FullName.Equals("Torrira.Resources.ResourceManager.Config"))
					{
						isConfigFound = true;
						this.resourceConfig = (Torrira.Resources.ResourceManager.Config)args[i];
						
						// Every time when we work with the SQL Provider 
						// we are also using the ResourceCacheHolder of 
						// Torrira.Resources.ResourceManager.
						
						this.sqlTableName = (string)this.resourceConfig.GetResourceProviderConfig().getAttributs()[SQL_TABLENAME];
						
					}//EndIf
					if(args[i].GetType().FullName.Equals("Torrira.Resources.ResourceManager.ResourceCacheHolder"))
					{
						isCachingFound = true;
						this.resourceCacheHolder = (Torrira.Resources.ResourceManager.ResourceCacheHolder)args[i];
					}//EndIf 
					// When several connection sources are passed, the last ISqlServer or string in
					// the array wins.
					if(args[i] is Torrira.Common.Sql.ISqlServer)
					{
						ISqlServer iSqlServer = (Torrira.Common.Sql.ISqlServer)args[i];
						this.sqlConnectionString = iSqlServer.GetConnectionString(iSqlServer.SystemDatabase(), true);
					}
					if(args[i] is String)
					{
						this.sqlConnectionString = (string)args[i];
					}
				}//EndIf (args[i] != null)
			}//EndFor
			if(!isConfigFound)
			{
				throw new Exception("Torrira.Resources.ResourceManager.Config object not set into the fetcher Init function arguments");
			}
			if(!isCachingFound)
			{
				throw new Exception("CacheManager object not set into the fetcher Init function");
			}
		}
		
		/// <summary>
		/// AddResource is used to store into a Microsoft Sql Server 
		/// Database a given resource for a given language
		/// </summary>
		/// <param name="_resourceId">le nom de la resource</param>
		/// <param name="_languageId">la langue de la resource</param>
		/// <param name="_resourceValue">la valeur de la resource</param>
		public void AddResource(string _resourceId, string _languageId, string _resourceValue)
		{
			try
			{
				// The normalised value is not used afterwards, so this method stores nothing.
				_languageId = Torrira.Resources.ResourceManager.Tools.NormalizeLanguageID(_languageId);
			}
			catch
			{
			}
		}
		/// <summary>
		/// GetResource is used to fetch a resource value for a given resource 
		/// name and a given language
		/// </summary>
		/// <param name="_resourceId">le nom de la resource</param>
		/// <param name="_languageId">la langue de la resource</param>
		/// <returns>retourne la valeur de la resource</returns>
		public String GetResource(string _resourceId, string _languageId)
		{
			try
			{
				string resourceValue = null;
				
				_languageId = Torrira.Resources.ResourceManager.Tools.NormalizeLanguageID(_languageId);

				// Ids that are not 2 or 4 characters normalise to null and never reach the cache
				// or the database.
				if(_languageId == null)
				{
					return null;
				}

				//Call the internal ResourceManager Cache to 
				//find is the entry that the user is asking is 
				//not already store 
				if(this.resourceCacheHolder != null)
				{
					resourceValue = this.resourceCacheHolder.GetResource(_resourceId,_languageId);
					if(resourceValue != null)
					{
						//Cache hits
						return resourceValue;
					}
				}
				resourceValue = GetSqlResource(_resourceId,_languageId);

				if(resourceValue != null)
				{
					if(this.resourceCacheHolder != null)
					{
						this.resourceCacheHolder.AddResource(_resourceId,_languageId,resourceValue);
					}
				}
				return resourceValue;
				
			}
			catch
			{
				return null;
			}
		}

		#endregion //IResourceProvider Interface Implemenetation
		#region Private Functions
		private String GetSqlResource(string _resourceId, string _languageId)
		{
			_languageId = Torrira.Resources.ResourceManager.Tools.NormalizeLanguageID(_languageId);
			// Only values are bound as parameters; the table name comes from configuration and is
			// concatenated into the text.
			string sqlCommand = "SELECT ResourceValue " 
				+ " FROM  " + this.sqlTableName
				+ " WHERE "
				+ " ( ResourceName = @ResourceName"
				+ " AND LanguageID = @LanguageID)";
			
			SqlConnection con = ConnectDatabase();
			
			SqlCommand command = new SqlCommand(sqlCommand,con);
			command.Parameters.AddWithValue("@ResourceName", (object)_resourceId ?? string.Empty);
			command.Parameters.AddWithValue("@LanguageID", (object)_languageId ?? string.Empty);
			
			SqlDataReader reader= command.ExecuteReader();

			string resourceValue = null;

			if (reader != null && reader.HasRows)
			{
				// Only the first row is read; GetString throws on a NULL ResourceValue, and
				// GetResource then returns null.
				reader.Read();
				resourceValue = reader.GetString(0);
				reader.Close();
			}
			else
			{
				reader.Close();
				// A missing key is inserted with its own name as the value, so later lookups hit
				// the row and return the key text.
				SqlCommand insertCommand = new SqlCommand("insert into  " + this.sqlTableName
					+ " (ResourceName,ResourceValue,LanguageId) "
					+ " values(@ResourceName,@ResourceValue,@LanguageId)",con);
				insertCommand.Parameters.AddWithValue("@ResourceName", (object)_resourceId ?? string.Empty);
				insertCommand.Parameters.AddWithValue("@ResourceValue", (object)_resourceId ?? string.Empty);
				insertCommand.Parameters.AddWithValue("@LanguageId", (object)_languageId ?? string.Empty);
				// The insert happens on every cache miss of an unknown key; the primary key on
				// LanguageID and ResourceName makes a concurrent second insert throw.
				insertCommand.ExecuteNonQuery();
				resourceValue = _resourceId;
			}
			// Not reached when a query throws, so the connection is left to the pool's finaliser
			// in that case.
			con.Close();
			reader = null;
			return resourceValue;

		}

		/// <summary>
		/// Connect to the database and return the opened connection
		/// </summary>
		private SqlConnection ConnectDatabase()
		{
			SqlConnection con = new SqlConnection(this.sqlConnectionString);
			con.Open();
			return con;
		}
		
		/// <summary>
		/// Return true if the resource table exist
		/// </summary>
		private bool IsResourceTableExist()
		{
			bool exist = false;
			SqlCommand command = new SqlCommand (
				"SELECT [name] FROM sysobjects WHERE [xtype] = 'U' " 
				+ " AND [name] = @TableName",
				ConnectDatabase());
			command.Parameters.AddWithValue("@TableName", (object)this.sqlTableName ?? string.Empty);

			SqlDataReader reader= command.ExecuteReader();
			if (reader != null)
			{
				if (reader.HasRows)
				{
					exist = true;
				}
			}
			reader.Close();
			reader = null;
			return exist;
		}

		
		private void CreateResourseTable()
		{


			// LanguageID is char(4), which matches the 4-character form produced by
			// NormalizeLanguageID, for example "EN" becomes "EN00".
			string createScriptSqlString = "CREATE TABLE [dbo].[" + sqlTableName + "] ("
    + "  [LanguageID] [char] (4) NOT NULL ,"
    + "  [ResourceName] [char] (70) NOT NULL ,"
    + "  [ResourceValue] [ntext] NULL "
    + ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY];";

			SqlConnection con = ConnectDatabase();
			SqlCommand command = new SqlCommand(createScriptSqlString,con);
			command.ExecuteNonQuery();
			command = null;

			// The ALTER reuses the same open connection; the import commands below also run on
			// this command object.
			command = new SqlCommand("ALTER TABLE [dbo].[" + sqlTableName + "] WITH NOCHECK ADD "
    + " CONSTRAINT [PK_" + sqlTableName + "] PRIMARY KEY  CLUSTERED"
    + " ("
	+ "\t[LanguageID], [ResourceName]"
	+ " )  ON [PRIMARY];",con);
			command.ExecuteNonQuery();

			
			string importFilePath;
			// In a web request the import file is looked up in the application root, otherwise in
			// the AppDomain base directory.
			if(HttpContext.Current != null && HttpContext.Current.Request != null)
			{
				importFilePath = Path.Combine(HttpContext.Current.Request.PhysicalApplicationPath,IMPORT_FILENAME);
			}
			else
			{
				importFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,IMPORT_FILENAME);
			}

			// Passing true lets StreamReader detect the encoding from a byte-order mark.
			StreamReader importFile = new StreamReader(importFilePath,true);
			string iLine = null;
			string insertScriptSql = string.Empty;
			int numberOfStatment = 0;
				
			try 
			{
				while ((iLine = importFile.ReadLine()) != null) 
				{
						
					// A line reading GO, in any case, flushes the batch collected so far; each
					// other line is one row's VALUES list.
					if ((string.Compare(iLine.Trim(), "GO", true) == 0)) 
					{
						if (insertScriptSql.Length > 0) 
						{
							command.CommandText = insertScriptSql;
							command.ExecuteNonQuery();
						}
						insertScriptSql = string.Empty;
						numberOfStatment = 0;
					}
					else
					{	
						insertScriptSql += "insert "+ sqlTableName + " VALUES (" + iLine + ")\r\n";
						numberOfStatment++;
						// A batch is sent once it holds 501 statements, so very long files without
						// GO still go out in bounded batches.
						if(numberOfStatment > 500)
						{
							command.CommandText = insertScriptSql;
							command.ExecuteNonQuery();
							insertScriptSql = string.Empty;
							numberOfStatment = 0;

						}
					}
				}
				// Flushes rows after the last GO or batch limit.
				if (insertScriptSql.Length > 0) 
				{
					command.CommandText = insertScriptSql;
					command.ExecuteNonQuery();
				}

				command = null;
					
			}
			catch (Exception ex) 
			{
				throw ex;
			}
		}
		#endregion
		
		#region public function
		public SortedList GetAvailableLanguages()
		{
			SortedList languageList = new SortedList();
			// Returns only the first two characters, for example "EN" from "EN00", so all regional
			// variants collapse into one entry.
			string sqlCommand =  "select distinct(substring(LanguageId,1,2)) from " + sqlTableName;

			SqlConnection con = ConnectDatabase();
			SqlCommand command = new SqlCommand(sqlCommand,con);
			SqlDataReader reader= command.ExecuteReader();

			
			while (reader.Read())
			{
				string languageKey = reader.GetString(0);
				// The value is a ##LanguageLabel_xx## token that the manager can translate later;
				// SortedList.Add would throw on a duplicate key, but DISTINCT prevents it.
				languageList.Add(languageKey,"##LanguageLabel_" + languageKey + "##");
			}
			reader.Close();
			con.Close();
			reader = null;
			return languageList;
		}
		#endregion
	}//End Class Definition
}
