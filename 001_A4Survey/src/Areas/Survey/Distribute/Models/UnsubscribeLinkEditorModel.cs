/*
 * Holds a flag named Sms and a list of exclusion list custom field DTOs.
 */
using Evsano.API.Survey;
using System.Collections.Generic;
using System.Web;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class UnsubscribeLinkEditorModel
    {
        public bool Sms { get; set; }
        public IList<ExclusionListCustomFieldDTO> CustomFields { get; set; }
    }
}
