using Evsano.API.Enums;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition
{
    /// <summary>
    /// Specific or expression value to filter cases
    /// </summary>
    [DataContract]
    public class CaseFilter
    {
        /// <summary>
        /// Id of the case filter.
        /// </summary>
        [DataMember]
        [Description("Id of the case filter.")]
        public int Id { get; set; }

        /// <summary>
        /// Filter for cases (records) whose current case result matches the result specified.
        /// </summary>
        [DataMember]
        [Description("Filter for cases (records) whose current case result matches the result specified.")]
        public List<DispositionCode> DispositionResults { get; set; }

        /// <summary>
        /// A non-nullable enum, so when a request omits it, it holds the enum's zero value, while
        /// the list filters stay null and UserId reads 0. This differs from the list filters, where
        /// an omitted value is distinguishable.
        /// </summary>
        [DataMember]
        public EmailStatus EmailStatus { get; set; }

        /// <summary>
        /// Same rule as EmailStatus: when omitted, it holds the SMSStatus zero value. CaseFilter is
        /// shared by EmailInvitation and SMSDistribution, so both status filters are present on
        /// either kind of distribution.
        /// </summary>
        [DataMember]
        public SMSStatus SMSStatus { get; set; }

        /// <summary>
        /// Filter within a start date and/or time, and end date and/or time.
        /// </summary>
        [DataMember]
        [Description("Filter within a start date and/or time, and end date and/or time.")]
        public LastActivityFilter LastActivity { get; set; }

        /// <summary>
        /// Filter cases according to their current language of survey session. The available 
        /// languages correspond to the Languages chosen in the Survey Settings.
        /// </summary>
        [DataMember]
        [Description("Filter cases according to their current language of survey session. The available languages correspond to the Languages chosen in the Survey Settings.")]
        public List<string> Languages { get; set; }

        /// <summary>
        /// Filter cases on the device used by the respondent.
        /// </summary>
        [DataMember]
        [Description("Filter cases on the device used by the respondent.")]
        public List<DeviceType> Devices { get; set; }

        /// <summary>
        /// Filter cases on the sample of the respondent.
        /// </summary>
        [DataMember]
        [Description("Filter cases on the sample of the respondent.")]
        public List<int> Samples { get; set; }

        /// <summary>
        /// Filter cases on the assigned CAPI user id
        /// </summary>
        [DataMember]
        [Description("Filter cases on the assigned CAPI user id")]
        public int UserId { get; set; }

        /// <summary>
        /// Filter using Torrira Online syntax i.e. discrete and or continuous expressions.
        /// </summary>
        [DataMember]
        [Description("Filter using Torrira Online syntax i.e. discrete and or continuous expressions.")]
        public string Expression { get; set; }
    }
}
