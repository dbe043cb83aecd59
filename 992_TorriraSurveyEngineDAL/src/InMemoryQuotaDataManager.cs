/*
 * Keeps quota strata in memory and implements the quota manager interface by changing the counters
 * on Stratum objects directly. Each method walks the stratum ids of an IRespondentStrata and looks
 * each one up through strata.GetStratum. It then changes or reads Online, Unused, Frequency or
 * Quota on that stratum. Every method shares the one StrataCollection, which comes from either
 * constructor or the Strata setter, so replacing it affects all later calls.
 */
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL
{
    public class InMemoryQuotaDataManager : IQuotaDataManager
    {
        private StrataCollection strata;
        public StrataCollection Strata
        {
            get
            {
                return strata;
            }
            set
            {
                strata = value;
            }
        }
        public InMemoryQuotaDataManager()
        {
            strata = new StrataCollection();
        }
        public InMemoryQuotaDataManager(StrataCollection strata)
        {
            this.strata = strata;
        }
        #region IQuotaDataManager Members

        public StrataCollection GetStrata()
        {
            return strata;
        }

        /// <summary>
        /// Every listed stratum gets Online raised by one.
        /// </summary>
        public void IncrementOnlineCounters(IRespondentStrata respondentStrata, bool incrementUsedCounters)
        {
            foreach (int stratumId in respondentStrata)
            {
                Stratum stratum = strata.GetStratum(stratumId);
                stratum.Online++;
            }
        }

        public void DecrementOnlineCounters(IRespondentStrata respondentStrata)
        {
            foreach (int stratumId in respondentStrata)
            {
                Stratum stratum = strata.GetStratum(stratumId);
                stratum.Online--;
            }
        }

        /// <summary>
        /// A null increment or decrement list is skipped. For each incremented stratum Online
        /// rises; a new respondent also takes one off Unused, while a returning completed
        /// respondent adds one to Frequency. Decrement lowers Online and, for a returning completed
        /// respondent, Frequency; Unused is not given back.
        /// </summary>
        public void UpdateStrataCounters(IRespondent respondent, IRespondentStrata increment, IRespondentStrata decrement, bool quotasEnabled)
        {
            if (increment != null)
            {
                foreach (int stratumId in increment)
                {
                    Stratum stratum = strata.GetStratum(stratumId);
                    stratum.Online++;
                    if (respondent.IsNew)
                    {
                        stratum.Unused--;
                    }
                    else if(!respondent.IsNew && respondent.IsCompleted)
                    {
                        stratum.Frequency++;
                    }
                }
            }
            if (decrement != null)
            {
                foreach (int stratumId in decrement)
                {
                    Stratum stratum = strata.GetStratum(stratumId);
                    stratum.Online--;
                    if (!respondent.IsNew && respondent.IsCompleted)
                    {
                        stratum.Frequency--;
                    }
                }
            }
        }

        /// <summary>
        /// Frequency rises by one per listed stratum only while the respondent is not completed, so
        /// a completed respondent leaves every stratum unchanged.
        /// </summary>
        public void CalculateQuotas(IRespondent respondent, IRespondentStrata respondentStrata)
        {
            foreach (int stratumId in respondentStrata)
            {
                if (!respondent.IsCompleted)
                {
                    Stratum stratum = strata.GetStratum(stratumId);
                    stratum.Frequency++;
                }
            }
        }

        /// <summary>
        /// Returns true at the first stratum whose Frequency has reached its Quota, such as
        /// Frequency 50 against Quota 50. An empty list returns false.
        /// </summary>
        public bool AreQuotasMetOrClosed(IRespondentStrata respondentStrata)
        {
            foreach (int stratumId in respondentStrata)
            {
                Stratum stratum = strata.GetStratum(stratumId);
                if (stratum.Frequency >= stratum.Quota)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Quotas are always reported as enabled here.
        /// </summary>
        public bool AreQuotasEnabled()
        {
            return true;
        }

        public Stratum GetStratum(int stratumId)
        {
            return strata.GetStratum(stratumId);
        }
        #endregion
    }
}
