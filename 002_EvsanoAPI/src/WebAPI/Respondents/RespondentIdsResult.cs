/*
 * Result shapes for respondent queries: a list of integer ids with an optional latest-modified
 * time, and a batch of RespondentMap pairs linking each A4SID to a CCID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Evsano.API.WebAPI.Respondents
{
    public class RespondentIdsResult
    {
        [Description("Ids")]
        public IEnumerable<int> RespondentIds { get; set; }

        /// <summary>
        /// Nullable, so a result may carry no timestamp.
        /// </summary>
        [Description("Latest modified datetime of the respondent list")]
        public DateTime? LastestModifiedDateTime { get; set; }
    }

    public class RespondentBatchResult
    {
        public IEnumerable<RespondentMap> RespondentIdsMapping { get; set; }
    }

    public class RespondentMap
    {
        public int A4SID { get; set; }
        public string CCID { get; set; }
    }
}
