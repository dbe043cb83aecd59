/*
 * Defines the filter settings objects used for respondent and distribution filters. These cover
 * last activity, offline location and assignment, day or hour ranges for terminated, started and
 * emailed surveys, received and not-received distributions, exclusion lists with custom-field
 * conditions, and min and max sent counts for email and SMS. The constructors give each filter
 * non-null defaults, so a new filter starts out unrestricted or custom, and its lists start out
 * empty.
 */
using System;
using Evsano.API.Enums;

namespace Evsano.API.Responses
{
    public class FilterLastActivityDTO
    {
        public FilterLastActivityDTO()
        {
            // New filters start with the Custom option, so Begin and End can be set directly.
            OptionLastActivityType = OptionLastActivityType.Custom;
        }

        public bool UseCurrentDate { get; set; }

        public int CurrentOption { get; set; }

        public OptionLastActivityType OptionLastActivityType { get; set; }

        public DateTime? Begin { get; set; }

        public DateTime? End { get; set; }
    }

    public class FilterOfflineDTO
    {
        public FilterOfflineDTO()
        {
            // Location and Assignment both default to All.
            Location = RespondentLocation.All;
            Assignment = RespondentAssignment.All;
        }

        public RespondentLocation Location { get; set; }

        public RespondentAssignment Assignment { get; set; }

        public int[] Users { get; set; }
    }

    /// <summary>
    /// Holds optional day and hour bounds, and a null bound is left unset. TerminatedSurveyDTO,
    /// StartedSurveyDTO and EmailSentDTO inherit these bounds.
    /// </summary>
    public class DayRangeDTO
    {
        public bool UseCurrentDate { get; set; }

        public DayRangeType DayRangeType { get; set; }

        public int? MinDays { get; set; }

        public int? MaxDays { get; set; }

        public int? MinHours { get; set; }

        public int? MaxHours { get; set; }
    }

    public class TerminatedSurveyDTO : DayRangeDTO
    {
        public TerminatedSurveyDTO()
        {
            // Starts with an empty code list, so a new filter holds no disposition codes.
            DispositionCodes = new System.Collections.Generic.List<int>();
        }

        public System.Collections.Generic.List<int> DispositionCodes { get; set; }
    }

    public class StartedSurveyDTO : DayRangeDTO
    {
    }

    public class EmailSentDTO : DayRangeDTO
    {
        public EmailSentDTO()
        {
            // The distribution id list starts out empty, and EmailReceivedDTO and
            // EmailNotReceivedDTO do the same.
            DistributionIds = new System.Collections.Generic.List<int>();
        }

        public System.Collections.Generic.List<int> DistributionIds { get; set; }
    }

    public class EmailReceivedDTO
    {
        public EmailReceivedDTO()
        {
            DistributionIds = new System.Collections.Generic.List<int>();
        }

        public System.Collections.Generic.List<int> DistributionIds { get; set; }
    }

    public class EmailNotReceivedDTO
    {
        public EmailNotReceivedDTO()
        {
            DistributionIds = new System.Collections.Generic.List<int>();
        }

        public System.Collections.Generic.List<int> DistributionIds { get; set; }
    }

    public class FilterExclusionListDTO
    {
        public FilterExclusionListDTO()
        {
            // The condition list starts out empty so conditions can be added straight away.
            CustomFieldConditions = new System.Collections.Generic.List<ExclutionListCustomFieldConditionDTO>();
        }

        /// <summary>
        /// Returns a new blank condition on each call, with ColumnNumber 0 and null Name and Value.
        /// </summary>
        public ExclutionListCustomFieldConditionDTO GetCustomFieldConditionEmptyTemplate()
        {
            return new ExclutionListCustomFieldConditionDTO();
        }

        public ExclusionListType Type { get; set; }

        public ExclusionListDataType DataType { get; set; }

        public bool CurrentSurvey { get; set; }

        public bool FilterUsingASubsetOfTheList { get; set; }

        public System.Collections.Generic.List<ExclutionListCustomFieldConditionDTO> CustomFieldConditions { get; set; }
    }

    /// <summary>
    /// Describes one custom-field test: the column number, field name, operator and value to
    /// compare.
    /// </summary>
    public class ExclutionListCustomFieldConditionDTO
    {
        public ExclutionListCustomFieldConditionDTO()
        {
        }

        public int ColumnNumber { get; set; }

        public string Name { get; set; }

        public OperatorType Operator { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// Holds optional minimum and maximum sent counts, either of which can stay null; the email and
    /// SMS subclasses add no fields of their own.
    /// </summary>
    public class NumberSentDTO
    {
        public int? minSent { get; set; }

        public int? maxSent { get; set; }
    }

    public class EmailNumberSentDTO : NumberSentDTO
    {
        public EmailNumberSentDTO() { }
    }

    public class SMSNumberSentDTO : NumberSentDTO
    {
        public SMSNumberSentDTO() { }
    }
}
