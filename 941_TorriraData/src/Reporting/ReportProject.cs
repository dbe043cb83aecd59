/*
 * Represents one report-to-project link loaded from the reporting database. Update rewrites every
 * field of the link, and LoadFromDatabase fetches the row again by id. Language behaves as in
 * report layouts: an empty value means the session data language from Manager, and setting it
 * drops the cached culture.
 */
using System; 
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{	
    [Serializable]
	public class ReportProject: Object
    {
        private CultureInfo cultureInfo;
        private string _language = "";

        internal ReportProject(int _id, DataRow _dataRow) : base(_id, _dataRow) { }

        /// <summary>
        /// Gets or sets the language of the Report Project - Defaults to the Data language for the session
        /// </summary>
        public string Language
        {
            get {
                // An empty _language means no explicit choice, so the session data language is
                // used.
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
		

		public string ProjectId
		{
            // The as cast gives null unless the stored value is a string, e.g. DBNull gives null.
            get { return Values["ProjectId"] as string; }
		}

        private CultureInfo CultureInfo
        {
            get
            {
                // Cached until Language is set again. "fr" maps to fr-CA, "de" to de-DE, and any
                // other value to en-CA.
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

        public void Update(int _ReportId, int _ProjectId, DateTime _modifiedDate, string _modifiedBy, bool _deleted, DateTime _deletedDate)
        {
            // Id 0 returns before any database call.
            if (this.Id == 0)
                return;

            VxDbClient client = DbConnection.CreateReportingDbClient();
            // All fields are sent together, so callers must pass current values for any they do
            // not mean to change; _deletedDate is sent even when _deleted is false.
            client.ExecuteStoredProc("RPT_sp_UpdateReportProject", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportProjectId", Id), new VxDbParameter(VxDbType.Sql, "@iReportId", _ReportId), new VxDbParameter(VxDbType.Sql, "@iProjectId", _ProjectId), new VxDbParameter(VxDbType.Sql, "@dtModifiedDate", _modifiedDate), new VxDbParameter(VxDbType.Sql, "@nvcModifiedBy", _modifiedBy), new VxDbParameter(VxDbType.Sql, "@bitIsDeleted", _deleted), new VxDbParameter(VxDbType.Sql, "@dtDeletedDate", _deletedDate), new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language)});
        }

        protected override void LoadFromDatabase()
        {
            if (this.Id == 0)
                return;

            VxDbClient client = DbConnection.CreateReportingDbClient();
            // The filter is condition text, e.g. Id 3 gives "ReportProjectId = 3"; when no row
            // matches, Rows[0] throws.
            DataSet ds = client.ExecuteStoredProc("RPT_sp_GetReportProject", 
                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language),
                                                    new VxDbParameter(VxDbType.Sql, "@nvcFilter", "ReportProjectId = " + Id.ToString())});
			Values = ConvertDataRow((DataRow) ds.Tables[0].Rows[0]);
        }
	}

}
