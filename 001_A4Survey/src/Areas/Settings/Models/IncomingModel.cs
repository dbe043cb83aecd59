/*
 * Tells the view whether incoming settings may be modified.
 */
namespace A4Survey.Areas.Settings.Models
{
    public class IncomingModel
    {
        public IncomingModel() { }

        public bool CanModifyIncoming { get; set; }
    }
}
