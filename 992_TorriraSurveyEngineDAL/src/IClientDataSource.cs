/*
 * Contract for reading the survey providers keyed by string and the default error messages for a
 * language.
 */
using Evsano.API.Client.DTO;
using Evsano.API.SurveyEngine;
using System.Collections.Generic;

namespace Torrira.SurveyEngine.DAL
{
    public interface IClientDataSource
    {
        IReadOnlyDictionary<string, SurveyProviderDTO> GetSurveyProviders();
        ErrorMessageCollection GetDefaultErrorMessages(string language);
    }
}
