/*
 * Reads and changes report folders, reports and portal publications in the client's A4S database.
 * Each method opens its own connection from DataContext.Config for ClientId, runs one stored
 * procedure and closes it again, so no connection or transaction spans two calls. Read methods map
 * rows to DTOs, and GetFolders and GetReports also turn each row's AllowedPermissions into
 * per-user flags through Context.Security. GetReports makes three round trips: one for the
 * requested page, one for the total count and one for the filtered count. PublishItem and
 * DeletePublishedItem pick one of eight procedures from the item type and the subscriber type.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Evsano.Data.DataGrid;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Utilities;
using Evsano.Utilities;
using Evsano.API.Survey.Reporting;
using System.Data.Entity.Spatial;
using System.Collections;
using Evsano.API.Enums.Security;
using Evsano.Model;
using System.Net.NetworkInformation;
using Evsano.API.Exceptions;

namespace Evsano.Data.Facades.Reporting
{
    public class ReportingFacade : DataContextFacade
    {
        private Model.Client.IUnitOfWork UnitOfWork { get; set; }

        /// <summary>
        /// The context goes to DataContextFacade, and the unit of work is kept in UnitOfWork.
        /// </summary>
        public ReportingFacade(DataContext context, Model.Client.IUnitOfWork unitOfWork)
            : base(context)
        {
            UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Returns every folder row that RPT_sp_GetReportFolders yields for this user and language,
        /// each with create, modify, delete and A4S feature flags worked out for that user.
        /// </summary>
        public IEnumerable<ReportFolderDTO> GetFolders(int userId, string language)
        {
            IList<ReportFolderDTO> folders = new List<ReportFolderDTO>();

            using (var con = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("[Reporting].[RPT_sp_GetReportFolders]", con) { CommandType = System.Data.CommandType.StoredProcedure })
            {
                con.Open();
                com.Parameters.AddWithValue("@iUserId", userId);
                com.Parameters.AddWithValue("@vcLanguage", language);

                using (var rdr = com.ExecuteReader())
                {
                    // Ordinals are looked up once, before the loop; GetOrdinal throws if the
                    // procedure stops returning one of these columns.
                    var idOrdinal = rdr.GetOrdinal("Id");
                    var parentIdOrdinal = rdr.GetOrdinal("ParentId");
                    var nameOrdinal = rdr.GetOrdinal("Name");
                    var modifiedByOrdinal = rdr.GetOrdinal("ModifiedBy");
                    var modificationDateOrdinal = rdr.GetOrdinal("ModificationDate");
                    // AllowedPermissions is looked up through SafeGetOrdinal rather than
                    // GetOrdinal, unlike the other columns, and its ordinal is passed on to
                    // ReadObjectPermissions.
                    var allowedPermissionsOrdinal = rdr.SafeGetOrdinal("AllowedPermissions");

                    while (rdr.Read())
                    {
                        // Id and Name are read with GetInt32 and GetString, which throw on NULL,
                        // while ParentId goes through SafeRead.
                        var folder = new ReportFolderDTO()
                        {
                            Id = rdr.GetInt32(idOrdinal),
                            ParentId = rdr.SafeRead<int>(parentIdOrdinal),
                            Name = rdr.GetString(nameOrdinal),
                        };

                        // Permissions
                        var permissions = Context.Security.ReadObjectPermissions(rdr, allowedPermissionsOrdinal);
                        // All six flags are tested against the same permission set read from this
                        // row, each for a single ReportingPermissions value.
                        folder.CanBeCreated = Context.Security.HasPermission(ReportingPermissions.Create, permissions, userId);
                        folder.CanBeModified = Context.Security.HasPermission(ReportingPermissions.Modify, permissions, userId);
                        folder.CanBeDeleted = Context.Security.HasPermission(ReportingPermissions.Delete, permissions, userId);

                        // A4S-specific permissions
                        folder.HasAccessToQuotas = Context.Security.HasPermission(ReportingPermissions.ViewTableshells, permissions, userId);
                        // The CrossTab and OpenEnd flags follow the same pattern as the quota flag
                        // above, one permission value each.
                        folder.HasAccessToCrossTab = Context.Security.HasPermission(ReportingPermissions.CrossTab, permissions, userId);
                        folder.HasAccessToOpenEnd = Context.Security.HasPermission(ReportingPermissions.OpenEnd, permissions, userId);

                        folders.Add(folder);
                    }
                }
            }

            return folders;
        }

        /// <summary>
        /// Runs the same folder procedure as GetFolders but keeps only id and name, as anonymous
        /// objects whose lower-case property names id and value are what a caller serialising them
        /// receives. No permission flags are worked out here.
        /// </summary>
        public IEnumerable GetFoldersForAutoComplete(int userId, string language)
        {
            ArrayList folders = new ArrayList();

            using (var con = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("[Reporting].[RPT_sp_GetReportFolders]", con) { CommandType = System.Data.CommandType.StoredProcedure })
            {
                con.Open();
                com.Parameters.AddWithValue("@iUserId", userId);
                com.Parameters.AddWithValue("@vcLanguage", language);

                using (var rdr = com.ExecuteReader())
                {
                    var idOrdinal = rdr.GetOrdinal("Id");
                    var nameOrdinal = rdr.GetOrdinal("Name");

                    while (rdr.Read())
                    {
                        folders.Add(new { id = rdr.GetInt32(idOrdinal), value = rdr.GetString(nameOrdinal) });
                    }
                }
            }

            return folders;
        }

        /// <summary>
        /// Returns null when the procedure yields no row. Only the first row is read, and every
        /// column goes through SafeRead.
        /// </summary>
        public FolderDTO GetFolder(int id, int userId, string language)
        {
            FolderDTO folder = null;
            using (var con = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("[Reporting].[RPT_sp_GetReportFolderInfo]", con))
            {
                con.Open();
                com.CommandType = System.Data.CommandType.StoredProcedure;

                com.Parameters.Add(new SqlParameter("@iId", id));
                com.Parameters.Add(new SqlParameter("@iUserId", userId));
                com.Parameters.Add(new SqlParameter("@vcLanguage", language));

                using (var rdr = com.ExecuteReader())
                {
                    var idOrdinal = rdr.GetOrdinal("Id");
                    var parentIdOrdinal = rdr.GetOrdinal("ParentId");
                    var nameOrdinal = rdr.GetOrdinal("Name");
                    var modifiedByOrdinal = rdr.GetOrdinal("ModifiedBy");
                    var modificationDateOrdinal = rdr.GetOrdinal("ModificationDate");

                    if (rdr.Read())
                    {
                        folder = new FolderDTO()
                        {
                            Id = rdr.SafeRead<int>(idOrdinal),
                            ParentId = rdr.SafeRead<int>(parentIdOrdinal),
                            Name = rdr.SafeRead<string>(nameOrdinal),
                            ModifiedBy = rdr.SafeRead<string>(modifiedByOrdinal),
                            ModifiedOn = rdr.SafeRead<DateTime>(modificationDateOrdinal)
                        };
                    }
                }
            }

            return folder;
        }
        public virtual int CreateFolder(string name, int parentFolderId, int userId, string language)
        {
            using (var con = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("[Reporting].[RPT_sp_CreateReportGroup]", con))
            {
                con.Open();
                com.CommandType = System.Data.CommandType.StoredProcedure;

                com.Parameters.Add(new SqlParameter("@nvcName", name));
                com.Parameters.Add(new SqlParameter("@iOwnerGroupId", parentFolderId));
                // The user id is bound to the parameter the procedure names @nvcModifiedBy.
                com.Parameters.Add(new SqlParameter("@nvcModifiedBy", userId));
                com.Parameters.Add(new SqlParameter("@vcLanguageId", language));
                var paramIdOut = com.Parameters.Add("@iNewId", SqlDbType.Int);
                paramIdOut.Direction = ParameterDirection.Output;

                com.ExecuteNonQuery();

                // The output value can be read only after ExecuteNonQuery has finished; if the
                // procedure leaves it NULL, the cast to int throws.
                var newId = (int)paramIdOut.Value;
                return newId;
            }
        }
        
        /// <summary>
        /// Renames a folder; userId and language go to the procedure alongside the new name.
        /// </summary>
        public virtual void UpdateFolder(int id, string name, int userId, string language)
        {
            using (var con = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("[Reporting].[RPT_sp_UpdateReportGroup]", con))
            {
                con.Open();
                com.CommandType = System.Data.CommandType.StoredProcedure;

                com.Parameters.Add(new SqlParameter("@iReportGroupId", id));
                com.Parameters.Add(new SqlParameter("@nvcName", name));
                com.Parameters.Add(new SqlParameter("@nvcModifiedBy", userId));
                com.Parameters.Add(new SqlParameter("@vcLanguageId", language));

                com.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Deletes a folder by id through RPT_sp_DeleteReportGroup.
        /// </summary>
        public virtual void DeleteFolder(int id)
        {
            using (var con = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("[Reporting].[RPT_sp_DeleteReportGroup]", con))
            {
                con.Open();
                com.CommandType = System.Data.CommandType.StoredProcedure;

                com.Parameters.Add(new SqlParameter("@iId", id));

                com.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Fills one page of a data table. The page rows, the total count and the filtered count
        /// come from three separate calls to A4S_sp_GetReports, so rows added or removed between
        /// calls can make them disagree.
        /// </summary>
        public DataTableResultDTO GetReports(DataTableParamsDTO tableParams, int userId, int parentFolderId = 0, A4SReportType? type = null)
        {
            var reports = new List<ReportDTO>();

            // When the table is not searching, an empty string is sent, which matches the default
            // that GetGetReportsCount uses for search.
            string search = tableParams.IsSearch ? tableParams.Search : String.Empty;
            string advancedFilter = tableParams.GetSqlAdvancedFilter();
            // Builds e.g. "Name DESC" from the sort column and direction; the column name passes
            // through SanitizeSQLObjectName because it is inserted into the procedure's ORDER BY
            // text rather than compared as a value.
            string sort = tableParams.IsSort ? String.Format("{0} {1}", tableParams.SortColumn.SanitizeSQLObjectName(), tableParams.SortAscending ? "ASC" : "DESC") : String.Empty;

            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("[Reporting].[A4S_sp_GetReports]", connection))
            {
                command.CommandType = System.Data.CommandType.StoredProcedure;

                command.Parameters.AddWithValue("@userId", userId);
                command.Parameters.AddWithValue("@parentFolderId", parentFolderId);
                // With no type, the Value is null, and ADO.NET leaves such a parameter out of the
                // call, so the procedure's own handling of an absent @type applies.
                command.Parameters.AddWithValue("@type", type.HasValue ? type.ToString() : null);
                command.Parameters.AddWithValue("@search", search);
                command.Parameters.AddWithValue("@advancedFilter", advancedFilter);
                command.Parameters.AddWithValue("@sort", sort);
                // PageStart is zero-based and the procedure's indexes are one-based and inclusive:
                // PageStart 20 and PageLength 10 give @startIndex 21 and @endIndex 30.
                command.Parameters.AddWithValue("@startIndex", tableParams.PageStart + 1);
                command.Parameters.AddWithValue("@endIndex", tableParams.PageStart + tableParams.PageLength);

                connection.Open();

                using (var rdr = command.ExecuteReader())
                {
                    var idOrdinal = rdr.GetOrdinal("Id");
                    var folderIdOrdinal = rdr.GetOrdinal("FolderId");
                    var nameOrdinal = rdr.GetOrdinal("Name");
                    var descriptionOrdinal = rdr.GetOrdinal("Description");
                    var folderOrdinal = rdr.GetOrdinal("Folder");
                    var typeOrdinal = rdr.GetOrdinal("Type");
                    var portalIdOrdinal = rdr.GetOrdinal("PortalId");
                    var creationDateOrdinal = rdr.GetOrdinal("CreationDate");
                    var modificationDateOrdinal = rdr.GetOrdinal("ModificationDate");
                    var modifiedByOrdinal = rdr.GetOrdinal("ModifiedBy");
                    var allowedPermissionsOrdinal = rdr.SafeGetOrdinal("AllowedPermissions");

                    while (rdr.Read())
                    {
                        var report = new ReportDTO()
                        {
                            Id = rdr.GetInt32(idOrdinal),
                            FolderId = rdr.SafeRead<int>(folderIdOrdinal),
                            Name = rdr.GetString(nameOrdinal),
                            Description = rdr.GetString(descriptionOrdinal),
                            Folder = rdr.GetString(folderOrdinal),
                            Type = rdr.GetString(typeOrdinal),
                            PortalId = rdr.SafeRead<int>(portalIdOrdinal),
                            CreatedOn = rdr.SafeRead<DateTime>(creationDateOrdinal),
                            ModifiedOn = rdr.SafeRead<DateTime>(modificationDateOrdinal),
                            ModifiedBy = rdr.GetString(modifiedByOrdinal),
                        };

                        // Permissions
                        var permissions = Context.Security.ReadObjectPermissions(rdr, allowedPermissionsOrdinal);
                        // Reports are checked with the general Permissions enum, where folders use
                        // ReportingPermissions; modify is tested with the combined Modify and
                        // Create mask, and how that mask is judged is up to HasPermission.
                        report.CanBeModified = Context.Security.HasPermission(Permissions.Modify | Permissions.Create, permissions, userId);
                        report.CanBeDeleted = Context.Security.HasPermission(Permissions.Delete, permissions, userId);

                        reports.Add(report);
                    }
                }
            }

            // TotalRecords counts with no search or filter, and TotalDisplayedRecords counts with
            // the same search and filter as the page, as a data table expects.
            return new DataTableResultDTO()
            {
                Echo = tableParams.Echo,
                Data = reports,
                TotalRecords = GetGetReportsCount(userId, parentFolderId),
                TotalDisplayedRecords = GetGetReportsCount(userId, parentFolderId, search, advancedFilter)
            };
        }

        private int GetGetReportsCount(int userId, int parentFolderId, string search = "", string advancedFilter = "")
        {
            int count = 0;
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var command = new SqlCommand("[Reporting].[A4S_sp_GetReports]", connection))
            {
                command.CommandType = System.Data.CommandType.StoredProcedure;

                command.Parameters.AddWithValue("@userId", userId);
                command.Parameters.AddWithValue("@parentFolderId", parentFolderId);
                command.Parameters.AddWithValue("@search", search);
                command.Parameters.AddWithValue("@advancedFilter", advancedFilter);
                command.Parameters.AddWithValue("@sort", String.Empty);
                command.Parameters.AddWithValue("@startIndex", -1);
                command.Parameters.AddWithValue("@endIndex", -1);
                command.Parameters.AddWithValue("@countOnly", true);

                connection.Open();
                count = (int)command.ExecuteScalar();
            }
            return count;
        }
        public IEnumerable GetReportsForAutoComplete(int userId)
        {
            ArrayList reports = new ArrayList();

            Context.Security.IsUserAdministrator(userId);

            using (var con = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("[Reporting].[A4S_sp_GetReports]", con) { CommandType = System.Data.CommandType.StoredProcedure })
            {
                com.Parameters.AddWithValue("@userId", userId);

                con.Open();
                using (var rdr = com.ExecuteReader())
                {
                    var idOrdinal = rdr.GetOrdinal("Id");
                    var nameOrdinal = rdr.GetOrdinal("Name");

                    while (rdr.Read())
                    {
                        reports.Add(new { id = rdr.GetInt32(idOrdinal), value = rdr.GetString(nameOrdinal) });
                    }
                }
            }

            return reports;
        }
        /// <summary>
        /// Deletes a report by id through RPT_sp_DeleteReport.
        /// </summary>
        public void DeleteReport(int id)
        {
            using (var con = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("[Reporting].[RPT_sp_DeleteReport]", con))
            {
                con.Open();
                com.CommandType = CommandType.StoredProcedure;

                com.Parameters.Add(new SqlParameter("@iId", id));

                com.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Paging here uses the table's GetSqlSort, GetSqlIndexStart and GetSqlIndexEnd helpers
        /// rather than the index arithmetic in GetReports. The returned object is the one
        /// DataTableHelper builds.
        /// </summary>
        public DataTableResultDTO GetPublishedItems(DataTableParamsDTO tableParams, int userId)
        {
            DataTableResultDTO result = new DataTableResultDTO();
            result.Echo = tableParams.Echo;

            var search = tableParams.IsSearch ? tableParams.Search : String.Empty;
            // The client's Entity Framework model comes from EFDataManager.Current for this
            // ClientId and is passed to DataTableHelper with the command.
            var unitOfWork = EFDataManager.Current.GetClientModel(ClientId);

            using (var con = new SqlConnection() { ConnectionString = DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S) })
            using (var com = new SqlCommand("[Reporting].[A4S_sp_GetPublishedItems]", con) { CommandType = System.Data.CommandType.StoredProcedure })
            {
                com.Parameters.AddWithValue("userId", userId);
                com.Parameters.AddWithValue("search", search);

                com.Parameters.AddWithValue("advancedFilter", tableParams.GetSqlAdvancedFilter());
                com.Parameters.AddWithValue("sort", tableParams.GetSqlSort());
                com.Parameters.AddWithValue("startIndex", tableParams.GetSqlIndexStart());
                com.Parameters.AddWithValue("endIndex", tableParams.GetSqlIndexEnd());

                // The connection is opened before the command is handed to DataTableHelper, which
                // runs it and maps rows to PublishedItemDTO.
                con.Open();
                result = DataTableHelper.ExecuteSQLQuery<PublishedItemDTO>(unitOfWork, com, tableParams);
            }
            return result;
        }

        public void PublishItem(PublishedItemDTO item)
        {
            string sp = "";

            IList<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@iPortalId", item.PortalId));
            // Any subscriber type other than User is treated as a user group, both here and in the
            // procedure choice below.
            if (item.SubscriberTypeEnum == ReportPublishSubscriberType.User)
            {
                parameters.Add(new SqlParameter("@iPortalUserId", item.SubscriberId));
            }
            else
            {
                parameters.Add(new SqlParameter("@iPortalUserGroupId", item.SubscriberId));
            }

            // Example: a ReportFolder for a group sends @iPortalId, @iPortalUserGroupId and
            // @iReportFolderId to VRP_sp_AddReportFolderToPortalUserGroup. The procedure names
            // carry no schema, so SQL Server resolves them through the connecting user's default
            // schema.
            switch (item.ItemTypeEnum)
            {
                case ReportPublishItemType.Report:
                    parameters.Add(new SqlParameter("@iReportId", item.ItemId));
                    sp = item.SubscriberTypeEnum == ReportPublishSubscriberType.User ? "VRP_sp_AddReportToPortalUser" : "VRP_sp_AddReportToPortalUserGroup";
                    break;

                case ReportPublishItemType.ReportFolder:
                    parameters.Add(new SqlParameter("@iReportFolderId", item.ItemId));
                    sp = item.SubscriberTypeEnum == ReportPublishSubscriberType.User ? "VRP_sp_AddReportFolderToPortalUser" : "VRP_sp_AddReportFolderToPortalUserGroup";
                    break;

                case ReportPublishItemType.Project:
                    parameters.Add(new SqlParameter("@iProjectId", item.ItemId));
                    sp = item.SubscriberTypeEnum == ReportPublishSubscriberType.User ? "VRP_sp_AddProjectToPortalUser" : "VRP_sp_AddProjectToPortalUserGroup";
                    break;

                case ReportPublishItemType.ProjectFolder:
                    parameters.Add(new SqlParameter("@iProjectFolderId", item.ItemId));
                    sp = item.SubscriberTypeEnum == ReportPublishSubscriberType.User ? "VRP_sp_AddProjectFolderToPortalUser" : "VRP_sp_AddProjectFolderToPortalUserGroup";
                    break;
            }

            // An item type the switch does not list leaves sp empty, and the method then returns
            // without contacting the database and without an error.
            if (!String.IsNullOrWhiteSpace(sp))
            {
                using (var con = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                using (var com = new SqlCommand(sp, con) { CommandType = System.Data.CommandType.StoredProcedure })
                {
                    con.Open();
                    // Parameters are added only after the procedure is chosen, because the list
                    // was built before the switch decided which procedure takes it.
                    com.Parameters.AddRange(parameters.ToArray());
                    com.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Undoes PublishItem with the matching Remove procedures. Its subscriber and item
        /// parameter names must stay the same as in PublishItem for each of the eight combinations.
        /// </summary>
        public void DeletePublishedItem(PublishedItemDTO item)
        {
            string sp = "";

            IList<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@iPortalId", item.PortalId));
            if (item.SubscriberTypeEnum == ReportPublishSubscriberType.User)
            {
                parameters.Add(new SqlParameter("@iPortalUserId", item.SubscriberId));
            }
            else
            {
                parameters.Add(new SqlParameter("@iPortalUserGroupId", item.SubscriberId));
            }

            // Example: a Project for a single user sends @iPortalId, @iPortalUserId and
            // @iProjectId to VRP_sp_RemoveProjectFromPortalUser.
            switch (item.ItemTypeEnum)
            {
                case ReportPublishItemType.Report:
                    parameters.Add(new SqlParameter("@iReportId", item.ItemId));
                    sp = item.SubscriberTypeEnum == ReportPublishSubscriberType.User ? "VRP_sp_RemoveReportFromPortalUser" : "VRP_sp_RemoveReportFromPortalUserGroup";
                    break;

                case ReportPublishItemType.ReportFolder:
                    parameters.Add(new SqlParameter("@iReportFolderId", item.ItemId));
                    sp = item.SubscriberTypeEnum == ReportPublishSubscriberType.User ? "VRP_sp_RemoveReportFolderFromPortalUser" : "VRP_sp_RemoveReportFolderFromPortalUserGroup";
                    break;

                case ReportPublishItemType.Project:
                    parameters.Add(new SqlParameter("@iProjectId", item.ItemId));
                    sp = item.SubscriberTypeEnum == ReportPublishSubscriberType.User ? "VRP_sp_RemoveProjectFromPortalUser" : "VRP_sp_RemoveProjectFromPortalUserGroup";
                    break;

                case ReportPublishItemType.ProjectFolder:
                    parameters.Add(new SqlParameter("@iProjectFolderId", item.ItemId));
                    sp = item.SubscriberTypeEnum == ReportPublishSubscriberType.User ? "VRP_sp_RemoveProjectFolderFromPortalUser" : "VRP_sp_RemoveProjectFolderFromPortalUserGroup";
                    break;
            }

            // As in PublishItem, an unlisted item type leaves sp empty, so no procedure runs.
            if (!String.IsNullOrWhiteSpace(sp))
            {
                using (var con = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                using (var com = new SqlCommand(sp, con) { CommandType = System.Data.CommandType.StoredProcedure })
                {
                    con.Open();
                    com.Parameters.AddRange(parameters.ToArray());
                    com.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Passes the old and new user names to RPT_sp_UpdateModifiedByUsername, which carries out
        /// the rename of modified-by entries in the reporting data.
        /// </summary>
        public virtual void UpdateModifiedByUsername(string oldUsername, string newUsername)
        {
            using (var con = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using (var com = new SqlCommand("[Reporting].[RPT_sp_UpdateModifiedByUsername]", con))
            {
                com.CommandType = CommandType.StoredProcedure;

                com.Parameters.Add(new SqlParameter("@oldUsername", oldUsername));
                com.Parameters.Add(new SqlParameter("@newUsername", newUsername));

                con.Open();
                com.ExecuteNonQuery();
            }
        }
    }
}
