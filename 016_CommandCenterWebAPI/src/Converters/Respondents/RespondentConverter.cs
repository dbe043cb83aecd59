/*
 * Maps SQL query results to respondent DTOs and supplies the SQL column expressions those queries
 * select. Rows from the first table of a DataSet, or single DataRows, go through one of several
 * readers, and each reader expects its own column naming. There is a browse reader with ten
 * chosen-question slots, a full reader with Res-prefixed columns, and a callback reader. Two
 * mapping methods return case-insensitive dictionaries from field names to SQL expressions: one
 * for callback lists, and one for browsing that adds a response subquery per selected question.
 * All methods are static and keep no state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Respondents;
using CommandCenter.API.Enums;
using Torrira.Data;
using Variable = CommandCenter.API.Definition.Variable;
using Torrira.Resources.ResourceManager;
using Torrira.Service;

namespace CommandCenter.WebAPI.Converters.Respondents
{
    public class RespondentConverter : DataTableConverter
    {
        /// <summary>
        /// Builds browse rows from the first table of ds. variables is a comma-separated list of
        /// question names, and its first ten entries fill Variable0 to Variable9. Each slot takes
        /// the answer from column name + "_Q", the recording info from name + "_RECORDINGFILEINFO",
        /// and the name itself. Nothing is read until the result is enumerated, so the DataSet must
        /// stay intact until then.
        /// </summary>
        public static IEnumerable<API.Definition.Respondents.Respondent> Convert(DataSet ds, string variables, List<Variable> codes)
        {
            // A null or empty string gives an empty list rather than a list holding one empty
            // name, which is what Split would return for "".
            var selectedQuestions = string.IsNullOrEmpty(variables) ? new List<string>() : variables.Split(',').ToList();
            // The first two projections read the callback date and code result once per row so
            // later fields can reuse them. The callback date survives only when its year is 2000
            // or later, so a stored 1900-01-01 becomes null. CodeVerbose is the alias of the first
            // code whose Name equals the code result; it is null when codes is null or nothing
            // matches. Seed goes through Convert.ToInt32, which turns null into 0 and rounds
            // halves to even, so 2.5 gives 2 and 3.5 gives 4.
            return
                ds.Tables[0].Rows.Cast<DataRow>()
                    .Select(row => new { row, cbDate = row.SafeRead<DateTime?>("ResCallbackDate") })
                    .Select(a => new { a, result = a.row.SafeRead<string>("CodeResult") })
                    .Select(a => new API.Definition.Respondents.Respondent
                    {
                        Id = a.a.row.SafeRead<string>("Id"),
                        Pin = a.a.row.SafeRead<string>("Pin"),
                        Phone = a.a.row.SafeRead<string>("Phone"),
                        CodeResult = a.result,
                        CodeVerbose = codes?.FirstOrDefault(x => x.Name == a.result)?.Alias,
                        Blocked = a.a.row.SafeRead<bool>("Blocked"),
                        Seed = System.Convert.ToInt32(a.a.row.SafeRead<double?>("ResSeed")),
                        CallBack = a.a.row.SafeRead<int>("CallBack") == 1,
                        DoNotCall = a.a.row.SafeRead<int>("DoNotCall") == 1,
                        Completed = a.a.row.SafeRead<bool>("Completed"),
                        IntervCall = a.a.row.SafeRead<string>("IntervCall"),
                        NextIntervCall = a.a.row.SafeRead<string>("NextIntervCall"),
                        CallbackDate = (a.a.cbDate != null && a.a.cbDate.Value.Year >= 2000) ? a.a.cbDate : null,
                        Location = a.a.row.SafeRead<string>("Location"),
                        Active = a.a.row.SafeRead<bool>("Active"),
                        Online = a.a.row.SafeRead<int>("Online") == 1,
                        A4SRespondentId = a.a.row.SafeRead<int?>("A4SRespondentId"),
                        IsAnonymized = a.a.row.SafeRead<bool>("IsAnonymized"),
                        Variable0 = a.a.row.SafeRead<string>(GetQuestionName(selectedQuestions.SafeRead(0))),
                        Variable0Name = selectedQuestions.SafeRead(0),
                        Variable0RecordingFileInfo = a.a.row.SafeRead<string>(GetQuestionRecordingName(selectedQuestions.SafeRead(0))),
                        Variable1 = a.a.row.SafeRead<string>(GetQuestionName(selectedQuestions.SafeRead(1))),
                        Variable1Name = selectedQuestions.SafeRead(1),
                        Variable1RecordingFileInfo = a.a.row.SafeRead<string>(GetQuestionRecordingName(selectedQuestions.SafeRead(1))),
                        Variable2 = a.a.row.SafeRead<string>(GetQuestionName(selectedQuestions.SafeRead(2))),
                        Variable2Name = selectedQuestions.SafeRead(2),
                        Variable2RecordingFileInfo = a.a.row.SafeRead<string>(GetQuestionRecordingName(selectedQuestions.SafeRead(2))),
                        Variable3 = a.a.row.SafeRead<string>(GetQuestionName(selectedQuestions.SafeRead(3))),
                        Variable3Name = selectedQuestions.SafeRead(3),
                        Variable3RecordingFileInfo = a.a.row.SafeRead<string>(GetQuestionRecordingName(selectedQuestions.SafeRead(3))),
                        Variable4 = a.a.row.SafeRead<string>(GetQuestionName(selectedQuestions.SafeRead(4))),
                        Variable4Name = selectedQuestions.SafeRead(4),
                        Variable4RecordingFileInfo = a.a.row.SafeRead<string>(GetQuestionRecordingName(selectedQuestions.SafeRead(4))),
                        Variable5 = a.a.row.SafeRead<string>(GetQuestionName(selectedQuestions.SafeRead(5))),
                        Variable5Name = selectedQuestions.SafeRead(5),
                        Variable5RecordingFileInfo = a.a.row.SafeRead<string>(GetQuestionRecordingName(selectedQuestions.SafeRead(5))),
                        Variable6 = a.a.row.SafeRead<string>(GetQuestionName(selectedQuestions.SafeRead(6))),
                        Variable6Name = selectedQuestions.SafeRead(6),
                        Variable6RecordingFileInfo = a.a.row.SafeRead<string>(GetQuestionRecordingName(selectedQuestions.SafeRead(6))),
                        Variable7 = a.a.row.SafeRead<string>(GetQuestionName(selectedQuestions.SafeRead(7))),
                        Variable7Name = selectedQuestions.SafeRead(7),
                        Variable7RecordingFileInfo = a.a.row.SafeRead<string>(GetQuestionRecordingName(selectedQuestions.SafeRead(7))),
                        Variable8 = a.a.row.SafeRead<string>(GetQuestionName(selectedQuestions.SafeRead(8))),
                        Variable8Name = selectedQuestions.SafeRead(8),
                        Variable8RecordingFileInfo = a.a.row.SafeRead<string>(GetQuestionRecordingName(selectedQuestions.SafeRead(8))),
                        Variable9 = a.a.row.SafeRead<string>(GetQuestionName(selectedQuestions.SafeRead(9))),
                        Variable9Name = selectedQuestions.SafeRead(9),
                        Variable9RecordingFileInfo = a.a.row.SafeRead<string>(GetQuestionRecordingName(selectedQuestions.SafeRead(9))),

                    });
        }

        /// <summary>
        /// Column name for a question's answer: Q1 gives Q1_Q. A null name gives just _Q, because
        /// concatenating null adds nothing.
        /// </summary>
        private static string GetQuestionName(string name) => name + "_Q";

        /// <summary>
        /// Column name for a question's recording info: Q1 gives Q1_RECORDINGFILEINFO.
        /// </summary>
        private static string GetQuestionRecordingName(string name) => name + "_RECORDINGFILEINFO";

        /// <summary>
        /// Maps each row of the first table with the full Res-prefixed reader and no code list, so
        /// every CodeVerbose comes out as an empty string.
        /// </summary>
        public static IEnumerable<API.Definition.Respondents.Respondent> ConvertToDto(DataSet ds)
        {
            return
                ds.Tables[0].Rows.Cast<DataRow>()
                    .Select(row => Convert(row));
        }

        /// <summary>
        /// Maps each row of the first table with the callback reader, whose column names share
        /// their spelling with the keys of GetCallBackSqlFieldMapping.
        /// </summary>
        public static IEnumerable<API.Definition.Respondents.Respondent> ConvertToDtoForCallBacks(DataSet ds)
        {
            return
                ds.Tables[0].Rows.Cast<DataRow>()
                    .Select(row => ConvertForCallBacks(row));
        }

        /// <summary>
        /// Reads the respondent with the full reader, then adds a TimeSlots text and a TimeZoneLong
        /// label in the given language. Each time slot row contributes its second and third columns
        /// as second(third), joined by commas. Rows holding Mon with 9-12 and then Tue with 14-18
        /// give Mon(9-12),Tue(14-18), and an empty collection gives an empty string.
        /// </summary>
        public static API.Definition.Respondents.Respondent Convert(DataRow respondent, DataRowCollection timeSlots, string language)
        {
            // Only the fallback time zone text below uses this resource manager.
            var ir = InternationalService.Instance.RessourceManagerInstance;

            var respondentDto = Convert(respondent);
            var sb = new StringBuilder();
            foreach (DataRow timeSlot in timeSlots)
            {
                // Adding the separator before every entry but the first keeps the text free of a
                // leading or trailing comma.
                if (sb.Length > 0) sb.Append(",");
                sb.Append(System.Convert.ToString(timeSlot[1]));
                sb.Append("(");
                sb.Append(System.Convert.ToString(timeSlot[2]));
                sb.Append(")");
            }

            respondentDto.TimeSlots = sb.ToString();
            // A label is built only when the project id is known and the time zone is above zero.
            // Zone 5 gives 5- followed by the label TimeZones returns for that project, zone and
            // language. A null, zero or negative zone, or a missing project, gives the translated
            // ##Global_None## text instead.
            respondentDto.TimeZoneLong = respondentDto.ProjectId != null && respondentDto.TimeZone != null && respondentDto.TimeZone > 0
                    ? respondentDto.TimeZone + "-" + TimeZones.GetTimeZoneLabel(respondentDto.ProjectId.Value, respondentDto.TimeZone.Value, language)
                    : ir.GetStringTranslated("##Global_None##", language);
            return respondentDto;
        }

        /// <summary>
        /// Reads a respondent using the Res-prefixed column names of the full respondent query.
        /// CodeVerbose is an empty string when codes is null; otherwise it is the alias of the
        /// first code whose Name equals ResCodeResult, or null when none does. ResSeed arrives as
        /// decimal and the cast to int? truncates, so 7.9 gives 7 and null stays null. The
        /// ResTimeSlot integer is cast straight to TimeSlotModeEnum, so any value passes through
        /// whether or not the enum names it.
        /// </summary>
        public static API.Definition.Respondents.Respondent Convert(DataRow row, List<CommandCenter.API.Definition.Variable> codes = null)
        {
            var dto = new API.Definition.Respondents.Respondent
            {
                Id = row.SafeRead<string>("ResRespondent"),
                Language = row.SafeRead<int?>("ResLanguage"),
                TimeZone = row.SafeRead<int?>("ResTimeZone"),
                CallbackDate = row.SafeRead<DateTime?>("ResCallbackDate"),
                IntervCall = row.SafeRead<string>("ResIntervCall"),
                CallCount = row.SafeRead<int?>("ResCallCount"),
                LastCallDate = row.SafeRead<DateTime?>("ResLastCallDate"),
                Version = row.SafeRead<string>("ResVersion"),
                Priority = row.SafeRead<int?>("ResPriority"),
                Completed = row.SafeRead<bool>("ResCompleted"),
                ConfidPhone = row.SafeRead<bool>("ResConfidPhone"),
                Seed = (int?)row.SafeRead<decimal?>("ResSeed"),
                Phone = row.SafeRead<string>("ResPhone"),
                CodeResult = row.SafeRead<string>("ResCodeResult"),
                WaveNo = row.SafeRead<int?>("ResWaveNo"),
                Blocked = row.SafeRead<bool>("ResBlocked"),
                CompPredictive = row.SafeRead<bool>("ResCompPredictive"),
                Call = row.SafeRead<bool>("ResCall"),
                Monitored = row.SafeRead<bool>("ResMonitored"),
                LastCompQuest = row.SafeRead<int?>("ResLastCompQuest"),
                PreviousCallDate = row.SafeRead<DateTime?>("ResPreviousCallDate"),
                WaveImportNo = row.SafeRead<int?>("ResWaveImportNo"),
                ProjectId = row.SafeRead<int?>("ProjectId"),
                CollectMode = row.SafeRead<int>("CollectMode"),
                ModifiedBy = row.SafeRead<int?>("ModifiedBy"),
                Modified = row.SafeRead<DateTime?>("Modified"),
                PanelistId = row.SafeRead<int?>("PanelistId"),
                Location = row.SafeRead<string>("Location"),
                Active = row.SafeRead<bool>("ResActive"),
                RestrictionOverride = row.SafeRead<bool>("RestrictionOverride"),
                IntLevel = row.SafeRead<int>("IntLevel"),
                NextIntervCall = row.SafeRead<string>("ResNextIntervCall"),
                AgentName = row.SafeRead<string>("AgentName"),
                InterviewerName = row.SafeRead<string>("ResInterviewerName"),
                NextInterviewerName = row.SafeRead<string>("ResNextInterviewerName"),
                Pin = row.SafeRead<string>("resPin"),
                Online = row.SafeRead<int>("IsRespondentOnline") == 1,
                ManualDialing = row.SafeRead<int>("ManualDialing"),
                A4SRespondentId = row.SafeRead<int?>("A4SRespondentId"),
                TimeSlot = (TimeSlotModeEnum)row.SafeRead<int>("ResTimeSlot"),
                CyclePhoneNumber = row.SafeRead<bool>("CyclePhoneNumber"),
                IsAnonymized = row.SafeRead<bool>("IsAnonymized"),
                CodeVerbose = codes == null ? string.Empty : codes?.FirstOrDefault(x => x.Name == row.SafeRead<string>("ResCodeResult"))?.Alias,
            };
            // StrataOpened is set only when this text is non-empty.
            var mode = row.SafeRead<string>("StrataOpened");
            if (!string.IsNullOrEmpty(mode))
            {
                // This Enum.TryParse overload is case-sensitive and also accepts numeric strings,
                // so Closed parses while closed does not. The separate check maps Close in any
                // casing to QuotaStatus.Closed. Text matching neither leaves StrataOpened at its
                // default.
                if (Enum.TryParse(mode, out QuotaStatus stratumMode))
                    dto.StrataOpened = stratumMode;
                else if (mode.Equals("Close", StringComparison.InvariantCultureIgnoreCase))
                    dto.StrataOpened = QuotaStatus.Closed;
            }
            // The dialing mode is read as an object and turned into text, so both a stored number
            // and an enum name can parse. A null value becomes an empty string, which never
            // parses, so DialingMode keeps its default.
            if (Enum.TryParse(System.Convert.ToString(row.SafeRead<object>("DialingModeValue")), out DialingModeEnum dm))
                dto.DialingMode = dm;
            return dto;
        }

        /// <summary>
        /// Reads a respondent from a callback list row, whose columns mostly use unprefixed names
        /// such as Id, Phone, CodeResult and CallbackDate. Unlike the full reader, this one reads
        /// ResSeed as double before the truncating cast and never sets CodeVerbose. It takes the
        /// time slot and dialing mode from TimeSlot and DialingMode.
        /// </summary>
        public static API.Definition.Respondents.Respondent ConvertForCallBacks(DataRow row)
        {
            var dto = new API.Definition.Respondents.Respondent()
            {
                Id = row.SafeRead<string>("Id"),
                Language = row.SafeRead<int?>("ResLanguage"),
                TimeZone = row.SafeRead<int?>("TimeZone"),
                CallbackDate = row.SafeRead<DateTime?>("CallbackDate"),
                IntervCall = row.SafeRead<string>("IntervCall"),
                CallCount = row.SafeRead<int?>("CallCount"),
                LastCallDate = row.SafeRead<DateTime?>("LastCallDate"),
                Version = row.SafeRead<string>("ResVersion"),
                Priority = row.SafeRead<int?>("Priority"),
                Completed = row.SafeRead<bool>("ResCompleted"),
                ConfidPhone = row.SafeRead<bool>("ResConfidPhone"),
                Seed = (int?)row.SafeRead<double?>("ResSeed"),
                Phone = row.SafeRead<string>("Phone"),
                CodeResult = row.SafeRead<string>("CodeResult"),
                WaveNo = row.SafeRead<int?>("ResWaveNo"),
                Blocked = row.SafeRead<bool>("ResBlocked"),
                CompPredictive = row.SafeRead<bool>("ResCompPredictive"),
                Call = row.SafeRead<bool>("ResCall"),
                Monitored = row.SafeRead<bool>("ResMonitored"),
                LastCompQuest = row.SafeRead<int?>("ResLastCompQuest"),
                PreviousCallDate = row.SafeRead<DateTime?>("ResPreviousCallDate"),
                WaveImportNo = row.SafeRead<int?>("ResWaveImportNo"),
                ProjectId = row.SafeRead<int?>("ProjectId"),
                CollectMode = row.SafeRead<int>("CollectMode"),
                ModifiedBy = row.SafeRead<int?>("ModifiedBy"),
                Modified = row.SafeRead<DateTime?>("Modified"),
                PanelistId = row.SafeRead<int?>("PanelistId"),
                Location = row.SafeRead<string>("Location"),
                Active = row.SafeRead<bool>("Active"),
                RestrictionOverride = row.SafeRead<bool>("RestrictionOverride"),
                IntLevel = row.SafeRead<int>("IntLevel"),
                NextIntervCall = row.SafeRead<string>("NextIntervCall"),
                AgentName = row.SafeRead<string>("AgentName"),
                InterviewerName = row.SafeRead<string>("ResInterviewerName"),
                NextInterviewerName = row.SafeRead<string>("ResNextInterviewerName"),
                Pin = row.SafeRead<string>("resPin"),
                Online = row.SafeRead<int>("IsRespondentOnline") == 1,
                ManualDialing = row.SafeRead<int>("ManualDialing"),
                A4SRespondentId = row.SafeRead<int?>("A4SRespondentId"),
                TimeSlot = (TimeSlotModeEnum)row.SafeRead<int>("TimeSlot"),
                CyclePhoneNumber = row.SafeRead<bool>("CyclePhoneNumber"),
                IsAnonymized = row.SafeRead<bool>("IsAnonymized"),
            };
            // The callback mapping's StrataOpened expression yields Open when ResBlocked is 0 and
            // Closed otherwise. Closed matches QuotaStatus.Closed by name, and the same parsing
            // rules as the full reader apply.
            var mode = row.SafeRead<string>("StrataOpened");
            if (!string.IsNullOrEmpty(mode))
            {
                if (Enum.TryParse(mode, out QuotaStatus stratumMode))
                    dto.StrataOpened = stratumMode;
                else if (mode.Equals("Close", StringComparison.InvariantCultureIgnoreCase))
                    dto.StrataOpened = QuotaStatus.Closed;
            }
            // The callback mapping's DialingMode expression yields Default for 0, Preview for 3
            // and an empty string otherwise. The empty string never parses, so DialingMode keeps
            // its default for those rows.
            if (Enum.TryParse(System.Convert.ToString(row.SafeRead<object>("DialingMode")), out DialingModeEnum dm))
                dto.DialingMode = dm;

            return dto;
        }

        /// <summary>
        /// Reverse direction: delegates to ConvertToDataRow with its flag set to true.
        /// </summary>
        public static DataRow Convert(API.Definition.Respondents.Respondent respondent)
        {
            return ConvertToDataRow(respondent, true);
        }


        /// <summary>
        /// Maps callback list field names, compared case-insensitively, to the SQL expressions to
        /// select for them. callback is 1 only when ResCallbackDate is above zero and its year is
        /// after 1950. donotcall is 0 when the phone is empty or missing from DoNotCallList, and 1
        /// otherwise. AgentName keeps *** and values starting with G as they are; otherwise it
        /// joins the agent id and object name. CodeResult appends the joined text to the code,
        /// using an empty string when that text is null.
        /// </summary>
        public static Dictionary<string, string> GetCallBackSqlFieldMapping()
        {
            // Both date fields pass through VX_fn_FromUTC only when above zero and are null
            // otherwise. pin is a constant empty literal. Keys such as Id, Phone, CodeResult and
            // CallbackDate share their spelling, apart from case, with columns ConvertForCallBacks
            // reads.
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
           {"id","ResRespondent"},
           {"CodeResult","xR.ResCodeResult + ' ' + cast(case when convert(nvarchar(max), lc.Text) is null then '' else convert(nvarchar(max), lc.Text) end as nvarchar(4000))"},
           {"callback","CASE WHEN [ResCallbackDate] > 0 THEN CASE WHEN YEAR([ResCallbackDate]) > 1950 THEN 1 ELSE 0 END ELSE 0 END"},
           {"donotcall","CASE WHEN ResPhone = '' or (SELECT phone FROM DoNotCallList  WITH(NOLOCK) where Phone = Resphone) is null then 0 else 1 end"},
           {"completed","ResCompleted"},{"intervcall","xR.ResIntervCall"},
           {"AgentName","case  when xR.ResIntervCall = '***' then '***' " +
                        "      when substring(xR.ResIntervCall,1,1) = 'G' then xR.ResIntervCall " +
                        "      else Convert(nvarchar(10), xAV.K_id) + ' ' + xOV.Name end"
           },
           {"DialingMode","CASE xR.DialingMode WHEN 0 THEN 'Default' WHEN 3 THEN 'Preview' ELSE '' END"},
            {"phone","ResPhone"},
           {"callbackdate","case when xR.ResCallBackDate > 0 then [dbo].[VX_fn_FromUTC](xR.ResCallBackDate, 13) else null end"},
            {"active","resActive"},{"Priority","xR.ResPriority"}, {"CallCount","xR.ResCallCount"},
           { "lastcalldate","case when xR.ResLastCallDate > 0 then [dbo].[VX_fn_FromUTC](xR.ResLastCallDate, 13) else null end"},
           {"StrataOpened","case xR.ResBlocked when 0 then 'Open' else 'Closed' end"},
           {"pin","''"},
           {"TimeSlot","xR.ResTimeSlot"},{"CyclePhoneNumber","xR.CyclePhoneNumber"},
        };
        }

        /// <summary>
        /// Maps browse field names to SQL expressions, case-insensitively. The callback date
        /// expression is built by InternationalService for userTimeZone. Each selected question
        /// adds a Variable{i} key whose expression returns that question's response content, or an
        /// empty string when no matching response exists.
        /// </summary>
        public static Dictionary<string, string> GetBrowseSqlFieldMapping(int userTimeZone, List<string> selectedQuestions)
        {
            // Add throws ArgumentException on a repeated key, and with this comparer Id and id
            // count as the same key, so every fixed key here must stay unique.
            var dic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            dic.Add("id", "ResRespondent");
            // pin is looked up per respondent from respondentpin rather than read from the
            // respondent row.
            dic.Add("pin", "(select rsppin from respondentpin  WITH(NOLOCK) where rsprespondent=[ResRespondent])");
            dic.Add("callback", "CASE WHEN [ResCallbackDate] > 0 THEN CASE WHEN YEAR([ResCallbackDate]) > 1950 THEN 1 ELSE 0 END ELSE 0 END");
            dic.Add("donotcall", "CASE WHEN ResPhone = '' or (SELECT phone FROM DoNotCallList  WITH(NOLOCK) where Phone = Resphone) is null then 0 else 1 end");
            dic.Add("completed", "ResCompleted");
            // intervcall resolves a numeric ResIntervCall to the object name with that k_id.
            // Non-numeric values and missing names give an empty string.
            dic.Add("intervcall", "IsNull(CASE WHEN(ISNUMERIC(ResIntervCall) = 1) THEN(SELECT[Name] FROM tblObjects_View tblobj   WITH(NOLOCK) WHERE k_id = ResIntervCall) ELSE '' END, '')");
            dic.Add("location", "Location");
            dic.Add("a4srespondentid", "a4srespondentid");
            dic.Add("phone", "ResPhone");
            dic.Add("callbackdate", InternationalService.Instance.ConvertSqlUTCDateTimeToUserDateTime("ResCallbackDate", null, true, userTimeZone));
            dic.Add("active", "resActive");
            dic.Add("blocked", "ResBlocked");
            dic.Add("coderesult", "ResCodeResult");
            dic.Add("isanonymized", "IsAnonymized");
            dic.Add("seed", "ResSeed");
            // Keys follow list positions, so three questions give Variable0 to Variable2, and
            // repeated question names still get distinct keys.
            for (var i = 0; i < selectedQuestions.Count; i++)
            {
                // Single quotes in a question name are doubled to stay inside the SQL literal, so
                // Q'1 becomes 'Q''1'. A null name becomes an empty literal, because null?.Replace
                // yields null and concatenation drops it.
                dic.Add($"Variable{i}", "ISNULL(( SELECT RpsContent FROM Response where RpsRespondent = ResRespondent AND RpsQuestion='" + selectedQuestions[i]?.Replace("'", "''") + "' AND RpsMatrix = 1 AND RpsMention = 1 AND RpsType=0 ),'')");
            }
            return dic;
        }
    }
}
