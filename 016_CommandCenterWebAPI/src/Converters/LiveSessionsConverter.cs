/*
 * Turns rows of a live-sessions table into LiveSession objects. It can keep only the rows flagged
 * Accessible, and it skips every row with no creation time. The method is an iterator, so no row
 * is read until the result is enumerated, and the table is read again on every enumeration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Web;
using CommandCenter.API.Definition.Statistics;

namespace CommandCenter.WebAPI.Converters
{
    public class LiveSessionsConverter
    {
		public static IEnumerable<LiveSession> Convert(DataTable dt, bool keepOnlyAccessible = false)
        {
            foreach (DataRow dr in dt.Rows)
            {
                // Accessible is read before keepOnlyAccessible is checked, so every row needs a
                // non-null boolean in that column even when filtering is off.
                if (dr.Field<bool>("Accessible") || !keepOnlyAccessible)
                {
                    if (dr["CreationDateTime"] == DBNull.Value)
                        continue;

                    // Non-nullable Field reads such as ModuleId, UserId and CreationDateTime throw
                    // on DBNull. The int? and bool? reads fall back to 0 or false. An
                    // InterviewStartDateTime equal to DateTime.MinValue becomes null.
                    // MonitoringActive is true only when the column holds exactly 1.
                    yield return new LiveSession() {
                        Id = dr.Field<string>("SessionId"),
                        ServiceId = dr.Field<string>("ServiceId"),
                        ModuleId = dr.Field<int>("ModuleId"),
                        ProjectId = dr.Field<int>("ProjectId"),
                        ProjectName = dr.Field<string>("ProjectName"),
                        UserId = dr.Field<int>("UserId"),
                        UserName = dr.Field<string>("UserName"),
                        Type = dr.Field<int>("Type"),
                        MonitoringUrl = dr.Field<string>("MonitoringUrl"),
                        MonitoringIp = dr.Field<string>("MonitoringIp"),
                        MonitoringPort = dr.Field<string>("MonitoringPort"),
                        InterviewerName = dr.Field<string>("AgentFullName"),
                        ProntoProjectId = dr.Field<int>("ProntoProjectId"),
                        CreatedOn = dr.Field<DateTime>("CreationDateTime"),
                        InInterview = dr.Field<bool?>("InInterview").GetValueOrDefault(),
                        InterviewStartedOn = dr.Field<DateTime>("InterviewStartDateTime") == DateTime.MinValue ? (DateTime?)null : dr.Field<DateTime>("InterviewStartDateTime"),
                        InterviewProgress = dr.Field<int?>("InterviewProgressPct").GetValueOrDefault(),
                        CurrentQuestion = dr.Field<int?>("CurrentQuestionNo").GetValueOrDefault(),
                        CurrentQuestionName = dr.Field<string>("CurrentQuestionAlias"),
                        CurrentRecord = dr.Field<string>("CurrentRecord"),
                        GroupId = dr.Field<int?>("GroupId").GetValueOrDefault(),
                        MSIStation = dr.Field<int?>("MSIStation").GetValueOrDefault(),
                        IntWebServerId = dr.Field<int?>("IntWebServerId").GetValueOrDefault(),
                        ProntoServerId = dr.Field<int?>("ProntoServerId").GetValueOrDefault(),
                        WorkstationId = dr.Field<int?>("WorkstationId").GetValueOrDefault(),
                        MonitoringActive = dr.Field<int?>("MonitoringActive") == null ? false : dr.Field<int?>("MonitoringActive").Equals(1),
                        SessionInfo = dr.Field<string>("SessionInfo"),
                        NavigatorUrlActive = dr.Field<bool?>("NavigatorURLActive").GetValueOrDefault(),
                        TelephonyProviderType = dr.Field<string>("TelephonyProviderType"),
                    };
                }

            }
            
        }
	}
}
