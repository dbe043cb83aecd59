/*
 * A Stratum whose Frequency, Online, Quota, Unused and Status getters ask the quota data manager
 * for the stratum with this id on every read. Setters write only the base values, which these
 * getters do not return. The full constructor passes quota to the base constructor in two argument
 * positions, and the short form starts every count and the status at 0.
 */
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL
{
    public class StratumData : Stratum
    {
        private IQuotaDataManager quotaDataManager;

        public StratumData(IQuotaDataManager quotaDataManager, int id, string expression) : this(quotaDataManager, id, expression, 0, 0, 0, 0) { }

        public StratumData(IQuotaDataManager quotaDataManager, int id, string expression, int quota, int online, int frequency, int status) : base(id, expression, quota, online, frequency, quota, status)
        {
            this.quotaDataManager = quotaDataManager;
        }

        public override int Frequency
        {
            get { return quotaDataManager.GetStratum(this.Id).Frequency; }
            set { base.Frequency = value; }
        }

        public override int Online
        {
            get { return quotaDataManager.GetStratum(this.Id).Online; }
            set { base.Online = value; }
        }

        public override int Quota
        {
            get { return quotaDataManager.GetStratum(this.Id).Quota; }
            set { base.Quota = value; }
        }

        public override int Unused
        {
            get { return quotaDataManager.GetStratum(this.Id).Unused; }
            set { base.Unused = value; }
        }

        public override int Status
        {
            get { return quotaDataManager.GetStratum(this.Id).Status; }
            set { base.Status = value; }
        }
    }
}
