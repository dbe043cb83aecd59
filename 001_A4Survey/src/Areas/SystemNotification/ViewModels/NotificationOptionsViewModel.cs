/*
 * A notification option row. Name and Priority carry DataTableSearchable, a custom attribute from
 * A4Survey.ValidationAttributes.
 */
using A4Survey.ValidationAttributes;
using Evsano.API.DTO;

namespace A4Survey.Areas.SystemNotification.ViewModels
{
    public class NotificationOptionsViewModel
    {
        public int Id { get; set; }
        [DataTableSearchable]
        public string Name { get; set; }
        [DataTableSearchable]
        public int Priority { get; set; }
        public bool ReceiveAlert { get; set; }
        public bool ReceiveEmail { get; set; }       
    }
}
