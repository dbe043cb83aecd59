/*
 * Holds one client's id, name, active flag and IP-persistence flag as an IClientSettings
 * implementation; the setters are private, so only the constructor assigns the four values.
 */
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL.Client
{
    public class ClientData : IClientSettings
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        public bool IsActive { get; private set; }
        public bool DisableRespondentIpPersistence { get; private set; }

        public ClientData(int id, string name, bool isActive, bool disableRespondentIpPersistence)
        {
            this.Id = id;
            this.Name = name;
            this.IsActive = isActive;
            this.DisableRespondentIpPersistence = disableRespondentIpPersistence;
        }
    }
}
