using Evsano.API.Enums;
using System;

namespace Evsano.API.Panel
{
    /// <summary>
    /// Data object representing a panelist association
    /// </summary>
    public class PanelistAssociationDTO
    {
        /// <summary>
        /// Id of the panelist
        /// </summary>
        public int PanelistId { get; set; }
        /// <summary>
        /// Id of the panel
        /// </summary>
        public int PanelId { get; set; }
        /// <summary>
        /// Id of the client
        /// </summary>
        public int ClientId { get; set; }
        /// <summary>
        /// Email of the panelist
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Platform of the panelist
        /// </summary>
        public Byte Platform { get; set; }
        /// <summary>
        /// APIKey of the client
        /// </summary>
        public string APIKey { get; set; }
    }
}
