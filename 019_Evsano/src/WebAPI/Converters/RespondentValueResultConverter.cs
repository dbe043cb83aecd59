using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evsano.WebAPI.Models.Results;

namespace Evsano.WebAPI.Converters
{
    /// <summary>
    /// Maps respondent query rows to `RespondentValueResult` objects column by column. Device
    /// details are built from the same row by `DeviceDefinitionConverter`.
    /// </summary>
    public static class RespondentValueResultConverter
    {
        public static IEnumerable<RespondentValueResult> Convert(DataTable table)
        {
            // `ToArray` converts every row right away, so the returned sequence no longer depends
            // on the table.
            return table.AsEnumerable().Select(row => Convert(row)).ToArray();
        }

        /// <summary>
        /// Columns read as non-nullable types, such as Id, the status bytes, Disposition,
        /// TotalDuration and the flags, throw on a database null. The nullable dates and ids map a
        /// database null to null.
        /// </summary>
        public static RespondentValueResult Convert(DataRow row)
        {
            return new RespondentValueResult()
            {
                Id = row.Field<int>("Id"),
                Pin = row.Field<string>("Pin"),
                Language = row.Field<string>("Language"),
                Email = row.Field<string>("Email"),
                EmailStatus = row.Field<byte>("EmailStatus"),
                Phone = row.Field<string>("Phone"),
                PhoneStatus = row.Field<byte>("PhoneStatus"),
                TimeZone = row.Field<string>("TimeZone"),
                Disposition = row.Field<byte>("Disposition"),
                TotalDuration = row.Field<int>("TotalDuration"),
                Active = row.Field<bool>("Active"),
                Simulated = row.Field<bool>("Simulated"),
                Device = DeviceDefinitionConverter.Convert(row),
                Location = row.Field<byte>("Location"),
                OfflineUserId = row.Field<int?>("OfflineUserId"),
                OfflineUserName = row.Field<string>("OfflineUserName"),
                OfflineUUID = row.Field<System.Guid?>("OfflineUUID")?.ToString(),

                FirstActivity = row.Field<DateTime?>("FirstActivity"),
                LastActivity = row.Field<DateTime?>("LastActivity"),
                AppointmentDate = row.Field<DateTime?>("AppointmentDate"),
                ModifiedOn = row.Field<DateTime?>("ModifiedOn"),
                LastAnsweredQuestion = row.Field<string>("LastAnsweredQuestion"),
                LastAnswerDate = row.Field<DateTime?>("LastAnswerDate"),
                AccessExpirationDate = row.Field<DateTime?>("AccessExpirationDate"),
                IsAnonymized = row.Field<bool>("IsAnonymized"),
                PanelistId = row.Field<int?>("PanelistId"),
            };
        }
    }
}
