/*
 * Declares the statistics reads for CAPI and CATI interviewers and modules, projects, quotas and
 * strata, along with two write calls: one saves project strata and one updates the interviewer
 * custom columns. Several reads come as an unpaged sequence plus a paged DataTableResultDTO
 * overload.
 */
using Evsano.API.DTO;
using Evsano.API.Projects.DTO;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    public interface IStatisticsFacade
    {
        DataTableResultDTO<StatisticsCAPIInterviewerDTO> GetCAPIInterviewers(DataTableParamsDTO tableParams);
        IEnumerable<StatisticsCAPIModuleDTO> GetCAPIModules();
        DataTableResultDTO<StatisticsCAPIModuleDTO> GetCAPIModules(DataTableParamsDTO tableParams);
        DataTableResultDTO<StatisticsInterviewerDTO> GetCATIInterviewers(DataTableParamsDTO tableParams);
        /// <summary>
        /// Here status is a required int, while GetProjects takes a nullable status that defaults
        /// to null.
        /// </summary>
        DataTableResultDTO<StatisticsModuleDTO> GetCATIModules(DataTableParamsDTO tableParams, int status);
        /// <summary>
        /// The two interviewer-module reads split by direction: one lists modules for an
        /// interviewerId, the other lists interviewers for a moduleId.
        /// </summary>
        DataTableResultDTO<StatisticsModuleInterviewerDTO> GetInterviewerModules(DataTableParamsDTO tableParams, int interviewerId);
        IEnumerable<StatisticsInterviewerCustomColumnDTO> GetInterviewersCustomColumns();
        IEnumerable<StatisticsModuleInterviewerDTO> GetModuleInterviewers(int moduleId);
        DataTableResultDTO<StatisticsModuleInterviewerDTO> GetModuleInterviewers(DataTableParamsDTO tableParams, int moduleId);
        IEnumerable<StatisticsProjectDTO> GetProjects(int folderId);
        DataTableResultDTO<StatisticsProjectDTO> GetProjects(DataTableParamsDTO tableParams, int folderId, int? status = null);
        /// <summary>
        /// The projectId comes before tableParams here, an order opposite to the other paged calls.
        /// </summary>
        DataTableResultDTO<StatisticsQuotaDTO> GetProjectStrata(int projectId, DataTableParamsDTO tableParams);
        DataTableResultDTO<StatisticsQuotaDTO> GetQuotas(DataTableParamsDTO tableParams);
        /// <summary>
        /// Returns the quotas as a full unpaged sequence rather than a data table page.
        /// </summary>
        IEnumerable<StatisticsQuotaDTO> GetQuotasForExport();
        IEnumerable<ProjectDashboardQuotaDTO> GetStrataProjects();
        /// <summary>
        /// Strata are saved from a List of ProjectQuotaDTO.
        /// </summary>
        void SaveProjectStrata(List<ProjectQuotaDTO> projectStratas);
        void UpdateInterviewersCustomColumns(IEnumerable<StatisticsInterviewerCustomColumnDTO> customColumns);

    }
}
