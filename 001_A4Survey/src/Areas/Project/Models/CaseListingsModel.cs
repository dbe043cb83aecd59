/*
 * Gathers the options for a case listing from a form, and Convert turns them into the
 * BrowseCaseListingParamsDTO passed to the API.
 */
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class CaseListingsModel
    {
        public int ProjectId { get; set; }
        public bool IncludeCallHistory { get; set; }
        public bool IncludeOpenEnd { get; set; }
        public bool AdvancedOutput { get; set; }

        public List<string> CaseListingSelected { get; set; }
        public List<SelectListItem> CaseListings { get; set; }

        public string CaseLanguage { get; set; }

        public string CaseFilterJSON { get; set; }

        public int NumberOfCases { get; set; }

        /// <summary>
        /// Selected variables are joined with commas, so Q1 and Q2 give "Q1,Q2"; no selection gives
        /// an empty string. A posted CaseFilterJSON is deserialized into a CaseFilterModel and
        /// converted. Without one, a Browse filter for ProjectId is built with both flags false and
        /// no further criteria.
        /// </summary>
        public BrowseCaseListingParamsDTO Convert()
        {
            return new BrowseCaseListingParamsDTO
            {
                AdvancedOutput = this.AdvancedOutput,
                IncludeCallHistory = this.IncludeCallHistory,
                IncludeOpenEnd = this.IncludeOpenEnd,
                QuestionnaireLanguage = this.CaseLanguage,
                Variables = CaseListingSelected != null ? String.Join(",", CaseListingSelected) : "", // MUST NOT be null!!
                CaseFilter = CaseFilterJSON != null ? JsonConvert.DeserializeObject<CaseFilterModel>(CaseFilterJSON).Convert() : new CaseFilterModel(ProjectId, false, false, null, CaseFilterTypeEnum.Browse).Convert()
            };
        }
    }
}
