/*
 * Totals row for a panel's survey list. Each count is nullable so an absent total stays distinct
 * from zero, and OptIn is carried as a string.
 */
using System;
using Evsano.API.DTO;

namespace Evsano.API.Panel
{
    public class PanelSurveyTotalsDTO
    {
        public int? TotalSurveys { get; set; }
        public int? TotalResponses { get; set; }
        public int? TotalCompletedRespondents { get; set; }
        public int? TotalPoints { get; set; }
        public int? TotalLinkedPanelists { get; set; }
        public int? TotalPanelistsCompleted { get; set; }
        public int? TotalPanelistNotCompleted { get; set; }
        public int? TotalLinkedSamples { get; set; }
        public int? TotalCases { get; set; }
        public String OptIn { get; set; }
    }
}
