/*
 * Authentication exception raised when a survey needs a respondent PIN and none was supplied; it
 * names the client and survey and shares the InvalidRespondentPin code.
 */
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class RespondentPinRequiredException : AuthentificationException
    {
        public int ClientId { get; set; }

        public int SurveyId { get; set; }

        public RespondentPinRequiredException(int clientId, int surveyId)
            : base(null)
        {
            ClientId = clientId;
            SurveyId = surveyId;
        }

        public override string Message
        {
            get
            {
                // The ids are written back to back with no separator, e.g. client 5 and survey 42
                // give ":542".
                return string.Format("##ErrorMessage_RespondentPinRequired##:{0}{1}", ClientId, SurveyId);
            }
        }

        public override MessageCodeType ErrorMessageCode
        {
            get
            {
                return MessageCodeType.InvalidRespondentPin;
            }
        }
    }
}
