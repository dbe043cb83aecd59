/*
 * Contract for fetching the default error messages for a given language.
 */
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL
{
    public interface ISurveyDataSource
    {
        ErrorMessageCollection GetDefaultErrorMessages(string language);
    }
}
