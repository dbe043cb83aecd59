/*
 * Builds a URL for a respondent file from its name and token.
 */
namespace Evsano.API
{
    public interface IUrlProvider
    {
        string GetRespondentFileUrl(string fileName, string fileToken);
    }
}
