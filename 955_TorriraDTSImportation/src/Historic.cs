/*
 * Declares three plain record types for call history, historic answers and case action details.
 * They hold only auto-properties and empty constructors, so nothing here validates a value or
 * links one record to another. Respondent and call identifiers appear in more than one type, but
 * keeping them consistent is left to whatever code fills them in.
 */
using System;

namespace Torrira.DTS.Importation
{
    /// <summary>
    /// The empty constructor sets nothing, so non-nullable numbers start at 0, HisCallDate at
    /// DateTime.MinValue, and strings and nullable members at null.
    /// </summary>
    internal class Historic
    {

        public string HisRespondent { get; set; }
        public int HisCallNumber { get; set; }
        public string HisInterviewer { get; set; }
        public string HisResult { get; set; }
        public DateTime HisCallDate { get; set; }
        public int HisTimeSlot { get; set; }
        public int HisCallDuration { get; set; }
        public int HisDataType { get; set; }
        public string HisStartQuestion { get; set; }
        public string HisEndQuestion { get; set; }
        public short? HisMonitoring { get; set; }
        public int? HisDialerLine { get; set; }
        public int HisWait { get; set; }
        public int HisPause { get; set; }
        public string HisFileReference { get; set; }
        /// <summary>
        /// HisPreviousCallDate is nullable while HisCallDate is not, so only the previous date can
        /// be told apart from an unset value.
        /// </summary>
        public DateTime? HisPreviousCallDate { get; set; }
        public string HisLifeState { get; set; }
        public int? ProjectId { get; set; }
        public int? CollectMode { get; set; }
        public string HisPhone { get; set; }
        public int DialingMode { get; set; }
        public short LevelChanged { get; set; }
        public string Notes { get; set; }
        public int? RuleId { get; set; }
        public int? ExtRuleId { get; set; }
        public DateTime? NextCallBack { get; set; }
        public short IsImported { get; set; }
        public string HisCaseResult { get; set; }
        public int? A4SCallNumber { get; set; }
        public Historic()
        {
        }
    }
    /// <summary>
    /// Holds one historic answer. Respondent and CallId are the same kinds of values that Historic
    /// carries as HisRespondent and HisCallNumber.
    /// </summary>
    internal class HistoricResponse
    {
        public string Respondent { get; set; }
        public int CallId { get; set; }
        public string Question { get; set; }
        public long Matrix { get; set; }
        public int Mention { get; set; }
        public string Content { get; set; }
        public string OpenEnd { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime Modified { get; set; }
        ///
        /// <summary>
        /// Initializes a new instance of <see cref="HistoricResponse"/> class.
        /// </summary>
        public HistoricResponse()
        {
        }
    }
    /// <summary>
    /// A detail row for an action. The constructor sets nothing, so ActionId and ModifiedBy start
    /// at 0 and Modified at DateTime.MinValue.
    /// </summary>
    internal class CaseActionHistoryDetail
    {
        public int ActionId { get; set; }
        public string ActionDetailType { get; set; }
        public string CaseId { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime Modified { get; set; }

        public CaseActionHistoryDetail()
        {
        }
    }
}
