/*
 * Holds the source database, its password and the survey id for restoring a survey into a client.
 * Building it for a client sets the target folder to 1.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Admin.Models
{
    public class RestoreSurveyModel
    {
        public RestoreSurveyModel() { }
        public RestoreSurveyModel(int clientId) {
            this.ClientId = clientId;
            // The folder defaults to 1 until the form supplies another.
            this.FolderId = 1;
        }

        [Required]
        public int SourceClientId { get; set; }

        [Required]
        public string DatabaseName { get; set; }

        [Required]
        public string DatabasePassword { get; set; }

        [Required]
        public int SurveyId { get; set; }

        [Required]
        public int FolderId { get; set; }

        /// <summary>
        /// Unlike the source fields, the target client has no Required attribute.
        /// </summary>
        public int ClientId { get; set; }

        public bool IsOffline { get; set; }
    }
}
