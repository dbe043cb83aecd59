using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Torrira.Diagnostic;
using Evsano.Data;
using Evsano.Data.Respondent;
using Evsano.API.Survey;
using Evsano.Data.SurveyDataModel;
using Evsano.Model.SurveyData;

namespace Torrira.Task.Business.Quotas
{
    /// <summary>
    /// This is a class that calculates quotas
    /// `Execute` function is the entry point in the class
    /// </summary>
    public class QuotasCalculator : IDisposable
    {
        /// <summary>
        /// Unit of work for the survey data
        /// </summary>
        private IUnitOfWork surveyDataUoW;

        /// <summary>
        /// An object for observing the whole process of task execution
        /// </summary>
        private TaskObserver taskObserver;

        /// <summary>
        /// The respondent filter will be used to calcuate the quotas
        /// </summary>
        private RespondentFilter respondentFilter;

        /// <summary>
        /// Client identifier
        /// </summary>
        private int clientId;

        /// <summary>
        /// Project identifier
        /// </summary>
        private int projectId;

        /// <summary>
        /// Quotas processed so far
        /// </summary>
        private int quotasCount;

        /// <summary>
        /// Total quotas to process
        /// </summary>
        private int totalQuotas;

        /// <summary>
        /// Optional configuration for selective recalculation
        /// </summary>
        private readonly QuotasCalculationConfigDTO config;

        /// <summary>
        /// Constructor - you only need to create the object and call the Execute method on it
        /// </summary>
        public QuotasCalculator(int clientId, int projectId, IUnitOfWork surveyDataUoW, TaskObserver observer, QuotasCalculationConfigDTO config = null)
        {
            this.surveyDataUoW = surveyDataUoW;
            taskObserver = observer;
            this.clientId = clientId;
            this.projectId = projectId;
            this.config = config;
        }

        /// <summary>
        /// Part of IDisposable interface, can call to clean up after calculation is done
        /// </summary>
        public void Dispose()
        {
            // Dispose only drops the filter reference; the unit of work and observer are passed in
            // by the caller and are not disposed here.
            respondentFilter = null;
        }

        /// <summary>
        /// This function will be called to perform the quota calculation for the client ID and for the project
        /// </summary>
        public void Execute()
        {
            try
            {
                // GetQuotas saves every selected quota as out of sync before any counting starts,
                // so a quota whose recalculation fails keeps that flag.
                List<Quota> quotas = GetQuotas();
                quotasCount = 0;
                totalQuotas = quotas.Count;
                respondentFilter = new RespondentFilter(clientId, projectId, false);

                // A degree of one makes the loop sequential, so the single shared
                // respondentFilter, whose Equation is overwritten per quota, is never used by two
                // quotas at once.
                ParallelOptions parallelOptions = new ParallelOptions { MaxDegreeOfParallelism = 1 };
                Parallel.ForEach(quotas, parallelOptions, quota =>
                {
                    RecalculateQuota(quota);
                });
                // The survey objective is updated only after every stratum quota has been
                // processed; an exception thrown before this point leaves it untouched.
                UpdateSurveyObjective();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Handy function for getting all the quotas
        /// </summary>
        /// <returns>List of quotas</returns>
        private List<Quota> GetQuotas()
        {
            // StratumId 0 marks the survey-wide sample quota, which is excluded here and handled
            // by UpdateSurveyObjective.
            IEnumerable<Quota> query = surveyDataUoW.Quotas.Where(q => q.StratumId != 0);

            if (config != null)
            {
                // Apply selective recalculation by variable names
                if (config.QuestionNames != null && config.QuestionNames.Count > 0)
                {
                    // Variables is matched as a comma-separated list with exact, case-sensitive
                    // comparison, so "Q1, Q2" with a space would not match "Q2".
                    query = query.Where(q =>
                        q.Variables.Split(',').Any(v => config.QuestionNames.Contains(v))
                    );
                }
                // Apply out-of-sync filter
                else if (!config.AllStrata)
                {
                    // With a config and AllStrata false, only quotas already flagged out of sync
                    // are recalculated; with no config, every stratum quota is.
                    query = query.Where(q => q.IsOutOfSync > 0);
                }
            }

            var allQuotas = query.ToList();

            allQuotas.ForEach(q => q.IsOutOfSync = 1);
            surveyDataUoW.SaveChanges();

            return allQuotas;

        }

        /// <summary>
        /// Function to recalculate one quota
        /// </summary>
        /// <param name="quota">Quota to be recalculated</param>
        private void RecalculateQuota(Quota quota)
        {
            try
            {
                string searchCriteria = string.Empty;

                // When the quota already has a ParserQuery, searchCriteria stays empty and the
                // counters are computed from the quota itself.
                if (string.IsNullOrWhiteSpace(quota.ParserQuery))
                {
                    respondentFilter.Equation = quota.Criterion;
                    searchCriteria = respondentFilter.GenerateSQLQueryForQuotas();
                }

                DataContext.Current.Quota[projectId].CalculateStratumCounters(quota.QuotaId, searchCriteria);

            }
            catch (Exception ex)
            {
                // A failing quota is logged and skipped so the remaining quotas are still
                // processed.
                Logger.Error(ex);
            }
            // Progress advances even for failed quotas; for example, the 3rd of 4 quotas reports 3
            // / 4 * 100 = 75.
            taskObserver.Progress = (double)Interlocked.Increment(ref quotasCount) / totalQuotas * 100.0;
        }

        /// <summary>
        /// Function to update the survey objective - this function will count the completed, total and used respondents.
        /// </summary>
        private void UpdateSurveyObjective()
        {
            Quota sampleQuota = surveyDataUoW.Quotas.Where(q => q.StratumId == 0).FirstOrDefault();
            if (sampleQuota != null)
            {
                // Frequence counts completed respondents, Sample counts all respondents, and Used
                // counts respondents called at least once.
                sampleQuota.Frequence = surveyDataUoW.Respondents.Count(r => r.IsCompleted);
                sampleQuota.Sample = surveyDataUoW.Respondents.Count();
                sampleQuota.Used = surveyDataUoW.Respondents.Count(r => r.CallCount != null && r.CallCount.Value > 0);
            }
            // SaveChanges runs even when no sample quota exists.
            surveyDataUoW.SaveChanges();
        }
    }
}
