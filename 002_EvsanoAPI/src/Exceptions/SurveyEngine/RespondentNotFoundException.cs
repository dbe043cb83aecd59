/*
 * Survey-access exception for a respondent id that matched no respondent; it fixes the reason to
 * RespondentNotFound and replaces the base message with one showing the id.
 */
namespace Evsano.API.Exceptions.SurveyEngine
{
    public class RespondentNotFoundException : InvalidSurveyAccessException
    {
        public int RespondentId { get; set; }

        public RespondentNotFoundException(int respondentId) : base(ExceptionReason.RespondentNotFound) => RespondentId = respondentId;

        public override string Message => $"##ErrorMessage_RespondentNotFound##:{RespondentId}";
        public override Enums.MessageCodeType ErrorMessageCode => Enums.MessageCodeType.InactiveSurveyMessage;
    }
}
