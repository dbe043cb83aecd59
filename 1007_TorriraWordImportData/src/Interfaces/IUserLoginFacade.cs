/*
 * Contract for reading the current user's stored API token.
 */
namespace Torrira.WordImport.Data.Interfaces
{
    public interface IUserLoginFacade
    {
        string GetApiToken();
    }
}
