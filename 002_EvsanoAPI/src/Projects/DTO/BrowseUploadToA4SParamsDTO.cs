/*
 * Request inputs holding an int day count and a case filter; the count reads 0 when the sender
 * leaves it out.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class BrowseUploadToA4SParamsDTO
    {
        [DataMember]
        public int NumberOfDaysInactiveBeforeRespondentAutoDelete { get; set; }

        [DataMember]
        public CaseFilterDTO CaseFilter { get; set; }
    }
}
