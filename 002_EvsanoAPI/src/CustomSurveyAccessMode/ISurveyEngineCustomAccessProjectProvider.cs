/*
 * Supplies a project id and respondents, either looked up by string id or set up for SAML with a
 * string-to-string validator delegate.
 */
using System;
using Evsano.API.SurveyEngine;

namespace Evsano.API.CustomSurveyAccessMode
{
    public interface ISurveyEngineCustomAccessProjectProvider
    {
        int GetId();

        ISurveyRespondent GetRespondent(string id);

        ISurveyRespondent InitializeSAMLRespondent(Func<string, string> SAMLIdentifierValidator);
    }
}
