using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{
    /// <summary>
    /// Job that deletes older data will keep track when they run in here
    /// </summary>
    public class PurgeHistory
    {
        /// <summary>
        /// One row per purge job run for a client.
        /// </summary>
        [Required]
        public int Id { get; set; } // Id (Primary key)

        [Required]
        public int ClientId { get; set; } // ClientId

        /// <summary>
        /// Cut-off date used by that run for deleting older data.
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime DeleteCutOff { get; set; } // DeleteCutOff

        [Required]
        [DataType(DataType.DateTime)]
        public DateTime JobExecutionDate { get; set; } // JobExecutionDate
    }

}
