/*
 * Renders a survey answer control for dates, times or single date parts, and reads the posted
 * answer back. Every method takes its configuration from Provider settings: Type, DateFormat,
 * TimeFormat, MinValue, MaxValue, DisplayOptions and DisabledDates. RenderContent picks one of
 * three layouts. The first is a lone select for the Day, Month, Year, Hours or Minutes types. The
 * second is one control per part of the date or time format, plus a hidden input holding the whole
 * answer. The third is a text input carrying data- attributes for the scripts listed in
 * GetJavascriptPrerequisites. Date strings go through TryParseDate, and DateTime.MinValue is
 * treated throughout as "no date".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;

namespace MelviVio.Web.Controls.Standard
{
    /// <summary>
    /// Fields are built with HtmlTextWriter, which attaches queued AddAttribute calls to the next
    /// RenderBeginTag, so each attribute call must come just before the tag it belongs to.
    /// </summary>
    internal class DateTimeAnswer : BaseTextControl
    {
        /// <summary>
        /// Parses with the configured Type and the same date and time formats, defaults included,
        /// that rendering uses, passing DateTime.MinValue as the fallback. Callers compare the
        /// result against MinValue to detect a missing or unparsable value.
        /// </summary>
        private DateTime TryParseDate(string value)
        {
            string type = Provider.GetSetting<string>("Type");
            string dateFormat = GetDateFormat();
            string timeFormat = GetTimeFormat();
            return DateTimeAnswerConverter.TryParseDate(value, type, dateFormat, timeFormat, DateTime.MinValue);
        }

        /// <summary>
        /// Builds a .NET format string from Type. With default formats, "Date" gives "yy-MM-dd",
        /// "Time" gives "hh:mm" (Trim drops the leading space) and "DateTime" gives "yy-MM-dd
        /// hh:mm". A Type containing neither word yields an empty string.
        /// </summary>
        private string GetDateTimeFormat()
        {
            string type = Provider.GetSetting<string>("Type");
            string format = string.Empty;
            if (type.Contains("Date"))
            {
                format = GetDateFormat();
            }
            if (type.Contains("Time"))
            {
                format += " " + GetTimeFormat();
            }

            return format.Trim();
        }

        /// <summary>
        /// Falls back to "yy-MM-dd" when the setting is null, empty or whitespace.
        /// </summary>
        private string GetDateFormat()
        {
            var dateFormat = Provider.GetSetting<string>("DateFormat");
            if (string.IsNullOrWhiteSpace(dateFormat))
            {
                dateFormat = "yy-MM-dd";
            }
            return dateFormat;
        }

        /// <summary>
        /// Falls back to "hh:mm" when unset. RenderFormattedSeparatedControls does not use this
        /// default; it falls back to the culture's short time pattern instead.
        /// </summary>
        private string GetTimeFormat()
        {
            var timeFormat = Provider.GetSetting<string>("TimeFormat");
            if (string.IsNullOrWhiteSpace(timeFormat))
            {
                timeFormat = "hh:mm";
            }
            return timeFormat;
        }

        /// <summary>
        /// Writes a blank option with an empty value, labelled by the theme text
        /// "DropdownEmptyAnswer". Every select in this control starts with it, so any part can be
        /// left unanswered.
        /// </summary>
        private void RenderEmptyOption(HtmlTextWriter htmlWriter)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
            htmlWriter.Write(GetThemeText("DropdownEmptyAnswer"));
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Walks the lower-cased format and emits a labelled control for each part letter and a
        /// separator span for every other character. When answerValue parses, the parts are
        /// pre-selected from it. Otherwise every part value stays 0: day, month and year show
        /// nothing selected, the minute select and a 24-hour hour select mark "00", and the AM/PM
        /// select marks "am".
        /// </summary>
        private void RenderFormattedSeparatedControls(HtmlTextWriter htmlWriter, string type, IVariable variable, string answerValue)
        {
            string baseId = GetValidControlName(variable);
            var selectedDate = DateTime.MinValue;
            int year = 0;
            int month = 0;
            int day = 0;
            int hourOfDay = 0;
            int minute = 0;

            selectedDate = TryParseDate(answerValue);

            if (!selectedDate.Equals(DateTime.MinValue))
            {
                year = selectedDate.Year;
                month = selectedDate.Month;
                day = selectedDate.Day;
                hourOfDay = selectedDate.Hour;
                minute = selectedDate.Minute;
            }

            if (type.Contains("Date"))
            {
                string dateFormat = GetDateFormat().ToLowerInvariant();
                for (int i = 0; i < dateFormat.Length; ++i)
                {
                    // Only the first character of a run of equal characters is handled, so
                    // "yy-MM-dd" becomes y, "-", m, "-", d and "yyyy" yields one year control, not
                    // four.
                    if (i <= 0 || dateFormat[i] != dateFormat[i - 1])
                    {
                        // Since the format is lower-cased, "dd.MM.yyyy" gives d, m and y controls,
                        // and characters such as '.', '-' or '/' become separator spans.
                        if ("ymd".Contains(dateFormat[i]))
                        {
                            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "datePart");
                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);

                            // The suffix is the part letter, giving ids like baseId_y;
                            // RenderDatePartAttributes uses this string as both name and id.
                            string id = string.Format("{0}_{1}", baseId, dateFormat[i]);

                            // The label is written before RenderDatePartAttributes queues its
                            // attributes, so name, id and class land on the part control opened
                            // next rather than on the label.
                            RenderLabel(htmlWriter, dateFormat[i].ToString(), id);

                            RenderDatePartAttributes(htmlWriter, id);
                            if (dateFormat[i] == 'y')
                            {
                                RenderYearControl(htmlWriter, year);
                            }
                            else if (dateFormat[i] == 'm')
                            {
                                RenderMonthControl(htmlWriter, month);
                            }
                            else
                            {
                                RenderDayControl(htmlWriter, day);
                            }
                            htmlWriter.RenderEndTag();
                        }
                        else
                        {
                            RenderSeparator(dateFormat[i].ToString(), htmlWriter);
                        }
                    }
                }
            }

            // A space separator divides the date group from the time group when the Type is
            // exactly "DateTime".
            if (type.Equals("DateTime"))
            {
                RenderSeparator(" ", htmlWriter);
            }

            if (type.Contains("Time"))
            {
                // An unset TimeFormat here falls back to the culture's short time pattern. After
                // lower-casing, "HH:mm" and "hh:mm" are both "hh:mm", so 12- or 24-hour mode is
                // decided by a 't' in the pattern, not by the case of h.
                string timeFormat = Provider.GetSetting<string>("TimeFormat");
                if (string.IsNullOrWhiteSpace(timeFormat))
                {
                    timeFormat = Culture.DateTimeFormat.ShortTimePattern;
                }
                timeFormat = timeFormat.ToLowerInvariant();
                for (int j = 0; j < timeFormat.Length; ++j)
                {
                    if (j <= 0 || timeFormat[j] != timeFormat[j - 1])
                    {
                        if ("hmt".Contains(timeFormat[j]))
                        {
                            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "datePart");
                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);

                            // Minutes get the suffix "mi" so their id cannot clash with the month
                            // id baseId_m in a DateTime layout.
                            string id = string.Format("{0}_{1}", baseId, timeFormat[j] == 'm' ? "mi" : timeFormat[j].ToString());

                            RenderLabel(htmlWriter, timeFormat[j].ToString(), id);

                            RenderDatePartAttributes(htmlWriter, id);
                            if (timeFormat[j] == 'h')
                            {
                                // A 't' anywhere in the pattern, as in "h:mm tt", switches the
                                // hour select to the 1–12 range.
                                RenderHourControl(htmlWriter, hourOfDay, timeFormat.Contains('t'));
                            }
                            else if (timeFormat[j] == 'm')
                            {
                                RenderMinuteControl(htmlWriter, minute);
                            }
                            else
                            {
                                // AM/PM is derived from the 24-hour value, where 12 and above mean
                                // "pm". For example, 15:30 selects hour 3 and "pm".
                                RenderAMPMControl(htmlWriter, hourOfDay >= 12 ? "pm" : "am");
                            }
                            htmlWriter.RenderEndTag();
                        }
                        else
                        {
                            RenderSeparator(timeFormat[j].ToString(), htmlWriter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Offers days 1 to 31 whatever the month. Option values are zero-padded ("07") while the
        /// visible text is not ("7"). A value of 0, or any value outside 1–31, marks no option as
        /// selected.
        /// </summary>
        private void RenderDayControl(HtmlTextWriter htmlWriter, int value)
        {
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);
            RenderEmptyOption(htmlWriter);
            for (int i = 1; i < 32; ++i)
            {
                if (i == value)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
                }
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, i.ToString("00"));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
                htmlWriter.Write(i);
                htmlWriter.RenderEndTag();
            }
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Lists the culture's first twelve month names with values "01" to "12". The index is
        /// 0-based, so month value 3 matches i = 2 and selects the third name.
        /// </summary>
        private void RenderMonthControl(HtmlTextWriter htmlWriter, int value)
        {
            string[] monthNames = Culture.DateTimeFormat.MonthNames;
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);
            RenderEmptyOption(htmlWriter);
            for (int i = 0; i < 12; ++i)
            {
                if (i + 1 == value)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
                }
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, (i + 1).ToString("00"));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
                htmlWriter.Write(monthNames[i]);
                htmlWriter.RenderEndTag();
            }
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Renders a year select when MinValue and MaxValue both resolve to a positive year,
        /// otherwise a free text input. Each bound is first parsed as a date, taking its Year, and
        /// failing that as a plain integer. If either bound is blank or not positive, the text
        /// input is used.
        /// </summary>
        private void RenderYearControl(HtmlTextWriter htmlWriter, int value)
        {
            string minValue = Provider.GetSetting<string>("MinValue");
            string maxValue = Provider.GetSetting<string>("MaxValue");

            var dateFormat = Provider.GetSetting<string>("DateFormat");

            // The number of year digits written into option values and the input is the count of
            // lower-case 'y' in the raw DateFormat setting, or 4 when the setting is blank. This
            // blank default is independent of GetDateFormat's "yy-MM-dd".
            int yearCharCount = 4;
            if (!string.IsNullOrWhiteSpace(dateFormat))
            {
                yearCharCount = dateFormat.Count(s => s.Equals('y'));
            }

            int min = 0;
            int max = 0;

            if (!string.IsNullOrWhiteSpace(minValue) && !string.IsNullOrWhiteSpace(maxValue))
            {
                DateTime dminValue = TryParseDate(minValue);
                if (!dminValue.Equals(DateTime.MinValue))
                {
                    min = dminValue.Year;
                }
                else
                {
                    int.TryParse(minValue, out min);
                }
                DateTime dmaxValue = TryParseDate(maxValue);
                if (!dmaxValue.Equals(DateTime.MinValue))
                {
                    max = dmaxValue.Year;
                }
                else
                {
                    int.TryParse(maxValue, out max);
                }

            }

            if (min > 0 && max > 0)
            {
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);
                RenderEmptyOption(htmlWriter);
                // When min is greater than max, the loop adds nothing and only the empty option is
                // rendered.
                for (int i = min; i <= max; ++i)
                {

                    if (i == value)
                    {
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
                    }
                    // Option values keep the last yearCharCount digits while the text shows the
                    // full year. With "yy", 2024 gets value "24" and text 2024; with "yyyy", both
                    // are 2024.
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, i.ToString().Substring(4 - yearCharCount));
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
                    htmlWriter.Write(i);
                    htmlWriter.RenderEndTag();
                }
                htmlWriter.RenderEndTag();
            }
            else
            {
                // The stored year is written only when it is positive, trimmed the same way as
                // option values. Maxlength limits typing to yearCharCount characters.
                if (value > 0)
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, value.ToString().Substring(4 - yearCharCount));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Maxlength, yearCharCount.ToString());
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                htmlWriter.RenderEndTag();
            }

        }

        /// <summary>
        /// With ampm, options run from 1 to 12 and a 24-hour value also matches its afternoon
        /// counterpart, so 15 selects 3. Without it, options run from 0 to 23. Values and text are
        /// both zero-padded.
        /// </summary>
        private void RenderHourControl(HtmlTextWriter htmlWriter, int value, bool ampm)
        {
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);
            RenderEmptyOption(htmlWriter);

            int start, end;
            if (ampm)
            {
                start = 1;
                end = 13;
            }
            else
            {
                start = 0;
                end = 24;
            }

            for (int i = start; i < end; ++i)
            {
                if (i == value || (ampm && i == value - 12))
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
                }
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, i.ToString("00"));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
                htmlWriter.Write(i.ToString("00"));
                htmlWriter.RenderEndTag();
            }
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Minutes run from 0 to 59, zero-padded in both value and text, so value 0 marks "00".
        /// </summary>
        private void RenderMinuteControl(HtmlTextWriter htmlWriter, int value)
        {
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);
            RenderEmptyOption(htmlWriter);
            for (int i = 0; i < 60; ++i)
            {
                if (i == value)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
                }
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, i.ToString("00"));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
                htmlWriter.Write(i.ToString("00"));
                htmlWriter.RenderEndTag();
            }
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Renders two fixed options with values "AM" and "PM", showing the invariant culture's
        /// designators. The incoming value is compared case-insensitively with those designators,
        /// so "pm" marks the second option.
        /// </summary>
        private void RenderAMPMControl(HtmlTextWriter htmlWriter, string value)
        {
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);
            RenderEmptyOption(htmlWriter);

            if (value.ToUpper().Equals(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.AMDesignator, StringComparison.InvariantCultureIgnoreCase))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
            }
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "AM");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
            htmlWriter.Write(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.AMDesignator);
            htmlWriter.RenderEndTag();

            if (value.ToUpper().Equals(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.PMDesignator, StringComparison.InvariantCultureIgnoreCase))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
            }
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "PM");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
            htmlWriter.Write(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.PMDesignator);
            htmlWriter.RenderEndTag();

            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Separators are plain text spans with class dateSeparator, not form fields, so nothing is
        /// posted for them.
        /// </summary>
        private void RenderSeparator(string separator, HtmlTextWriter htmlWriter)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "dateSeparator");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
            htmlWriter.Write(separator);
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Queues the attributes for the main input or lone select, and exposes the settings as
        /// data- values. A min or max value is emitted only when it parses as a date or equals the
        /// literal "TodayValue", which becomes "0"; any other text is dropped.
        /// </summary>
        protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
        {
            RenderClassAttribute(htmlWriter, "editBox");
            base.RenderAttributes(htmlWriter, variable);

            string timeType = Provider.GetSetting<string>("Type");
            string dateFormat = GetDateFormat();
            string timeFormat = GetTimeFormat();

            var dispCalendar = Provider.GetSetting<string>("DisplayOptions");
            if (dispCalendar == "DisplayCalendar")
            {
                htmlWriter.AddAttribute("data-displaycalendar", "true");
            }

            if (!string.IsNullOrEmpty(timeType))
            {
                htmlWriter.AddAttribute("data-datetype", timeType);
                if (timeType.Contains("Date"))
                {
                    // Replacing "yy" with "y" before lower-casing turns .NET year tokens into
                    // jQuery UI datepicker ones, where "y" is a two-digit year and "yy" a
                    // four-digit year. So "yyyy-MM-dd" becomes "yy-mm-dd" and "yy-MM-dd" becomes
                    // "y-mm-dd".
                    htmlWriter.AddAttribute("data-dateformat", dateFormat.Replace("yy","y").ToLowerInvariant());
                }
                if (timeType.Contains("Time"))
                {
                    htmlWriter.AddAttribute("data-timeformat", timeFormat);
                }
            }

            string minValue = Provider.GetSetting<string>("MinValue");
            if (!string.IsNullOrEmpty(minValue))
            {
                DateTime dateValue = TryParseDate(minValue);
                if (dateValue != DateTime.MinValue)
                {
                    // Once it parses, the minimum is passed on exactly as configured.
                    htmlWriter.AddAttribute("data-minvalue", minValue);
                }
                else if (minValue.Equals("TodayValue"))
                {
                    htmlWriter.AddAttribute("data-minvalue", "0");
                }
            }
            string maxValue = Provider.GetSetting<string>("MaxValue");
            if (!string.IsNullOrEmpty(maxValue))
            {
                DateTime dateValue = TryParseDate(maxValue);
                if (dateValue != DateTime.MinValue)
                {
                    // Unlike the minimum, the maximum is rewritten in the rendering format using
                    // the invariant culture. When that format is empty, because Type names neither
                    // Date nor Time, the raw text is kept.
                    string timeFormatToUse = GetDateTimeFormat();
                    if (!string.IsNullOrEmpty(timeFormatToUse))
                    {
                        maxValue = dateValue.ToString(timeFormatToUse, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    htmlWriter.AddAttribute("data-maxvalue", maxValue);
                }
                else if (maxValue.Equals("TodayValue"))
                {
                    htmlWriter.AddAttribute("data-maxvalue", "0");
                }
            }
            
            var disabledDates = Provider.GetSetting<string>("DisabledDates");
            if (!string.IsNullOrEmpty(disabledDates))
            {
                // Passed through unchanged, without any parsing.
                htmlWriter.AddAttribute("data-disabled-dates", disabledDates);
            }
        }

        /// <summary>
        /// Queues the width, class datePartInput, and the same string as name and id, all for
        /// whichever tag the caller opens next.
        /// </summary>
        protected void RenderDatePartAttributes(HtmlTextWriter htmlWriter, string id)
        {
            RenderWidthAttribute(htmlWriter, "");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "datePartInput");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, id);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, id);
        }

        /// <summary>
        /// isTimeType is true for any Type other than "Date", "Time" and "DateTime", null included,
        /// and sends the single-part types down their own path.
        /// </summary>
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            string displayOption = Provider.GetSetting<string>("DisplayOptions");
            string timeType = Provider.GetSetting<string>("Type");
            bool isTimeType = (timeType != "Date" && timeType != "Time" && timeType != "DateTime");

            IVariable variable = GetFirstVariable();
            string answerValue = GetFirstMentionValue(variable);
            // An answer equal to one of the variable's choice values is cleared, so the date
            // controls stay empty. RenderChoiceList runs after the div closes.
            if (variable.ChoiceList != null && variable.ChoiceList.GetByValue(answerValue) != null)
            {
                answerValue = string.Empty;
            }

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "dateTimeContent");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            // Single-part types shown as separate parts or as a calendar get one select, with the
            // stored answer read as an integer (0 when not numeric). RenderAttributes is called
            // first so its queued attributes land on that select. Hours always use the 0–23 range
            // here.
            if (isTimeType && (displayOption == "DisplaySeparateParts" || displayOption == "DisplayCalendar"))
            {
                int answerTimeValue = 0;
                int.TryParse(answerValue, out answerTimeValue);
                RenderAttributes(htmlWriter, variable);
                switch (timeType)
                {
                    case "Day":
                        RenderDayControl(htmlWriter, answerTimeValue);
                        break;
                    case "Month":
                        RenderMonthControl(htmlWriter, answerTimeValue);
                        break;
                    case "Year":
                        RenderYearControl(htmlWriter, answerTimeValue);
                        break;
                    case "Hours":
                        RenderHourControl(htmlWriter, answerTimeValue, false);
                        break;
                    case "Minutes":
                        RenderMinuteControl(htmlWriter, answerTimeValue);
                        break;
                }
            }
            else
            {
                if (displayOption == "DisplaySeparateParts")
                {
                    // The part controls post under suffixed names, so this hidden input is the
                    // only field carrying the variable's own control name. It is pre-filled with
                    // the raw stored answer when there is one.
                    RenderFormattedSeparatedControls(htmlWriter, timeType, variable, answerValue);

                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "dateValue");
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, GetValidControlName(variable));
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
                    if (!string.IsNullOrWhiteSpace(answerValue))
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, answerValue);
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                    htmlWriter.RenderEndTag();
                }
                else
                {
                    RenderAttributes(htmlWriter, variable);
                    if (!string.IsNullOrEmpty(answerValue))
                    {
                        // In text mode, single-part types show the integer answer only when it is
                        // positive, so 0 or non-numeric text leaves the box blank.
                        if (isTimeType)
                        {
                            int respTime = 0;
                            int.TryParse(answerValue, out respTime);
                            if (respTime > 0)
                            {
                                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, respTime.ToString());
                            }
                        }
                        else
                        {
                            // Full dates are re-rendered in the configured format using the
                            // invariant culture, so the box shows that format rather than the
                            // stored shape.
                            DateTime dateValue = TryParseDate(answerValue);
                            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, dateValue.ToString(GetDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                    htmlWriter.RenderEndTag();

                    // Only the calendar option adds the icon; RenderAttributes has already added
                    // data-displaycalendar for the same setting.
                    if (displayOption == "DisplayCalendar")
                    {
                        RenderFontCalendarIcon(htmlWriter);
                    }
                }
            }
            htmlWriter.RenderEndTag();

            RenderChoiceList(htmlWriter, variable);
        }

        /// <summary>
        /// Renders an empty i element with classes fa and fa-calendar inside a span with class
        /// calendarIcon.
        /// </summary>
        private void RenderFontCalendarIcon(HtmlTextWriter htmlWriter)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "calendarIcon");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("fa", "fa-calendar"));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.I);
            htmlWriter.RenderEndTag();

            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Two of these scripts are resolved under ScriptsBaseDirectory; the others are yielded as
        /// bare file names.
        /// </summary>
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return "jquery-ui-timepicker-addon.min.js";
            yield return "jquery.ui.datepicker-i18n.js";
            yield return "jquery.ui.timepicker-i18n.js";
            yield return "autoNumeric.js";
            yield return string.Format("{0}DateTime.js", ScriptsBaseDirectory);
            yield return string.Format("{0}RadioButton.js", ScriptsBaseDirectory);
            yield return "moment-with-locales.min.js";
        }

        /// <summary>
        /// When SetRespondentAppointment is on, the posted answer is wrapped in a DateSystemAnswer.
        /// It receives the Type and the same effective date and time formats, defaults included,
        /// that rendering uses.
        /// </summary>
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            Answer answer = base.GetAnswerFromForm(variable);
            if (Provider.GetSetting<bool>("SetRespondentAppointment"))
            {
                answer = new DateSystemAnswer(answer,
                    Provider.GetSetting<string>("Type"),
                    GetDateFormat(),
                    GetTimeFormat());
            }

            return answer;
        }

        /// <summary>
        /// Picks MinValue if it parses, else MaxValue, else the current time, and formats the
        /// result with GetDateTimeFormat using the invariant culture. No random source is involved.
        /// </summary>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<Evsano.API.SurveySimulator.ChoiceProbability> choiceProbabilities)
        {
            DateTime date = TryParseDate(Provider.GetSetting<string>("MinValue"));
            if (date == DateTime.MinValue)
            {
                date = TryParseDate(Provider.GetSetting<string>("MaxValue"));
                if (date == DateTime.MinValue)
                {
                    date = DateTime.Now;
                }
            }
            return CreateSimulatedAnswer(variable, date.ToString(GetDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
