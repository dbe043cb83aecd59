using Evsano.API.Interfaces.Factories;
using Evsano.Data;
using Evsano.Data.Facades.Licensing;

namespace Torrira.SurveyEngine.BLL.ClientManagement
{
    /// <summary>
    /// Hands a client's projects the license facade of that client's data context, so their license
    /// checks and counters are the client's.
    /// </summary>
    public class DataContextLicenseFacadeFactory : ILicenseFacadeFactory
    {
        private readonly int clientId;

        public DataContextLicenseFacadeFactory(int clientId)
        {
            this.clientId = clientId;
        }

        public ILicenseFacade Create()
        {
            return DataContext.Get(clientId).License;
        }
    }
}
