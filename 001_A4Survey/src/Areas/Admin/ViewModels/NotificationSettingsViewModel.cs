using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Areas.Admin.ViewModels
{
    /// <summary>The notification settings of a client, as the Admin notification editor shows and posts them.</summary>
    public class NotificationSettingsViewModel
    {
        public NotificationSettingsViewModel()
        {
            Settings = Enumerable.Empty<ClientSettingViewModel>();
        }

        public NotificationSettingsViewModel(int clientId) : this()
        {
            ClientId = clientId;
        }

        public int ClientId { get; set; }

        public IEnumerable<ClientSettingViewModel> Settings { get; set; }
    }

    /// <summary>One client setting in the editor: its id, its label, its value and the values it may take.</summary>
    public class ClientSettingViewModel
    {
        public int Id { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        public IEnumerable<SelectListItem> AllowedValues { get; set; }
    }
}
