/*
 * Builds respondent results from data rows by reading named columns, casting byte columns to API
 * enums and handing the device columns to DeviceDefinitionConverter.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evsano.WebAPI.Models.Results;

namespace Evsano.WebAPI.Converters
{
    public static class RespondentResultConverter
    {
        /// <summary>
        /// ToArray materializes every row at once, so the returned sequence no longer reads from
        /// the table after this call.
        /// </summary>
        public static IEnumerable<RespondentResult> Convert(DataTable table) => table.AsEnumerable().Select((row) => Convert(row)).ToArray();

        /// <summary>
        /// Columns read as non-nullable types (Id, the status, disposition and location bytes,
        /// TotalDuration, Active, Simulated, IsAnonymized) must not hold DBNull, since
        /// Field&lt;T&gt; throws for a null value in a non-nullable type. The row must also contain
        /// the device columns DeviceDefinitionConverter reads. A null OfflineUUID stays null;
        /// otherwise the Guid is written in its standard hyphenated form.
        /// </summary>
        public static RespondentResult Convert(DataRow row) => new RespondentResult()
        {
            Id = row.Field<int>("Id"),
            Pin = row.Field<string>("Pin"),
            Language = row.Field<string>("Language"),
            Email = row.Field<string>("Email"),
            EmailStatus = (API.Enums.EmailInvitationStatus)row.Field<byte>("EmailStatus"),
            Phone = row.Field<string>("Phone"),
            PhoneStatus = (API.Enums.SMSMessageStatus)row.Field<byte>("PhoneStatus"),
            TimeZone = row.Field<string>("TimeZone"),
            Disposition = (API.Enums.DispositionCode)row.Field<byte>("Disposition"),
            TotalDuration = row.Field<int>("TotalDuration"),
            Active = row.Field<bool>("Active"),
            Simulated = row.Field<bool>("Simulated"),
            Device = DeviceDefinitionConverter.Convert(row),
            Location = (API.Enums.RespondentLocation)row.Field<byte>("Location"),
            FirstActivity = row.Field<System.DateTime?>("FirstActivity"),
            LastActivity = row.Field<System.DateTime?>("LastActivity"),
            AppointmentDate = row.Field<System.DateTime?>("AppointmentDate"),
            LastAnsweredQuestion = row.Field<string>("LastAnsweredQuestion"),
            LastAnswerDate = row.Field<System.DateTime?>("LastAnswerDate"),
            OfflineUserId = row.Field<int?>("OfflineUserId"),
            OfflineUserName = row.Field<string>("OfflineUserName"),
            OfflineUUID = row.Field<System.Guid?>("OfflineUUID") == default ? default : row.Field<System.Guid>("OfflineUUID").ToString(),
            AccessExpirationDate = row.Field<System.DateTime?>("AccessExpirationDate"),
            IsAnonymized = row.Field<bool>("IsAnonymized"),
            ModifiedOn = row.Field<System.DateTime?>("ModifiedOn"),
            PanelistId = row.Field<int?>("PanelistId")
        };
    }
}
