/*
 * Data contract returning panelist associations under a lowercase associations member, the same
 * shape as PanelistAssociationResult.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Evsano.API.WebAPI.Definition.Panel.Panelist;

namespace Evsano.API.WebAPI.Results
{
    [DataContract]
    public class UserPanelsResult
    {
        [DataMember]
        [Description("The state of the confirmation")]
        public IEnumerable<PanelistAssociation> associations { get; set; }
    }
}
