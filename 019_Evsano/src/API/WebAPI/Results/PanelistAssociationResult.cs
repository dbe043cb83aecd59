/*
 * Data contract wrapping panelist associations; DataMember sets no Name, so the lowercase property
 * name is also the serialized member name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evsano.API.WebAPI.Definition.Panel.Panelist;
using System.ComponentModel;

namespace Evsano.API.WebAPI.Results
{
    [DataContract]
    public class PanelistAssociationResult
    {
        [DataMember]
        [Description("All associations of corresponding panelists")]
        public IEnumerable<PanelistAssociation> associations { get; set; }
    }
}
