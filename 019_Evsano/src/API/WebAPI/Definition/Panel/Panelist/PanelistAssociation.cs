using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Panel.Panelist
{
    /// <summary>
    /// Panelist Association
    /// </summary>
    [DataContract]
    public class PanelistAssociation
    {
        /// <summary>
        /// Id of the panelist
        /// </summary>
        [DataMember()]
        [Description("Id of the panelist")]
        public int PanelistId { get; set; }

        /// <summary>
        /// Id of the panelist panel
        /// </summary>
        [DataMember()]
        [Description("Id of the panelist panel")]
        public int PanelId { get; set; }

        /// <summary>
        /// Id of the panelist client
        /// </summary>
        [DataMember()]
        [Description("Id of the panelist client")]
        public int ClientId { get; set; }

        /// <summary>
        /// Email of the panelist
        /// </summary>
        [DataMember()]
        [Description("Email address of the panelist")]
        public string Email { get; set; }

        /// <summary>
        /// Platform of the panelist
        /// </summary>
        [DataMember()]
        [Description("Platform of the panelist")]
        public byte Platform { get; set; }

        /// <summary>
        /// API key of the panelist
        /// </summary>
        [DataMember()]
        [Description("API Key for the panelist")]
        public string APIKey { get; set; }
    }
}
