/*
 * A serializable record of plain auto-properties with no behaviour of its own: vendor, request and
 * response text, an integer response code, error text and a non-nullable DateTime.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Runtime.Serialization;
    
    [DataContract(IsReference=true)]
    public partial class TextAnalyticsVendorLog
    {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual string Vendor { get; set; }
        [DataMember]
        public virtual string Request { get; set; }
        [DataMember]
        public virtual int ResponseCode { get; set; }
        [DataMember]
        public virtual string Response { get; set; }
        [DataMember]
        public virtual string Error { get; set; }
        [DataMember]
        public virtual System.DateTime DateTime { get; set; }
    }
}
