/*
 * Carries a client's id and name to the delete confirmation form, plus the confirmation code the
 * user must enter.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Admin.Models
{
    public class DeleteClientModel
    {
        public DeleteClientModel()
        {
        }
        public DeleteClientModel(int clientId, string clientName)
        {
            ClientId = clientId;
            ClientName = clientName;
        }

        public int ClientId { get; set; }

        public string ClientName { get; set; }

        /// <summary>
        /// Only presence is checked here.
        /// </summary>
        [Required]
        public string ConfirmationCode { get; set; }
    }
}
