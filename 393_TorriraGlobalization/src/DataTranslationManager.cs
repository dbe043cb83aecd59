/*
 * Stores and fetches per-language text for an (object id, table name, property) triple in the
 * VFW_TextTranslation table through one shared instance. Callers take Instance and call Initialize
 * before Write, Read or GetString, since each of those builds its connection from the stored
 * connection string. Write updates or inserts in one batch. Read lists every active language with
 * its value or an empty string. GetString returns one value or a marker text. Each call opens its
 * own connection and closes it in a finally block.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace Torrira.Globalization
{
	public class DataTranslationManager
	{
		
		/// <summary>
		/// Lock object that Instance uses to serialize creation of the single instance.
		/// </summary>
		private static readonly object syncObject = new object();
		private static DataTranslationManager instance = null;
		/// <summary>
		/// Stays empty until Initialize runs; each Write, Read and GetString builds a new
		/// SqlConnection from it.
		/// </summary>
		private string connectionString = "";
		/// <summary>
		/// Used only by the Write overload that takes no language argument.
		/// </summary>
		private string defaultLanguage = "en";

		/// <summary>
		/// Initialize the <see cref="DataTranslationManager" /> database connection string and default language.
		/// </summary>
		/// <param name="_connectionString"></param>
		/// <param name="_defaultLanguage"></param>
		public void Initialize(string _connectionString, string _defaultLanguage)
		{
			connectionString = _connectionString;
			defaultLanguage = _defaultLanguage;
		}

		/// <summary>
		/// Initialize the <see cref="DataTranslationManager" /> database connection string.
		/// Default language will be used as 'en'
		/// </summary>
		/// <param name="_connectionString"></param>
		public void Initialize(string _connectionString)
		{
			// Leaves defaultLanguage as it is, which is "en" unless the two-argument overload set
			// something else earlier.
			connectionString = _connectionString;
		}

		/// <summary>
		/// Private, so the only instance is the one created inside Instance.
		/// </summary>
		private DataTranslationManager()
		{
			
		}
		
		/// <summary>
		/// Singleton instance of the <see cref="DataTranslationManager" />.
		/// </summary>
		public static DataTranslationManager Instance
		{
			get
			{
				// The null check and the return both run under the lock, so two threads that first
				// read Instance at the same time get the same object; every read pays for the
				// lock.
				lock(syncObject)
				{
					if (instance == null)
					{
						instance = new DataTranslationManager();
					}

					return instance;
				}
			}
		}

		public void Write(int _objectId, string _tableName, string _objectProperty, string _value)
		{
			// Reads defaultLanguage at call time, so a later Initialize changes the language used
			// by later calls.
			Write(_objectId, _tableName, _objectProperty, defaultLanguage, _value);
		}

		public void Write(int _objectId, string _tableName, string _objectProperty, string _language, string _value)
		{
			SqlConnection connection = new SqlConnection(connectionString);
			try
			{
				
				connection.Open();
				// The UPDATE runs first, and @@ROWCOUNT is 0 only when no row matched all four
				// keys, so the INSERT adds the row then. Example: writing ObjectId 5, "Product",
				// "Name", "fr" a second time updates the existing row instead of adding another.
				SqlCommand cmd = new SqlCommand(
					"	UPDATE VFW_TextTranslation " +
					"	   SET  [TextValue] = @TextValue " +
					"	 WHERE  [ObjectId] = @ObjectId AND " +
					"			[TableName] = @TableName AND " +
					"			[ObjectProperty] = @ObjectProperty AND " +
					"			[LanguageId] = @LanguageId " +
					" " +
					"	IF(@@ROWCOUNT = 0) " +
					"	BEGIN " +
					"		INSERT INTO [VFW_TextTranslation] " +
					"				   ([ObjectId]        " +
					"				   ,[TableName]       " +
					"				   ,[ObjectProperty]  " +
					"				   ,[LanguageId]      " +
					"				   ,[TextValue])      " +
					"			 VALUES                   " +
					"				   (@ObjectId         " +
					"				   ,@TableName        " +
					"				   ,@ObjectProperty   " +
					"				   ,@LanguageId       " +
					"				   ,@TextValue)       " +
					"	END                                "
					
					, connection);
				cmd.Parameters.Add("@ObjectId", SqlDbType.Int).Value = _objectId;
				cmd.Parameters.Add("@TableName", SqlDbType.VarChar).Value = _tableName;
				cmd.Parameters.Add("@ObjectProperty", SqlDbType.VarChar).Value = _objectProperty;
				cmd.Parameters.Add("@LanguageId", SqlDbType.VarChar).Value = _language;
				// Only the text value goes as NVarChar (Unicode); the key fields are sent as
				// VarChar.
				cmd.Parameters.Add("@TextValue", SqlDbType.NVarChar).Value = _value;

				cmd.ExecuteNonQuery();
			}
			finally
			{
				// Runs whether Open or ExecuteNonQuery succeeded or threw.
				connection.Close();
			}
		}

		public DataTable Read(int _objectId, string _tableName, string _objectProperty)
		{
			SqlConnection connection = new SqlConnection(connectionString);
			try
			{		
				connection.Open();
				// The LEFT OUTER JOIN from active languages yields one row per active language. A
				// language with no stored value gets '' through COALESCE. The id, table and
				// property columns echo the parameters, so unmatched rows carry them too.
				SqlCommand cmd = new SqlCommand(
					" SELECT     VFW_Languages.LanguageCode, LanguageNameNative,  " +
					" @ObjectId as [ObjectId], @TableName as TableName, @ObjectProperty as [ObjectProperty],  " +
					" COALESCE(txtTrans.TextValue,'') as TextValue " +
					" FROM       VFW_Languages LEFT OUTER JOIN " +
					"             ( SELECT LanguageId, TextValue, [ObjectId], [TableName], [ObjectProperty] FROM VFW_TextTranslation " +
					"               WHERE  [ObjectId] = @ObjectId AND " +
					"                [TableName] = @TableName AND " +
					"                [ObjectProperty] = @ObjectProperty " +
					"              ) txtTrans ON VFW_Languages.LanguageCode = txtTrans.LanguageId " +
					" WHERE     (VFW_Languages.IsActive = 1) "
					, connection);

				cmd.Parameters.Add("@ObjectId", SqlDbType.Int).Value = _objectId;
				cmd.Parameters.Add("@TableName", SqlDbType.VarChar).Value = _tableName;
				cmd.Parameters.Add("@ObjectProperty", SqlDbType.VarChar).Value = _objectProperty;

				DataTable textTransTable = new DataTable();
				SqlDataAdapter adapter = new SqlDataAdapter(cmd);
				adapter.Fill(textTransTable);

				// The return sits inside try, so the finally still closes the connection; the
				// filled DataTable does not need it afterward.
				return textTransTable;
			}
			finally
			{
				connection.Close();
			}
		}

        /// <summary>
		/// Retrives the Translated Text Value for specific Languge
        /// </summary>
        /// <param name="_objectId">The Object Id</param>
        /// <param name="_tableName">The Table Name</param>
        /// <param name="_objectProperty">The Object Property / FieldName</param>
        /// <param name="_language">The Language of the translation</param>
        /// <returns>the Translated Textvalue</returns>
		public string GetString(int _objectId, string _tableName, string _objectProperty, string _language)
		{
			SqlConnection connection = new SqlConnection(connectionString);
			try
			{
				SqlCommand getStringCommand = new SqlCommand(
                    "SELECT TextValue FROM VFW_TextTranslation " +
					" WHERE  [ObjectId] = @ObjectId AND " +
					"			[TableName] = @TableName AND " +
					"			[ObjectProperty] = @ObjectProperty AND " +
					"			[LanguageId] = @LanguageId "
					, connection);
				getStringCommand.Parameters.Add("@ObjectId", SqlDbType.Int).Value = _objectId;
				getStringCommand.Parameters.Add("@TableName", SqlDbType.VarChar).Value = _tableName;
				getStringCommand.Parameters.Add("@ObjectProperty", SqlDbType.VarChar).Value = _objectProperty;
				getStringCommand.Parameters.Add("@LanguageId", SqlDbType.VarChar).Value = _language;
		
				// Opened only after the parameters are set, still inside try, so the finally
				// closes it on failure.
				connection.Open();
				object result = getStringCommand.ExecuteScalar();
				
				// ExecuteScalar gives null when no row matches. The marker then names all four
				// inputs, e.g. DataString:undefined(5,Product,Name,fr).
				if (result != null)
				{
					// When several rows match, ExecuteScalar takes the first column of the first
					// row.
					return (string)result;
				}
				else
				{
					return "DataString:undefined(" + _objectId.ToString() + ","+
						_tableName + "," + _objectProperty + "," + _language + ")";
				}
				
			}
			finally
			{
				connection.Close();
			}
		}
	}
}
