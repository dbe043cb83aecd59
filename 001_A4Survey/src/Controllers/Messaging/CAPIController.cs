/*
 * Serves the messaging screens: a grid list of messages, an editor that opens a new or stored
 * message, sending, and deletion, with storage handled by MultiModeContext.Current.Messaging. The
 * client passes the message type as an integer, which is cast to MessageType for loading and
 * deleting. When a message is posted, the comma-separated recipient ids are resolved according to
 * RecipientType into one de-duplicated list of command-center user ids. Project and module
 * recipients are expanded to their interviewers through GetInterviewersIDsFromModule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

using A4Survey.Areas.Messaging.Models;
using A4Survey.Filters;
using A4Survey.Results;

using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.Message;
using Evsano.API.Message.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;

namespace A4Survey.Controllers.Messaging
{
  [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_MESSAGING)]
  public class CAPIController : Controller
  {
    public ActionResult Index()
    {
      return View(new MessagingModel());
    }

    public JsonNetGridActionResult GetMessages(DataTableParamsDTO tableParams)
    {
      var type = (int)tableParams.QuickFilter["type"];
      // Because && binds tighter than ||, this reads as (received and RecipientsNames) or (sent
      // and MsgRead or SenderName); those sorts are replaced by newest-first MessageDate order.
      if (type == (int)MessageType.Received && tableParams.SortColumn == "RecipientsNames" ||
         (type == (int)MessageType.Sent && (tableParams.SortColumn == "MsgRead" || tableParams.SortColumn == "SenderName")))
      {
        tableParams.SortColumn = "MessageDate";
        tableParams.SortAscending = false;
      }
      return new JsonNetGridActionResult(MultiModeContext.Current.Messaging.GetMessages(tableParams));
    }

    public ActionResult MessageEditor(int type, string id = "")
    {
      MessagingModel model;
      // An empty id opens a blank message: Sent type, current UTC time, interviewer recipients.
      if (string.IsNullOrEmpty(id))
      {
        model = new MessagingModel();
        model.MessageType = MessageType.Sent;
        model.MessageDate = DateTime.UtcNow;
        model.RecipientType = RecipientType.Interviewer;
      }
      else
      {
        // The id must parse as a Guid or the constructor throws; dates are shown in the session
        // time zone.
        model = new MessagingModel(MultiModeContext.Current.Messaging.GetMessage(new Guid(id),
          (MessageType)type), Session.TimeZone);
      }
      return View(model);
    }

    [HttpPost]
    public ActionResult MessageEditor(MessagingModel model)
    {
      if (ModelState.IsValid)
      {
        MessagingDTO message = model.Convert();
        List<int> commandCenterUserIds = new List<int>();

        // Every id goes through Convert.ToInt32, so non-numeric entries throw; with Interviewer
        // recipients, "5,7" adds 5 and 7 directly.
        foreach (var id in model.RecipientsObjectJson.Split(',').ToList())
        {
          if (model.RecipientType == RecipientType.User)
          {
            var userId = Convert.ToInt32(id);
            var users = new[] { DataContext.Current.User.GetUser(userId) }.ToList();
            if (users != null)
            {
              // The system user record for the session client gives the command-center user id;
              // users without one are dropped.
              var ids = users.Select(s => DataContext.System.GetUser(Session.ClientId, s.Id).CommandCenterUserId);
              commandCenterUserIds.AddRange(ids.Where(x => x != null).Select(s => s.Value));
            }
          }
          else if (model.RecipientType == RecipientType.Interviewer)
          {
            commandCenterUserIds.Add(Convert.ToInt32(id));
          }
          else if (model.RecipientType == RecipientType.Project)
          {
            var projectId = Convert.ToInt32(id);
            // Each CAPI module of the project contributes its interviewers.
            foreach (var module in MultiModeContext.Current.Module[projectId].GetModules(ModuleType.CAPI))
            {
              var interviewerIds = GetInterviewersIDsFromModule(module.Id);
              // Null here means the module has no interviewers.
              if (interviewerIds != null)
              {
                commandCenterUserIds.AddRange(interviewerIds);
              }
            }
          }
          else if (model.RecipientType == RecipientType.Module)
          {
            var moduleId = Convert.ToInt32(id);
            var interviewerIds = GetInterviewersIDsFromModule(moduleId);
            if (interviewerIds != null)
            {
              commandCenterUserIds.AddRange(interviewerIds);
            }
          }
        }

        // Distinct collapses overlaps: modules yielding [3,4] and [4,9] send to 3, 4 and 9.
        message.Recipients = commandCenterUserIds.Distinct();
        MultiModeContext.Current.Messaging.SendMessage(message);
        // Set only after a valid post, so an invalid model re-renders the editor open.
        ViewBag.CloseDialog = true;
      }
      return View(model);
    }

    /// <summary>
    /// Returns null rather than an empty sequence; both callers test for null.
    /// </summary>
    private IEnumerable<int> GetInterviewersIDsFromModule(int moduleId)
    {
      var statModuleInterviewers = MultiModeContext.Current.Statistics.GetModuleInterviewers(moduleId);
      if (!statModuleInterviewers.Any())
      {
        return null;
      }
      return statModuleInterviewers.Select(s => s.InterviewerId);
    }

    public JsonNetActionResult DeleteMessages(int type, string[] messageIds)
    {
      // Deletion runs one id at a time, so a malformed Guid throws after earlier ids are already
      // deleted.
      foreach (var id in messageIds)
      {
        MultiModeContext.Current.Messaging.DeleteMessage((MessageType)type, new Guid(id));
      }
      return new JsonNetActionResult(new { result = true }, dateTimeFormat: "G");
    }
  }
}
