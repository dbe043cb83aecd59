/*
 * Backs the reporting area: the reports page with its folder tree, dialogs that edit folders and
 * publish items to a portal, and JSON endpoints for grids, autocomplete and deletion. Every action
 * carries the Reports license filter plus a feature filter: ViewReporting everywhere except the
 * PublishItem pair, which needs PublishInPortal. Data goes through DataContext.Current.Reporting,
 * with the session user id and, for folders, the session language passed on each call. Report
 * viewing and creation are not rendered here; those actions build a Default.aspx address on the
 * separate reporting site and hand it to the shared "Report" view.
 */
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Enums.Security;
using Evsano.API.Survey.Reporting;
using Evsano.Data;
using Evsano.Framework.Configuration;
using A4Survey.Areas.Reporting.Models;
using A4Survey.Filters;
using A4Survey.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Controllers.Reporting
{
    public class SurveyController : Controller
    {
        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public ActionResult Index()
        {
            // Falls back to folder id 1 when the user sees no folders, so the create, quota,
            // crosstab and open-end checks below are then read against folder 1.
            int id = 1;
            // Only the first folder returned becomes the root: if GetFolders yields folders 7 and
            // 9 in that order, RootFolderId is 7 and every folder-scoped permission below is
            // checked against 7.
            var folder = DataContext.Current.Reporting.GetFolders(Session.User.Id, Session.Language).FirstOrDefault();
            if(folder != null)
            {
                id = folder.Id;
            }

            // CanManagePermissions needs both the license feature and the user-and-group right,
            // while the remaining flags are per-folder ReportingPermissions looked up for the root
            // folder id.
            ReportsModel model = new ReportsModel
            {
                RootFolderId = id,

                CanManagePermissions = DataContext.Current.License.HasFeature(Evsano.API.Enums.Client.FeatureType.ManageUserPermissions) &&
                    DataContext.Current.Security.HasPermission(Features.ModifyUsersAndGroups, Session.User.Id),
                CanCreateReports = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.ReportingPermissions.Create, id, Session.User.Id),
                
                HasAccessToQuotas = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.ReportingPermissions.Quota, id, Session.User.Id),
                HasAccessToCrossTab = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.ReportingPermissions.CrossTab, id, Session.User.Id),
                HasAccessToOpenEnd = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.ReportingPermissions.OpenEnd, id, Session.User.Id),
            };

            return View(model);
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public ActionResult ViewEditReport(int id = 0, int folderId = 0)
        {
            // The address is built by plain concatenation, so ReportingUrl must end with a slash;
            // with id 5 and folderId 2 the query part reads Default.aspx?EditReport=5&folderId=2.
            ReportModel reportModel = new ReportModel
            {
                URL = $"{SitesInfo.Current.ReportingUrl}Default.aspx?EditReport={id}&folderId={folderId}"
            };
            return View("Report", reportModel);
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public ActionResult CreateReport(string type, int folderId = 0)
        {
            // Uses the same "Report" view as editing, but the query carries CreateReport with the
            // requested type; with no folderId given, 0 is sent.
            ReportModel reportModel = new ReportModel
            {
                URL = $"{SitesInfo.Current.ReportingUrl}Default.aspx?CreateReport={type}&folderId={folderId}"
            };
            return View("Report", reportModel);
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public ActionResult EditFolder(int id = 0, int parentId = 0)
        {
            ReportFolderModel folder = null;

            // A positive id loads an existing folder; if that lookup returns null, folder stays
            // null and the view gets a null model.
            if (id > 0)
            {
                var folderFromDb = DataContext.Current.Reporting.GetFolder(id, Session.User.Id, Session.Language);
                if (folderFromDb != null)
                {
                    folder = new ReportFolderModel(folderFromDb);
                }
            }
            else
            {
                // An id of 0 or below opens a new folder under parentId, which is 0 unless given.
                folder = new ReportFolderModel()
                {
                    ParentId = parentId
                };
            }

            return View(folder);
        }

        [HttpPost]
        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        [CloseDialogFilter]
        public ActionResult EditFolder(ReportFolderModel folder)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    int folderId = folder.Id;

                    // Follows the GET rule: a positive id renames the folder, otherwise a folder
                    // is created under ParentId and CreateFolder returns its new id.
                    if (folder.Id > 0)
                    {
                        DataContext.Current.Reporting.UpdateFolder(folderId, folder.Name, Session.User.Id, Session.Language);
                    }
                    else
                    {
                        folderId = DataContext.Current.Reporting.CreateFolder(folder.Name, folder.ParentId, Session.User.Id, Session.Language);
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the data layer are attached to the Name field, and the dialog
                    // re-renders with the posted values.
                    ModelState.AddModelError("Name", ex.Message);
                }
            }
            return View(folder);
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public ActionResult Publish()
        {
            // Publishing needs the application to run in MultiMode and the user to hold
            // PublishInPortal; both flags get the same combined value, so reports and surveys are
            // allowed or denied together.
            bool canPublish = ConfigManager.ApplicationConfig.ApplicationMode.HasFlag(Evsano.Framework.ApplicationMode.MultiMode);
            bool hasPermisssion = DataContext.Current.Security.HasPermission(Features.PublishInPortal, Session.User.Id);

            PublishModel model = new PublishModel
            {
                CanPublishReports = canPublish && hasPermisssion,
                CanPublishSurveys = canPublish && hasPermisssion
            };
            return View(model);
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.PublishInPortal)]
        public ActionResult PublishItem(Evsano.API.Enums.ReportPublishItemType itemType)
        {
            // The GET only fixes the item type; portal, subscriber and item are chosen in the
            // dialog and come back in the POST.
            return View(new PublishItemModel() { ItemType = itemType});
        }

        [HttpPost]
        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.PublishInPortal)]
        [CloseDialogFilter]
        public ActionResult PublishItem(PublishItemModel model)
        {
            if (ModelState.IsValid)
            {
                // Model fields are copied one to one into the DTO, and nothing is published when
                // validation fails; unlike EditFolder, exceptions from PublishItem are not caught
                // here.
                PublishedItemDTO publishedItem = new PublishedItemDTO()
                {
                    PortalId = model.PortalId,
                    SubscriberTypeEnum = model.SubscriberType,
                    SubscriberId = model.SubscriberId,
                    ItemTypeEnum = model.ItemType,
                    ItemId = model.ItemId
                };
                DataContext.Current.Reporting.PublishItem(publishedItem);
            }
            return View(model);
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public JsonNetActionResult GetReportFolders()
        {
            // Reads the same folder list that Index takes its root folder from, wrapped as a grid
            // result.
            return new JsonNetGridActionResult(DataContext.Current.Reporting.GetFolders(Session.User.Id, Session.Language));
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public JsonNetGridActionResult GetReports(DataTableParamsDTO tableParams, int parentFolderId, Evsano.API.Enums.A4SReportType? type)
        {
            // Paging comes from tableParams, scope from the current user and parentFolderId, and
            // type is passed on as given, null included.
            return new JsonNetGridActionResult(DataContext.Current.Reporting.GetReports(tableParams, Session.User.Id, parentFolderId, type));
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public JsonNetActionResult DeleteReports(IEnumerable<int> ids)
        {
            var reporting = DataContext.Current.Reporting;
            // Each id is deleted in its own call, so if one throws, the earlier deletions stay
            // done and no success reply is sent.
            foreach (var id in ids)
            {
                reporting.DeleteReport(id);
            }
            return new JsonNetActionResult(new { success = true });
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public JsonNetActionResult DeleteFolder(int id)
        {
            DataContext.Current.Reporting.DeleteFolder(id);
            return new JsonNetActionResult(new { success = true });
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public JsonNetActionResult GetReportsForAutoComplete() 
        {
            // Report suggestions are scoped to the session user only, while the folder suggestions
            // below also take the session language.
            return new JsonNetActionResult(DataContext.Current.Reporting.GetReportsForAutoComplete(Session.User.Id));
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public JsonNetActionResult GetFoldersForAutoComplete()
        {
            return new JsonNetActionResult(DataContext.Current.Reporting.GetFoldersForAutoComplete(Session.User.Id, Session.Language));
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public JsonNetGridActionResult GetPublishedItems(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(DataContext.Current.Reporting.GetPublishedItems(tableParams, Session.User.Id));
        }

        [LicenseFeatureFilter(Evsano.API.Enums.Client.FeatureType.Reports)]
        [FeatureFilter(Features.ViewReporting)]
        public JsonNetActionResult DeletePublishedItems(IEnumerable<PublishedItemDTO> items)
        {
            foreach(var item in items)
            {
                // Each full DTO bound from the request is deleted in its own call, with the same
                // partial-failure behaviour as DeleteReports.
                DataContext.Current.Reporting.DeletePublishedItem(item);
            }
            return new JsonNetActionResult(new { success = true });
        }
    }
}
