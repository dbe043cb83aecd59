/*
 * Converts respondent filters both ways between the API's RespondentFilterDTO and the data layer's
 * RespondentFilter. Toward RespondentFilter, enum lists become lists of their numeric values as
 * strings and missing lists become empty lists. Day ranges and sent-count ranges are encoded as
 * Range<int>, with -1 for an unset bound and 0 to 0 for use-current-date. Toward the DTO, those
 * strings are parsed back into enums and integers, and the generic ConvertDayRangeDTO and
 * ConvertNumberRangeDTO helpers undo the range encoding.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Responses;
using Evsano.Data.Respondent;
using Evsano.Framework.Utilities;
using System.Collections.Generic;
using System.Linq;
using Torrira.Util;

namespace Evsano.Data.Converters
{
    public class RespondentFilterConverter
    {
        /// <summary>
        /// Copies every DTO section onto a new RespondentFilter created with useSchemaName. A null
        /// DTO still returns a fresh filter that has only been through Sanitize.
        /// </summary>
        public static RespondentFilter Convert(RespondentFilterDTO filter, bool useSchemaName = false)
        {
            var rFilter = new RespondentFilter(useSchemaName);
            if (filter is not null)
            {
                rFilter.ClientId = filter.ClientId;
                rFilter.ProjectId = filter.SurveyId;
                rFilter.FilterId = filter.Id;

                // Each enum value is cast to byte and stored as its decimal string, so a member
                // whose value is 3 becomes "3". A null source list gives an empty list, never
                // null.
                rFilter.Dispositions = filter.DispositionResults != null ? [.. filter.DispositionResults.Select(o => ((byte)o).ToString())] : new List<string>();
                rFilter.EmailDistributionStatuses = filter.EmailDistributionStatuses != null ? [.. filter.EmailDistributionStatuses.Select(o => ((byte)o).ToString())] : new List<string>();
                rFilter.State = filter.State;
                rFilter.EmailStatus = filter.EmailStatus;
                rFilter.PersonalDataStatus = filter.PersonalDataStatus;
                rFilter.SMSStatus = filter.SMSStatus;
                rFilter.Languages = filter.Languages != null ? [.. filter.Languages] : new List<string>();
                rFilter.Devices = filter.Devices != null ? [.. filter.Devices.Select(o => ((byte)o).ToString())] : new List<string>();
                rFilter.Samples = filter.Samples != null ? [.. filter.Samples.Select(o => o.ToString())] : new List<string>();

                // LastActivity, TerminatedSurvey, StartedSurvey, EmailSent, EmailReceived,
                // EmailNotReceived, EmailNumberSent and SMSNumberSent are read without null
                // checks, so the DTO must carry all of them.
                rFilter.OptionLastActivityType = filter.LastActivity.OptionLastActivityType;
                rFilter.LastCallDateTimeRange = new DateTimeRange(filter.LastActivity.Begin, filter.LastActivity.End);

                rFilter.IsOfflineSurvey = filter.IsOfflineSurvey;
                // Location, assignment and users are copied only for offline surveys. For other
                // surveys they keep the values the new filter starts with.
                if (filter.IsOfflineSurvey)
                {
                    rFilter.Location = filter.Offline.Location;
                    rFilter.Assignment = filter.Offline.Assignment;
                    rFilter.Users = filter.Offline.Users != null ? [.. filter.Offline.Users.Select(o => o.ToString())] : new List<string>();
                }

                rFilter.Equation = filter.Expression;
                rFilter.TestFilter();
                // Without a time zone in the DTO, SetUserTimeZone is not called, and the filter
                // keeps the time zone it was constructed with.
                if (filter.TimeZone is not null)
                    rFilter.SetUserTimeZone(filter.TimeZone);


                rFilter.TerminatedSurveyDispositions = filter.TerminatedSurvey.DispositionCodes;
                rFilter.TerminatedSurveyRange = ConvertDayRangeDTO(filter.TerminatedSurvey);

                rFilter.StartedSurveyRange = ConvertDayRangeDTO(filter.StartedSurvey);

                rFilter.EmailSentDistributions = filter.EmailSent.DistributionIds;
                rFilter.EmailSentRange = ConvertDayRangeDTO(filter.EmailSent);

                rFilter.EmailReceivedDistributions = filter.EmailReceived.DistributionIds;
                rFilter.EmailNotReceivedDistributions = filter.EmailNotReceived.DistributionIds;


                rFilter.EmailNumberSentRange = ConvertNumRangeDTO(filter.EmailNumberSent);
                rFilter.SMSNumberSentRange = ConvertNumRangeDTO(filter.SMSNumberSent);


                // The exclusion list is copied only when it is present and its type is not None.
                // Custom-field conditions map Equals to "=" and every other operator to "<>". The
                // reverse Convert maps "=" back to Equals and anything else to DifferentThan.
                if (filter.ExclusionList is not null && filter.ExclusionList.Type != ExclusionListType.None)
                {
                    rFilter.ExclusionListType = filter.ExclusionList.Type;
                    rFilter.ExclusionListDataType = filter.ExclusionList.DataType;
                    rFilter.ExclusionListCurrentSurvey = filter.ExclusionList.CurrentSurvey;
                    if (filter.ExclusionList.CustomFieldConditions != null && filter.ExclusionList.CustomFieldConditions.Count > 0)
                    {
                        rFilter.ExclusionListCustomFields = filter.ExclusionList.CustomFieldConditions.Select(c => new CustomFieldCondition
                        {
                            ColumnNumber = c.ColumnNumber,
                            Name = c.Name,
                            Operator = c.Operator == OperatorType.Equals ? "=" : "<>",
                            Value = c.Value
                        }).ToList();
                    }
                }

            }

            // Sanitize runs last on every returned filter, after all fields are set, including the
            // empty filter built for a null DTO.
            rFilter.Sanitize();
            return rFilter;
        }

        /// <summary>
        /// Encodes a DayRangeDTO as a DayRange, reading hours for Hours and days for every other
        /// type. With UseCurrentDate both bounds are 0; otherwise a null bound becomes -1. For
        /// example, MinDays 2, MaxDays null and UseCurrentDate false give Days 2 to -1. The dto
        /// must not be null.
        /// </summary>
        public static DayRange ConvertDayRangeDTO(DayRangeDTO dto)
        {
            if (dto.DayRangeType == DayRangeType.Hours)
            {
                return new DayRange
                {
                    Range = new Range<int>
                    {
                        Minimum = dto.UseCurrentDate ? 0 : dto.MinHours is not null ? dto.MinHours.Value : -1,
                        Maximum = dto.UseCurrentDate ? 0 : dto.MaxHours is not null ? dto.MaxHours.Value : -1
                    },
                    DayRangeType = DayRangeType.Hours
                };
            }

            return new DayRange
            {
                Range = new Range<int> { Minimum = dto.UseCurrentDate ? 0 : dto.MinDays is not null ? dto.MinDays.Value : -1, Maximum = dto.UseCurrentDate ? 0 : dto.MaxDays is not null ? dto.MaxDays.Value : -1 },
                DayRangeType = DayRangeType.Days
            };
        }

        /// <summary>
        /// Uses the same -1 marker for a missing bound, so minSent 1 and maxSent null give 1 to -1.
        /// The dto must not be null.
        /// </summary>
        public static Range<int> ConvertNumRangeDTO(NumberSentDTO dto)
        {
            var range = new Range<int>();

            range.Minimum = dto.minSent is not null ? dto.minSent.Value : -1;
            range.Maximum = dto.maxSent is not null ? dto.maxSent.Value : -1;

            return range;
        }

        public static RespondentFilterDTO Convert(RespondentFilter filter)
        {
            var dtoFilter = new RespondentFilterDTO();
            if (filter is not null)
            {
                dtoFilter.ClientId = filter.ClientId;
                dtoFilter.SurveyId = filter.ProjectId;
                dtoFilter.Id = filter.FilterId;
                // Enum.Parse accepts the numeric strings written by the forward Convert and throws
                // ArgumentException on text that is neither a number nor a member name. Because
                // Select is not materialized, parsing happens only when DispositionResults is
                // enumerated. A null list stays null here.
                dtoFilter.DispositionResults = filter.Dispositions is not null ? filter.Dispositions.Select(o => (DispositionCode)System.Enum.Parse(typeof(DispositionCode), o)) : null;
                dtoFilter.EmailDistributionStatuses = filter.EmailDistributionStatuses is not null ? filter.EmailDistributionStatuses.Select(o => (EmailInvitationStatus)System.Enum.Parse(typeof(EmailInvitationStatus), o)) : null;
                dtoFilter.State = filter.State;
                dtoFilter.EmailStatus = filter.EmailStatus;
                dtoFilter.SMSStatus = filter.SMSStatus;
                dtoFilter.Languages = filter.Languages != null ? filter.Languages.ToArray() : [];
                dtoFilter.Devices = filter.Devices is not null ? filter.Devices.Select(o => (DeviceType)System.Enum.Parse(typeof(DeviceType), o)) : null;
                // int.Parse throws FormatException on a sample string that is not an integer.
                // Unlike the enum lists, this runs immediately because of ToArray.
                dtoFilter.Samples = filter.Samples != null ? filter.Samples.Select(o => int.Parse(o)).ToArray() : [];

                // When the filter uses the current date for last call, the option is forced to
                // Always regardless of OptionLastActivityType.
                dtoFilter.LastActivity.OptionLastActivityType = filter.UseCurrentDateForLastCall ? OptionLastActivityType.Always : filter.OptionLastActivityType;
                dtoFilter.LastActivity.Begin = filter.LastCallDateTimeRange.StartDate;
                dtoFilter.LastActivity.End = filter.LastCallDateTimeRange.EndDate;
                dtoFilter.IsOfflineSurvey = filter.IsOfflineSurvey;
                dtoFilter.EmailReceived = new EmailReceivedDTO() { DistributionIds = filter.EmailReceivedDistributions };
                dtoFilter.EmailNotReceived = new EmailNotReceivedDTO() { DistributionIds = filter.EmailNotReceivedDistributions };

                // Started Survey Range
                dtoFilter.StartedSurvey = ConvertDayRangeDTO(filter.StartedSurveyRange, new StartedSurveyDTO());

                // TerminatedSurvey
                dtoFilter.TerminatedSurvey = ConvertDayRangeDTO(filter.TerminatedSurveyRange,
                        new TerminatedSurveyDTO() { DispositionCodes = filter.TerminatedSurveyDispositions });

                // Email Sent
                dtoFilter.EmailSent = ConvertDayRangeDTO(filter.EmailSentRange,
                    new EmailSentDTO() { DistributionIds = filter.EmailSentDistributions });

                //Email numbersent
                dtoFilter.EmailNumberSent = ConvertNumberRangeDTO(filter.EmailNumberSentRange, new EmailNumberSentDTO());

                //SMS numbersent
                dtoFilter.SMSNumberSent = ConvertNumberRangeDTO(filter.SMSNumberSentRange, new SMSNumberSentDTO());

                // Users is dereferenced without a null check, so offline filters must carry a
                // users list of integer strings.
                if (filter.IsOfflineSurvey)
                {
                    dtoFilter.Offline.Location = filter.Location;
                    dtoFilter.Offline.Assignment = filter.Assignment;
                    dtoFilter.Offline.Users = filter.Users.Select(u => int.Parse(u)).ToArray();
                }

                // FilterUsingASubsetOfTheList is true when the current-survey flag is set or at
                // least one custom-field condition exists; for example, flag false with two
                // conditions gives true. ExclusionListCustomFields must be non-null whenever the
                // type is not None.
                if (filter.ExclusionListType != ExclusionListType.None)
                {
                    dtoFilter.ExclusionList = new FilterExclusionListDTO
                    {
                        Type = filter.ExclusionListType,
                        DataType = filter.ExclusionListDataType,
                        CurrentSurvey = filter.ExclusionListCurrentSurvey,
                        FilterUsingASubsetOfTheList = filter.ExclusionListCurrentSurvey || filter.ExclusionListCustomFields.Count() > 0,
                        CustomFieldConditions = filter.ExclusionListCustomFields.Select(c => new ExclutionListCustomFieldConditionDTO
                        {
                            ColumnNumber = c.ColumnNumber,
                            Name = c.Name,
                            Operator = c.Operator == "=" ? OperatorType.Equals : OperatorType.DifferentThan,
                            Value = c.Value
                        }).ToList()
                    };
                }


                dtoFilter.Expression = filter.Equation;
                dtoFilter.TimeZone = filter.UserTimeZone;
            }

            return dtoFilter;

        }
        /// <summary>
        /// Decodes a DayRange into the supplied DTO and returns that same instance. A range of 0 to
        /// 0 sets UseCurrentDate and leaves the bounds untouched, so explicit bounds of 0 and 0
        /// come back as use-current-date. Otherwise negative bounds become null; for example, Days
        /// 2 to -1 gives MinDays 2 and MaxDays null.
        /// </summary>
        public static T ConvertDayRangeDTO<T>(DayRange dayRange, T dto) where T : DayRangeDTO
        {
            if (dayRange is not null)
                dto.DayRangeType = dayRange.DayRangeType;

            if (dayRange?.Range is not null && dayRange.Range.Minimum == 0 && dayRange.Range.Maximum == 0)
            {
                dto.UseCurrentDate = true;
            }
            else
            {
                // When dayRange is null, the type stays as the DTO already had it, and that type
                // decides which pair of bounds is cleared to null.
                if (dto.DayRangeType == DayRangeType.Hours)
                {
                    dto.MinHours = dayRange?.Range is not null && dayRange.Range.Minimum >= 0 ? dayRange.Range.Minimum : null;
                    dto.MaxHours = dayRange?.Range is not null && dayRange.Range.Maximum >= 0 ? dayRange.Range.Maximum : null;
                }
                else
                {
                    dto.MinDays = dayRange?.Range is not null && dayRange.Range.Minimum >= 0 ? dayRange.Range.Minimum : null;
                    dto.MaxDays = dayRange?.Range is not null && dayRange.Range.Maximum >= 0 ? dayRange.Range.Maximum : null;
                }
            }


            return dto;
        }

        /// <summary>
        /// Negative bounds and a null range become null, while 0 is kept, so 0 to 5 gives minSent 0
        /// and maxSent 5. The passed DTO is filled and returned.
        /// </summary>
        public static T ConvertNumberRangeDTO<T>(Range<int> range, T dto) where T : NumberSentDTO
        {

            dto.minSent = range is not null && range.Minimum >= 0 ? range.Minimum : null;
            dto.maxSent = range is not null && range.Maximum >= 0 ? range.Maximum : null;

            return dto;
        }
    }
}
