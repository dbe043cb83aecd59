/*
 * Carries one command for a client's panel on a platform, together with the panelists it applies
 * to.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.System
{
    [DataContract]
    public class PanelistChangesDefinition
    {
        #region Constructor

        public PanelistChangesDefinition()
        {
            // Starts with an empty list, so callers can add panelists right after construction.
            Panelists = new List<PanelistData>();
        }

        #endregion

        [DataMember]
        public byte Platform { get; set; }

        [DataMember]
        public int ClientId { get; set; }

        [DataMember]
        public int PanelId { get; set; }

        [DataMember]
        public string Command { get; set; }

        [DataMember]
        public List<PanelistData> Panelists { get; set; }

    }
}
