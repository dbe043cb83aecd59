/*
 * List of stratum ids that round-trips through comma-separated text. The string constructor skips
 * blank and non-numeric pieces, so "3,x,,7" yields 3 and 7, and a null or whitespace string yields
 * an empty list.
 */
using System;
using System.Collections.Generic;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL
{
    public class RespondentStrataData : List<int>, IRespondentStrata
    {
        #region · Constructors ·
        public RespondentStrataData() : base() { }
        public RespondentStrataData(string strata)
            : base()
        {
            if (!string.IsNullOrWhiteSpace(strata))
            {
                int stratumId;
                foreach (var sid in strata.Split(new char[]{','}))
                {
                    if (int.TryParse(sid, out stratumId))
                        Add(stratumId);
                }
            }
        }
        #endregion

        #region · Members ·
        public bool BelongsToStratum(int stratum)
        {
            return Contains(stratum);
        }
        #endregion

        #region · Overrides ·
        /// <summary>
        /// Joins the ids as "3,7", the form QuotaDataManager sends to its stored procedures; an
        /// empty list gives "".
        /// </summary>
        public override string ToString()
        {
            return string.Join<int>(",", this);
        }
        #endregion
    }
}
