/*
 * Carries only a client id, set directly or through the constructor.
 */
namespace A4Survey.Areas.Settings.Models
{
    public class CompletedCasesViewModel
    {
        public int ClientId { get; set; }

        public CompletedCasesViewModel() {}

        public CompletedCasesViewModel(int clientId)
        {
            this.ClientId = clientId;
        }
    }
}
