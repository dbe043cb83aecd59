/*
 * Serves a user's system notifications: the list and details, read, unread and delete actions, and
 * per-event subscription settings. Each action uses an ISubscriberService obtained in the
 * constructor for the session user, so the service is asked only about that user. Option lists for
 * priorities, event groups and event types get labels from the NotificationTitles resources. The
 * grid actions reshape the service's paged results into view-model rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using A4Survey.Areas.SystemNotification.ViewModels;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.Data;
using Torrira.Notifications.Core.DTO;
using Torrira.Notifications.Core.Interfaces;

namespace A4Survey.Controllers.SystemNotification
{
    [EvsanoSurveyFilter]
    public class SystemNotificationController : Controller
    {
        public ISubscriberService SubscriberService { get; set; }

        public SystemNotificationController()
        {
            initializenotificationService();
        }

        private void initializenotificationService()
        {
            // The service is fetched once per controller instance for Session.User.Id, before any
            // action runs.
            SubscriberService = DataContext.Current.User.GetSubscriberService(Session.User.Id);
        }

        // GET: SystemNotification
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult NotificationSettings()
        {
            NotificationSettingsViewModel model = new NotificationSettingsViewModel(DataContext.Current.User.GetUser(Session.User.Id), GetPriorities(), GetEventGroups(), GetEventEnum());
            return View(model);
        }

        private IEnumerable<NameValueLabelDTO<int>> GetPriorities()
        {
            // Each priority label joins its Quantity with the resource text under "Frequency_"
            // plus its name; for example, Quantity 2 with name Weekly gives "2 " followed by the
            // Frequency_Weekly text, or only "2 " if that resource is missing.
            return SubscriberService.GetPriorityList().Select(x => new NameValueLabelDTO<int>
            {
                Label =
                    $"{x.Quantity} {Resources.NotificationTitles.ResourceManager.GetString("Frequency_" + x.Name)}",
                Name = x.Name,
                Value = x.FrequencyId
            }).ToList();
        }

        private IEnumerable<NameValueLabelDTO<int>> GetEventGroups()
        {
            return SubscriberService.GetEventGroupTypes().Select(x => new NameValueLabelDTO<int>
            {
                Label =
                    Resources.NotificationTitles.ResourceManager.GetString(x.Name),
                Name = x.Name,
                Value = x.Id
            }).ToList();
        }

        private IEnumerable<NameValueLabelDTO<int>> GetEventEnum()
        {
            // Event type labels use the resource key GroupName_Name, so a label depends on both
            // the event's group and its own name.
            return SubscriberService.GetEventTypes().Select(x => new NameValueLabelDTO<int>
            {
                Label =
                    Resources.NotificationTitles.ResourceManager.GetString(x.GroupName+"_"+x.Name),
                Name = x.Name,
                Value = x.Id
            }).ToList();
        }

        public JsonNetGridActionResult GetNotificationSettings(DataTableParamsDTO tableParams)
        {
            var fullEventList2 = SubscriberService.GetEventTypes().ToList();

            //Filter events if features are not enabled
            if (!DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.IsSensePopulationizeFeatureEnabled.ToString(), false))
            {
                // Event types tied to disabled client feature toggles are dropped by name, and a
                // missing client setting counts as disabled. The live-acquisition and
                // survey-programming filters run only inside this branch, so while the
                // Populationize toggle is on those events stay listed whatever their own toggles
                // say.
                fullEventList2 = fullEventList2.Where(e => e.Name != LicenseCounterType.IsSensePopulationizeAllowed.ToString()).Select(e => e).ToList();

                if (!DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.IsSensePopulationizeLiveAcquisitionFeatureEnabled.ToString(), false))
                {
                    fullEventList2 = fullEventList2.Where(e => e.Name != LicenseCounterType.IsPopulationizeLiveAcquisitionAllowed.ToString()).Select(e => e).ToList();
                }

                if (!DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.IsSenseSurveyProgrammingEnabled.ToString(), false))
                {
                    fullEventList2 = fullEventList2.Where(e => e.Name != LicenseCounterType.IsSenseSurveyProgrammingAllowed.ToString()).Select(e => e).ToList();
                }

            }

            if (!DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.IsPunchAndStampingEnabled.ToString(), false))
            {
                // The punch-and-stamping filter runs whether or not the Populationize toggle is
                // on.
                fullEventList2 = fullEventList2.Where(e => e.Name != LicenseCounterType.IsPunchAndStampingAllowed.ToString()).Select(e => e).ToList();
            }

            // The remaining event names are mapped through NotificationHelper and passed with
            // tableParams to the service, which returns the page of settings.
            var test = Evsano.API.NotificationHelper.GetEventTypeNameMapping(fullEventList2.Select(e => e.Name).ToList());
            var result = SubscriberService.GetNotifSettings(tableParams, test);
            var labels = GetPriorities();
            // Each row's priority label is found by matching its FrenquencyId to a priority value,
            // and a row with no match gets a null label.
            return new JsonNetGridActionResult(new DataTableResultDTO<EventRowViewModel>
            {
                Echo = result.Echo,
                TotalDisplayedRecords = result.TotalDisplayedRecords,
                TotalRecords = result.TotalRecords,
                Data = result.TData.Select(dto => new EventRowViewModel(dto, labels.FirstOrDefault(l => l.Value == dto.FrenquencyId)?.Label)).ToList(),
            });
        }

        [HttpPost]
        [CloseDialogFilter]
        public JsonNetActionResult UpdateNotificationSettings(IEnumerable<EventRowViewModel> data)
        {
            // Posted rows become subscription DTOs carrying ids, priority and the notification and
            // email flags, and are saved in one call.
            var events = data.Select(d =>
                new EventSubscriptionDTO(d.Id, d.GroupId, d.EventTypeId, d.Priority, d.SendNotification, d.SendEmail))
                .ToList();

            SubscriberService.UpdateUserEventSubscription(events);
            return new JsonNetActionResult(new
            {
                data = true
            });
        }

        public JsonNetGridActionResult GetNotifications(DataTableParamsDTO tableParams)
        {
            // Rows are converted using the session time zone for display.
            var e = SubscriberService.GetEvents(tableParams);
            return new JsonNetGridActionResult(new DataTableResultDTO<NotificationItemListViewModel>
            {
                Echo = e.Echo,
                TotalDisplayedRecords = e.TotalDisplayedRecords,
                TotalRecords = e.TotalRecords,
                Data = e.TData.Select(dto => new NotificationItemListViewModel(dto, Session.TimeZone)),
            });
        }

        public ActionResult Details(int notificationId)
        {
            var notif = SubscriberService.GetEvent(notificationId);
            // A notification is marked read only when it has no ReadDate yet; the view model is
            // built from the record fetched before that call.
            if (!notif.ReadDate.HasValue)
            {
                SubscriberService.SetAlertRead(notificationId);
            }

            var model = new NotificationViewModel(notif, Session.TimeZone);
            return View(model);
        }

        public JsonNetActionResult SetNotificationRead(int[] notificationIds)
        {
            SubscriberService.SetAlertsRead(notificationIds.ToList());
            return new JsonNetSuccessActionResult("");
        }

        public JsonNetActionResult SetNotificationUnRead(int[] notificationIds)
        {
            SubscriberService.SetAlertsUnRead(notificationIds.ToList());
            return new JsonNetSuccessActionResult("");
        }

        public JsonNetActionResult DeleteSubscriberNotification(int[] notificationIds)
        {
            SubscriberService.DeleteSubscriberNotification(notificationIds.ToList());
            return new JsonNetSuccessActionResult("");
        }

        public JsonNetActionResult GetNotificationsList()
        {
            // The latest alerts and whether the user has any subscriptions are rendered into the
            // NotificationElements partial, and the HTML is returned inside JSON.
            var result = SubscriberService.GetlatestAlerts();
            var hasSubscription = SubscriberService.HasSubscriptions();
            var model = new NotificationListViewModel();
            model.List = result.Select(dto => new NotificationViewModel(dto, Session.TimeZone)).ToList();
            model.hasSubscription = hasSubscription;
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "NotificationElements", model));
        }

        public JsonNetActionResult DeleteSubscriberNotificationRefreshList(int[] notificationIds)
        {
            // Deleting and then re-rendering in one request lets the client replace the list
            // without a second call.
            SubscriberService.DeleteSubscriberNotification(notificationIds.ToList());
            return GetNotificationsList();
        }
    }
}
