/*
 * Declares create, read, update, delete and validation of saved case filters for the project
 * chosen through the inherited ProjectId.
 */
using System.Collections.Generic;
using A4S = Evsano.API.Projects;
using System.Web.Configuration;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects.DTO;

namespace Evsano.Data.Facades.Project
{
    public interface ICaseFilterFacade : IProjectDataContextFacade
    {
        int CreateCaseFilter(CaseFilterDTO caseFilter);
        void DeleteCaseFilter(int filterId);
        CaseFilterDTO GetCaseFilter(int filterId);
        /// <summary>
        /// The list is typed as FilterDTO, while the single read and the writes use CaseFilterDTO.
        /// </summary>
        IEnumerable<FilterDTO> GetCaseFilters();
        void UpdateCaseFilter(CaseFilterDTO caseFilter);
        /// <summary>
        /// Returns a CaseFilterDTO rather than a bool, so the checked filter comes back to the
        /// caller as an object.
        /// </summary>
        CaseFilterDTO ValidateCaseFilter(CaseFilterDTO caseFilter);
    }
}
