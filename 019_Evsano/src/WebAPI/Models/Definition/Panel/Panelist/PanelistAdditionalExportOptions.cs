namespace Evsano.WebAPI.Models.Definition.Panel.Panelist
{
    using global::System.ComponentModel;
    using global::System.Runtime.Serialization;

    /// <summary>
    /// Opt-in extra columns for a panelist export. Every flag is a bool that defaults to false, so
    /// an omitted flag, or a null options object, adds no column. Most flags request computed
    /// counts or elapsed days instead of stored attributes. ConvertToAge replaces the date of birth
    /// with an age, and ConvertToLabels replaces codes with their labels.
    /// </summary>
    [DataContract]
    public class PanelistAdditionalExportOptions
    {
        /// <summary>
        /// Convert DOB to Age
        /// </summary>
        [DataMember]
        [Description("Convert DOB to Age")]
        public bool ConvertToAge { get; set; }

        /// <summary>
        /// Convert Codes to Labels
        /// </summary>
        [DataMember]
        [Description("Convert Codes to Labels")]
        public bool ConvertToLabels { get; set; }

        /// <summary>
        /// Days since last completion
        /// </summary>
        [DataMember]
        [Description("Days since last completion")]
        public bool DaysSinceCompletion { get; set; }

        /// <summary>
        /// Days since last email sent
        /// </summary>
        [DataMember]
        [Description("Days since last email sent")]
        public bool DaysSinceLastEmail { get; set; }

        /// <summary>
        /// Days since last activity
        /// </summary>
        [DataMember]
        [Description("Days since last activity")]
        public bool DaysSinceLastActivity { get; set; }

        /// <summary>
        /// Days since last sampled
        /// </summary>
        [DataMember]
        [Description("Days since last sampled for a survey")]
        public bool DaysSinceLastSampled { get; set; }

        /// <summary>
        /// Number of surveys panelist has been sampled for
        /// </summary>
        [DataMember]
        [Description("Number of surveys panelist has been sampled for")]
        public bool NumberOfSamples { get; set; }

        /// <summary>
        /// Number of completed surveys
        /// </summary>
        [DataMember]
        [Description("Number of completed surveys")]
        public bool NumberOfCompletedSurveys { get; set; }

        /// <summary>
        /// Number of participated surveys
        /// </summary>
        [DataMember]
        [Description("Number of participated surveys")]
        public bool NumberOfParticipations { get; set; }

        /// <summary>
        /// Number of emails sent
        /// </summary>
        [DataMember]
        [Description("Number of emails sent")]
        public bool NumberOfEmailsSent { get; set; }

        /// <summary>
        /// Number of SMS sent
        /// </summary>
        [DataMember]
        [Description("Number of SMS sent")]
        public bool NumberOfSmsSent { get; set; }

    }
}
