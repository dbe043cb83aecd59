/*
 * Contract for loading a respondent through a project provider and for checking the respondent's
 * session.
 */
using Evsano.API.SurveyEngine;


namespace Evsano.API.CustomSurveyAccessMode
{
    public interface ISurveyEngineCustomAccess
    {
        ISurveyRespondent LoadRespondent(ISurveyEngineCustomAccessProjectProvider projectProvider);

        bool ValidateRespondentSession();
    }
}
