/*
 * Describes a question for the image heatmap dashboard: id, type, name, text, source key, survey
 * language and result variables, plus whether a dashboard exists and its status and last update as
 * strings.
 */
using Evsano.API.Analyze;
using Evsano.Model.SAT.Enums;
using System.Collections.Generic;

namespace Evsano.API.DTO.ImageHeatMap
{
    public class ImageHeatMapDashboardQuestion
    {
        #region Public Properties

        public int Id { get; set; }

        public QuestionTypes Type { get; set; }

        /// <summary>
        /// Name and Text carry DataTableSearchable; no other property in this class does.
        /// </summary>
        [DataTableSearchable]
        public string Name { get; set; }

        public int SourceKey { get; set; }

        public bool HasDashboard { get; set; }

        public string DashboardLastUpdateDateTime { get; set; }

        public string DashboardStatus { get; set; }

        [DataTableSearchable]
        public string Text { get; set; }

        public IEnumerable<ResultsVariable> Variables { get; set; }

        public string SurveyLanguage { get; set; }

        #endregion Public Properties
    }
}
