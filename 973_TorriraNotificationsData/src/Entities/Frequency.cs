using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{

    /// <summary>
    /// Frequency will be stored in here
    /// </summary>
    public class Frequency
    {
        /// <summary>
        /// A delivery rhythm defined per client, chosen by subscriptions.
        /// </summary>
        public Frequency()
        {
            SubscriberEventTypes = new List<SubscriberEventType>();
        }

        [Required]
        public int Id { get; set; } // Id (Primary key)

        [Required]
        public int ClientId { get; set; } // Client_Id

        /// <summary>
        /// Number of periods between deliveries, read together with the period type's length in
        /// minutes.
        /// </summary>
        [Required]
        public int PeriodQty { get; set; } // PeriodQty

        /// <summary>
        /// Points to the period type that gives the unit for PeriodQty.
        /// </summary>
        [Required]
        public int PeriodTypeId { get; set; } // PeriodTypeId

        // Reverse navigation
        public virtual ICollection<SubscriberEventType> SubscriberEventTypes { get; set; } // SubscriberEventType.FK_Frequency_SubscriberEventType_FrequencyId

        // Foreign keys

        /// <summary>
        /// Parent Client pointed by [Frequency].([ClientId]) (FK_Client_Frequency_Client_Id)
        /// </summary>
        public virtual Client Client { get; set; } // FK_Client_Frequency_Client_Id

        /// <summary>
        /// Parent FrequencyPeriodType pointed by [Frequency].([PeriodTypeId]) (FK_FrequencyPeriodType_Frequency_PeriodTypeId)
        /// </summary>
        public virtual FrequencyPeriodType FrequencyPeriodType { get; set; } // FK_FrequencyPeriodType_Frequency_PeriodTypeId
    }

}
