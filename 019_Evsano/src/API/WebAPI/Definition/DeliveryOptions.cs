using Evsano.API.Enums;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition
{
    /// <summary>
    /// Defined the email batch delivery options.
    /// </summary>
    [DataContract]
    public class DeliveryOptions
    {
        /// <summary>
        /// Delivery throughput.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Determine whether all the emails will be sent at once or in batch.")]
        public DeliveryThroughput DeliveryThroughput { get; set; }

        /// <summary>
        /// Size of the email batch.
        /// </summary>
        [DataMember]
        [Range(0,int.MaxValue)]
        [Description("Size of the email batch that will be sent. (Require DeliveryThroughput = Batch)")]
        public int BatchSize { get; set; }

        /// <summary>
        /// Delay between batches in minutes.
        /// </summary>
        [DataMember]
        [Range(0,int.MaxValue)]
        [Description("Delay between sent batches. (in minute) (Require DeliveryThroughput = Batch)")]
        public int BatchWaiting { get; set; }
    }
}
