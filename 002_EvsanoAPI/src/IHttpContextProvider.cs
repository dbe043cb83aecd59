/*
 * Reads posted form values, saves an uploaded form file under a path checked by a validator, and
 * lists the user languages.
 */
using Evsano.API.SurveyEngine;

namespace Evsano.API
{
    public interface IHttpContextProvider
    {
        string GetFormValue(string key);

        FileUploadInfo SaveFormFile(string key, string path, IFileUploadValidator validator);

        string[] UserLanguages { get; }
    }
}
