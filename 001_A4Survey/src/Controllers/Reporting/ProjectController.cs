/*
 * Drives the command-center reporting pages, with data from MultiModeContext.Current.Reports and
 * Security, and from DataContext.Current.Portal. These pages are: a landing page whose model holds
 * permission flags, report viewing, creation and editing through a generated redirect URL, report
 * folder editing, publishing to portals, and JSON endpoints for grids, autocomplete lists and
 * deletions. CreatReportingViewResult is shared by the three report actions; it appends each one's
 * query fragment to a URL built from system settings and the current user's reporting token.
 * Publishing maps local portal and subscriber ids to their external ids before calling the reports
 * API.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using A4Survey.Areas.Reporting.Models;
using A4Survey.Filters;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Reporting;
using Evsano.API.Survey;
using Evsano.API.Survey.Reporting;
using Evsano.Data;

namespace A4Survey.Controllers.Reporting
{
  [Authorize]
  [CommandCenterFilter]
  [MultiModeFeatureFilter(FeaturePermission.USM_CC_USE_REPORTING)]
  public class ProjectController : Controller
  {
    public ActionResult Index()
    {
      // Each report flag is a DataAccess permission check on a report object type;
      // CanManagePermissions is a feature check instead.
      ReportsModel model = new ReportsModel
      {
        HasAccessToCallResult = MultiModeContext.Current.Security.HasPermission(ObjectType.ReportCallResult, ObjectPermission.DataAccess),
        HasAccessToCapiTracking = MultiModeContext.Current.Security.HasPermission(ObjectType.ReportCapiTracking, ObjectPermission.DataAccess),
        HasAccessToCrossTab = MultiModeContext.Current.Security.HasPermission(ObjectType.ReportCrossTab, ObjectPermission.DataAccess),
        HasAccessToMonitoring = MultiModeContext.Current.Security.HasPermission(ObjectType.ReportMonitoring, ObjectPermission.DataAccess),
        HasAccessToOpenEnd = MultiModeContext.Current.Security.HasPermission(ObjectType.ReportOpenEnd, ObjectPermission.DataAccess),
        HasAccessToPauseTime = MultiModeContext.Current.Security.HasPermission(ObjectType.ReportPauseTime, ObjectPermission.DataAccess),
        HasAccessToProductivity = MultiModeContext.Current.Security.HasPermission(ObjectType.Productivity, ObjectPermission.DataAccess),
        HasAccessToQuestionnaire = MultiModeContext.Current.Security.HasPermission(ObjectType.ReportQuestionnaire, ObjectPermission.DataAccess),
        HasAccessToQuotas = MultiModeContext.Current.Security.HasPermission(ObjectType.ReportQuotas, ObjectPermission.DataAccess),
        HasAccessToCallInbound = MultiModeContext.Current.Security.HasPermission(ObjectType.CallInbound, ObjectPermission.DataAccess),
        CanManagePermissions = MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_CAN_USE_USM),
        CanCreateReports = MultiModeContext.Current.Security.HasPermission(ObjectType.ReportingCreation, ObjectPermission.DataAccess)
      };

      return View(model);
    }

    public ActionResult ViewReport(int id, string reportType)
    {
      // For id 12 and reportType "Grid" the fragment is "reportId=12&DisplayType=Grid".
      return CreatReportingViewResult($"reportId={id}&DisplayType={reportType}");
    }

    public ActionResult CreateReport(string type, int folderId = 0)
    {
      return CreatReportingViewResult($"CreateReport={type}");
    }

    public ActionResult EditReport(int id)
    {
      return CreatReportingViewResult($"EditReport={id}");
    }

    /// <summary>
    /// Parameters are inserted without URL encoding, and VICUrl is prefixed as is, so it must end
    /// in a slash; for EditReport 5 the URL ends
    /// "ReportingRedirect.aspx?&amp;vxapp=&lt;token&gt;&amp;EditReport=5".
    /// </summary>
    private ActionResult CreatReportingViewResult(string urlParams)
    {
      SystemSettingsDTO systemSettings = MultiModeContext.System.GetSystemSettings();
      // The user is loaded only to read its ReportingToken.
      UserDTO user = MultiModeContext.Current.User.GetUser(Session.CommandCenterUser.Id);

      var model = new ReportModel
      {
        URL = $"{systemSettings.VICUrl}ReportingRedirect.aspx?&vxapp={user.ReportingToken}&{urlParams}"
      };
      return View("Report", model);
    }

    public ActionResult EditFolder(int id = 0, int parentId = 0)
    {
      ReportFolderModel folderModel = null;

      // A positive id loads a stored folder, and its name is HTML-decoded before editing; if no
      // folder is found, the view gets a null model.
      if (id > 0)
      {
        ReportFolderDTO folder = MultiModeContext.Current.Reports.GetFolder(id);
        if (folder != null)
        {
          folder.Name = HttpUtility.HtmlDecode(folder.Name);
          folderModel = new ReportFolderModel(folder);
        }
      }
      else
      {
        // A new folder keeps its default Id and carries only the parent.
        folderModel = new ReportFolderModel
        {
          ParentId = parentId
        };
      }

      return View(folderModel);
    }

    [HttpPost]
    [CloseDialogFilter]
    public ActionResult EditFolder(ReportFolderModel folder)
    {
      if(ModelState.IsValid)
      {
        try
        {
          var folderId = folder.Id;
          // The posted Id picks the path: positive updates, anything else creates.
          if (folder.Id > 0)
          {
            MultiModeContext.Current.Reports.UpdateFolder(folderId, folder.Name, folder.ParentId);
          }
          else
          {
            MultiModeContext.Current.Reports.CreateFolder(folder.Name, folder.ParentId);
          }
        }
        catch (Exception ex)
        {
          // Errors from the reports API are shown against the Name field, and the same view is
          // returned.
          ModelState.AddModelError("Name", ex.Message);
        }
      }

      return View(folder);
    }

    public ActionResult Publish()
    {
      // One reporting-portal feature governs publishing both reports and surveys.
      bool canPublish = MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_USE_REPORTING_PORTAL);
      PublishModel model = new PublishModel
      {
        CanPublishReports = canPublish,
        CanPublishSurveys = canPublish
      };

      return View(model);
    }

    public ActionResult PublishItem(ReportPublishItemType itemType)
    {
      return View(new PublishItemModel
      {
        ItemType = itemType
      });
    }

    [HttpPost]
    [CloseDialogFilter]
    public ActionResult PublishItem(PublishItemModel model)
    {
      if (ModelState.IsValid)
      {
        PortalDTO portal = DataContext.Current.Portal.GetPortal(model.PortalId);

        int? subscriberId = null;

        // Any subscriber type other than User is treated as a group; either way its ExternalId is
        // the id sent on.
        if (model.SubscriberType == ReportPublishSubscriberType.User)
        {
          var user = DataContext.Current.Portal.GetUser(model.SubscriberId, false);
          if (user != null) subscriberId = user.ExternalId;
        }
        else
        {
          var group = DataContext.Current.Portal.GetUserGroup(model.SubscriberId);
          if (group != null) subscriberId = group.ExternalId;
        }

        // Publishing needs both external ids; if either is missing, nothing is published and the
        // view returns as if it succeeded.
        if (portal.ExternalId.HasValue && subscriberId.HasValue)
        {
          PublishedItemDTO item = new PublishedItemDTO
          {
            PortalId = portal.ExternalId.Value,
            SubscriberTypeEnum = model.SubscriberType,
            SubscriberId = subscriberId.Value,
            ItemTypeEnum = model.ItemType,
            ItemId = model.ItemId
          };

          MultiModeContext.Current.Reports.PublishItem(item);
        }
      }

      return View(model);
    }

    public JsonNetActionResult GetReportFolders()
    {
      // This compiles because JsonNetGridActionResult derives from JsonNetActionResult.
      return new JsonNetGridActionResult(MultiModeContext.Current.Reports.GetFolders());
    }

    public JsonNetGridActionResult GetReports(DataTableParamsDTO tableParams, int parentFolderId)
    {
      var res = MultiModeContext.Current.Reports.GetReports(tableParams, parentFolderId);
      // The grid response also carries the parent folder record as extra data under "folder".
      res.AddAdditionalData("folder", MultiModeContext.Current.Reports.GetFolder(parentFolderId));

      return new JsonNetGridActionResult(res);
    }

    public JsonNetActionResult GetReportsForAutoComplete()
    {
      // "G" is the .NET general date and long time pattern used for dates in the JSON.
      return new JsonNetActionResult(MultiModeContext.Current.Reports.GetReports(), dateTimeFormat: "G");
    }

    public JsonNetActionResult GetPortalsForAutoComplete()
    {
      return new JsonNetActionResult(DataContext.Current.Portal.GetPortalsForDropDown(), dateTimeFormat: "G");
    }

    public JsonNetActionResult GetUsersForAutoComplete(int? portalId = null)
    {
      // With a portal id, only that portal's users are listed; otherwise the unfiltered overload
      // is used.
      if (portalId.HasValue)
      {
        return new JsonNetActionResult(DataContext.Current.Portal.GetUsersForDropDown(portalId.Value), dateTimeFormat: "G");
      }
      else
      {
        return new JsonNetActionResult(DataContext.Current.Portal.GetUsersForDropDown(), dateTimeFormat: "G");
      }
    }

    public JsonNetActionResult GetGroupsForAutoComplete(int? portalId = null)
    {
      if (portalId.HasValue)
      {
        // Groups follow the same rule: filtered by portal when an id is given.
        return new JsonNetActionResult(DataContext.Current.Portal.GetGroupsForDropDown(portalId.Value), dateTimeFormat: "G");
      }
      else
      {
        return new JsonNetActionResult(DataContext.Current.Portal.GetGroupsForDropDown(), dateTimeFormat: "G");
      }
    }

    public JsonNetActionResult DeleteFolder(int id)
    {
      MultiModeContext.Current.Reports.DeleteFolder(id);

      return new JsonNetActionResult(new { result = true }, dateTimeFormat: "G");
    }

    public JsonNetActionResult DeleteReports(IEnumerable<int> ids)
    {
      // Reports are deleted one at a time; a failure stops the loop and leaves earlier deletions
      // in place.
      foreach (var id in ids)
      {
        MultiModeContext.Current.Reports.DeleteReport(id);
      }

      return new JsonNetActionResult(new { result = true }, dateTimeFormat: "G");
    }

    public JsonNetGridActionResult GetPublishedItems(DataTableParamsDTO tableParams)
    {
      return new JsonNetGridActionResult(MultiModeContext.Current.Reports.GetPublishedItems(tableParams));
    }

    public JsonNetActionResult DeletePublishedItems(IEnumerable<PublishedItemDTO> items)
    {
      // Each published item is passed back whole, as posted by the grid, to identify what to
      // remove.
      foreach (var item in items)
      {
        MultiModeContext.Current.Reports.DeletePublishedItem(item);
      }

      return new JsonNetActionResult(new { result = true }, dateTimeFormat: "G");
    }
  }
}
