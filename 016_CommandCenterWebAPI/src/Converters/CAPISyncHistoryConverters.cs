/*
 * Maps rows of CAPI synchronisation log data onto CAPISyncHistory objects, turning the nullable
 * Sent flag and the Status text into nullable enums through two private helpers.
 */
using CommandCenter.API.Definition.Projects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using CommandCenter.API.Enums;

namespace CommandCenter.WebAPI.Converters
{
    public class CAPISyncHistoryConverters
    {
        /// <summary>
        /// The query is deferred. Each row is first paired with its Sent value and lowercased
        /// Status, and DBNull in either gives null. This makes status matching case-insensitive:
        /// "OK" becomes "ok" and maps to CAPIStatus.Ok.
        /// </summary>
        public static IEnumerable<CAPISyncHistory> Convert(DataTable dt)
        {
            var results = dt.Rows.Cast<DataRow>()
                .Select(row => new { row, sent = row["Sent"] == DBNull.Value ? null : row.SafeRead<bool?>("Sent") })
                .Select(a => new { a.row, a.sent, status = a.row["Status"] != DBNull.Value ? a.row.SafeRead<string>("Status").ToLower() : null })
                .Select(a => new CAPISyncHistory
                {
                    LogId = a.row.SafeRead<string>("LogId"),
                    StartDate = a.row.SafeRead<DateTime>("DateStart"),
                    CaseID = a.row.SafeRead<string>("ObjectKey"),
                    CaseResult = a.row.SafeRead<string>("ResCodeResult"),
                    ProjectName = a.row.SafeRead<string>("ProjectName"),
                    Workstation = a.row.SafeRead<string>("WorkStation"),
                    Status = GetStatusEnumValue(a.status),
                    Completed = string.IsNullOrEmpty(a.row.SafeRead<string>("ResCompleted")) ? (bool?)null : System.Convert.ToBoolean(a.row.SafeRead<string>("ResCompleted")),
                    Interviewer = a.row.SafeRead<string>("UserName"),
                    Comments = a.row.SafeRead<string>("Comment"),
                    Action = GetActionEnumValue(a.sent),
                });
            return results;
        }

        /// <summary>
        /// A null flag gives a null action, so rows with no Sent value carry no direction.
        /// </summary>
        private static CAPIAction? GetActionEnumValue(bool? isSent)
        {
            CAPIAction? action = null;
            if (isSent == true)
            {
                action = CAPIAction.Sent;
            }
            else if (isSent == false)
            {
                action = CAPIAction.Received;
            }
            return action;
        }

        /// <summary>
        /// Expects lowercase input. Null, or any text other than the three known values, returns
        /// null instead of throwing.
        /// </summary>
        private static CAPIStatus? GetStatusEnumValue(string status)
        {
            CAPIStatus? captStatus = null;
            switch (status)
            {
                case "warning":
                    {
                        captStatus = CAPIStatus.Warning;
                        break;
                    }
                case "ok":
                    {
                        captStatus = CAPIStatus.Ok;
                        break;
                    }
                case "error":
                    {
                        captStatus = CAPIStatus.Error;
                        break;
                    }
            }
            return captStatus;
        }
    }
}
