/*
 * Validates a respondent's answer to a date or time question in up to three stages (value, bounds,
 * availability), and each stage runs only when the one before it passed for the answer's mentions,
 * so each call adds at most one error. The question's "Type" setting chooses how a mention's value
 * is read: as a full date and time, a date, or a time parsed with the configured DateFormat and
 * TimeFormat, or as a single integer part such as a year or a minute. A "MinValue" or "MaxValue"
 * setting may be a literal, the word "TodayValue", or a bracketed variable name whose stored
 * answer is fetched through RespondentContext.Current. That fetched answer is then parsed with the
 * referenced question's own formats.
 */
namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    using Evsano.API.Entities;
    using Evsano.API;
    using System.Collections.Generic;
    using System;
    using Evsano.API.SurveyEngine;
    using Torrira.SurveyEngine.Parser;
    using Torrira.SurveyEngine.BLL.Context;
    using Evsano.API.Enums;
    using System.Linq;
    using Newtonsoft.Json;

    /// <summary>
    /// Answer validator for DateTime question
    /// </summary>
    public class DateTimeAnswerValidator : TextAnswerValidator
    {
        /// <summary>
        /// Validate respondent's answer against question's settings
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="answer">Answer response received</param>
        /// <returns></returns>
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            // Holds at most one error, because each stage below runs only after the previous stage
            // succeeded.
            List<AnswerError> errors = new List<AnswerError>();
            // Make sure some results have been provided
            if (!this.ExecuteValidationOnEveryMention(this.ValidateChoice, variable, answer))
            {
                // Check whether numeric value
                if (!this.ExecuteValidationOnEveryMention(this.ValidateValue, variable, answer))
                {
                    // The value check failed, either because a mention could not be read or
                    // because the "Type" setting is not one of the names handled in ValidateValue.
                    errors.Add(new AnswerError(MessageCodeType.InvalidDate));
                }
                else
                {
                    // Validate bounds
                    if (!this.ExecuteValidationOnEveryMention(this.ValidateBounds, variable, answer))
                    {
                        // The bound texts are fetched with recall, so a bracketed reference to
                        // another question shows that question's answer in the error parameters
                        // rather than the reference itself.
                        string minValue = GetSettingWithRecall("MinValue");
                        string maxValue = GetSettingWithRecall("MaxValue");
                        MessageCodeType errorCode = MessageCodeType.OutOfBounds;
                        // Picks the message from the bounds that are set; for example, MinValue ""
                        // and MaxValue "2020-12-31" give UpperBoundNotFulfilled, while two
                        // non-empty bounds keep OutOfBounds.
                        if (string.IsNullOrEmpty(minValue))
                        {
                            errorCode = MessageCodeType.UpperBoundNotFulfilled;
                        }
                        else if (string.IsNullOrEmpty(maxValue))
                        {
                            errorCode = MessageCodeType.LowerBoundNotFulfilled;
                        }

                        // Both "min" and "max" are always passed as parameters, even when one of
                        // them is null or empty.
                        errors.Add(new AnswerError(errorCode, Provider.GetDefaultErrorMessage(errorCode), new Dictionary<string, object>{ { "min", minValue },
                    { "max", maxValue } }));
                    }
                    else
                    {
                        // Validate date availability(weekdays or dates blocking)
                        if (!this.ExecuteValidationOnEveryMention(this.ValidateAvailability, variable, answer))
                        {
                            // Reached only after the value and bounds stages have both passed.
                            errors.Add(new AnswerError(MessageCodeType.UnavailableDate));
                        }
                    }
                }
            }
            return errors;
        }

        /// <summary>
        /// validate answer's Value
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateValue(IVariable variable, Mention mention)
        {
            try
            {
                // The "Type" setting decides which reader below handles the mention; any other
                // value makes the mention invalid.
                string type = this.GetSetting<string>("Type");
                switch (type)
                {
                    case "DateTime":
                        return this.ValidateDateTimeValue(variable, mention);
                    case "Date":
                        return this.ValidateDateValue(variable, mention);
                    case "Time":
                        return this.ValidateTimeValue(variable, mention);
                    case "Year":
                        return this.ValidateYearValue(variable, mention);
                    case "Month":
                        return this.ValidateMonthValue(variable, mention);
                    case "Day":
                        return this.ValidateDayValue(variable, mention);
                    case "Hours":
                        return this.ValidateHourValue(variable, mention);
                    case "Minutes":
                        return this.ValidateMinuteValue(variable, mention);
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                // Couldn't convert value, return false (which is the default value)
            }

            // Reached only when a reader throws, so an exception is reported the same way as an
            // unparseable value.
            return false;
        }

        // Retrieve the date format for a variable (or the question itself) without recalling
        private string GetDateFormat(string dateString = null)
        {
            // A value that starts with "[" names another variable; when that variable resolves,
            // its question's DateFormat is used so that a recalled answer is read in the format it
            // was entered in.
            if (dateString != null && dateString.StartsWith("["))
            {
                IVariable variable = GetVariable(dateString);
                if (variable != null)
                {
                    return variable.Question.GetSetting<string>("DateFormat");
                }
            }
            // Used when no text is given, the text is not bracketed, or the named variable cannot
            // be found.
            return this.GetSetting<string>("DateFormat");
        }

        // Retrieve the time format for a variable (or the question itself) without recalling
        private string GetTimeFormat(string timeString = null)
        {
            // Mirrors GetDateFormat, but reads the TimeFormat setting of the referenced question.
            if (timeString != null && timeString.StartsWith("["))
            {
                IVariable variable = GetVariable(timeString);
                if (variable != null)
                {
                    return variable.Question.GetSetting<string>("TimeFormat");
                }
            }
            return this.GetSetting<string>("TimeFormat");
        }

        /// <summary>
        /// Validate date and time result value
        /// </summary>
        /// <param name="variable">Respondent's mirror image of question</param>
        /// <param name="mention"></param>
        /// <returns>True if value seems fine, otherwise false</returns>
        protected bool ValidateDateTimeValue(IVariable variable, Mention mention)
        {
            // Both formats come from this question itself, because the mention is the respondent's
            // own entry.
            string dateFormat = GetDateFormat(null);
            string timeFormat = GetTimeFormat(null);

            // If output date is different than "DateTime.MinValue" it mean it has been parsed correctly
            return DateTimeAnswerConverter.TryParseDate(mention.Value, "DateTime", dateFormat, timeFormat, DateTime.MinValue) > DateTime.MinValue;
        }

        /// <summary>
        /// Validate date value
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateDateValue(IVariable variable, Mention mention)
        {
            // Only the date format is passed; the time format argument is null for plain dates.
            string dateFormat = GetDateFormat(null);

            // If output date is different than "DateTime.MinValue" it mean it has been parsed correctly
            return DateTimeAnswerConverter.TryParseDate(mention.Value, "Date", dateFormat, null, DateTime.MinValue) > DateTime.MinValue;
        }

        /// <summary>
        /// Parses a date written in this question's DateFormat, and is used for the disabled-date
        /// lists; the result is compared against DateTime.MinValue in the same way the value checks
        /// treat a failed parse.
        /// </summary>
        private DateTime DateFromString(string value)
        {
            string dateFormat = GetDateFormat(null);
            return DateTimeAnswerConverter.TryParseDate(value, "Date", dateFormat, null, DateTime.MinValue);
        }

        /// <summary>
        /// Validate time value
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateTimeValue(IVariable variable, Mention mention)
        {
            // Only the time format is passed; the date format argument is null.
            string timeFormat = GetTimeFormat(null);

            // If output date is different than "DateTime.MinValue" it mean it has been parsed correctly
            return DateTimeAnswerConverter.TryParseDate(mention.Value, "Time", null, timeFormat, DateTime.MinValue) > DateTime.MinValue;
        }

        /// <summary>
        /// Validate year
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateYearValue(IVariable variable, Mention mention)
        {
            // Requires exactly four characters that parse to a positive integer: "0999" passes,
            // while "-123" is four characters long but fails the positive test.
            int yearValue;
            if (mention.Value.Length == 4 && int.TryParse(mention.Value, out yearValue) && yearValue > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validate month
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateMonthValue(IVariable variable, Mention mention)
        {
            // Accepts 1 through 12; int.TryParse with default styles also allows surrounding
            // whitespace, so " 7" passes.
            int monthValue;
            if (int.TryParse(mention.Value, out monthValue) && monthValue > 0 && monthValue < 13)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validate day
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateDayValue(IVariable variable, Mention mention)
        {
            // Accepts 1 through 31 for every month, because no month or year is known here.
            int dayValue;
            if (int.TryParse(mention.Value, out dayValue) && dayValue > 0 && dayValue < 32)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validate hours
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateHourValue(IVariable variable, Mention mention)
        {
            // Both ends are inclusive, so 24 is accepted along with 0.
            int hoursValue;
            if (int.TryParse(mention.Value, out hoursValue) && hoursValue >= 0 && hoursValue <= 24)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validate minutes
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateMinuteValue(IVariable variable, Mention mention)
        {
            // Accepts 0 through 59.
            int minutesValue;
            if (int.TryParse(mention.Value, out minutesValue) && minutesValue >= 0 && minutesValue < 60)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validate answer's bounds if set
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateBounds(IVariable variable, Mention mention)
        {
            try
            {
                // Full date and time types compare parsed DateTime values; every other type,
                // including names not handled in ValidateValue, falls through to the numeric
                // comparison in ValidateDatePartBounds.
                string type = this.GetSetting<string>("Type");
                switch (type)
                {
                    case "DateTime":
                        return this.ValidateDateTimeBounds(variable, mention);
                    case "Date":
                        return this.ValidateDateBounds(variable, mention);
                    case "Time":
                        return this.ValidateTimeBounds(variable, mention);
                    default:
                        return this.ValidateDatePartBounds(variable, mention);
                }
            }
            catch (Exception)
            {
                // Couldn't convert value, return false (which is the default value)
            }

            // Reached only when a bounds check throws, for example while resolving a recalled
            // variable, and the bounds stage then fails.
            return false;
        }

        /// <summary>
        /// Removes every square bracket before the lookup, so "[Q1]" and "Q1" resolve to the same
        /// variable.
        /// </summary>
        private Evsano.API.Entities.IVariable GetVariable(string name)
        {
            name = name.Replace("[", "").Replace("]", "");
            // The data provider is cast to IVariableDataProvider, which is the interface that
            // exposes GetVariable.
            return ((IVariableDataProvider)RespondentContext.Current.Project.GetQuestionnaireDataProvider()).GetVariable(name);
        }

        private string GetVariableValue(string name)
        {
            // Reads the session's block matrix for the block containing the named variable, so the
            // stored answer is read for that block position.
            int blockMatrix = RespondentContext.Current.Session.GetBlockMatrix(RespondentContext.Current.Project.GetQuestionnaireDataProvider().GetBlockId(name));

            IVariable variable = GetVariable(name);
            ISurveyRespondent respondent = RespondentContext.Current.Session.Respondent;
            Answer answer = RespondentContext.Current.Project.Respondents.DataManager.GetAnswer(
                    respondent.Id, variable, blockMatrix);

            // Returns the value of the first mention of the stored answer, or null when the
            // respondent has no answer for that variable, and bounds with no value count as unset.
            if (answer != null)
            {
                return answer.Mentions.FirstOrDefault().Value.Value;
            }
            return null;
        }

        // Retrieve the current setting value with respect to possible variable resolution
        protected string GetSettingWithRecall(string setting)
        {
            // Reads the raw setting first, because only the raw text shows whether it is a
            // bracketed reference.
            string value = this.SettingProvider.GetSettingValueWithoutRecall(setting);
            if (!string.IsNullOrWhiteSpace(value) && value.StartsWith("["))
            {
                // For example, a raw MinValue of "[StartDate]" returns the respondent's stored
                // answer to StartDate; a literal such as "2020-01-01" or "TodayValue" is returned
                // unchanged.
                string name = value.Replace("[", "").Replace("]", "");
                return GetVariableValue(name);
            }
            return value;
        }

        /// <summary>
        /// Validate DateTime value against bounds
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateDateTimeBounds(IVariable variable, Mention mention)
        {
            // These are the fallbacks for a result that fails to parse: an unusable minimum
            // becomes the earliest possible DateTime and an unusable maximum becomes the latest,
            // so that side stays open.
            DateTime minDefault = DateTime.MinValue;
            DateTime maxDefault = DateTime.MaxValue;
            // The raw texts are kept only to choose parse formats; the recalled texts below are
            // the values that get compared.
            string minValue = this.SettingProvider.GetSettingValueWithoutRecall("MinValue");
            string maxValue = this.SettingProvider.GetSettingValueWithoutRecall("MaxValue");
            string minimumValue = GetSettingWithRecall("MinValue");
            string maximumValue = GetSettingWithRecall("MaxValue");
            // With neither bound set, or both bounds recalled from unanswered questions, no
            // parsing is done and the mention passes.
            if (string.IsNullOrEmpty(minimumValue) && string.IsNullOrEmpty(maximumValue))
            {
                return true;
            }

            string dateFormat = GetDateFormat(null);
            string timeFormat = GetTimeFormat(null);
            // When a bound is a bracketed reference, it is parsed with the referenced question's
            // formats; otherwise this question's formats are used.
            string minDateFormat = GetDateFormat(minValue);
            string minTimeFormat = GetTimeFormat(minValue);
            string maxDateFormat = GetDateFormat(maxValue);
            string maxTimeFormat = GetTimeFormat(maxValue);

            // Parse date1
            DateTime value = DateTimeAnswerConverter.TryParseDate(mention.Value, "DateTime", dateFormat, timeFormat, minDefault);
            // A mention that does not parse to a value after DateTime.MinValue fails the bounds
            // check.
            if (value > minDefault)
            {
                DateTime minimum = DateTimeAnswerConverter.TryParseDate(minimumValue, "DateTime", minDateFormat, minTimeFormat, minDefault),
                    maximum = DateTimeAnswerConverter.TryParseDate(maximumValue, "DateTime", maxDateFormat, maxTimeFormat, maxDefault);

                // "TodayValue" is replaced with the current browser time only when a time zone
                // provider exists; without one, the word is handed to the parser like any other
                // text.
                if (this.Provider.TimeZoneProvider != null)
                {
                    if (minimumValue == "TodayValue")
                    {
                        minimum = this.Provider.TimeZoneProvider.GetBrowserDateTime();
                    }

                    if (maximumValue == "TodayValue")
                    {
                        maximum = this.Provider.TimeZoneProvider.GetBrowserDateTime();
                    }

                    // When both bounds are "TodayValue", the window widens to the whole current
                    // day: on a browser date of 5 March, it runs from 00:00:00 to 23:59:59 that
                    // day, instead of the single instant set just above.
                    if (minimumValue == "TodayValue" && maximumValue == "TodayValue")
                    {
                        minimum = this.Provider.TimeZoneProvider.GetBrowserDateTime().Date;
                        maximum = this.Provider.TimeZoneProvider.GetBrowserDateTime().Date.AddDays(1).AddSeconds(-1);
                    }
                }

                // Both ends are inclusive.
                return value.CompareTo(minimum) >= 0 && value.CompareTo(maximum) <= 0;
            }
            return false;
        }

        /// <summary>
        /// Validate date value against bounds
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateDateBounds(IVariable variable, Mention mention)
        {
            string minValue = this.SettingProvider.GetSettingValueWithoutRecall("MinValue");
            string maxValue = this.SettingProvider.GetSettingValueWithoutRecall("MaxValue");
            string minimumValue = GetSettingWithRecall("MinValue");
            string maximumValue = GetSettingWithRecall("MaxValue");
            // Same shortcut as the date and time version: no usable bounds means the mention
            // passes.
            if (string.IsNullOrEmpty(minimumValue) && string.IsNullOrEmpty(maximumValue))
            {
                return true;
            }

            string dateFormat = GetDateFormat(null);
            string minDateFormat = GetDateFormat(minValue);
            string maxDateFormat = GetDateFormat(maxValue);

            // Parse date1
            DateTime value = DateTimeAnswerConverter.TryParseDate(mention.Value, "Date", dateFormat, null, DateTime.MinValue);
            if (value > DateTime.MinValue)
            {
                // As in the date and time version, the fallbacks DateTime.MinValue and
                // DateTime.MaxValue leave an unusable side open.
                DateTime minimum = DateTimeAnswerConverter.TryParseDate(minimumValue, "Date", minDateFormat, null, DateTime.MinValue),
                    maximum = DateTimeAnswerConverter.TryParseDate(maximumValue, "Date", maxDateFormat, null, DateTime.MaxValue);

                if (this.Provider.TimeZoneProvider != null)
                {
                    if (minimumValue == "TodayValue")
                    {
                        // A date bound uses today's date at midnight, so answering with today's
                        // date meets a "TodayValue" minimum or maximum.
                        minimum = this.Provider.TimeZoneProvider.GetBrowserDateTime().Date;
                    }

                    if (maximumValue == "TodayValue")
                    {
                        maximum = this.Provider.TimeZoneProvider.GetBrowserDateTime().Date;
                    }
                }

                // Both ends are inclusive.
                return value.CompareTo(minimum) >= 0 && value.CompareTo(maximum) <= 0;
            }
            return false;
        }

        /// <summary>
        /// Validate time value against bounds
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateTimeBounds(IVariable variable, Mention mention)
        {
            string minValue = this.SettingProvider.GetSettingValueWithoutRecall("MinValue");
            string maxValue = this.SettingProvider.GetSettingValueWithoutRecall("MaxValue");
            string minimumValue = GetSettingWithRecall("MinValue");
            string maximumValue = GetSettingWithRecall("MaxValue");
            // Same shortcut: with no usable bounds the mention passes.
            if (string.IsNullOrEmpty(minimumValue) && string.IsNullOrEmpty(maximumValue))
            {
                return true;
            }

            string timeFormat = GetTimeFormat(null);
            string minTimeFormat = GetTimeFormat(minValue);
            string maxTimeFormat = GetTimeFormat(maxValue);

            // Parse date1
            DateTime value = DateTimeAnswerConverter.TryParseDate(mention.Value, "Time", null, timeFormat, DateTime.MinValue);
            if (value > DateTime.MinValue)
            {
                // Only the time of day is compared; the fallbacks give 00:00:00 for the minimum
                // and 23:59:59.9999999 for the maximum, so an unusable side spans the whole day.
                TimeSpan minimum = DateTimeAnswerConverter.TryParseDate(minimumValue, "Time", null, minTimeFormat, DateTime.MinValue).TimeOfDay,
                    maximum = DateTimeAnswerConverter.TryParseDate(maximumValue, "Time", null, maxTimeFormat, DateTime.MaxValue).TimeOfDay,
                    val = value.TimeOfDay;

                if (this.Provider.TimeZoneProvider != null)
                {
                    if (minimumValue == "TodayValue")
                    {
                        // "TodayValue" here means the browser's current time of day, without the
                        // date.
                        minimum = this.Provider.TimeZoneProvider.GetBrowserDateTime().TimeOfDay;
                    }

                    if (maximumValue == "TodayValue")
                    {
                        maximum = this.Provider.TimeZoneProvider.GetBrowserDateTime().TimeOfDay;
                    }
                }

                // For example, with bounds of 09:00 and 17:00, an answer of 17:00 passes and 17:01
                // fails.
                return val.CompareTo(minimum) >= 0 && val.CompareTo(maximum) <= 0;
            }
            return false;
        }

        /// <summary>
        /// Validate date part ("year", "month", "day", "hours", "minutes") value against bounds
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateDatePartBounds(IVariable variable, Mention mention)
        {
            decimal value;
            // A mention that is not a decimal fails; for example, a year of "1985" against a
            // MinValue of "1990" also fails.
            if (decimal.TryParse(mention.Value, out value))
            {
                string minValue = GetSettingWithRecall("MinValue");
                decimal minimum, maximum;
                string maxValue = GetSettingWithRecall("MaxValue");
                // A missing, recalled-empty, or non-numeric bound becomes the matching extreme of
                // decimal, which leaves that side open.
                if (!decimal.TryParse(minValue, out minimum))
                {
                    minimum = decimal.MinValue;
                }

                if (!decimal.TryParse(maxValue, out maximum))
                {
                    maximum = decimal.MaxValue;
                }

                // Both ends are inclusive.
                return value >= minimum && value <= maximum;
            }
            return false;
        }

        /// <summary>
        ///     Validate date or date time availability by disabling DayOfWeek or disabled dates
        /// </summary>
        /// <param name="mention"></param>
        /// <returns>True if date time value is available</returns>
        protected bool ValidateAvailability(IVariable variable, Mention mention)
        {
            try
            {
                // Only "DateTime" and "Date" questions are checked for availability; every other
                // type is treated as available.
                string type = this.GetSetting<string>("Type");
                switch (type)
                {
                    case "DateTime":
                        return ValidateDateTimeAvailability(variable, mention);
                    case "Date":
                        return ValidateDateAvailability(variable, mention);
                }
            }
            catch (Exception)
            {
                // Couldn't convert value, consider the value available
            }

            // Also reached when an exception is thrown, so a failure while checking leaves the
            // mention accepted.
            return true;
        }

        /// <summary>
        ///     Validate date time availability
        /// </summary>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateDateTimeAvailability(IVariable variable, Mention mention)
        {
            string dateFormat = GetDateFormat(null);
            string timeFormat = GetTimeFormat(null);

            // The value stage has already passed, so this parse is expected to succeed; the parsed
            // value keeps its time of day.
            DateTime dateValue = DateTimeAnswerConverter.TryParseDate(mention.Value, "DateTime", dateFormat, timeFormat, DateTime.MinValue);

            return this.IsDateAvailable(dateValue);
        }

        /// <summary>
        ///     Validate date availability
        /// </summary>
        /// <param name="mention"></param>
        /// <returns></returns>
        protected bool ValidateDateAvailability(IVariable variable, Mention mention)
        {
            string dateFormat = GetDateFormat(null);

            // Parsed in the same way as in ValidateDateValue, so the result carries no time of
            // day.
            DateTime dateValue = DateTimeAnswerConverter.TryParseDate(mention.Value, "Date", dateFormat, null, DateTime.MinValue);

            return this.IsDateAvailable(dateValue);
        }

        /// <summary>
        ///     Validate whether a date is available (is in a disable date)
        /// </summary>
        /// <param name="dateValue">date to check disabled date against</param>
        /// <returns></returns>
        protected bool IsDateAvailable(DateTime dateValue)
        {
            // The setting is a JSON document with optional Weekdays, Dates, and Ranges lists; when
            // it is empty, every date is available.
            string disabledDatesString = this.GetSetting<string>("DisabledDates");
            if (!string.IsNullOrEmpty(disabledDatesString))
            {
                try
                {
                    // Any exception from here on, such as malformed JSON or an unknown weekday
                    // name, is caught below and leaves the date available.
                    DisabledDatesDefinition datesDefinition =
                        JsonConvert.DeserializeObject<DisabledDatesDefinition>(disabledDatesString);

                    if (datesDefinition != null)
                    {
                        if (datesDefinition.Weekdays != null)
                        {
                            for (int index = 0; index < datesDefinition.Weekdays.Count(); index++)
                            {
                                string day = datesDefinition.Weekdays.ElementAt(index);
                                // Weekday names are matched without regard to case, so "sunday"
                                // and "Sunday" both block every Sunday.
                                if ((DayOfWeek)Enum.Parse(typeof(DayOfWeek), day, true) == dateValue.DayOfWeek)
                                {
                                    return false;
                                }
                            }
                        }

                        if (datesDefinition.Dates != null)
                        {
                            for (int index = 0; index < datesDefinition.Dates.Count(); index++)
                            {
                                // Each listed date is parsed with this question's DateFormat, then
                                // compared for exact equality with the answer.
                                DateTime date = this.DateFromString(datesDefinition.Dates.ElementAt(index));
                                if (dateValue == date)
                                {
                                    return false;
                                }
                            }
                        }

                        if (datesDefinition.Ranges != null)
                        {
                            for (int index = 0; index < datesDefinition.Ranges.Count(); index++)
                            {
                                RangeDefinition range = datesDefinition.Ranges.ElementAt(index);
                                // The range includes both ends: with Start and End of 1 May and 3
                                // May, an answer of 3 May is blocked.
                                if (dateValue >= this.DateFromString(range.Start) && dateValue <= this.DateFromString(range.End))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // Reached when no rule matched, when the setting is empty, or when an exception was
            // caught above.
            return true;
        }
    }
}
