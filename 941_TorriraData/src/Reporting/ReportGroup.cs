/*
 * Loads the report folders (report groups) of the current reports container and wraps each row as
 * a ReportGroup. ObjectDataSet resolves the container id once and keeps it on Manager, queries
 * non-deleted groups, applies visibility security, drops rows with invalid parents, and
 * HTML-encodes names, adding the id in debug mode. Create and DeleteObject check permissions
 * before calling stored procedures. ReportGroup.Update strips the debug suffix again before saving
 * and then flushes the collection's cache.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using Torrira.Common.DataAccessLayer;
using Torrira.Service;

namespace Torrira.Data.Reporting
{
    [Serializable()]
    public class ReportGroupCollection : Collection
    {
        /// <summary>
        /// Name given to the returned table by both queries in the collection.
        /// </summary>
        const string tableName = "ReportGroup";
        /// <summary>
        /// Security object type used for each folder permission check and for filtering out rows
        /// the user may not see.
        /// </summary>
        public const string SecurityObjectType = "REPORT2_CTNR";

        internal ReportGroupCollection() { }

        protected override Object CreateInstance(int _id, DataRow _dataRow)
        {
            return new ReportGroup(_id, _dataRow);
        }

        protected override DataSet ObjectDataSet
        {
            get
            {
                VxDbClient dbClient = DbConnection.CreateReportingDbClient();

                // The container id is resolved once and stored on Manager. If none is found, an
                // empty DataSet with no tables is returned and no query runs.
                if (Manager.CurrentCCReports2ContainerId == 0)
                {
                    Manager.CurrentCCReports2ContainerId = Manager.GetCCReports2ContainerId(Manager.CurrentContextId);
                    if (Manager.CurrentCCReports2ContainerId == 0) return new DataSet();
                }

                string filter = "ReportGroupIsDeleted=0";

                if (Manager.CurrentCCReports2ContainerId != 0) filter += " and ReportCCReports2ContainerId=" + Manager.CurrentCCReports2ContainerId;

                // When the session asks to view deleted objects, the filter is cleared entirely,
                // which also drops the container restriction.
                object showDeletedObject = Manager.SessionInformationProvider.GetSessionObject("GuiSetting.ViewDeletedObjects");
                if (showDeletedObject != null && (bool)showDeletedObject)
                {
                    filter = "";
                }

                DataSet ds = dbClient.ExecuteStoredProc("RPT_sp_GetReportGroup", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                                         new VxDbParameter(VxDbType.Sql, "@nvcFilter", filter)});
                ds.Tables[0].TableName = tableName;

                // Rows the user may not see are removed first, then rows with an invalid parent
                // id, and only then are the remaining names encoded.
                Manager.ApplyVisibleSecurity(ds, SecurityObjectType, "ReportGroupId");
                Manager.CleanRowsWithInvalidParentId(ds);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    dr["ReportGroupName"] = HttpUtility.HtmlEncode(dr["ReportGroupName"]);

                    // In debug mode the id is appended, so group 7 named "Books" shows as "Books
                    // (7)"; ReportGroup.Update strips this suffix again.
                    if (ReportingConfigServices.ConfigService.GetBoolean("DebugMode", false))
                    {
                        dr["ReportGroupName"] = dr["ReportGroupName"] + " (" + dr["ReportGroupId"] + ")";
                    }
                }
                return ds;
            }
        }

        public ReportGroup GetObject(int _id)
        {
            return GetObject(_id, "ReportGroupId") as ReportGroup;
        }

        public ReportGroup GetReportGroup(int _id)
        {
            // Queries the database directly instead of using the collection's data set, so the
            // container, deletion and visibility filters are not applied. An id of 0 or below
            // returns null.
            if (_id > 0)
            {
                VxDbClient dbClient = DbConnection.CreateReportingDbClient();
                string filter = "ReportGroupId = " + _id;

                DataSet ds = dbClient.ExecuteStoredProc("RPT_sp_GetReportGroup", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                                             new VxDbParameter(VxDbType.Sql, "@nvcFilter", filter)});
                ds.Tables[0].TableName = tableName;
                DataRow dr = null;

                // Any result other than exactly one row returns null; no debug suffix is added
                // here.
                if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count == 1)
                {
                    dr = ds.Tables[0].Rows[0];
                }
                if (dr == null) return null;
                dr["ReportGroupName"] = HttpUtility.HtmlEncode(dr["ReportGroupName"]);
                return new ReportGroup(_id, dr);
            }

            return null;
        }

        public ReportGroup Create(string _name, int _parentGroupId)
        {
            // Administrators skip these checks. A top-level folder needs create rights on the
            // current container, and a subfolder needs them on its parent group.
            if (!Manager.IsAdministrator())
            {
                if (_parentGroupId == 0)
                {
                    if (!Manager.HasCreatePermission(SecurityObjectType, SecurityObjectType, Manager.CurrentCCReports2ContainerId.ToString(), true)) throw new Exception("InsufficientRights");
                }
                else
                {
                    if (!Manager.HasCreatePermission(SecurityObjectType, SecurityObjectType, _parentGroupId.ToString(), false)) throw new Exception("InsufficientRights");
                }
            }

            VxDbClient dbClient = DbConnection.CreateReportingDbClient();

            int id = 0;

            object parentGroupId;
            // A parent id of 0 or below is stored as database null, which ParentGroupId reads back
            // as 0.
            if(_parentGroupId > 0)
            {
                parentGroupId= _parentGroupId;
            }
            else{
                parentGroupId = DBNull.Value;
            }

            // The new id comes back through this output parameter and is then looked up through
            // the collection.
            VxDbParameter retValue = new VxDbParameter(VxDbType.Sql, "@iNewId", id);
            retValue.Direction = ParameterDirection.Output;
            dbClient.ExecuteNonQueryStoredProc("RPT_sp_CreateReportGroup", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@nvcName", _name),
                                                                            new VxDbParameter(VxDbType.Sql, "@iOwnerGroupId", parentGroupId),
                                                                            new VxDbParameter(VxDbType.Sql, "@nvcModifiedBy", Manager.CurrentUser),
                                                                            new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                                            new VxDbParameter(VxDbType.Sql, "@nvcCCReports2ContainerId", Manager.CurrentCCReports2ContainerId.ToString()),
                                                                            retValue});
      
            return GetObject((int)retValue.Value);
        }

        protected override void DeleteObject(int _objectId)
        {
            // Id 0 is ignored; any other id needs delete permission.
            if (_objectId == 0) return;

            if (!Manager.HasPermission(SecurityObjectType, _objectId.ToString(), Manager.SecurityAction.DELETE)) throw new Exception("InsufficientRights");

            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_DeleteReportGroup", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iId", _objectId)});
        }

        public void Undelete(int _reportGroupId)
        {
            // Id 0 is ignored. After restoring, the cache is flushed so the group can be read
            // again.
            if (_reportGroupId == 0) return;

            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_UndeleteReportGroup", new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iId", _reportGroupId)});
            FlushCaching();
        }

    }

    [Serializable()]
    public class ReportGroup : Object
    {
        /// <summary>
        /// Culture built lazily by the CultureInfo property and reset by the Language setter.
        /// </summary>
        private CultureInfo cultureInfo = null;
        private string _language = "";

        internal ReportGroup(int _id, DataRow _dataRow) : base(_id, _dataRow) { }

        public string Language
        {
            get
            {
                if (_language == "")
                    return Manager.CurrentDataLanguage;

                return _language;
            }
            set
            {
                _language = value;
                cultureInfo = null;
            }
        }

        public string Name
        {
            get { return Values["ReportGroupName"] as string; }
        }

        public bool IsDeleted
        {
            get { return (bool)Values["ReportGroupIsDeleted"]; }
        }

        public int ParentGroupId
        {
            // Database null marks a top-level folder and is returned as 0.
            get { return Values["OwnerGroupId"] == DBNull.Value ? 0 : (int)Values["OwnerGroupId"]; }
        }

        private CultureInfo CultureInfo
        {
            get
            {
                // Built once per Language value after lower-casing: "fr" gives fr-CA, "de" gives
                // de-DE, and anything else gives en-CA.
                if (cultureInfo == null)
                {
                    string language = "en-CA";
                    string _lang = Language.ToLower();
                    if ("fr" == _lang) language = "fr-CA";
                    else if ("de" == _lang) language = "de-DE";
                    cultureInfo = new CultureInfo(language);
                }
                return cultureInfo;
            }
        }

        public void Update(string _name)
        {
            if (Id == 0) return;

            // The user must have right to modify the folder
            if (!Manager.HasPermission(ReportGroupCollection.SecurityObjectType, Id.ToString(), Manager.SecurityAction.MODIFY)) throw new Exception("InsufficientRights");

            // Check for debug mode
            if (ReportingConfigServices.ConfigService.GetBoolean("DebugMode", false))
            {
                // Cuts the " (id)" suffix that the collection adds in debug mode. In "Books (7)"
                // the "(" is at index 6, so the first five characters, "Books", are kept.
                int i_idx = _name.IndexOf("(");
                if (i_idx > 0)
                    _name = _name.Substring(0, i_idx - 1);
            }
            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_UpdateReportGroup",
                                                                        new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportGroupId", Id),
                                                                        new VxDbParameter(VxDbType.Sql, "@nvcName", _name),
                                                                        new VxDbParameter(VxDbType.Sql, "@nvcModifiedBy", Manager.CurrentUser),
                                                                        new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language)});
            // The collection is found by name and its cache is flushed so the new name shows on
            // the next load.
            Manager.GetCollection("ReportGroupCollection").FlushCaching();
        }

        protected override void LoadFromDatabase()
        {
            if (Id == 0) return;
            DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetReportGroup",
                                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language),
                                                                                    new VxDbParameter(VxDbType.Sql, "@nvcFilter", "ReportGroupId = " + Id)});

            // Only the first row is used; the name is HTML-encoded but gets no debug suffix.
            ds.Tables[0].Rows[0]["ReportGroupName"] = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["ReportGroupName"]);
            Values = ConvertDataRow(ds.Tables[0].Rows[0]);
        }
    }
}
