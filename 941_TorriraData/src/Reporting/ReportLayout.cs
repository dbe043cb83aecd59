/*
 * Represents one report layout loaded from the reporting database and lets callers change which
 * object types are assigned to its rows and columns. The base Object class supplies Id and the
 * Values column map, and LoadFromDatabase refills Values from RPT_sp_GetReportLayout filtered on
 * this Id. The layout's Language defaults to the session data language from Manager until it is
 * set, and is sent to the update and load procedures. The row and column type lists query with the
 * session data language instead. Each member opens its own reporting client, so every call is a
 * separate stored-procedure round trip and the type lists are not cached.
 */
using System; 
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{	
    [Serializable]
	public class ReportLayout: Object
    {
        private CultureInfo cultureInfo;
        private string _language = "";

        internal ReportLayout(int _id, DataRow _dataRow) : base(_id, _dataRow) { }

        /// <summary>
        /// Gets or sets the language of the Report Layout - Defaults to the Data language for the session
        /// </summary>
        public string Language
        {
            get {
                // An empty _language means no explicit choice; setting Language back to "" returns
                // to the session default.
                if (_language == "")
                    return Manager.CurrentDataLanguage;
                else
                    return _language;
            }
            set {
                _language = value;
                cultureInfo = null; // Set cultureinfo to null so it will be reloaded for the selected language
            }
        }
		

		public string ReportLayoutName
		{
            // The as cast gives null when the stored value is not a string, e.g. DBNull.
            get{return Values["ReportLayoutName"] as string;}
		}

        private CultureInfo CultureInfo
        {
            get
            {
                // Built once and cached until the Language setter clears it; a change of the
                // session data language alone does not rebuild it. The mapping is
                // case-insensitive: "fr" gives fr-CA, "de" gives de-DE, and anything else,
                // including "en", gives en-CA.
                if (cultureInfo == null)
                {
                    string lanCulture = "en-CA";
                    string lowerLanguage = Language.ToLower();
                    if ("fr" == lowerLanguage)
                        lanCulture = "fr-CA";
                    else if ("de" == lowerLanguage)
                        lanCulture = "de-DE";
                    cultureInfo = new CultureInfo(lanCulture);
                }
                return cultureInfo;
            }
        }

        /// <summary>
        /// Returns a collection of object types assigned to the layout rows.
        /// </summary>
        public Dictionary<int, string> RowTypes
        {
            get
            {
                Dictionary<int, string> objectTypes = new Dictionary<int, string>();

                VxDbClient client = DbConnection.CreateReportingDbClient();
                
                DataSet ds = client.ExecuteStoredProc("RPT_sp_GetReportLayoutRowTypes", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportLayoutId", Id),
                                                    new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage)});
                // Queried afresh on every read. Dictionary.Add throws ArgumentException if the
                // procedure returns the same ObjectTypeId twice, and a NULL name becomes a null
                // value.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    objectTypes.Add((int)row["ObjectTypeId"], (string)(row["ObjectTypeName"] as string));
                }
                return objectTypes;
            }
        }

        /// <summary>
        /// Returns a collection of object types assigned to the layout columns.
        /// </summary>
        public Dictionary<int, string> ColumnTypes
        {
            get
            {
                Dictionary<int, string> objectTypes = new Dictionary<int, string>();

                VxDbClient client = DbConnection.CreateReportingDbClient();
                
                DataSet ds = client.ExecuteStoredProc("RPT_sp_GetReportLayoutColumnTypes", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportLayoutId", Id),
                                                    new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage)});
                // Same pattern as RowTypes, against the column-type procedure.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    objectTypes.Add((int)row["ObjectTypeId"], (string)(row["ObjectTypeName"] as string));
                }
                return objectTypes;
            }
        }

        /// <summary>
        /// Clears all object types assigned to the arrangement Rows.
        /// </summary>
        public void ClearRowTypes()
        {
            VxDbClient client = DbConnection.CreateReportingDbClient();
            // Changes only the database; because RowTypes is not cached, its next read reflects
            // the cleared state.
            client.ExecuteStoredProc("RPT_sp_ClearObjectTypeFromLayoutRows", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportLayoutId", this.Id)});
        }

        /// <summary>
        /// Clears all object types assigned to the arrangement Columns.
        /// </summary>
        public void ClearColumnsTypes()
        {
            VxDbClient client = DbConnection.CreateReportingDbClient();
            client.ExecuteStoredProc("RPT_sp_ClearObjectTypeFromLayoutColumns", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportLayoutId", this.Id)});
        }

        /// <summary>
        /// Assign an object type to the arrangement layout row.
        /// </summary>
        /// <param name="_objectTypeId"></param>
        public void AssignRowType(int _objectTypeId)
        {
            VxDbClient client = DbConnection.CreateReportingDbClient();
            // Adds one assignment per call, so assigning several types takes one call per id.
            client.ExecuteStoredProc("RPT_sp_AssignObjectTypeToLayoutRows", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportLayoutId", this.Id),
                                                    new VxDbParameter(VxDbType.Sql, "@iObjectTypeId", _objectTypeId)});
        }

        /// <summary>
        /// Assign an object type to the arrangement layout column.
        /// </summary>
        /// <param name="_objectTypeId"></param>
        public void AssignColumnType(int _objectTypeId)
        {
            VxDbClient client = DbConnection.CreateReportingDbClient();
            client.ExecuteStoredProc("RPT_sp_AssignObjectTypeToLayoutColumns", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportLayoutId", this.Id),
                                                    new VxDbParameter(VxDbType.Sql, "@iObjectTypeId", _objectTypeId)});
        }

        public void Update(string _name,string _modifiedBy)
        {
            // A layout with Id 0 is skipped without any database call.
            if (this.Id == 0)
                return;

            VxDbClient client = DbConnection.CreateReportingDbClient();
            // Sends this layout's own Language rather than the session language, so a name can be
            // saved for an explicitly chosen language.
            client.ExecuteStoredProc("RPT_sp_UpdateReportLayout", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportLayoutId", Id),
                                     new VxDbParameter(VxDbType.Sql, "@nvcName", _name),
                                     new VxDbParameter(VxDbType.Sql, "@nvcModifiedBy", _modifiedBy),
                                     new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language)});                
        }

        protected override void LoadFromDatabase()
        {
            // Id 0 returns early and leaves Values as they were.
            if (this.Id == 0)
                return;

            VxDbClient client = DbConnection.CreateReportingDbClient();
            // The filter is condition text, e.g. Id 7 gives "ReportLayoutId = 7". If no row
            // matches, Rows[0] throws IndexOutOfRangeException.
            DataSet ds = client.ExecuteStoredProc("RPT_sp_GetReportLayout", 
                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language),
                                                    new VxDbParameter(VxDbType.Sql, "@nvcFilter", "ReportLayoutId = " + Id.ToString())});
			Values = ConvertDataRow((DataRow) ds.Tables[0].Rows[0]);
        }
	}
}
