/*
 * Declares quota management for the project set through the inherited ProjectId. It covers strata
 * (single, batch, bulk value updates and status), roles, schedules and per-interviewer quotas. It
 * also handles copying quotas, roles and schedules from another project, CSV imports, expression
 * generation, criterion validation, and quota calculation, recounting and reindexing.
 * CalculateQuotas starts a calculation, while CalculateQuotaStatus returns its status as a DTO.
 */
using System.Collections.Generic;
using Evsano.API.Enums;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using A4S = Evsano.API.Projects;
using RoleDTO = Evsano.API.Projects.DTO.RoleDTO;


namespace Evsano.Data.Facades.Project
{
    public interface IQuotaFacade : IProjectDataContextFacade
    {
        void CalculateQuotas();
        ProjectQuotaCalculationStatusDTO CalculateQuotaStatus();
        /// <summary>
        /// Copies quotas from one interviewer to another within the current project.
        /// </summary>
        void CopyInterviewerQuotas(int sourceInterviewerId, int interviewerId);
        /// <summary>
        /// Unlike CopySchedules and CopyRolesFromAnotherProject, this copy returns a string.
        /// </summary>
        string CopyQuotas(int sourceId);
        void CopyRolesFromAnotherProject(CopyRoleDTO copyRoleDto);
        void CopySchedules(int sourceId);
        int CreateRole(RoleDTO role);
        int CreateSchedule(ScheduleDTO schedule);
        /// <summary>
        /// Batch create that returns no ids, unlike CreateStratum, which returns an int.
        /// </summary>
        void CreateStrata(IEnumerable<StratumDTO> stratas);
        int CreateStratum(StratumDTO stratum);
        void DeleteAllStrata();
        void DeleteRole(int roleId);
        void DeleteSchedule(int scheduleId);
        /// <summary>
        /// Single and batch delete overloads. DeleteAllStrata removes every stratum without taking
        /// ids.
        /// </summary>
        void DeleteStrata(int strataId);
        void DeleteStrata(IEnumerable<int> strataIds);
        /// <summary>
        /// Builds a set of stratum criteria from one expression, a list of variables and a language
        /// string.
        /// </summary>
        IEnumerable<StratumCriterionDTO> GenerateMultipleStrata(string expression, IList<MultiModeVariableDTO> variables, string language);
        string GenerateQuotaExpression(CriterionExpressionCC expression);
        InterviewerQuotaDTO GetInterviewerQuota(int interviewerId, int quotaId);
        /// <summary>
        /// userOrGroup is a string selector passed with the matching userOrGroupId.
        /// </summary>
        DataTableResultDTO GetInterviewersQuotas(DataTableParamsDTO tableParams, string userOrGroup, int userOrGroupId);
        IEnumerable<UserGroupDTO> GetQuotasInterviewers();
        RoleDTO GetRole(int roleId);
        IEnumerable<RoleDTO> GetRoles();
        DataTableResultDTO GetRoles(DataTableParamsDTO tableParams);
        IEnumerable<RoleDTO> GetRolesForExport();
        ScheduleDTO GetSchedule(int scheduleId);
        IEnumerable<ScheduleDTO> GetSchedules();
        DataTableResultDTO GetSchedules(DataTableParamsDTO tableParams);
        DataTableResultDTO GetStrata(DataTableParamsDTO tableParams, int status);
        IEnumerable<int> GetStrataRoleIds();
        StratumDTO GetStratum(int stratumId);
        string ImportCSV(ImportStratumParamsDTO paramDTO);
        string ImportInterviewersQuotasFromCSV(ImportInterviewerQuotaParamsDTO paramDTO);
        /// <summary>
        /// Takes a question name and returns a bool that callers can check before calling
        /// CalculateQuotas.
        /// </summary>
        bool IsNeedCalculateQuotas(string questionName);
        void RecomputeCounters();
        void ReindexQuotas();
        void UpdateInterviewerQuota(InterviewerQuotaDTO interviewerQuota);
        void UpdateInterviewerQuotas(IEnumerable<InterviewerQuotaDTO> interviewerQuotas);
        void UpdateRole(RoleDTO role);
        /// <summary>
        /// Despite its name, this takes RoleDTO items and is the batch counterpart of UpdateRole.
        /// </summary>
        void UpdateRules(IEnumerable<RoleDTO> roles);
        void UpdateSchedule(ScheduleDTO schedule);
        /// <summary>
        /// Applies objectiveQuota to every listed stratum, with sign as a QuotaActionStatus that
        /// goes with the value.
        /// </summary>
        void UpdateStrataValues(IEnumerable<int> strataIds, int objectiveQuota, QuotaActionStatus sign);
        /// <summary>
        /// executeCalculate is passed with the stratum.
        /// </summary>
        void UpdateStratum(StratumDTO stratum, bool executeCalculate);
        void UpdateStratumStatus(int strataId, QuotaStatus status);
        void ValidateCriterion(StratumDTO stratum);
    }
}
