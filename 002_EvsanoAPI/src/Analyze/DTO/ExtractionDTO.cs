using System;
using Evsano.API.DTO;

namespace Evsano.API.Analyze.DTO
{
    /// <summary>
    /// Represent an extraction entry
    /// </summary>
    public class ExtractionDTO
    {
        //default constructor
        public ExtractionDTO()
        { }

        /// <summary>
        /// Extraction identifer
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name of the extraction
        /// </summary>
        [DataTableSearchable]
        public string Name { get; set; }

        /// <summary>
        /// the extraction status as string
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// the extraction status as enum
        /// </summary>
        public API.Enums.TaskStatus StatusEnum
        {
            get
            {
                // Enum.Parse throws on a null Status or on text that names no TaskStatus member,
                // and matching is case-sensitive, so Status must hold an exact member name before
                // this is read.
                return (API.Enums.TaskStatus)Enum.Parse(typeof(API.Enums.TaskStatus), Status);
            }
        }

        /// <summary>
        /// Type of the extraction
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Description of the extraction
        /// </summary>
        [DataTableSearchable]
        public string Description { get; set; }

        /// <summary>
        /// The schedule type value
        /// </summary>
        public int ScheduleTypeValue { get; set; }

        /// <summary>
        /// The last date the extraction was executed
        /// </summary>
        public DateTime? LastRun { get; set; }

        /// <summary>
        /// The next date the extraction will be executed
        /// </summary>
        public DateTime? NextRun { get; set; }

        /// <summary>
        /// The next date the extraction will be executed, null if status is not pending
        /// </summary>
        public DateTime? NextRunValue
        {
            get
            {
                // A next run is only reported for scheduled extractions (ScheduleTypeValue not
                // zero) that are still pending; any other status yields null even when NextRun is
                // set.
                if (this.ScheduleTypeValue != 0 && StatusEnum == API.Enums.TaskStatus.Pending)
                {
                    if (this.NextRun != null)
                    {
                        return this.NextRun.Value;
                    }
                }
                // Reaching here also reads StatusEnum whenever ScheduleTypeValue is non-zero, so
                // an unparsable Status throws rather than returning null.
                return null;
            }
        }

        /// <summary>
        /// The message returned by the service
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The date the extraction was created
        /// </summary>
        public DateTime? CreationDate { get; set; }

        /// <summary>
        /// Has history file
        /// </summary>
        public bool HasHistoryFile { get; set; }

        /// <summary>
        /// Has extraction history
        /// </summary>
        public bool HasExtractHistory { get; set; }
    }
}
