/*
 * Records a question's heatmap dashboard state: a boolean and a string status, creation and
 * modification times, variable id and the result as a string.
 */
using System;

namespace Evsano.API.DTO.ImageHeatMap
{
    public class ImageHeatMapDashboardStatus
    {
        public int QuestionId { get; set; }

        public bool Status { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime ModifiedOn { get; set; }

        public string DashboardStatus { get; set; }

        public string HeatMapResult { get; set; }

        public int VariableId { get; set; }
    }
}
