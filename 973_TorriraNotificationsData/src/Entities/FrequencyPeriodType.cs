using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{

    /// <summary>
    /// Frequency period types are stored in here
    /// </summary>
    public class FrequencyPeriodType
    {
        /// <summary>
        /// Defines a named time unit for frequencies.
        /// </summary>
        public FrequencyPeriodType()
        {
            Frequencies = new List<Frequency>();
        }

        [Required]
        public int Id { get; set; } // Id (Primary key)

        /// <summary>
        /// Unit name, at most 10 characters.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(10)]
        [StringLength(10)]
        public string PeriodType { get; set; } // PeriodType (length: 10)

        /// <summary>
        /// Length of one unit in minutes, multiplied by a frequency's PeriodQty to get its
        /// interval; for example 3 periods of 60 minutes is 180 minutes.
        /// </summary>
        [Required]
        public int ValueInMinutes { get; set; } // ValueInMinutes

        // Reverse navigation
        public virtual ICollection<Frequency> Frequencies { get; set; } // Frequency.FK_FrequencyPeriodType_Frequency_PeriodTypeId
    }

}
