/*
 * Prepares data for the notification settings page. It records whether the user has an email
 * address. It also renders three name/value lists as JavaScript enum definitions and stores them
 * as strings.
 */
using Evsano.API;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using A4Survey.Helpers;
using Resources;
using System;
using System.Collections.Generic;
using Torrira.Notifications.Core.DTO;
using Evsano.API.Enums;

namespace A4Survey.Areas.SystemNotification.ViewModels
{
    public class NotificationSettingsViewModel
    {
        public string StringifiedPriorityEnum { get; set; }
        public string StringifiedEventTypeEnum { get; set; }
        public string StringifiedEventGroupTypeEnum { get; set; }
        public bool HasEmailAddress { get; set; }

        public NotificationSettingsViewModel(UserDTO user, IEnumerable<NameValueLabelDTO<int>> priorities, IEnumerable<NameValueLabelDTO<int>> groups, IEnumerable<NameValueLabelDTO<int>> events)
        {
            // A null or empty Email gives false, while a whitespace-only address counts as
            // present.
            HasEmailAddress = !String.IsNullOrEmpty(user.Email);

            // Each list goes through EnumHelpers.RenderJavascriptEnumList under its own name
            // (Priorities, EventTypes or EventGroupTypes) and is then converted to a string.
            StringifiedPriorityEnum = EnumHelpers.RenderJavascriptEnumList("Priorities", priorities).ToString();  
            StringifiedEventTypeEnum = EnumHelpers.RenderJavascriptEnumList("EventTypes", events).ToString();
            StringifiedEventGroupTypeEnum = EnumHelpers.RenderJavascriptEnumList("EventGroupTypes", groups).ToString();

        }
    }
}
