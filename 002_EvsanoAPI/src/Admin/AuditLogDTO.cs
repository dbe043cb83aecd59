/*
 * Carries one audit record as settable properties: the user id and name, an AuditLogAction, the
 * Area and RecordId touched, and one property's previous and current values as strings, with a
 * nullable UserId.
 */
using Evsano.API.Settings;
using System;
using Settings = Evsano.API.Settings;

namespace Evsano.API.Admin
{
    public class AuditLogDTO
    {
        public int Id { get; set; }

        public DateTime Date { get; set; }

        public int? UserId { get; set; }

        public string UserName { get; set; }

        public Settings.AuditLogAction Action { get; set; }

        public string Area { get; set; }

        public string RecordId { get; set; }

        public string Property { get; set; }

        public string PreviousValue { get; set; }

        public string CurrentValue { get; set; }
    }
}
