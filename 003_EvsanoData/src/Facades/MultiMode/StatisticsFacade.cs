/*
 * Reads dashboard statistics for projects, quotas, CATI and CAPI modules and interviewers from the
 * command-center service. It also writes back interviewer custom columns and project strata. The
 * paged grid methods call ExecuteDataTableRequest; for the project, quota and module grids they
 * then walk the returned rows and fill each row's Permissions from
 * MultiModeContext.Current.Security for the row's project. The unpaged overloads fetch the same
 * paths as raw JSON and deserialize them with Json.NET, without filling Permissions.
 */
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.Projects.DTO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.Data.Facades.MultiMode
{
    public class StatisticsFacade : MultiModeFacade, IStatisticsFacade
    {
        public StatisticsFacade(MultiModeContext context) : base(context) { }

        /// <summary>
        /// A null status is written as nothing, so folderId 5 with no status requests
        /// statistics/projects/?folderId=5&amp;status=, while status 2 gives ...&amp;status=2.
        /// </summary>
        public DataTableResultDTO<StatisticsProjectDTO> GetProjects(DataTableParamsDTO tableParams, int folderId, int? status = null)
        {
            var result = this.CommandCenterProxy.ExecuteDataTableRequest<StatisticsProjectDTO>($"statistics/projects/?folderId={folderId}&status={status}", Token, tableParams);
           
            // Permissions are looked up once per returned row after the request finishes, keyed by
            // the row's own Id; the quota and module grids below key by ProjectId instead.
            foreach (var item in result.TData)
            {
                item.Permissions = Evsano.Data.MultiModeContext.Current.Security.GetUserPermissionsObject(item.Id, ObjectType.Project);
            }
            
            return result;
        }

        /// <summary>
        /// Unpaged overload: it sends no status parameter at all, returns an empty sequence for a
        /// null or empty response, and leaves each row's Permissions unset.
        /// </summary>
        public IEnumerable<StatisticsProjectDTO> GetProjects(int folderId)
        {
            var json = this.CommandCenterProxy.ExecuteGetRequest($"statistics/projects/?folderId={folderId}", Token);

            if (string.IsNullOrEmpty(json))
            {
                return Enumerable.Empty<StatisticsProjectDTO>();
            }

            return JsonConvert.DeserializeObject<IEnumerable<StatisticsProjectDTO>>(json);
        }

        public DataTableResultDTO<StatisticsQuotaDTO> GetQuotas(DataTableParamsDTO tableParams)
        {
            var result = this.CommandCenterProxy.ExecuteDataTableRequest<StatisticsQuotaDTO>($"statistics/quotas", Token, tableParams);

            foreach (var item in result.TData)
            {
                item.Permissions = Evsano.Data.MultiModeContext.Current.Security.GetUserPermissionsObject(item.ProjectId, ObjectType.Project);
            }

            return result;
        }

        /// <summary>
        /// Reads the same path as GetQuotas but unpaged and without the per-row permission lookup;
        /// an empty response yields an empty sequence.
        /// </summary>
        public IEnumerable<StatisticsQuotaDTO> GetQuotasForExport()
        {
            var json = this.CommandCenterProxy.ExecuteGetRequest($"statistics/quotas", Token);

            if (string.IsNullOrEmpty(json))
            {
                return Enumerable.Empty<StatisticsQuotaDTO>();
            }

            return JsonConvert.DeserializeObject<IEnumerable<StatisticsQuotaDTO>>(json);
        }

        
        public IEnumerable<StatisticsCAPIModuleDTO> GetCAPIModules()
        {
            var json = this.CommandCenterProxy.ExecuteGetRequest("statistics/modules/capi", Token);

            if (string.IsNullOrEmpty(json))
            {
                return Enumerable.Empty<StatisticsCAPIModuleDTO>();
            }

            return JsonConvert.DeserializeObject<IEnumerable<StatisticsCAPIModuleDTO>>(json);
        }

        public DataTableResultDTO<StatisticsCAPIModuleDTO> GetCAPIModules(DataTableParamsDTO tableParams)
        {
            var result = this.CommandCenterProxy.ExecuteDataTableRequest<StatisticsCAPIModuleDTO>("statistics/modules/capi", Token, tableParams);
            foreach (var item in result.TData)
            {
                item.Permissions = Evsano.Data.MultiModeContext.Current.Security.GetUserPermissionsObject(item.ProjectId, ObjectType.Project);
            }

            return result;
        }

        /// <summary>
        /// Here status is an int and is always sent, so unlike GetProjects the query never carries
        /// an empty status.
        /// </summary>
        public DataTableResultDTO<StatisticsModuleDTO> GetCATIModules(DataTableParamsDTO tableParams, int status)
        {
            var result = this.CommandCenterProxy.ExecuteDataTableRequest<StatisticsModuleDTO>($"statistics/modules/cati/?status={status}", Token, tableParams);
            foreach (var item in result.TData)
            {
                item.Permissions = Evsano.Data.MultiModeContext.Current.Security.GetUserPermissionsObject(item.ProjectId, ObjectType.Project);
            }
            return result;
        }

        /// <summary>
        /// Interviewer grids are returned straight from the proxy, and no Permissions are filled
        /// for these rows.
        /// </summary>
        public DataTableResultDTO<StatisticsCAPIInterviewerDTO> GetCAPIInterviewers(DataTableParamsDTO tableParams)
        {
            return this.CommandCenterProxy.ExecuteDataTableRequest<StatisticsCAPIInterviewerDTO>("statistics/interviewers/capi", Token, tableParams);
        }

        public DataTableResultDTO<StatisticsInterviewerDTO> GetCATIInterviewers(DataTableParamsDTO tableParams)
        {
            return this.CommandCenterProxy.ExecuteDataTableRequest<StatisticsInterviewerDTO>("statistics/interviewers/cati", Token, tableParams);
        }

        /// <summary>
        /// Deserializes without an empty-response guard, unlike GetCAPIModules; the same holds for
        /// GetStrataProjects.
        /// </summary>
        public IEnumerable<StatisticsInterviewerCustomColumnDTO> GetInterviewersCustomColumns()
        {
            return JsonConvert.DeserializeObject<IEnumerable<StatisticsInterviewerCustomColumnDTO>>(CommandCenterProxy.ExecuteGetRequest("statistics/interviewers/customcolumns", Token));
        }

        /// <summary>
        /// Sends the whole column collection in one PUT to the same path that
        /// GetInterviewersCustomColumns reads.
        /// </summary>
        public void UpdateInterviewersCustomColumns(IEnumerable<StatisticsInterviewerCustomColumnDTO> customColumns)
        {
            CommandCenterProxy.ExecutePutRequest("statistics/interviewers/customcolumns", Token, customColumns);
        }

        public DataTableResultDTO<StatisticsModuleInterviewerDTO> GetModuleInterviewers(DataTableParamsDTO tableParams, int moduleId)
        {
            return this.CommandCenterProxy.ExecuteDataTableRequest<StatisticsModuleInterviewerDTO>($"statistics/modules/{moduleId}/interviewers", Token, tableParams);
        }

        /// <summary>
        /// Returns an empty sequence instead of null when the response is empty, using the same
        /// path as the paged overload.
        /// </summary>
        public IEnumerable<StatisticsModuleInterviewerDTO> GetModuleInterviewers(int moduleId)
        {
            var json = this.CommandCenterProxy.ExecuteGetRequest($"statistics/modules/{moduleId}/interviewers", Token);

            if (string.IsNullOrEmpty(json))
            {
                return Enumerable.Empty<StatisticsModuleInterviewerDTO>();
            }

            return JsonConvert.DeserializeObject<IEnumerable<StatisticsModuleInterviewerDTO>>(json);
        }

        public DataTableResultDTO<StatisticsModuleInterviewerDTO> GetInterviewerModules(DataTableParamsDTO tableParams, int interviewerId)
        {
            return this.CommandCenterProxy.ExecuteDataTableRequest<StatisticsModuleInterviewerDTO>($"statistics/interviewers/{interviewerId}/modules", Token, tableParams);
        }

        /// <summary>
        /// Strata rows share StatisticsQuotaDTO with the quota grid, but they come from a
        /// per-project path and receive no Permissions.
        /// </summary>
        public DataTableResultDTO<StatisticsQuotaDTO> GetProjectStrata(int projectId, DataTableParamsDTO tableParams)
        {
            return this.CommandCenterProxy.ExecuteDataTableRequest<StatisticsQuotaDTO>($"statistics/{projectId}/strata", Token, tableParams);
        }

        public IEnumerable<ProjectDashboardQuotaDTO> GetStrataProjects()
        {            
            return JsonConvert.DeserializeObject<IEnumerable<ProjectDashboardQuotaDTO>>(this.CommandCenterProxy.ExecuteGetRequest("statistics/quotas/projects", Token));
        }
        /// <summary>
        /// Saves every strata entry in one PUT of the whole list to statistics/quotas, the path
        /// that GetQuotas reads.
        /// </summary>
        public void SaveProjectStrata(List<ProjectQuotaDTO> projectStratas)
        {
             this.CommandCenterProxy.ExecutePutRequest("statistics/quotas", Token, projectStratas);
        }
    }
}
