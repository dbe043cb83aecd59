/*
 * Pairs a panelist id with an email address for serialization, offering an empty constructor and
 * one that sets both values at once.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Web;

namespace Evsano.API.WebAPI.Definition.System
{
    [DataContract()]
    public class PanelistData
    {
        public PanelistData()
        {
        }

        public PanelistData(int panelistId, string email)
        {
            this.PanelistId = panelistId;
            this.Email = email;
        }

        [DataMember]
        public int PanelistId { get; set; }

        [DataMember]
        public string Email { get; set; }        
    }
}
