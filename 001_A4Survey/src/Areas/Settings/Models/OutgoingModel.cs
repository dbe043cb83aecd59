/*
 * Tells the view whether outgoing settings may be modified.
 */
namespace A4Survey.Areas.Settings.Models
{
    public class OutgoingModel
    {
        public OutgoingModel() { }

        public bool CanModifyOutgoing { get; set; }
    }
}
