using System;
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    /// <summary>
    /// The respondent's access to the survey expired (its access expiration date is past); the
    /// language is the respondent's, for the message shown.
    /// </summary>
    public class RespondentAccessExpiredException : AuthentificationException
    {
        public DateTime AccessExpiration { get; private set; }

        public string Language { get; private set; }

        public RespondentAccessExpiredException(DateTime accessExpiration, string language)
        {
            AccessExpiration = accessExpiration;
            Language = language;
        }

        public override MessageCodeType ErrorMessageCode
        {
            get { return MessageCodeType.RespondentAccessExpired; }
        }
    }
}
