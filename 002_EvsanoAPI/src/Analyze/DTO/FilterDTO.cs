using System;
using System.Linq;
using Evsano.API.Analyze.Enums;
using Newtonsoft.Json;

namespace Evsano.API.Analyze.DTO
{
    /// <summary>
    /// Handles data for filter, should be use only by client side
    /// </summary>
    public class FilterDTO
    {
        /// <summary>
        /// Variable allow to store json string of current object for filterservice caching purpose
        /// </summary>
        string jsonStringObject;

        /// <summary>
        /// default constructor
        /// </summary>
        public FilterDTO()
        {
            // Every new filter starts with a definition in Normal syntax mode, so ResponsesFilter
            // is non-null unless set to null later.
            ResponsesFilter = new FilterDefinitionDTO
            {
                SkipLogicSyntaxType = API.Enums.SkipLogicSyntaxType.Normal
            };
        }

        /// <summary>
        /// Gets or sets the survey id
        /// </summary>
        public int SurveyId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has only date filter
        /// </summary>
        /// <remarks>only used in survey main board</remarks>
        public bool IsDateOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the DateFilterType
        /// </summary>
        public DateFilterType DateFilterType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the start date for filtering
        /// </summary>
        public DateTime? StartDateFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the end date filter
        /// </summary>
        public DateTime? EndDateFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the interview status
        /// </summary>
        public InterviewStatus InterviewStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the responses filter
        /// </summary>
        public FilterDefinitionDTO ResponsesFilter
        {
            get;
            set;
        }


        /// <summary>
        /// To Json 
        /// </summary>
        public string ToJson()
        {
            // The JSON is produced once and cached; later changes to any property are not
            // reflected in what ToJson returns.
            if (jsonStringObject == null)
            {
                // The cache is reused as a key by the filter service, so mutating the filter after
                // the first call leaves a stale key.
                jsonStringObject = JsonConvert.SerializeObject(this);
            }

            return jsonStringObject;
        }

        /// <summary>
        /// Valid if the filter data is empty
        /// </summary>
        public bool IsEmpty
        {
            // if there is no date filters there is no interview status and the responses filter is empty
            get
            {
                // Empty means no date filter, no interview status and no first condition;
                // StartDateFilter, EndDateFilter, IsDateOnly and SurveyId are not considered.
                return (DateFilterType == DateFilterType.None &&
                    InterviewStatus == Enums.InterviewStatus.All &&
                    (ResponsesFilter == null
                    || ResponsesFilter.SkipLogicConditions == null
                    || ResponsesFilter.SkipLogicConditions.FirstOrDefault() == null));
            }
        }
    }
}
