/*
 * Contract for loading a single client's data by its id.
 */
namespace Torrira.SurveyEngine.DAL.Client
{
    public interface IClientDataManager
    {
        ClientData GetClient(int clientId);
    }
}
