/*
 * Declares the respondent record together with pin and area-code time-zone records, all as
 * property bags. Only Respondent does any work: its constructor gives a new respondent explicit
 * starting values, and any code that fills in fields later overwrites them. Pin and AreaCodeTz
 * have empty constructors, so their members start at null, 0 or DateTime.MinValue.
 */
using System;
using Torrira.Common.DateAndTime;

namespace Torrira.DTS.Importation
{
    internal class Respondent
    {
        #region "Properties"
        public string ResRespondent { get; set; }
        public int? ResLanguage { get; set; }
        public int? ResTimeZone { get; set; }
        public DateTime? ResCallbackDate { get; set; }
        public string ResIntervCall { get; set; }
        public int ResTimeSlot { get; set; }
        public int? ResCallCount { get; set; }
        public DateTime? ResLastCallDate { get; set; }
        public string ResVersion { get; set; }
        public int? ResPriority { get; set; }
        public short? ResCompleted { get; set; }
        public short? ResConfidPhone { get; set; }
        public decimal? ResSeed { get; set; }
        public string ResPhone { get; set; }
        public string ResCodeResult { get; set; }
        public int? ResWaveNo { get; set; }
        public short? ResBlocked { get; set; }
        public short? ResCompPredictive { get; set; }
        public short? ResCall { get; set; }
        public short? ResMonitored { get; set; }
        public int? ResLastCompQuest { get; set; }
        public DateTime? ResPreviousCallDate { get; set; }
        public int? ResWaveImportNo { get; set; }
        public int ProjectId { get; set; }
        public int? CollectMode { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? Modified { get; set; }
        public int? PanelistId { get; set; }
        public string Location { get; set; }
        public int ResActive { get; set; }
        public int DialingMode { get; set; }
        public short RestrictionOverride { get; set; }
        public int IntLevel { get; set; }
        public string ResNextIntervCall { get; set; }
        public short? CyclePhoneNumber { get; set; }
        public int? ManualDialing { get; set; }
        #endregion

        /// <summary>
        /// Members not assigned here keep language defaults. ResTimeSlot, ProjectId, ResActive,
        /// IntLevel and RestrictionOverride start at 0, while ResPriority, ResSeed, ResConfidPhone
        /// and the other unassigned nullables stay null.
        /// </summary>
        public Respondent()
        {
            this.ResPhone = null;
            this.ResCodeResult = null;
            // ResIntervCall starts as an empty string while ResNextIntervCall starts as null, so a
            // null check treats the two differently.
            this.ResIntervCall = "";
            this.ResVersion = null;
            this.ResNextIntervCall = null;
            // ResCallCount is set to 0 rather than left null, so adding to it works on a new
            // respondent.
            this.ResCallCount = 0;
            // The callback date is the value returned by Tools.EmptyDateTime() plus one day, not
            // null, so readers of a new respondent always get a concrete date.
            this.ResCallbackDate = Torrira.Common.DateAndTime.Tools.EmptyDateTime().AddDays(1);
            // ResBlocked starts at 1, while the other short flags set below start at 0.
            this.ResBlocked = 1;
            this.ResCompleted = 0;
            this.ResWaveNo = 0;
            this.ResCompPredictive = 0;
            this.ResMonitored = 0;
            this.CollectMode = 0;
            this.CyclePhoneNumber = 1;
            this.ManualDialing = null;
            this.ResTimeZone = 0;
            this.ResLanguage = 0;
            // DialingMode starts at -1, unlike the other numeric defaults here, which are 0.
            this.DialingMode = -1;
        }
    }
    internal class Pin
    {
        #region Properties

        public string ResRespondent { get; set; }
        public string RsPin { get; set; }
        public int ProjectId { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime Modified { get; set; }
        #endregion

        public Pin()
        {
        }
    }
    /// <summary>
    /// TimeZone here is a non-nullable int, while Respondent.ResTimeZone is nullable and defaults
    /// to 0.
    /// </summary>
    internal class AreaCodeTz
    {
        #region Properties
        public int Id { get; set; }
        public string Code { get; set; }
        public string Exchange { get; set; }
        public int TimeZone { get; set; }
        #endregion
        ///
        /// <summary>
        /// Initializes a new instance of <see cref="AreaCodeTz"/> class.
        /// </summary>
        /// 
        public AreaCodeTz()
        {
        }
    }
}
