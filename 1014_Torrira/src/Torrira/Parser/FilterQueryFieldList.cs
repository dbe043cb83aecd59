/*
 * Produces SQL text for respondent queries. FilterQueryFieldList turns its settings into the
 * column list of a SELECT. A caller either passes a ready-made list, which ToSqlQueryFieldList
 * returns verbatim, or passes flags and a table name. From those flags the method writes
 * table-qualified columns in a fixed order. SupportClass, declared outside the namespace, supplies
 * a logical (zero-filling) right shift for signed int and long values.
 */
using System.Text;

class SupportClass
{
    /// <summary>
    /// Shifts right, filling with zeros instead of the sign bit. For negative input the arithmetic
    /// shift is corrected by adding 2 &lt;&lt; ~bits. Masked to five bits, ~bits is 31 - bits, so
    /// the addend is 2^(32 - bits), wrapping in the default unchecked context. Example: URShift(-2,
    /// 1) computes -1 + int.MinValue, which wraps to int.MaxValue. That has the same bits as
    /// 0xFFFFFFFE shifted right by one.
    /// </summary>
    public static int URShift(int number, int bits)
    {
        if (number >= 0)
            return number >> bits;
        else
            return (number >> bits) + (2 << ~bits);
    }
    /// <summary>
    /// Narrows the count to int before delegating; the int shift then uses only the low five bits
    /// of that count.
    /// </summary>
    public static int URShift(int number, long bits)
    {
        return URShift(number, (int)bits);
    }
    /// <summary>
    /// Same correction for 64 bits: masked to six bits, ~bits is 63 - bits, so 2L &lt;&lt; ~bits is
    /// 2^(64 - bits).
    /// </summary>
    public static long URShift(long number, int bits)
    {
        if (number >= 0)
            return number >> bits;
        else
            return (number >> bits) + (2L << ~bits);
    }
    public static long URShift(long number, long bits)
    {
        return URShift(number, (int)bits);
    }
} //End of the SupportClass for the C# language

namespace Torrira.Parser
{
    /// <summary>
    /// Describes which respondent columns a query selects and renders them as a comma-separated
    /// list for a SELECT clause.
    /// </summary>
    class FilterQueryFieldList
    {
        /// <summary>
        /// The first column is written without a separator and every later one with a leading ", ",
        /// so the list never starts or ends with a comma.
        /// </summary>
        const string SQL_SELECT_FIELD_FIRST = "{0}.{1}" ;
        const string SQL_SELECT_FIELD_ADD = ", {0}.{1}";

        public bool IdOnly { get; private set; }
        public bool SortBySeed { get; private set; }
        public int QuestionCount { get; private set; }
        public bool ResolveIntervCallName { get; private set; }
        public string TableName { get; private set; }
        public string ExplicitQueryFieldList { get; private set; }
        public string NotInQuotaIds { get; set; }
        public int ExcludeQuotaId { get; set; }

        public FilterQueryFieldList(bool idOnly, bool sortBySeed, int questionCount, string tableName = ("Respondent"))
        {
            this.IdOnly = idOnly;
            this.SortBySeed = sortBySeed;
            this.QuestionCount = questionCount;
            // The computed ResIntervCallName column is requested only when questionCount is zero.
            this.ResolveIntervCallName = questionCount == 0;
            this.TableName = tableName;
        }

        /// <summary>
        /// Wraps a caller-supplied column list and sets the flags to their id-only values.
        /// ToSqlQueryFieldList returns fieldList unchanged whenever it is non-empty.
        /// </summary>
        public FilterQueryFieldList(string fieldList)
        {
            this.IdOnly = true;
            this.SortBySeed = false;
            this.QuestionCount = 0;
            this.ResolveIntervCallName = false;
            this.TableName = string.Empty;
            this.ExplicitQueryFieldList = fieldList;
        }

        public string ToSqlQueryFieldList()
        {
            if (!string.IsNullOrEmpty(this.ExplicitQueryFieldList))
            {
                return this.ExplicitQueryFieldList;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                // ResRespondent is always the first column, so an id-only list without seed
                // sorting is just TableName.ResRespondent.
                sb.AppendFormat(SQL_SELECT_FIELD_FIRST, this.TableName, "ResRespondent");

                if (!this.IdOnly)
                {
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResLanguage");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResTimeZone");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResCallBackDate");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResIntervCall");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResTimeSlot");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResCallCount");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResLastCallDate");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResVersion");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResPriority");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResCompleted");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResConfidPhone");
                }

                // ResSeed is added either as part of the full list or so results can be sorted by
                // it. With IdOnly true, SortBySeed true and the default table, the result is
                // "Respondent.ResRespondent, Respondent.ResSeed".
                if (this.IdOnly == false || this.SortBySeed == true)
                {
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResSeed");
                }

                if (!this.IdOnly)
                {
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResPhone");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResCodeResult");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResWaveNo");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResBlocked");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResCompPredictive");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResCall");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResMonitored");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResLastCompQuest");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResPreviousCallDate");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResWaveImportNo");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "projectId");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "collectmode");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "modifiedBy");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "modified");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "panelistid");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "ResActive");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "Location");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "DialingMode");
                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "Location");
					// Adds a computed ResIntervCallName column. When ResIntervCall is numeric, its
					// [Name] is looked up by k_id in tblObjects_View. Otherwise, or when that
					// lookup returns no row, IsNull yields an empty string.
					if(this.ResolveIntervCallName)
					{
						sb.Append(", IsNull(CASE WHEN (ISNUMERIC(ResIntervCall) = 1) THEN (SELECT [Name] FROM tblObjects_View tblobj WHERE k_id = ResIntervCall) ELSE '' END,'') as ResIntervCallName");
					}

                    sb.AppendFormat(SQL_SELECT_FIELD_ADD, this.TableName, "RestrictionOverride");
                }

                return sb.ToString();
            }
        }
    }
}
