/*
 * Criteria for filtering a panelist's surveys by activity, access date range, disposition codes
 * and custom properties. The nullable flags mean "no constraint" when null. The Has and Need
 * members let consumers test each criterion without repeating the null and length checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evsano.API.Enums;
using Evsano.API.Survey;

namespace Evsano.API.Panel
{
    [DataContract]
    public class PanelistSurveyFilterDTO
    {

        public PanelistSurveyFilterDTO()
        {
            // The arrays start empty rather than null, because HasFilter, HasDispositions and
            // HasProperties read their Length directly.
            Dispositions = Enumerable.Empty<DispositionCode>().ToArray();
            Properties = Enumerable.Empty<KeyValuePair<string, string>>().ToArray();
            MatchAllProperties = false;
        }

        public Boolean? Active { get; set; }
        public DateTime? MinAccessDate { get; set; }
        public DateTime? MaxAccessDate { get; set; }
        public DispositionCode[] Dispositions { get; set; }
        public KeyValuePair<String, String>[] Properties { get; set; }
        public Boolean MatchAllProperties { get; set; }
        public Boolean? RespondentIsActive { get; set; }

        /// <summary>
        /// True when any criterion is set. MatchAllProperties alone does not count, since it only
        /// changes how Properties match, so a filter with only MatchAllProperties = true reports
        /// false.
        /// </summary>
        public Boolean HasFilter => Active != null || MinAccessDate != null || MaxAccessDate != null || Dispositions.Length > 0 || Properties.Length > 0 || RespondentIsActive.HasValue;

        /// <summary>
        /// Active null makes both NeedActive and NeedInactive false; true or false selects exactly
        /// one of them.
        /// </summary>
        public Boolean NeedActive => Active == true;
        public Boolean NeedInactive => Active == false;
        public Boolean HasMinAccessDate => MinAccessDate != null;
        public Boolean HasMaxAccessDate => MaxAccessDate != null;
        public Boolean HasDispositions => Dispositions.Length > 0;
        public Boolean HasProperties => Properties.Length > 0;
    }
}
