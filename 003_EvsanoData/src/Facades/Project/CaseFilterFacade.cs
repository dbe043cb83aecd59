/*
 * Forwards case-filter requests for the current project to CommandCenterProxy, using ProjectId and
 * Token. Reads are parsed with Json.NET. An empty response gives an empty list or a new
 * CaseFilterDTO, not null. Lists and creates use the "casefilters" path, while single-filter
 * reads, updates and deletes use "casefilter/{id}".
 */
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
    public class CaseFilterFacade : ProjectDataContextFacade, ICaseFilterFacade
    {
        public CaseFilterFacade(MultiModeContext context)
            : base(context)
        { }

        public CaseFilterDTO ValidateCaseFilter(CaseFilterDTO caseFilter)
        {
            // The filter is posted to the test endpoint, and the DTO the server returns is passed
            // straight back. The filter is not saved.
            return CommandCenterProxy.ExecutePostRequest<CaseFilterDTO>(string.Format("projects/{0}/casefilter/test/", ProjectId), Token, caseFilter);
        }

        public IEnumerable<FilterDTO> GetCaseFilters()
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/casefilters", ProjectId), Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<FilterDTO>() : JsonConvert.DeserializeObject<IEnumerable<FilterDTO>>(result);
        }

        public CaseFilterDTO GetCaseFilter(int filterId)
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/casefilter/{1}", ProjectId, filterId), Token);
            return string.IsNullOrEmpty(result) ? new CaseFilterDTO() : JsonConvert.DeserializeObject<CaseFilterDTO>(result);
        }

        public void DeleteCaseFilter(int filterId)
        {
            CommandCenterProxy.ExecuteDeleteRequest(string.Format("projects/{0}/casefilter/{1}", ProjectId, filterId), Token);
        }

        public int CreateCaseFilter(CaseFilterDTO caseFilter)
        {
            var result = CommandCenterProxy.ExecutePostRequest<CaseFilterDTO>(string.Format("projects/{0}/casefilters", ProjectId), Token, caseFilter);
            // Returns the FilterId from the server's reply. UpdateCaseFilter later uses that value
            // to address the same filter.
            return result.FilterId;
        }

        public void UpdateCaseFilter(CaseFilterDTO caseFilter)
        {
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/casefilter/{1}", ProjectId, caseFilter.FilterId), Token, caseFilter);
        }
    }
}
