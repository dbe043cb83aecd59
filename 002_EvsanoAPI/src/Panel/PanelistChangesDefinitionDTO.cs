using System.Collections.Generic;

namespace Evsano.API.Panel
{
    /// <summary>
    /// Data transfert object representing a PanelistChangesDefinitionDTO
    /// </summary>
    public class PanelistChangesDefinitionDTO
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PanelistChangesDefinitionDTO()
        {
            // The list is created up front so ApplyRow can add to it straight away.
            Panelists = new List<PanelistDataDTO>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="panelId"></param>
        /// <param name="command"></param>
        public PanelistChangesDefinitionDTO(int clientId, int panelId, string command)
        {
            ClientId = clientId;
            PanelId = panelId;
            Command = command;
            // Panelists always starts empty, whichever constructor is used.
            Panelists = new List<PanelistDataDTO>();
        }

        /// <summary>
        /// Apply a given row
        /// </summary>
        /// <param name="clientId">Client Id</param>
        /// <param name="panelId">Panel Id</param>
        /// <param name="panelistId">Panelist Id</param>
        /// <param name="email">email</param>
        /// <param name="command">Command</param>
        public void ApplyRow(int clientId, int panelId, int panelistId, string email, string command)
        {
            // Each call overwrites the client, panel and command, so the last row applied wins.
            // Only the panelist list grows: applying 3 rows gives 3 entries.
            ClientId = clientId;
            PanelId = panelId;
            Command = command;
            Panelists.Add(new PanelistDataDTO(panelistId, email));
        }

        /// <summary>
        /// Platform
        /// </summary>
        public byte Platform { get; set; }
        /// <summary>
        /// ClientId
        /// </summary>
        public int ClientId { get; set; }
        /// <summary>
        /// PanelId
        /// </summary>
        public int PanelId { get; set; }
        /// <summary>
        /// Command
        /// </summary>
        public string Command { get; set; }
        /// <summary>
        /// Panalists
        /// </summary>
        public IList<PanelistDataDTO> Panelists { get; set; }
    }
}
