/*
 * Exposes report folders, reports and published portal items from the command center, and
 * decorates what comes back with the current user's permissions. Each call builds a route for
 * CommandCenterProxy using the inherited Token. Listing and folder reads then query
 * MultiModeContext.Current.Security, either per folder Id or per report Id under an object type
 * chosen by GetSecurityObjectType. Writes send anonymous objects or DTOs and ignore the response.
 */
using Evsano.API;
using Newtonsoft.Json;
using System;
using PublishedItemDTO = Evsano.API.Survey.Reporting.PublishedItemDTO;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using System.Web;
using Evsano.Data.DataGrid;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Enums;

namespace Evsano.Data.Facades.MultiMode
{
    public class MultiModeReportsFacade : MultiModeFacade, IMultiModeReportsFacade
    {
        public MultiModeReportsFacade(MultiModeContext context) : base(context)
        {
        }

        /// <summary>
        /// Sets every flag from the security service using the folder's Id. The four CanBe flags
        /// test Read, Modify, Create and Delete on FolderReport, while each HasAccessTo flag tests
        /// Create on one report object type. A null folder is left alone, which lets GetFolder pass
        /// an empty response straight through.
        /// </summary>
        private void SetFolderPermissions(ReportFolderDTO folder)
        {
            if (folder is not null)
            {
                folder.CanBeRead = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.FolderReport, ObjectPermission.Read);
                folder.CanBeModified = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.FolderReport, ObjectPermission.Modify);
                folder.CanBeCreated = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.FolderReport, ObjectPermission.Create);
                folder.CanBeDeleted = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.FolderReport, ObjectPermission.Delete);

                folder.HasAccessToCallInbound = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.CallInbound, ObjectPermission.Create);
                folder.HasAccessToCallResult = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.ReportCallResult, ObjectPermission.Create);
                folder.HasAccessToCapiTracking = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.ReportCapiTracking, ObjectPermission.Create);
                folder.HasAccessToCrossTab = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.ReportCrossTab, ObjectPermission.Create);
                folder.HasAccessToMonitoring = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.ReportMonitoring, ObjectPermission.Create);
                folder.HasAccessToOpenEnd = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.ReportOpenEnd, ObjectPermission.Create);
                folder.HasAccessToPauseTime = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.ReportPauseTime, ObjectPermission.Create);
                folder.HasAccessToProductivity = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.Productivity, ObjectPermission.Create);
                folder.HasAccessToQuestionnaire = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.ReportQuestionnaire, ObjectPermission.Create);
                folder.HasAccessToQuotas = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.ReportQuotas, ObjectPermission.Create);
            }
        }

        /// <summary>
        /// The listing sets only CanBeRead and CanBeDeleted, so the other flags that
        /// SetFolderPermissions would fill keep their deserialized values; use GetFolder when all
        /// of them are needed.
        /// </summary>
        public IEnumerable<ReportFolderDTO> GetFolders()
        {
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"reports/folders/", Token);
            IEnumerable<ReportFolderDTO> folders = Enumerable.Empty<ReportFolderDTO>();
            if (!string.IsNullOrEmpty(queryResult))
            {
                folders = JsonConvert.DeserializeObject<IEnumerable<ReportFolderDTO>>(queryResult);
            }
            foreach (var folder in folders)
            {
                // HTML entities in names are decoded, so "A &amp; B" becomes "A & B".
                folder.Name = HttpUtility.HtmlDecode(folder.Name);
                folder.CanBeRead = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.FolderReport, ObjectPermission.Read);
                folder.CanBeDeleted = MultiModeContext.Current.Security.HasPermission(folder.Id, ObjectType.FolderReport, ObjectPermission.Delete);
            }
            return folders;
        }

        public ReportFolderDTO GetFolder(int id)
        {
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"reports/folders/{id}", Token);
            ReportFolderDTO folder = null;
            if (!string.IsNullOrEmpty(queryResult))
            {
                folder = JsonConvert.DeserializeObject<ReportFolderDTO>(queryResult);
            }
            // When the response was empty, folder is null here, and SetFolderPermissions skips it.
            SetFolderPermissions(folder);
            return folder;
        }

        public void CreateFolder(string name, int parentFolderId)
        {
            // The parent id is sent twice: as parentId in the query and as ParentId in the
            // anonymous body.
            CommandCenterProxy.ExecutePostRequest($"reports/folders?parentId={parentFolderId}", Token, new
            {
                Name = name,
                ParentId = parentFolderId
            });
        }

        public void UpdateFolder(int folderId, string name, int parentFolderId)
        {
            CommandCenterProxy.ExecutePutRequest($"reports/folders/{folderId}", Token, new
            {
                Name = name,
                ParentId = parentFolderId
            });
        }

        public void DeleteFolder(int folderId)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"reports/folders/{folderId}", Token);
        }

        /// <summary>
        /// Translates a report type into the security object type used for permission lookups. Most
        /// types map to a Report-prefixed counterpart, Productivity and CallInbound map to
        /// unprefixed ones, and any type not listed also resolves to Productivity.
        /// </summary>
        private ObjectType GetSecurityObjectType(CommandCenterReportType reportType)
        {
            switch (reportType)
            {
                case CommandCenterReportType.Quotas:
                    return ObjectType.ReportQuotas;
                case CommandCenterReportType.PauseTime:
                    return ObjectType.ReportPauseTime;
                case CommandCenterReportType.CrossTab:
                    return ObjectType.ReportCrossTab;
                case CommandCenterReportType.Questionnaire:
                    return ObjectType.ReportQuestionnaire;
                case CommandCenterReportType.OpenEnd:
                    return ObjectType.ReportOpenEnd;
                case CommandCenterReportType.Monitoring:
                    return ObjectType.ReportMonitoring;
                case CommandCenterReportType.CapiTracking:
                    return ObjectType.ReportCapiTracking;
                case CommandCenterReportType.Productivity:
                    return ObjectType.Productivity;
                case CommandCenterReportType.CallInbound:
                    return ObjectType.CallInbound;
                case CommandCenterReportType.CallResult:
                    return ObjectType.ReportCallResult;
                default:
                    return ObjectType.Productivity;
            }
        }

        /// <summary>
        /// Fetches one folder's page and then asks the security service for each report's
        /// permissions by report Id under the mapped object type, so a page of 25 reports makes 25
        /// lookups.
        /// </summary>
        public DataTableResultDTO<ReportDTO> GetReports(DataTableParamsDTO tableParams, int folderId)
        {
            var result = CommandCenterProxy.ExecuteDataTableRequest<ReportDTO>($"reports/?folderId={folderId}", Token, tableParams);
            foreach (ReportDTO report in result.Data)
            {
                report.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(report.Id, GetSecurityObjectType(report.Type));
            }
            return result;
        }

        public IEnumerable<ReportDTO> GetReports()
        {
            // Unlike the paged overload, this reads every report in one call and maps an empty
            // response to an empty sequence before attaching permissions the same way.
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"reports", Token, true);
            IEnumerable<ReportDTO> result = string.IsNullOrEmpty(queryResult) ? Enumerable.Empty<ReportDTO>() : JsonConvert.DeserializeObject<IEnumerable<ReportDTO>>(queryResult);
            foreach (var report in result)
            {
                report.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(report.Id, GetSecurityObjectType(report.Type));
            }
            return result;
        }

        /// <summary>
        /// The argument is used as the route key under reports/. An empty response yields an empty
        /// ReportDTO, and no permissions are attached here, unlike the listing methods.
        /// </summary>
        public ReportDTO GetReport(int questionnaireId)
        {
            var queryResult = CommandCenterProxy.ExecuteGetRequest($"reports/{questionnaireId}", Token);
            if (string.IsNullOrEmpty(queryResult))
            {
                return new ReportDTO();
            }
            return JsonConvert.DeserializeObject<ReportDTO>(queryResult);
        }

        public void DeleteReport(int reportId)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"reports/{reportId}", Token);
        }

        public void PublishItem(PublishedItemDTO item)
        {
            CommandCenterProxy.ExecutePostRequest($"reports/portals/items", Token, item);
        }

        public void DeletePublishedItem(PublishedItemDTO item)
        {
            // The route carries no id, so the item to remove travels as the request body on the
            // shared items route.
            CommandCenterProxy.ExecuteDeleteRequest($"reports/portals/items", Token, item);
        }

        public DataTableResultDTO<PublishedItemDTO> GetPublishedItems(DataTableParamsDTO tableParams)
        {
            // Published items are returned as paged, with no permission lookup.
            return CommandCenterProxy.ExecuteDataTableRequest<PublishedItemDTO>($"reports/portals/items", Token, tableParams);
        }
    }
}
