/*
 * A list of notifications plus a subscription flag. Each NotificationViewModel is built from an
 * EventDTO, with its creation time converted from UTC into the given time zone and its text taken
 * from NotificationHelper.
 */
using Evsano.API;
using A4Survey.Controllers;
using System;
using System.Collections.Generic;
using Torrira.Notifications.Core.DTO;

namespace A4Survey.Areas.SystemNotification.ViewModels
{
    public class NotificationListViewModel
    {
        public IEnumerable<NotificationViewModel> List { get; set; }
        public bool hasSubscription { get; set; }
        /// <summary>
        /// List starts as an empty list rather than null.
        /// </summary>
        public NotificationListViewModel()
        {
            List = new List<NotificationViewModel>();
        }
    }

    public class NotificationViewModel
    {
        public int Id { get; set; }
        public int ThresholdReached { get; set; }
        public string Type { get; set; }
        public string Data { get; set; }
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Copies only the id, creation time, type and detail text. The DTO's GroupName and
        /// ReadDate are not used, and ThresholdReached stays 0.
        /// </summary>
        public NotificationViewModel(Torrira.Notifications.Core.DTO.EventDTO dto, TimeZoneInfo timeZone)
        {
            Id = dto.Id;
            CreationDate = TimeZoneInfo.ConvertTimeFromUtc(dto.CreationDate, timeZone);
            Type = NotificationHelper.GetTypeName(dto.GroupName, dto.TypeName, dto.Key);
            Data = NotificationHelper.GetDetailMessage(dto.GroupName, dto.TypeName, dto.Data, dto.Key);
        }
    }
}
