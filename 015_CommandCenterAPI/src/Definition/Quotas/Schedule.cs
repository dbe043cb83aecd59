/*
 * Defines three quota administration contracts: Schedule ties an action to a set of weekdays and a
 * time for a project, ImportStratumParams carries a strata file's name and text content with
 * import options, and StrataChanges pairs one patch action with a set of ids.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Quotas
{
    [DataContract]
    public class Schedule
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember, DataTableSearchable]
        public string Label { get; set; }

        [DataMember]
        public ScheduleAction Action { get; set; }

        /// <summary>
        /// There is one flag for each day, Day1 through Day7, so any combination of the seven days
        /// can be selected.
        /// </summary>
        [DataMember]
        public bool Day1 { get; set; }

        [DataMember]
        public bool Day2 { get; set; }

        [DataMember]
        public bool Day3 { get; set; }

        [DataMember]
        public bool Day4 { get; set; }

        [DataMember]
        public bool Day5 { get; set; }

        [DataMember]
        public bool Day6 { get; set; }

        [DataMember]
        public bool Day7 { get; set; }

        [DataMember]
        public DateTime Time { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public int ModifiedBy { get; set; }

        [DataMember]
        public DateTime ModifiedDate { get; set; }
    }

    [DataContract]
    public class ImportStratumParams
    {
        [DataMember]
        public int ProjectId { get; set; }
        /// <summary>
        /// The file is sent as a string rather than as bytes, so its whole content travels inside
        /// the serialized request.
        /// </summary>
        [DataMember]
        public string FileContent { get; set; }
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public int GlobalQuotas { get; set; }

        [DataMember]
        public bool EnableTrackingByPeriod { get; set; }
    }

    [DataContract]
    public class StrataChanges
    {
        [DataMember]
        public PatchActions Action { get; set; }
        /// <summary>
        /// Ids may be null or empty, and the single Action value is paired with the whole set
        /// rather than with each id on its own.
        /// </summary>
        [DataMember]
        public global::System.Collections.Generic.IEnumerable<int> Ids { get; set; }
    }

}
