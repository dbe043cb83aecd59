/*
 * Declares the callback operations for one project: rules, extended rules, shifts and time slots,
 * copying those items from another project, selecting and assigning cases, and reading
 * interviewers, result codes and case action history. No member takes a project id, so the only
 * project value in this contract is the ProjectId inherited from IProjectDataContextFacade. Paged
 * reads take a DataTableParamsDTO and return a DataTableResultDTO. The ForExport reads and the
 * reads without parameters return plain sequences.
 */
using System.Collections.Generic;
using System.Web.Configuration;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using A4S = Evsano.API.Projects;

namespace Evsano.Data.Facades.Project
{
    /// <summary>
    /// Inherits a settable ProjectId, which lets a caller point one instance at a project before
    /// calling the members below.
    /// </summary>
    public interface ICallBackFacade : IProjectDataContextFacade
    {
        int ApplySelection(CallbackAssignmentDTO callbackAssignment);
        void CopyExtendedRulesFromAnotherProject(CopyExtendedRuleDTO copyExtendedRuleDto);
        void CopyRulesFromAnotherProject(CopyRuleDTO copyRuleDto);
        void CopyShiftsFromAnotherProject(CopyShiftDTO copyShiftDto);
        void CopyTimeSlotsFromAnotherProject(CopyTimeSlotDTO copyTimeSlotDto);
        int CreateExtendedRule(ExtendedRuleDTO extendedRule);
        int CreateRule(RuleDTO rule);
        int CreateShift(ShiftDTO shift);
        /// <summary>
        /// Unlike CreateRule, CreateShift and CreateExtendedRule, this create returns nothing. A
        /// caller that needs the new time slot's id has to read it back.
        /// </summary>
        void CreateTimeSlot(TimeSlotDTO timeslot);
        void DeleteExtendedRule(int extendedRuleId);
        void DeleteRule(int ruleId);
        void DeleteShift(int shiftId);
        void DeleteTimeSlot(int timeslotId);
        /// <summary>
        /// Batch form of DeleteTimeSlot that takes several ids in one call.
        /// </summary>
        void DeleteTimeSlots(int[] timeslotIds);
        RespondentDTO GetCase(int respondentId);
        DataTableResultDTO<RespondentDTO> GetCasesSelection(DataTableParamsDTO tableParams, CaseFilterDTO caseFilter);
        DataTableResultDTO GetCaseActionHistory(CaseActionTypes actionType, DataTableParamsDTO tableParams);
        ExtendedRuleDTO GetExtendedRule(int extendedRuleId);
        DataTableResultDTO GetExtendedRules(DataTableParamsDTO tableParams);
        IEnumerable<ExtendedRuleDTO> GetExtendedRulesForExport();
        IEnumerable<InterviewerDTO> GetInterviewers(bool isSampleAssignmentModeRole);
        IEnumerable<ResultCodeDTO> GetResultCodes();
        RuleDTO GetRule(int ruleId);
        DataTableResultDTO GetRules(DataTableParamsDTO tableParams);
        IEnumerable<RuleDTO> GetRulesForExport();
        ShiftDTO GetShift(int shiftId);
        DataTableResultDTO GetShifts(DataTableParamsDTO tableParams);
        TimeSlotDTO GetTimeSlot(int timeslotId);
        /// <summary>
        /// Returns the whole set with no paging, while the overload below pages through
        /// DataTableParamsDTO.
        /// </summary>
        IEnumerable<TimeSlotDTO> GetTimeSlots();
        DataTableResultDTO GetTimeSlots(DataTableParamsDTO tableParams);
        bool HasShifts();
        /// <summary>
        /// Extended rules are the only items here whose update takes a position. When the argument
        /// is omitted, newPosition is 0.
        /// </summary>
        void UpdateExtendedRule(ExtendedRuleDTO extendedRule, int newPosition = 0);
        void UpdateRule(RuleDTO rule);
        void UpdateRules(IEnumerable<RuleDTO> rules);
        void UpdateShift(ShiftDTO shift);
        void UpdateShifts(IEnumerable<ShiftDTO> shifts);
        void UpdateTimeSlot(TimeSlotDTO timeslot);
        void UpdateTimeSlots(IEnumerable<TimeSlotDTO> timeslots);

    }

}
