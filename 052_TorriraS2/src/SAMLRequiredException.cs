using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.S2
{
    /// <summary>
    /// The survey signs its respondents in through SAML: the browser is sent to the identity provider.
    /// </summary>
    public class SAMLRequiredException : SurveyEngineException
    {
        public override MessageCodeType ErrorMessageCode => MessageCodeType.InactiveSurveyMessage;
    }
}
