/*
 * Shapes a paged table response for JSON using the names aaData, sEcho, iTotalRecords and
 * iTotalDisplayRecords. The generic subclass keeps the rows in a typed TData, routes the base Data
 * property through it, and adds an additionalData dictionary.
 */
using Torrira.Resources.Translator;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;

namespace Torrira.Agent.UIHelper.DTO
{
    [DataContract]
    public class DataTableResult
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
    public class DataTableResult<T> : DataTableResult
    {
        [DataMember(Name = "aaData")]
        public override IEnumerable Data
        {
            // Data and TData share one store; assigning a value that is not an IEnumerable<T>
            // throws InvalidCastException.
            get { return (IEnumerable<T>)TData; }
            set { TData = (IEnumerable<T>)value; }
        }

        public IEnumerable<T> TData { get; set; }

        [DataMember(Name = "additionalData")]
        public Dictionary<string, object> AdditionalData { get; set; }

        /// <summary>
        /// The copy is shallow: the row list and the dictionary are new, but the elements and
        /// dictionary values are shared. A null TData makes the List constructor throw.
        /// </summary>
        public DataTableResult<T> Clone()
        {
            return new DataTableResult<T>()
            {
                Data = new List<T>(TData),
                Echo = this.Echo,
                TotalRecords = this.TotalRecords,
                TotalDisplayedRecords = this.TotalDisplayedRecords,
                AdditionalData = this.AdditionalData == null ? null : new Dictionary<string, object>(this.AdditionalData)
            };
        }
    }
}
