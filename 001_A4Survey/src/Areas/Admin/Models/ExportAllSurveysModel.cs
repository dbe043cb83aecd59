/*
 * Holds the client and database name for a survey export. The client constructor derives the
 * database name from the client id.
 */
using System.ComponentModel.DataAnnotations;
using Evsano.Data;
using Evsano.Model.EvsanoDatabase;

namespace A4Survey.Areas.Admin.Models
{
    public class ExportAllSurveysModel
    {
        public ExportAllSurveysModel() {}

        public ExportAllSurveysModel(int clientId)
        {
            this.ClientId = clientId;
            // For example, client 12 gives "A4Survey_Client_12".
            this.DatabaseName = string.Format("A4Survey_Client_{0}", clientId);
        }

        [Required]
        public int ClientId { get; set; }

        [Required]
        public string DatabaseName { get; set; }

        public int StartSurveyId { get; set; }
    }
}
