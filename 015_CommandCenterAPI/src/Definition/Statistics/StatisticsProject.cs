/*
 * Gathers one project's statistics into a single data contract. It covers identity and folder
 * placement, case and completion counts with optional objective and projections, and time figures
 * and date range. It also holds the enabled channel flags, web survey and sample settings, module
 * and session counts, and MarketSight publishing state.
 */
using System;
using System.Runtime.Serialization;
using System.Web;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.Statistics
{
    [DataContract]
    public class StatisticsProject
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int DatabaseId { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public int FolderId { get; set; }
        [DataMember]
        public string FolderName { get; set; }
        [DataMember]
        public int FolderStatus { get; set; }
        [DataMember]
        public int Cases { get; set; }
        [DataMember]
        public int? Objective { get; set; }
        [DataMember]
        public int Completed { get; set; }
        /// <summary>
        /// Remaining and ETBC are stored values like the rest; nothing here computes them from
        /// Objective or Completed, so the sender must fill them consistently.
        /// </summary>
        [DataMember]
        public int? Remaining { get; set; }
        [DataMember]
        public int? ETBC { get; set; }
        [DataMember]
        public int FreshSample { get; set; }
        [DataMember]
        public int CallBacks { get; set; }
        /// <summary>
        /// The hour figures are nullable decimals, so null means no figure and set values avoid
        /// binary floating-point rounding.
        /// </summary>
        [DataMember]
        public decimal? SpentHours { get; set; }
        [DataMember]
        public decimal? EstimatedHoursLeft { get; set; }
        [DataMember]
        public decimal? AverageTime { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Each channel flag is an independent bool, so any combination, including none enabled,
        /// can be sent.
        /// </summary>
        [DataMember]
        public bool EnableCATI { get; set; }
        [DataMember]
        public bool EnableCAPI { get; set; }
        [DataMember]
        public bool EnableCAWI { get; set; }
        [DataMember]
        public bool EnableA4S { get; set; }
        [DataMember]
        public bool EnablePronto { get; set; }
        [DataMember]
        public bool EnableManual { get; set; }
        [DataMember]
        public int WebSurveyId { get; set; }
        [DataMember]
        public string SampleAssignmentMode { get; set; }
        [DataMember]
        public int ModulesCount { get; set; }
        [DataMember]
        public int ActiveSessions { get; set; }
        [DataMember]
        public bool PublishInMarketSight { get; set; }
        /// <summary>
        /// The MarketSight dataset id and the two MarketSight flags are separate members, with no
        /// link between them enforced here.
        /// </summary>
        [DataMember]
        public string MarketSightDatasetId { get; set; }
        [DataMember]
        public bool IsLinkedToMarketSight { get; set; }
        [DataMember]
        public int RootFolderId { get; set; }
    }
}
