/*
 * Data contract that carries a transaction message and a source id, each exposed as a described
 * data member for API serialization.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.WebAPI.Models.Definition.Panel.Panelist
{
    [DataContract]
    public class PanelistResetPoints
    {
        /// <summary>
        /// Transactional message
        /// </summary>
        [DataMember]
        [Description("The transaction message")]
        public string Message
        {
            get; set;
        }
        /// <summary>
        /// Source Id
        /// </summary>
        [DataMember]
        [Description("Source Id for the transaction")]
        public int SourceId
        {
            // Neither member is marked IsRequired, so an omitted SourceId stays at the int default
            // of 0.
            get; set;
        }
    }
}
