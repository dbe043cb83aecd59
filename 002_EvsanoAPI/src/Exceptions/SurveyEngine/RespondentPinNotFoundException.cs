/*
 * Authentication exception for a PIN that matched no respondent; it keeps the PIN, puts it in the
 * message and reports the InvalidRespondentPin code.
 */
namespace Evsano.API.Exceptions.SurveyEngine
{
    public class RespondentPinNotFoundException : AuthentificationException
    {
        public string PIN { get; set; }

        public RespondentPinNotFoundException(string _pin)
            : base(null)
        {
            this.PIN = _pin;
        }

        public override string Message
        {
            get
            {
                // The PIN itself is written into the message text after the marker token.
                return string.Format("##ErrorMessage_RespondentPINNotFound##:{0}", PIN);
            }
        }

        public override Evsano.API.Enums.MessageCodeType ErrorMessageCode
        {
            get
            {
                return Evsano.API.Enums.MessageCodeType.InvalidRespondentPin;
            }
        }
    }
}
