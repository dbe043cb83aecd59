using System;
using Evsano.Data;
using Evsano.Model.ClientDatabase;

namespace A4Survey.Areas.Library.Models
{
    /// <summary>
    /// The e-mail template library page (written from its controller and view): whether the user may change templates.
    /// </summary>
    public class EmailTemplateModel
    {
        public bool CanModify { get; set; }
    }

    /// <summary>
    /// The e-mail template editor (written from the library controller and the _TemplateEditor view): the template's
    /// name, subject and bodies, and who created and last changed it, the times shown in the given time zone (stored
    /// in UTC). A new template has id 0 and no revision.
    /// </summary>
    public class EmailTemplateEditorModel
    {
        public EmailTemplateEditorModel()
        {
        }

        public EmailTemplateEditorModel(EmailTemplate template, TimeZoneInfo timeZone = null)
        {
            TemplateId = template.Id;
            TemplateName = template.Name;
            TemplateSubject = template.Subject;
            TemplateHTMLBody = template.HTMLBody;
            TemplateTextBody = template.TEXTBody;
            CreatedBy = template.CreatedBy.HasValue ? DataContext.Current.User.GetUserName(template.CreatedBy.Value) : null;
            CreatedOn = ToZone(template.CreationDate, timeZone);
            LastModifiedBy = template.ModifiedBy.HasValue ? DataContext.Current.User.GetUserName(template.ModifiedBy.Value) : null;
            LastModifiedOn = ToZone(template.ModificationDate, timeZone);
        }

        public int TemplateId { get; set; }
        public string TemplateName { get; set; }
        public string TemplateSubject { get; set; }
        public string TemplateHTMLBody { get; set; }
        public string TemplateTextBody { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime? LastModifiedOn { get; set; }

        private static DateTime? ToZone(DateTime? utc, TimeZoneInfo timeZone)
        {
            return utc.HasValue && timeZone != null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc.Value, DateTimeKind.Utc), timeZone) : utc;
        }
    }
}
