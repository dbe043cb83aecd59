/*
 * Turns a question's creator, creation time, last editor and last change time into display
 * strings, mapping user ids to names and converting UTC dates to the session time zone.
 */
using Evsano.API.Entities;
using Evsano.Data;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionRevisionModel
    {
        public QuestionRevisionModel(IQuestion question)
        {
            // Each field is empty when its source value is null, or, for names, when the name
            // lookup returns null; dates use the default ToString format.
            CreatedBy = question.CreatedBy == null ? string.Empty : DataContext.Current.User.GetUserName(question.CreatedBy.Value) ?? string.Empty;
            CreatedOn = question.CreationDate == null ? string.Empty : System.TimeZoneInfo.ConvertTimeFromUtc(question.CreationDate.Value, StateManagement.Context.Current.Session.TimeZone).ToString();
            LastModifiedBy = question.LastModifiedBy == null ? string.Empty : DataContext.Current.User.GetUserName(question.LastModifiedBy.Value) ?? string.Empty;
            LastModified = question.LastModificationDate == null ? string.Empty : System.TimeZoneInfo.ConvertTimeFromUtc(question.LastModificationDate.Value, StateManagement.Context.Current.Session.TimeZone).ToString();
        }

        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string LastModifiedBy { get; set; }
        public string LastModified { get; set; }

    }
}
