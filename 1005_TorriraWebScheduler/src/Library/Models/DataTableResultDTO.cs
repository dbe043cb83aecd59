/*
 * Holds one page of table results for data-contract serialization, which emits the properties as
 * aaData, sEcho, iTotalRecords and iTotalDisplayRecords instead of their C# names.
 */
using System.Collections;
using System.Runtime.Serialization;

namespace Torrira.WebScheduler.Library.Models 
{
    [DataContract]
    public class DataTableResultDTO
    {
        [DataMember(Name = "aaData")]
        public virtual IEnumerable Data { get; set; }

        [DataMember(Name = "sEcho")]
        public int Echo { get; set; }

        [DataMember(Name = "iTotalRecords")]
        public int TotalRecords { get; set; }

        [DataMember(Name = "iTotalDisplayRecords")]
        public int TotalDisplayedRecords { get; set; }
    }
}
