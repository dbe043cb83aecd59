/*
 * Loads report rows from the reporting database through stored procedures and wraps single rows as
 * Report objects for the base Collection. Every query passes a language and a filter string built
 * in code. The report listings then rename the first table, apply visibility security and
 * HTML-encode the text columns, and in debug mode they append the id to each name. The container
 * id cached on Manager is shared state: ObjectDataSet resolves and stores it when it is zero, and
 * the other methods read it to scope their filters and to stamp new reports. GetReportTreeForUser
 * merges folder rows and report rows into one table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Torrira.Common.DataAccessLayer;
using Torrira.Service;

namespace Torrira.Data.Reporting
{
    [Serializable]
    public class ReportCollection : Collection
    {
        /// <summary>
        /// Name given to the first table of the result sets from RPT_sp_GetReport in this class;
        /// the tree tables are named "ReportTree" instead.
        /// </summary>
        const string tableName = "Report";
        /// <summary>
        /// Object type passed to ApplyVisibleSecurity for report rows; folder rows and
        /// create-permission checks use "REPORT2_CTNR".
        /// </summary>
        public const string SecurityObjectType = "REPORT2";

        /// <summary>
        /// Internal, so only code in this assembly can construct the collection.
        /// </summary>
        internal ReportCollection()
        { }

        /// <summary>
        /// Overrides the base factory so each id and data row becomes a Report.
        /// </summary>
        protected override Object CreateInstance(int _id, DataRow _dataRow)
        {
            return new Report(_id, _dataRow);
        }

        /// <summary>
        /// Builds the default report listing: non-deleted reports without a portal user owner,
        /// scoped to the current container, visibility-filtered, with encoded text.
        /// </summary>
        protected override DataSet ObjectDataSet
        {
            get
            {
                VxDbClient db = DbConnection.CreateReportingDbClient();
                // If no container is cached, it is resolved from the current context and stored on
                // Manager for later calls, including Create. If it is still 0, an empty DataSet
                // with no tables is returned and no query runs.
                if (Manager.CurrentCCReports2ContainerId == 0)
                {
                    Manager.CurrentCCReports2ContainerId = Manager.GetCCReports2ContainerId(Manager.CurrentContextId);

                    if (Manager.CurrentCCReports2ContainerId == 0)
                        return new DataSet();
                }

                // Example with the deleted view off and container 7: "ReportIsDeleted=0 AND
                // ReportPortalUserOwnerId = 0  and ReportCCReports2ContainerId=7".
                string filter = "ReportIsDeleted=0";

                // The session value is cast to bool, so a non-null value of another type throws.
                // When it is true, the deleted-row condition is dropped.
                object visibleObjectsPreference = Manager.SessionInformationProvider.GetSessionObject("GuiSetting.ViewDeletedObjects");
                if (visibleObjectsPreference != null && (bool)visibleObjectsPreference)
                    filter = "";

                // The AND joiner is added only when a condition precedes it, which is when the
                // deleted view is off.
                if (filter.Length > 0)
                    filter += " AND ";
                filter += "ReportPortalUserOwnerId = 0 ";

                // After the block above returns on a zero id, the cached container is non-zero
                // here.
                if (Manager.CurrentCCReports2ContainerId != 0)
                    filter += " and ReportCCReports2ContainerId=" + Manager.CurrentCCReports2ContainerId;

                DataSet ds = db.ExecuteStoredProc("RPT_sp_GetReport",
                                                            new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                            new VxDbParameter(VxDbType.Sql, "@nvcFilter", filter)});
                ds.Tables[0].TableName = tableName;
                // In portal mode the rows are not filtered by visible security.
                if (!Manager.IsVICPortalMode)
                    Manager.ApplyVisibleSecurity(ds, SecurityObjectType, "ReportId", "", true);

                // Title, description and name are HTML-encoded in place. DebugMode is read once
                // per row; when it is true, a report named "Sales" with id 42 shows as "Sales
                // (42)".
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    r["ReportTitle"] = HttpUtility.HtmlEncode(r["ReportTitle"]);
                    r["ReportDescription"] = HttpUtility.HtmlEncode(r["ReportDescription"]);
                    r["ReportName"] = HttpUtility.HtmlEncode(r["ReportName"]);
                    if (ReportingConfigServices.ConfigService.GetBoolean("DebugMode", false) == true)
                    {
                        r["ReportName"] += " (" + r["ReportId"]?.ToString() + ")";
                    }
                }

                return ds;
            }
        }

        /// <summary>
        /// Lists the non-deleted, unowned reports of one folder. The ReportGroupId&lt;&gt;0
        /// condition means folder 0 yields no rows. Unlike ObjectDataSet, this method never
        /// resolves a zero container, and it always applies security.
        /// </summary>
        public DataSet GetReportsInFolder(int _folderId)
        {
            VxDbClient db = DbConnection.CreateReportingDbClient();
            // Example: folder 5 with container 7 gives "... ReportGroupId<>0 AND ReportGroupId=5
            // AND ReportCCReports2ContainerId=7".
            string filter = "ReportPortalUserOwnerId = 0 AND ReportIsDeleted=0 AND ReportGroupId<>0 AND ReportGroupId=" + _folderId;

            if (Manager.CurrentCCReports2ContainerId != 0)
                filter += " AND ReportCCReports2ContainerId=" + Manager.CurrentCCReports2ContainerId;

            DataSet ds = db.ExecuteStoredProc("RPT_sp_GetReport",
                                                        new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                        new VxDbParameter(VxDbType.Sql, "@nvcFilter", filter)});
            ds.Tables[0].TableName = tableName;
            Manager.ApplyVisibleSecurity(ds, SecurityObjectType, "ReportId", "", true);
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                r["ReportTitle"] = HttpUtility.HtmlEncode(r["ReportTitle"]);
                r["ReportDescription"] = HttpUtility.HtmlEncode(r["ReportDescription"]);
                r["ReportName"] = HttpUtility.HtmlEncode(r["ReportName"]);
                if (ReportingConfigServices.ConfigService.GetBoolean("DebugMode", false) == true)
                {
                    r["ReportName"] += " (" + r["ReportId"]?.ToString() + ")";
                }
            }
            return ds;
        }

        /// <summary>
        /// Returns the base class's DataSet property.
        /// </summary>
        public DataSet GetPortalReports()
        {
            return DataSet;
        }

        /// <summary>
        /// Looks up a report by the "ReportId" column through the base class; the cast yields null
        /// if the result is not a Report.
        /// </summary>
        public Report GetObject(int _id)
        {
            return GetObject(_id, "ReportId") as Report;
        }

        /// <summary>
        /// Queries one report directly by id, with no deleted, owner or container condition and no
        /// visibility security. Ids of 0 or less return null without a query.
        /// </summary>
        public Report GetReport(int _id)
        {
            if (_id > 0)
            {
                VxDbClient db = DbConnection.CreateReportingDbClient();

                string filter = "ReportId = " + _id;

                DataSet ds = db.ExecuteStoredProc("RPT_sp_GetReport",
                                                            new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                            new VxDbParameter(VxDbType.Sql, "@nvcFilter", filter)});
                ds.Tables[0].TableName = tableName;
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    r["ReportTitle"] = HttpUtility.HtmlEncode(r["ReportTitle"]);
                    r["ReportDescription"] = HttpUtility.HtmlEncode(r["ReportDescription"]);
                    r["ReportName"] = HttpUtility.HtmlEncode(r["ReportName"]);
                    if (ReportingConfigServices.ConfigService.GetBoolean("DebugMode", false) == true)
                    {
                        r["ReportName"] += " (" + r["ReportId"]?.ToString() + ")";
                    }
                }

                DataRow row = null;

                // Only an exact single-row result is used. With zero or several rows the Report is
                // built with a null row.
                if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count == 1)
                {
                    row = ds.Tables[0].Rows[0];
                }

                return new Report(_id, row);
            }

            return null;
        }

        /// <summary>
        /// Creates a Productivity report; the other arguments pass through unchanged.
        /// </summary>
        public Report Create(int _reportGroupId, string _name, string _title, string _description, string _modifiedBy, string _dateFilterOption, string _request, int _portalUserId, int _portalId)
        {
            return Create(_reportGroupId, _name, _title, _description, _modifiedBy, _dateFilterOption, Report.ReportTypes.Productivity, _request, _portalUserId, _portalId);
        }

        /// <summary>
        /// Creates a Questionnaire report whose title is the name, with an empty description and
        /// date filter and the session user as modifier.
        /// </summary>
        public Report CreateQPrint(int _reportGroupId, string _name, string _request, int _portalUserId, int _portalId)
        {
            return Create(_reportGroupId, _name, _name, "", Manager.SessionInformationProvider.User, "", Report.ReportTypes.Questionnaire, _request, _portalUserId, _portalId);
        }

        public Report Create(int _reportGroupId, string _name, string _title, string _description,
                             string _modifiedBy, string _dateFilterOption, Report.ReportTypes _type, string _request, int _portalUserId, int _portalId)
        {
            // The create right is checked against the target folder as a REPORT2_CTNR object,
            // using the object type mapped from the report type. Without it, a translated
            // "InsufficientRights" exception is thrown before any database call.
            if (!Manager.HasCreatePermission(Manager.GetReportObjectType(_type.ToString()), "REPORT2_CTNR", _reportGroupId.ToString()))
                throw new Exception(Manager.Translate("InsufficientRights"));

            // Null date filter and request values become empty strings before they are sent to the
            // procedure.
            if (_dateFilterOption == null)
                _dateFilterOption = "";

            if (_request == null)
                _request = "";

            VxDbClient db = DbConnection.CreateReportingDbClient();

            int id = 0;
            // Output parameter for the new report id; the initial 0 only seeds it.
            VxDbParameter vxDbNewId = new VxDbParameter(VxDbType.Sql, "@iNewId", id);
            vxDbNewId.Direction = ParameterDirection.Output;

            // The new report is stamped with the cached container id as a string. It is not
            // resolved here, so it is sent as "0" if ObjectDataSet has not yet cached one.
            db.ExecuteNonQueryStoredProc("RPT_sp_CreateReport",
                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportGroupId", _reportGroupId),
                                                    new VxDbParameter(VxDbType.Sql, "@nvcName", _name),
                                                    new VxDbParameter(VxDbType.Sql, "@nvcTitle", _title),
                                                    new VxDbParameter(VxDbType.Sql, "@nvcDescription", _description),
                                                    new VxDbParameter(VxDbType.Sql, "@nvcModifiedBy", _modifiedBy),
                                                    new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                                                    new VxDbParameter(VxDbType.Sql, "@nvcDateFilterOption", _dateFilterOption),
                                                    new VxDbParameter(VxDbType.Sql, "@nvcType", _type.ToString()),
                                                    new VxDbParameter(VxDbType.Sql, "@nvcReportRequest", _request),
                                                    new VxDbParameter(VxDbType.Sql, "@iPortalUserOwnerId", _portalUserId),
                                                    new VxDbParameter(VxDbType.Sql, "@iPortalId", _portalId),
                                                    new VxDbParameter(VxDbType.Sql, "@nvcCCReports2ContainerId", Manager.CurrentCCReports2ContainerId.ToString()),
                                                    vxDbNewId});

            // The id written back by the procedure is looked up through the base collection.
            return GetObject((int)vxDbNewId.Value);
        }

        /// <summary>
        /// Id 0 is ignored. Otherwise the report is loaded via Manager.Reports to find its type, so
        /// the DELETE permission is checked against the right object type before the delete
        /// procedure runs.
        /// </summary>
        protected override void DeleteObject(int _objectId)
        {
            if (_objectId == 0)
                return;
            if (!Manager.HasPermission(Manager.GetReportObjectType(Manager.Reports.GetReport(_objectId).Type.ToString()), _objectId.ToString(), Manager.SecurityAction.DELETE))
                throw new Exception(Manager.Translate("InsufficientRights"));

            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_DeleteReport",
                                                            new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iId", _objectId)});
        }
        public void Undelete(int _reportGroupId)
        {
            if (_reportGroupId == 0)
                return;
            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_UndeleteReport",
                                                            new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iId", _reportGroupId)});
            FlushCaching();
        }



        /// <summary>
        /// Builds one table of visible folders and reports for the given language and context. The
        /// container is resolved from _contextId on each call rather than read from the Manager
        /// cache.
        /// </summary>
        public DataTable GetReportTreeForUser(int _userId, string _language, int _contextId)
        {
            // The context id is widened to ulong for the lookup, and the container id is narrowed
            // back to int.
            int ccReports2ContainerId = (int)Manager.GetCCReports2ContainerId((ulong)_contextId);
            string folderFilter = "ReportGroupIsDeleted=0";
            if (ccReports2ContainerId != 0)
                folderFilter += " AND ReportCCReports2ContainerId=" + ccReports2ContainerId;


            VxDbClient db = DbConnection.CreateReportingDbClient();

            DataSet folders = db.ExecuteStoredProc("RPT_sp_GetReportFoldersForTree",
                                                            new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", _language),
                                                            new VxDbParameter(VxDbType.Sql, "@nvcFilter", folderFilter)});

            // Folders and reports both get the table name "ReportTree" so the later Merge combines
            // them into one table.
            folders.Tables[0].TableName = "ReportTree";

            foreach (DataRow r in folders.Tables[0].Rows)
            {
                r["Name"] = HttpUtility.HtmlEncode(r["Name"]);
            }

            // Folder rows are filtered as REPORT2_CTNR objects keyed by "Id".
            Manager.ApplyVisibleSecurity(folders, "REPORT2_CTNR", "Id");

            string filter = "ReportIsDeleted=0";
            if (ccReports2ContainerId != 0)
                filter += " AND ReportCCReports2ContainerId=" + ccReports2ContainerId;

            filter += " AND ReportPortalUserOwnerId = 0 ";

            DataSet ds = db.ExecuteStoredProc("RPT_sp_GetReportsForTree",
                                                            new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", _language),
                                                            new VxDbParameter(VxDbType.Sql, "@nvcFilter", filter)});
            ds.Tables[0].TableName = "ReportTree";

            // Report rows are filtered as REPORT2 objects keyed by "Id", with "Type" passed as the
            // type column.
            Manager.ApplyVisibleSecurity(ds, SecurityObjectType, "Id", "Type", true);

            // remove the reports that don't belong to visible projects
            List<System.Data.DataRow> obsoleteRows = new List<DataRow>();
            Dictionary<uint, string> projects = Manager.Projects.Dictionary;

            foreach (DataRow r in ds.Tables[0].Rows)
            {
                // encode HTML
                r["Name"] = HttpUtility.HtmlEncode(r["Name"]);
                r["Description"] = HttpUtility.HtmlEncode(r["Description"]);
                r["Type"] = HttpUtility.HtmlEncode(r["Type"]);

                // A report is dropped as soon as any of its project ids is missing from the
                // visible projects dictionary; a report with no project ids stays.
                foreach (int id in Manager.Projects.GetIds((int)r["Id"]))
                {
                    if (!projects.ContainsKey((uint)id))
                    {
                        obsoleteRows.Add(r);
                        break;
                    }
                }
            }

            // Rows are removed after the loop because changing the Rows collection while iterating
            // it with foreach throws.
            foreach (DataRow r in obsoleteRows)
            {
                ds.Tables[0].Rows.Remove(r);
            }

            DataTable baseTable = folders.Tables[0];
            // Merge adds the report rows to the folder table and, with the default schema
            // handling, adds any report columns the folder table lacks.
            baseTable.Merge(ds.Tables[0]);
            baseTable.TableName = "ReportTree";

            return baseTable;
        }
    }
}
