/*
 * Edits a client's notification settings. The GET loads the client, sets the session client id and
 * then shows only the licence-notification-threshold setting from DataContext.Current with a
 * localized label. The POST writes the posted ids and values back the same way. An unknown client
 * id just re-renders the view, with nothing loaded or saved.
 */
using A4Survey.Areas.Admin.ViewModels;
using A4Survey.Filters;
using Evsano.API.DTO.Client;
using Evsano.Data;
using Resources;
using System.Linq;
using System.Web.Mvc;
namespace A4Survey.Controllers.Admin.Notification
{
    [SysAdminAuthorizationFilter]
    public class NotificationController : Controller
    {
        // GET: Admin/Notification/Edit

        public ActionResult Edit(int clientId)
        {
            var viewModel = new NotificationSettingsViewModel(clientId);
            var client = DataContext.System.GetClient(clientId);

            if (client == null)
            {
                return View(viewModel);
            }

            Context.Session.ClientId = client.Id;

            var settings = DataContext.Current.Configuration.GetClientSettings();
            // The filter compares stored keys with the resource name LicenceNotificationThreshold,
            // and the displayed Key is replaced by its localized text.
            viewModel.Settings = settings.Where(x => x.Key == nameof(Labels.LicenceNotificationThreshold)).Select(x => new ClientSettingViewModel() { Id = x.Id, Key = Labels.ResourceManager.GetString(x.Key), Value = x.Value });
            return View(viewModel);
        }
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult Edit(NotificationSettingsViewModel viewModel)
        {
            var client = DataContext.System.GetClient(viewModel.ClientId);

            // The client is looked up before the validity check, but nothing is saved unless the
            // model is valid and the client exists.
            if (ModelState.IsValid)
            {
                if (client == null)
                {
                    return View(viewModel);
                }

                Context.Session.ClientId = client.Id;

                var settingsViewModel = viewModel.Settings.Select(x => new ClientSettingDTO() { Id = x.Id, Value = x.Value });
                DataContext.Current.Configuration.UpdateClientSettings(settingsViewModel);
            }
            return View(viewModel);
        }
    }
}
