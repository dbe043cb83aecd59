/*
 * Groups the small model and helper types that the survey engine passes around. These include
 * settings shapes for disabled dates, termination, report options and SQL result mapping,
 * per-respondent display orders and randomization records, and upload and token data.
 * DateTimeAnswerConverter holds the real logic. It reads the question's Type, DateFormat and
 * TimeFormat settings, parses answer strings through TryParseDate against a broad list of fallback
 * formats, and turns the result into a day count or a clock value measured from the start of 1980.
 * Its static helpers also build the output format string and reformat stored values for data
 * files.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API.SurveyEngine
{
    /// <summary>
    /// Describes dates to disable as weekday names, single date strings and start/end ranges; all
    /// values stay as strings, and no format is checked here.
    /// </summary>
    public class DisabledDatesDefinition
    {
        public List<string> Weekdays { get; set; }
        public List<string> Dates { get; set; }
        public List<RangeDefinition> Ranges { get; set; }
    }

    public class RangeDefinition
    {
        public string Start { get; set; }
        public string End { get; set; }
    }

    public class ErrorMessageCollection : Dictionary<MessageCodeType, string>
    {
        /// <summary>
        /// Returns the message for code, or null when the code has no entry, instead of throwing
        /// the way the indexer does.
        /// </summary>
        public string GetErrorMessage(MessageCodeType code)
        {
            string result = null;
            this.TryGetValue(code, out result);
            return result;
        }
    }

    /// <summary>
    /// Describes how a survey ends: an action with its value, plus optional message, disposition
    /// and title codes; Title holds literal text next to TitleCode.
    /// </summary>
    public class Termination
    {
        public TerminationActions Action { get; set; }

        public String Value { get; set; }

        public MessageCodeType? MessageCode { get; set; }

        public DispositionCode? DispositionCode { get; set; }

        public MessageCodeType? TitleCode { get; set; }

        public String Title { get; set; }
    }

    /// <summary>
    /// Records, for one matrix, the order in which variables and choices were shown to a
    /// respondent, together with the positions drawn by question, variable and block randomization;
    /// Matrix is fixed at construction and the lists start empty.
    /// </summary>
    public class RespondentDisplayOrder
    {
        public int Matrix { get; private set; }
        public List<VariableDisplayedOrder> Variables { get; private set; } = new List<VariableDisplayedOrder>();
        public List<ChoiceDisplayedOrder> Choices { get; private set; } = new List<ChoiceDisplayedOrder>();
        public List<QuestionRandomization> QuestionRandomizations { get; } = new List<QuestionRandomization>();
        public List<VariableRandomization> VariableRandomizations { get; } = new List<VariableRandomization>();
        public BlockRandomization BlockRandomization { get; set; }

        public RespondentDisplayOrder(int matrix)
        {
            this.Matrix = matrix;
        }

        public IEnumerable<string> GetChoicesUniqueVariableNames()
        {
            // Distinct variable names among Choices in first-seen order; several choices of one
            // variable collapse to a single name.
            return this.Choices.Select(c => c.VariableName).Distinct();
        }
    }

    public class VariableDisplayedOrder
    {
        public string VariableName { get; set; }
        public int Position { get; set; }
        public int RelativePosition { get; set; }
    }

    public class ChoiceDisplayedOrder
    {
        public string VariableName { get; set; }
        public string ChoiceCode { get; set; }
        public int Position { get; set; }
        public int RelativePosition { get; set; }
    }

    /// <summary>
    /// Immutable pair of block id and drawn position; unlike the question and variable lists,
    /// RespondentDisplayOrder holds at most one.
    /// </summary>
    public class BlockRandomization
    {
        public BlockRandomization(int blockId, int position)
        {
            this.BlockId = blockId;
            this.Position = position;
        }
        public int BlockId { get; }
        public int Position { get; }
    }

    public class QuestionRandomization
    {
        public QuestionRandomization(int questionId, int position)
        {
            this.QuestionId = questionId;
            this.Position = position;
        }
        public int QuestionId { get; }
        public int Position { get; }
    }

    public class VariableRandomization
    {
        public VariableRandomization(string variableName, int position)
        {
            this.VariableName = variableName;
            this.Position = position;
        }
        public string VariableName { get; }
        public int Position { get; }
    }

    public class AnswersReportOptions
    {
        public string Language { get; set; }
        public bool DisplayImages { get; set; }
        public bool DisplayChoiceValues { get; set; }
        public bool DisplayChoiceLabels { get; set; }
        public bool DisplayChoiceImages { get; set; }
        public bool DisplayOpenEnds { get; set; }
        public bool DisplayMentionNumbers { get; set; }
        public bool DisplayBlocks { get; set; }
        public bool DisplayPageBreaks { get; set; }
        public bool GroupLoopsByQuestion { get; set; }
        public string NpsFeedbackQuestion { get; set; }
        public string NpsFeedbackVariable { get; set; }

        /// <summary>
        /// Leaves every flag false and every string null.
        /// </summary>
        public AnswersReportOptions() { }

        /// <summary>
        /// Sets the report defaults: images, choice labels, choice images and open ends are on,
        /// while choice values, page breaks, blocks and loop grouping are off.
        /// DisplayMentionNumbers and the NPS fields keep false and null.
        /// </summary>
        public AnswersReportOptions(string language)
        {
            this.Language = language;
            this.DisplayImages = true;
            this.DisplayChoiceValues = false;
            this.DisplayChoiceLabels = true;
            this.DisplayChoiceImages = true;
            this.DisplayOpenEnds = true;
            this.DisplayPageBreaks = false;
            this.DisplayBlocks = false;
            this.GroupLoopsByQuestion = false;
        }
    }

    public class CompiledClientSideLogic
    {
        /// <summary>
        /// HasLogic becomes true as soon as Variables is read, because that getter creates the list
        /// lazily; setting Conditions alone leaves it false.
        /// </summary>
        public bool HasLogic { get { return variables != null; } }
        public SkipLogicSyntaxType SyntaxType { get; set; }
        public string Conditions { get; set; }
        public List<string> Variables { get { if (variables == null) { variables = new List<string>(); } return variables; } }

        private List<string> variables;
    }

    public class ActionExecuteSQLResultMapping
    {
        public List<VariableResultMap> Mapping { get; set; }
        public ActionExecuteSQLResultMapping()
        {
            Mapping = new List<VariableResultMap>();
        }

        /// <summary>
        /// False for an empty list; throws if Mapping has been set to null after construction.
        /// </summary>
        public bool HasMappingDefined { get { return Mapping.Count > 0; } }

        /// <summary>
        /// VariableResultMap is a struct, so an item read from Mapping is a copy; to change an
        /// entry, write a new value back into the list.
        /// </summary>
        public struct VariableResultMap
        {
            public int Index { get; set; }
            public string VariableName { get; set; }
            public string ResultName { get; set; }
        }
    }

    public class FileUploadInfo
    {
        public String FileName { get; set; }

        public String MimeType { get; set; }

        /// <summary>
        /// Size is in bytes, since the KB and MB properties divide by 1024 once and twice
        /// (3,145,728 gives 3072 KB and 3 MB); those derived values are JsonIgnore'd, so only Size
        /// is serialized.
        /// </summary>
        public Int32 Size { get; set; }

        /// <summary>
        /// Gets the Size in kataoctets
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public float SizeKB { get { return (float)this.Size / 1024.0f; } }

        /// <summary>
        /// Gets the Size in megaoctets
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public float SizeMB { get { return this.SizeKB / 1024.0f; } }
    }

    public class Distribution
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public byte Type { get; set; }

        /// <summary>
        /// Resolves the type name based on its int value
        /// </summary>
        /// <returns></returns>
        public string TypeName
        {
            get
            {
                // Casts the stored byte to DistributionType; a byte with no named member prints as
                // its digits instead of a name.
                return ((DistributionType)this.Type).ToString();
            }
        }
    }

    public class PanelistDataDefinition
    {
        public PanelistDataDefinition()
        {
            this.PanelistDatas = new List<PanelistData>();
        }

        public List<PanelistData> PanelistDatas { get; set; }

        public class PanelistData
        {
            public string AttributeName { get; set; }
            public QuestionActionValueType ValueType { get; set; }
            public string Value { get; set; }
            
        }
    }

    public class InvalidStratum : Stratum
    {
        /// <summary>
        /// Passes the id with an empty string and three zeros to the Stratum constructor.
        /// </summary>
        public InvalidStratum(int id) : base(id, "", 0, 0, 0) { }
    }

    public class SurveyToken
    {
        public int ClientId { get; set; }
        public int SurveyId { get; set; }
        public int InvitationId { get; set; }
        public int DistributionId { get; set; }
        public string Pin { get; set; }
        public int RespondentId { get; set; }
        public string SocialMediaTitle { get; set; }

        public SurveyToken() { }

        /// <summary>
        /// The last parameter has the same name as the property, so the this. prefix is what makes
        /// the assignment target the property.
        /// </summary>
        public SurveyToken(int clientId, int surveyid, int invitationId, int distributionId, string pin, int respondentId, string SocialMediaTitle)
        {
            this.ClientId = clientId;
            this.SurveyId = surveyid;
            this.InvitationId = invitationId;
            this.DistributionId = distributionId;
            this.Pin = pin;
            this.RespondentId = respondentId;
            this.SocialMediaTitle = SocialMediaTitle;
        }
    }

    /// <summary>
    /// Converts answers of a date-typed variable into DateTime values or integer codes, using the
    /// Type, DateFormat and TimeFormat settings of the variable's question.
    /// </summary>
    public class DateTimeAnswerConverter
    {
        private Entities.IQuestion question;
        private Entities.IVariable variable;

        public DateTimeAnswerConverter(Entities.IVariable variable)
        {
            // Rejects non-date variables up front, so later calls can rely on the question's date
            // settings; the question is captured once here.
            if (variable.DataTypeEnum != VariableDataType.Date)
            {
                throw new InvalidCastException("Cannot convert this variable to date because it is not a datetime value");
            }

            this.variable = variable;
            this.question = variable.Question;
        }

        /// <summary>
        /// Converts given mention to a datetime value
        /// </summary>
        /// <param name="mention"></param>
        /// <returns></returns>
        public DateTime? ConvertAnswerToDateTime(Mention mention)
        {
            // Fills the parts the answer lacks from the current date and time. For example, a
            // Month answer of 3 keeps today's year and day, and an impossible result such as day
            // 31 in a 30-day month ends up as null.
            return ConvertValue(mention.Value, DateTime.Now);
        }

        /// <summary>
        /// Converts given mention in integer format understood by torrira parser (days since 1st january 1980, HHmm, hours or minutes)
        /// </summary>
        /// <param name="mention"></param>
        /// <returns></returns>
        public long ConvertAnswerToTorriraParserDateFormat(Mention mention)
        {
            string type = GetSetting<string>("Type");

            // Uses the start of 1980 as the base so that missing parts fall on the same origin the
            // day count below is measured from.
            DateTime? value = ConvertValue(mention.Value, new DateTime(1980, 1, 1));

            long intValue = 0;

            if (value.HasValue)
            {
                switch (type)
                {
                    case "DateTime":
                    case "Date":
                    case "Year":
                    case "Month":
                    case "Day":
                        // Number of days elapsed since 1st january 1980 representing the date
                        DateTime startDate = new DateTime(1980, 1, 1);
                        // Days since the start of 1980, counted from 1, so that first day is 1 and
                        // a date ten days later gives 11.
                        intValue = (long)((value.Value - startDate).Days) + 1;
                        break;
                    case "Time":
                        // HHmm representing the time
                        intValue = long.Parse(value.Value.ToString("HHmm"));
                        break;
                    case "Hours":
                        // Hours elapsed since 0h00 representing the time
                        intValue = (long)value.Value.Hour;
                        break;
                    case "Minutes":
                        // Minute of the hour representing the time
                        intValue = (long)value.Value.Minute;
                        break;
                }
            }

            // Stays 0 when the value could not be converted or Type is none of the listed names.
            return intValue;
        }

        /// <summary>
        /// Returns the setting in the variable's question whose name is specified
        /// </summary>
        /// <param name="settingName"></param>
        /// <returns></returns>
        private T GetSetting<T>(string settingName)
        {
            return question.GetSetting<T>(settingName);
        }

        private DateTime? ConvertValue(string value, DateTime defaultDate)
        {
            // Any exception, whether from reading a setting or from building an impossible date,
            // is swallowed and reported as null, and an unknown Type also gives null.
            try
            {
                string type = this.GetSetting<string>("Type");

                switch (type)
                {
                    // These three pass DateTime.MinValue as the default, so an unparsable answer
                    // comes back as MinValue rather than null.
                    case "DateTime": return ConvertDateTimeValue(value);
                    case "Date": return ConvertDateValue(value);
                    case "Time": return ConvertTimeValue(value);
                    case "Year": return ConvertYearValue(value, defaultDate);
                    case "Month": return ConvertMonthValue(value, defaultDate);
                    case "Day": return ConvertDayValue(value, defaultDate);
                    case "Hours": return ConvertHourValue(value, defaultDate);
                    case "Minutes": return ConvertMinuteValue(value, defaultDate);
                    default: return null;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        private DateTime ConvertDateTimeValue(string value)
        {
            string dateFormat = this.GetSetting<string>("DateFormat");
            string timeFormat = this.GetSetting<string>("TimeFormat");

            return TryParseDate(value, "DateTime", dateFormat, timeFormat, DateTime.MinValue);
        }

        private DateTime ConvertDateValue(string value)
        {
            string dateFormat = this.GetSetting<string>("DateFormat");

            return TryParseDate(value, "Date", dateFormat, null, DateTime.MinValue);
        }

        private DateTime ConvertTimeValue(string value)
        {
            string timeFormat = this.GetSetting<string>("TimeFormat");

            return TryParseDate(value, "Time", null, timeFormat, DateTime.MinValue);
        }

        private DateTime ConvertYearValue(string value, DateTime defaultDate)
        {
            int year;

            if (int.TryParse(value, out year))
            {
                // Keeps the month and day of defaultDate; a year outside 1 to 9999, or 29 February
                // on a non-leap year, throws and becomes null in ConvertValue.
                return new DateTime(year, defaultDate.Month, defaultDate.Day);
            }

            return defaultDate;
        }

        private DateTime ConvertMonthValue(string value, DateTime defaultDate)
        {
            int month;

            // Accepts only 1 to 12; anything else returns defaultDate unchanged.
            if (int.TryParse(value, out month) && month > 0 && month < 13)
            {
                return new DateTime(defaultDate.Year, month, defaultDate.Day);
            }

            return defaultDate;
        }

        private DateTime ConvertDayValue(string value, DateTime defaultDate)
        {
            int day;

            // Accepts 1 to 31, but a day beyond the default month's length throws in the
            // constructor.
            if (int.TryParse(value, out day) && day > 0 && day < 32)
            {
                return new DateTime(defaultDate.Year, defaultDate.Month, day);
            }

            return defaultDate;
        }

        private DateTime ConvertHourValue(string value, DateTime defaultDate)
        {
            int hour;

            // Accepts 0 to 24 and adds the hours to defaultDate rather than replacing its hour, so
            // with DateTime.Now the result is shifted from the current time.
            if (int.TryParse(value, out hour) && hour >= 0 && hour <= 24)
            {
                return defaultDate.AddHours(hour);
            }

            return defaultDate;
        }

        private DateTime ConvertMinuteValue(string value, DateTime defaultDate)
        {
            int minute;

            // Adds 0 to 59 minutes to defaultDate in the same additive way.
            if (int.TryParse(value, out minute) && minute >= 0 && minute < 60)
            {
                return defaultDate.AddMinutes(minute);
            }

            return defaultDate;
        }

        /// <summary>
        /// Fallback date patterns, tried after the question's own format. The parse is exact and
        /// culture-invariant, and the first pattern that matches wins, so a string that fits both
        /// dd/MM/yyyy and MM/dd/yyyy is read day first.
        /// </summary>
        protected readonly static string[] DATE_FORMATS = new[] { "yyyy-MM-dd", "yy-MM-dd", "dd/MM/yyyy", "dd/MM/yy", "d/M/yy", "MM/dd/yyyy", "MM/dd/yy", "dd.MM.yyyy", "yyyyMMdd", "MMddyyyy", "MM-dd-yyyy" };
        /// <summary>
        /// Fallback time patterns; "HH:mm tt" expects an AM/PM designator after a 24-hour hour.
        /// </summary>
        protected readonly static string[] TIME_FORMATS = new[] { "HH:mm", "HH:mm tt", "HH-mm", "HH-mm tt", "HHmm", "HHmmss", "HH:mm:ss" };

        /// <summary>
        /// Converts a string value to a datetime based on a specified type, datetime format and time format
        /// </summary>
        /// <param name="type"></param>
        /// <param name="dateFormat"></param>
        /// <param name="timeFormat"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime TryParseDate(string value, string type, string dateFormat, string timeFormat, DateTime defaultValue)
        {
            // parsedDate starts at defaultValue, so an exception before parsing returns the
            // default; a failed TryParseExact overwrites it with MinValue before the numeric
            // fallback.
            DateTime parsedDate = defaultValue;
            var dateFormats = new List<string>();
            try
            {
                if (string.IsNullOrEmpty(value))
                    return defaultValue;

                // Missing formats fall back to the current UI culture's short patterns, while the
                // parse itself uses InvariantCulture.
                var ci = System.Globalization.CultureInfo.CurrentUICulture;
                if (string.IsNullOrWhiteSpace(dateFormat))
                    dateFormat = ci.DateTimeFormat.ShortDatePattern;
                
                if (string.IsNullOrWhiteSpace(timeFormat))
                    timeFormat = ci.DateTimeFormat.ShortTimePattern;

                // Day is not listed, so a Day type (or any other unlisted type) gets only the
                // three T-separated patterns below, and a plain day number falls through to the
                // numeric branch.
                switch (type)
                {
                    case "Date":
                    case "Year":
                    case "Month":
                        dateFormats.Add(dateFormat);
                        dateFormats.AddRange(DateTimeAnswerConverter.DATE_FORMATS);
                        break;
                    case "Time":
                    case "Hours":
                    case "Minutes":
                        dateFormats.Add(timeFormat);
                        dateFormats.AddRange(DateTimeAnswerConverter.TIME_FORMATS);
                        break;
                    case "DateTime":
                        // DateTime answers first try the date and time formats joined by a space,
                        // joined directly and joined with a T. They then try compact stamps, and
                        // finally every fallback date pattern paired with every time pattern (11 ×
                        // 7 = 77 combinations).
                        dateFormats.Add(dateFormat + " " + timeFormat);
                        dateFormats.Add(dateFormat + timeFormat);
                        dateFormats.Add(dateFormat + "T" + timeFormat);
                        dateFormats.Add("yyyyMMdd HH:mm:ss");
                        dateFormats.Add("yyyyMMdd HHmmss");
                        dateFormats.Add("yyyyMMddHHmmss");
                        var allCombinations = DateTimeAnswerConverter.DATE_FORMATS.SelectMany(
                           dFormat => DateTimeAnswerConverter.TIME_FORMATS,
                           (dFormat, tFormat) => dFormat + " " + tFormat
                          );
                        dateFormats.AddRange(allCombinations);
                        break;
                }
                // These three T-separated patterns are added for every type, after the
                // type-specific ones.
                dateFormats.Add("yyyy-MM-ddTHH:mm"); //mysql datetime format
                dateFormats.Add("yyyy-MM-ddTHH:mm:ss"); //mysql datetime format
                dateFormats.Add("yyyy-MM-ddTHH:mm:ss.fff"); //mysql datetime format
                if (DateTime.TryParseExact(value.Trim(), dateFormats.ToArray(), System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None, out parsedDate) == false)
                {
                    long jvalue;
                    // A string that matches no pattern but is an integer is read as a count from
                    // the last day of 1979, in minutes for time types and in days otherwise. Day 1
                    // is therefore the start of 1980, which round-trips with the +1 in
                    // ConvertAnswerToTorriraParserDateFormat. A count too large for AddDays
                    // throws, and MinValue is returned.
                    if (long.TryParse(value.Trim(), out jvalue) == false)
                        return defaultValue;
                    if (type == "Time" || type == "Hours" || type == "Minutes")
                        parsedDate = new DateTime(1979, 12, 31).AddMinutes(jvalue);
                    else
                        parsedDate = new DateTime(1979, 12, 31).AddDays(jvalue);
                }
            }
            catch (Exception)
            {
            }

            return parsedDate;
        }

        public static string GetDateTimeStringFormat(Entities.IVariable variable)
        {
            string dateFormat = variable.Question.GetSetting<string>("DateFormat");
            string timeFormat = variable.Question.GetSetting<string>("TimeFormat");
            string type = variable.Question.GetSetting<string>("Type");

            string formatedDate = dateFormat;

            // Builds the output format by Type: the question's formats for DateTime, Date and
            // Time, fixed one-part patterns for the single parts, and DateFormat for any other
            // type.
            switch (type)
            {
                case "DateTime": formatedDate = dateFormat + " " + timeFormat; break;
                case "Date": formatedDate = dateFormat; break;
                case "Time": formatedDate = timeFormat; break;
                case "Year": formatedDate = "yyyy"; break;
                case "Month": formatedDate = "MM"; break;
                case "Day": formatedDate = "dd"; break;
                case "Hours": formatedDate = "HH"; break;
                case "Minutes": formatedDate = "mm"; break;
                default: formatedDate = dateFormat; break;
            }

            return formatedDate;
        }

        public static string[] GetAllDatetimeAnwerFormats()
        {
            // Returns the static array itself, so writes to it by a caller change the fallback
            // list for every later parse.
            return DATE_FORMATS;
        }
                /// <summary>
        /// Transform la valeur stockée en timedate en string pour pouvoir la renvoyer correctement dans le fichier de données
        /// </summary>
        /// <param name="variable">Variable auquelle la donnée appartient</param>
        /// <param name="value">Valeur string de la variable</param>
        /// <returns></returns>
        public static string FormatStringValueAsDateTimeString(Entities.IVariable variable, string value)
        {
            string dateFormat = variable.Question.GetSetting<string>("DateFormat");
            string timeFormat = variable.Question.GetSetting<string>("TimeFormat");
            string type = variable.Question.GetSetting<string>("Type");

            // Parses value with the type's own format and renders it again with this pattern in
            // InvariantCulture; a value that cannot be parsed comes out as MinValue in that
            // pattern.
            string formatedDate = GetDateTimeStringFormat(variable);

            DateTime dateValue = DateTime.MinValue;

            switch (type)
            {
                case "DateTime":
                    dateValue = TryParseDate(value, type, dateFormat, timeFormat, DateTime.MinValue);
                    break;
                case "Date":
                    dateValue = TryParseDate(value, type, dateFormat, string.Empty, DateTime.MinValue);
                    break;
                case "Time":
                    dateValue = TryParseDate(value, type, string.Empty, timeFormat, DateTime.MinValue);
                    break;
                case "Year":
                    dateValue = TryParseDate(value, type, formatedDate, string.Empty, DateTime.MinValue);
                    break;
                case "Month":
                    // Months are left-padded to two digits so that "3" can match "MM" and is
                    // written back as "03".
                    dateValue = TryParseDate(value.PadLeft(2, '0'), type, formatedDate, string.Empty, DateTime.MinValue);
                    break;
                case "Day":
                    dateValue = TryParseDate(value, type, formatedDate, string.Empty, DateTime.MinValue);
                    break;
                case "Hours":
                    // Hours and Minutes pass the one-part pattern, for example "HH", as the time
                    // format, which TryParseDate puts first in its time list.
                    dateValue = TryParseDate(value, type, string.Empty, formatedDate, DateTime.MinValue);
                    break;
                case "Minutes":
                    dateValue = TryParseDate(value, type, string.Empty, formatedDate, DateTime.MinValue);
                    break;
                default:
                    // Unknown types parse as Date with DateFormat; TryParseDate ignores timeFormat
                    // for Date.
                    dateValue = TryParseDate(value, "Date", dateFormat, timeFormat, DateTime.MinValue);
                    break;
            }

            return dateValue.ToString(formatedDate, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static DateTime ConvertFromJulianSeconds(int julianSeconds)
        {
            // Counts seconds from the same last-day-of-1979 base that the numeric fallback in
            // TryParseDate uses; negative input counts backwards.
            return new DateTime(1979, 12, 31).AddSeconds(julianSeconds);
        }
    }
}
