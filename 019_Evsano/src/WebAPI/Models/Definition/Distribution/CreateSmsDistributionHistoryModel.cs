namespace Evsano.WebAPI.Models.Definition.Distribution
{
    using global::System.ComponentModel;
    using global::System.ComponentModel.DataAnnotations;
    using global::System.Runtime.Serialization;
    using Attributes;

    /// <summary>
    /// Record of one SMS delivery attempt. RespondentId accepts 0 because its range starts at zero.
    /// A value type marked Required cannot be missing once deserialized, so DataMember IsRequired
    /// is what rejects an omitted member. Reason stays optional and is meant for failed deliveries.
    /// </summary>
    [DataContract]
    public class CreateSmsDistributionHistoryModel
    {
        /// <summary>
        /// The ID of the recipient respondent.
        /// </summary>
        [Required]
        [Description("The ID of the recipient respondent.")]
        [Range(0, int.MaxValue)]
        [DataMember(IsRequired = true)]
        public int RespondentId { get; set; }

        /// <summary>
        /// The recipient phone number.
        /// </summary>
        [Required]
        [Description("The recipient phone number.")]
        [PhoneValidation]
        [DataMember(IsRequired = true)]
        public string RecipientPhone { get; set; }

        /// <summary>
        /// The delivery status.
        /// </summary>
        [Required]
        [Description("The delivery status.")]
        [DataMember(IsRequired = true)]
        public CreateSmsDistributionHistoryStatus Status { get; set; }

        /// <summary>
        /// Optional error message provided when the recipient has not been delivered successfully.
        /// </summary>
        [Description("Optional error message provided when the recipient has not been delivered successfully.")]
        [DataMember]
        public string Reason { get; set; }
}
}
