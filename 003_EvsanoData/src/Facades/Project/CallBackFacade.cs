/*
 * Wraps the command center's callback endpoints for the current project: cases and their
 * assignment, call rules, extended rules, shifts, time slots, result codes and interviewers. Each
 * public method builds a URL under "projects/{ProjectId}/", calls CommandCenterProxy with Token,
 * and either returns its data-table result as is or parses the raw JSON string with Json.NET. When
 * a single-item read gets an empty response it returns a new, empty DTO, and a list read returns
 * an empty sequence. GetRules and GetRule pass each rule's InterviewerDescription through
 * GetInterviewDescription, while GetRulesForExport returns the text unchanged. The class keeps no
 * state of its own, and its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evsano.API.Interfaces;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Resources;
using Newtonsoft.Json;

namespace Evsano.Data.Facades.Project
{
    public class CallBackFacade : ProjectDataContextFacade, ICallBackFacade
    {
        public CallBackFacade(MultiModeContext context)
            : base(context)
        { }

        /// <summary>
        /// Returns one page of callback assignment cases. It is the only data-table read here that
        /// also forwards a case filter and an extra true argument to ExecuteDataTableRequest along
        /// with tableParams.
        /// </summary>
        public API.DTO.DataTableResultDTO<RespondentDTO> GetCasesSelection(API.DTO.DataTableParamsDTO tableParams, CaseFilterDTO caseFilter)
        {
            string request = string.Format("projects/{0}/callbacks/assignments", ProjectId);
            return CommandCenterProxy.ExecuteDataTableRequest<RespondentDTO>(request, Token, tableParams, caseFilter, true);
        }

        public RespondentDTO GetCase(int respondentId)
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/callbacks/assignments/{1}", ProjectId, respondentId), Token);
            // An empty or null response gives a new RespondentDTO rather than null, so callers
            // always get an object back.
            return string.IsNullOrEmpty(result) ? new RespondentDTO() : JsonConvert.DeserializeObject<RespondentDTO>(result);
        }

        public API.DTO.DataTableResultDTO GetCaseActionHistory(CaseActionTypes actionType, API.DTO.DataTableParamsDTO tableParams)
        {
            // Casting the enum to int puts its numeric value in the path, not its name, and the
            // path ends in a slash.
            string url = string.Format("projects/{0}/caseactions/{1}/", ProjectId, (int)actionType);
            return CommandCenterProxy.ExecuteDataTableRequest<CaseActionDTO>(url, Token, tableParams);
        }

        public int ApplySelection(CallbackAssignmentDTO callbackAssignment)
        {
            var result = CommandCenterProxy.ExecutePostRequest<CallbackAssignmentDTO>(string.Format("projects/{0}/callbacks/assignmentselection", ProjectId), Token, callbackAssignment, true);
            // The caller receives only the Count property of the DTO the server sends back, not
            // the DTO itself.
            return result.Count;
        }

        public API.DTO.DataTableResultDTO GetRules(API.DTO.DataTableParamsDTO tableParams)
        {
            API.DTO.DataTableResultDTO result = CommandCenterProxy.ExecuteDataTableRequest<RuleDTO>(string.Format("projects/{0}/callbacks/rules", ProjectId), Token, tableParams);
            // Cast throws if any element of result.Data is not a RuleDTO. ToList materializes the
            // sequence so that ForEach can change each rule's InterviewerDescription before the
            // table is returned.
            result.Data.Cast<RuleDTO>().ToList().ForEach(x => x.InterviewerDescription = GetInterviewDescription(x.InterviewerDescription));
            return result;
        }

        /// <summary>
        /// Turns the stored marker strings into display labels: "" gives Labels.SameInterviewer,
        /// "***" gives Labels.All, and "---" gives Labels.SameRules. Any other text is returned as
        /// it is. A null value matches no case, so it falls to default and stays null.
        /// </summary>
        private string GetInterviewDescription(string interviewerDescription)
        {
            string description;
            switch (interviewerDescription)
            {
                case "":
                    description = Labels.SameInterviewer;
                    break;
                case "***":
                    description = Labels.All;
                    break;
                case "---":
                    description = Labels.SameRules;
                    break;
                default:
                    description = interviewerDescription;
                    break;
            }
            return description;
        }

        public IEnumerable<RuleDTO> GetRulesForExport()
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/callbacks/rules", ProjectId), Token);
            // Unlike GetRules and GetRule, the export list skips GetInterviewDescription, so the
            // "", "***" and "---" markers come through unchanged.
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<RuleDTO>() : JsonConvert.DeserializeObject<IEnumerable<RuleDTO>>(result);
        }

        public RuleDTO GetRule(int ruleId)
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/callbacks/rules/{1}", ProjectId, ruleId), Token);
            RuleDTO rule = string.IsNullOrEmpty(result) ? new RuleDTO() : JsonConvert.DeserializeObject<RuleDTO>(result);
            // The label mapping also runs on the new RuleDTO made for an empty response, so an
            // empty description on it becomes Labels.SameInterviewer.
            rule.InterviewerDescription = GetInterviewDescription(rule.InterviewerDescription);
            return rule;
        }

        public void CopyRulesFromAnotherProject(CopyRuleDTO copyRuleDto)
        {
            // The copy is started by a PUT with a null body, and the source project goes in the
            // query string. For example, SourceId 42 gives ".../callbacks/rules/copy?sourceId=42".
            // The extended-rule, shift and time-slot copies follow the same pattern.
            string url = string.Format("projects/{0}/callbacks/rules/copy?sourceId={1}", ProjectId, copyRuleDto.SourceId);
            CommandCenterProxy.ExecutePutRequest(url, Token, null);
        }

        public void DeleteRule(int ruleId)
        {
            CommandCenterProxy.ExecuteDeleteRequest(string.Format("projects/{0}/callbacks/rules/{1}", ProjectId, ruleId), Token);
        }

        public int CreateRule(RuleDTO rule)
        {
            var result = CommandCenterProxy.ExecutePostRequest<RuleDTO>(string.Format("projects/{0}/callbacks/rules/", ProjectId), Token, rule);
            // Only the Id of the DTO the server sends back is returned. It is the new rule's
            // identifier for later GetRule, UpdateRule or DeleteRule calls.
            return result.Id;
        }

        public void UpdateRule(RuleDTO rule)
        {
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/callbacks/rules/{1}", ProjectId, rule.Id), Token, rule);
        }

        public void UpdateRules(IEnumerable<RuleDTO> rules)
        {
            // Sends the whole collection in a single PUT to the collection URL. UpdateShifts works
            // differently and sends one request per item.
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/callbacks/rules/", ProjectId), Token, rules);
        }

        public API.DTO.DataTableResultDTO GetExtendedRules(API.DTO.DataTableParamsDTO tableParams)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<ExtendedRuleDTO>(string.Format("projects/{0}/callbacks/extendedrules", ProjectId), Token, tableParams);
        }

        public IEnumerable<ExtendedRuleDTO> GetExtendedRulesForExport()
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/callbacks/extendedrules", ProjectId), Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<ExtendedRuleDTO>() : JsonConvert.DeserializeObject<IEnumerable<ExtendedRuleDTO>>(result);
        }

        public ExtendedRuleDTO GetExtendedRule(int extendedRuleId)
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/callbacks/extendedrules/{1}", ProjectId, extendedRuleId), Token);
            return string.IsNullOrEmpty(result) ? new ExtendedRuleDTO() : JsonConvert.DeserializeObject<ExtendedRuleDTO>(result);
        }

        public void CopyExtendedRulesFromAnotherProject(CopyExtendedRuleDTO copyExtendedRuleDto)
        {
            string url = string.Format("projects/{0}/callbacks/extendedrules/copy?sourceId={1}", ProjectId, copyExtendedRuleDto.SourceId);
            CommandCenterProxy.ExecutePutRequest(url, Token, null);
        }

        public void DeleteExtendedRule(int extendedRuleId)
        {
            CommandCenterProxy.ExecuteDeleteRequest(string.Format("projects/{0}/callbacks/extendedrules/{1}", ProjectId, extendedRuleId), Token);
        }

        public int CreateExtendedRule(ExtendedRuleDTO extendedRule)
        {
            var result = CommandCenterProxy.ExecutePostRequest<ExtendedRuleDTO>(string.Format("projects/{0}/callbacks/extendedrules/", ProjectId), Token, extendedRule);
            return result.Id;
        }

        public void UpdateExtendedRule(ExtendedRuleDTO extendedRule, int newPosition = 0)
        {
            // The new position becomes the last path segment. For Id 5 with the default position
            // 0, the URL is ".../extendedrules/5/0".
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/callbacks/extendedrules/{1}/{2}", ProjectId, extendedRule.Id, newPosition), Token, extendedRule);
        }

        public API.DTO.DataTableResultDTO GetShifts(API.DTO.DataTableParamsDTO tableParams)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<ShiftDTO>(string.Format("projects/{0}/callbacks/shifts", ProjectId), Token, tableParams);
        }

        public bool HasShifts()
        {
            // The limit=1 query asks for at most one shift, which is enough to answer yes or no.
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/callbacks/shifts?limit=1", ProjectId), Token);
            // IsNullOrWhiteSpace short-circuits, so a blank or whitespace-only response returns
            // false before any JSON is parsed. Otherwise the result is true only if the parsed
            // list has at least one entry.
            return !string.IsNullOrWhiteSpace(result) && JsonConvert.DeserializeObject<IEnumerable<ShiftDTO>>(result).Count() > 0;
        }

        public ShiftDTO GetShift(int shiftId)
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/callbacks/shifts/{1}", ProjectId, shiftId), Token);
            return string.IsNullOrEmpty(result) ? new ShiftDTO() : JsonConvert.DeserializeObject<ShiftDTO>(result);
        }

        public void CopyShiftsFromAnotherProject(CopyShiftDTO copyShiftDto)
        {
            string url = string.Format("projects/{0}/callbacks/shifts/copy?sourceId={1}", ProjectId, copyShiftDto.SourceId);
            CommandCenterProxy.ExecutePutRequest(url, Token, null);
        }

        public void DeleteShift(int shiftId)
        {
            CommandCenterProxy.ExecuteDeleteRequest(string.Format("projects/{0}/callbacks/shifts/{1}", ProjectId, shiftId), Token);
        }

        public int CreateShift(ShiftDTO shift)
        {
            var result = CommandCenterProxy.ExecutePostRequest<ShiftDTO>(string.Format("projects/{0}/callbacks/shifts/", ProjectId), Token, shift);
            return result.Id;
        }

        public void UpdateShift(ShiftDTO shift)
        {
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/callbacks/shifts/{1}", ProjectId, shift.Id), Token, shift);
        }

        public void UpdateShifts(IEnumerable<ShiftDTO> shifts)
        {
            // Issues one UpdateShift PUT per shift, in order. If one call throws, the shifts after
            // it are not sent, but the ones already sent stay updated.
            foreach (ShiftDTO shift in shifts)
                UpdateShift(shift);
        }

        public IEnumerable<TimeSlotDTO> GetTimeSlots()
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/callbacks/timeslots", ProjectId), Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<TimeSlotDTO>() : JsonConvert.DeserializeObject<IEnumerable<TimeSlotDTO>>(result);
        }

        public API.DTO.DataTableResultDTO GetTimeSlots(API.DTO.DataTableParamsDTO tableParams)
        {
            // This overload returns a paged data table from the same URL that the parameterless
            // GetTimeSlots parses into a plain list.
            return CommandCenterProxy.ExecuteDataTableRequest<TimeSlotDTO>(string.Format("projects/{0}/callbacks/timeslots", ProjectId), Token, tableParams);
        }

        public TimeSlotDTO GetTimeSlot(int timeslotId)
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/callbacks/timeslots/{1}", ProjectId, timeslotId), Token);
            return string.IsNullOrEmpty(result) ? new TimeSlotDTO() : JsonConvert.DeserializeObject<TimeSlotDTO>(result);
        }

        public void CopyTimeSlotsFromAnotherProject(CopyTimeSlotDTO copyTimeSlotDto)
        {
            string url = string.Format("projects/{0}/callbacks/timeslots/copy?sourceId={1}", ProjectId, copyTimeSlotDto.SourceId);
            CommandCenterProxy.ExecutePutRequest(url, Token, null);
        }

        public void DeleteTimeSlot(int timeslotId)
        {
            CommandCenterProxy.ExecuteDeleteRequest(string.Format("projects/{0}/callbacks/timeslots/{1}", ProjectId, timeslotId), Token);
        }

        public void DeleteTimeSlots(int[] timeslotIds)
        {
            // The ids become a comma-separated path segment. For example, {3, 7, 9} gives
            // ".../timeslots/delete/3,7,9", and an empty array leaves the segment empty.
            string ids = string.Join(",", timeslotIds);
            CommandCenterProxy.ExecuteDeleteRequest(string.Format("projects/{0}/callbacks/timeslots/delete/{1}", ProjectId, ids), Token);
        }

        public void CreateTimeSlot(TimeSlotDTO timeslot)
        {
            // The single time slot is wrapped in a one-element array because the POST goes to the
            // collection endpoint. The server's reply is discarded.
            CommandCenterProxy.ExecutePostRequest<TimeSlotDTO[]>(string.Format("projects/{0}/callbacks/timeslots/", ProjectId), Token, new[] { timeslot });
        }

        public void UpdateTimeSlot(TimeSlotDTO timeslot)
        {
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/callbacks/timeslots/{1}", ProjectId, timeslot.Id), Token, timeslot);
        }

        public void UpdateTimeSlots(IEnumerable<TimeSlotDTO> timeslots)
        {
            // Bulk time-slot updates are sent as a POST to the collection URL, not as a PUT like
            // UpdateTimeSlot.
            CommandCenterProxy.ExecutePostRequest<IEnumerable<TimeSlotDTO>>(string.Format("projects/{0}/callbacks/timeslots", ProjectId), Token, timeslots);
        }

        public IEnumerable<ResultCodeDTO> GetResultCodes()
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/callbacks/resultcodes", ProjectId), Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<ResultCodeDTO>() : JsonConvert.DeserializeObject<IEnumerable<ResultCodeDTO>>(result);
        }

        public IEnumerable<InterviewerDTO> GetInterviewers(bool isSampleAssignmentModeRole)
        {
            // string.Format writes the bool with bool.ToString, so the query reads
            // "sampleAssignmentModeIsRole=True" or "=False".
            string url = string.Format("projects/{0}/callbacks/interviewers?sampleAssignmentModeIsRole={1}", ProjectId, isSampleAssignmentModeRole);
            string result = CommandCenterProxy.ExecuteGetRequest(url, Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<InterviewerDTO>() : JsonConvert.DeserializeObject<IEnumerable<InterviewerDTO>>(result);
        }
    }
}
