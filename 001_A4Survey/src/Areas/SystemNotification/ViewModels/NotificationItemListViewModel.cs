/*
 * One notification in a list. Creation and read times are shifted from UTC into the given time
 * zone, and NotificationHelper builds the type and detail text.
 */
using Evsano.API;
using System;
using Torrira.Notifications.Core.DTO;

namespace A4Survey.Areas.SystemNotification.ViewModels
{
    public class NotificationItemListViewModel
    {
        public int Id { get; set; }
        public string GroupName { get; set; }
        public string Type { get; set; }
        public String Detail { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? ReadDate { get; set; }

        public NotificationItemListViewModel(Torrira.Notifications.Core.DTO.EventDTO dto, TimeZoneInfo timeZone)
        {
            Id = dto.Id;
            GroupName = dto.GroupName;
            // ConvertTimeFromUtc treats an Unspecified Kind as UTC. It throws when the value's
            // Kind is Local or when timeZone is null.
            CreationDate = TimeZoneInfo.ConvertTimeFromUtc(dto.CreationDate, timeZone);

            // When the DTO has no read date, ReadDate stays null.
            if (dto.ReadDate.HasValue)
            {
                ReadDate = TimeZoneInfo.ConvertTimeFromUtc((DateTime)dto.ReadDate, timeZone);
            }

            Type = NotificationHelper.GetTypeName(dto.GroupName, dto.TypeName, dto.Key);
            Detail = NotificationHelper.GetDetailMessage(dto.GroupName, dto.TypeName, dto.Data, dto.Key);
        }
    }
}
