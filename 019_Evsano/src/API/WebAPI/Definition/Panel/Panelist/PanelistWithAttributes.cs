using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Panel.Panelist
{
    /// <summary>
    /// PanelistWithAttributes
    /// </summary>
    [DataContract()]
    public class PanelistWithAttributes : Panelist
    {
        /// <summary>
        /// Attributes
        /// </summary>
        [DataMember()]
        [Description("Attributes of the panelist")]
        public IEnumerable<PanelistAttribute> Attributes { get; set; }
    }
}
