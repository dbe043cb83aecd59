/*
 * Carries the context, user and current page details for a contact request, with IsErrorReport
 * marking error reports.
 */
using Evsano.API.Entities;

namespace A4Survey.Models
{
    public class ContactInformation
    {
        public string ContextName { get; set; }
        public string UserFullName { get; set; }
        public string UserName { get; set; }
        public string UserEmail { get; set; }
        public string CurrentPage { get; set; }
        public bool IsErrorReport { get; set; }
    }
}
