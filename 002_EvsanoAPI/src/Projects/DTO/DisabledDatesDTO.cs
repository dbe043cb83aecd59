/*
 * Wraps one non-nullable DateTime marking a single disabled calendar date.
 */
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class DisabledDatesDTO
    {
        [DataMember]
        public DateTime DisabledDate { get; set; }
    }
}
