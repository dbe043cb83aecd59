/*
 * Shapes a data table reply for data-contract serialization under the member names aaData, sEcho,
 * iTotalRecords and iTotalDisplayRecords, with a generic subclass that adds typed rows and a
 * dictionary of extra values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.DTO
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

    [DataContract]
    public class DataTableResultDTO<T> : DataTableResultDTO
    {
        [DataMember(Name = "aaData")]
        public override IEnumerable Data { get => this.TData; set => this.TData = (IEnumerable<T>)value; }
        public IEnumerable<T> TData { get; set; }
        [DataMember(Name = "additionalData")]
        public Dictionary<string, object> AdditionalData { get; set; }

        public void AddAdditionalData(string key, object value)
        {
            // The dictionary is created on first use; adding a key that is already present throws
            // ArgumentException.
            if(this.AdditionalData == null) { this.AdditionalData = new Dictionary<string, object>(); }
            this.AdditionalData.Add(key, value);
        }
    }
}
