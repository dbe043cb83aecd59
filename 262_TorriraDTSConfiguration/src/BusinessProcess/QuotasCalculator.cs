using System.Threading;
using Torrira.Common.DataAccessLayer;
using Torrira.DTS.Configuration;

namespace Torrira.Data.BusinessProcess
{
    /// <summary>
    /// Reports how far a quota calculation is: the strata done out of the strata to do.
    /// </summary>
    public delegate void QuotaCalculationProgress(double _currentStrata, double _strataCount);

    /// <summary>
    /// Recomputes the strata and quota counters of an interviewer project after its cases or its
    /// strata changed. The project database holds the calculation as the stored procedure
    /// sp_RecomputeStratumAndQuotasCapiClient (the one the mobile clients are given to replay);
    /// the calculation runs it.
    /// </summary>
    public static class QuotasCalculator
    {
        public const string RecomputeProcedure = "sp_RecomputeStratumAndQuotasCapiClient";

        /// <summary>
        /// Recomputes the project's counters, for the cases of the given import wave among the others.
        /// </summary>
        public static void CalculateQuotas(int _userId, int _projectId, DBQuestionnaire _questionnaire, int _importationWaveNo, QuotaCalculationProgress _progress)
        {
            _progress?.Invoke(0, 1);
            VxDbClient projectDb = DataAccess.GetProjectDbClient(_projectId);
            projectDb.CommandTimeout = 0;
            projectDb.ExecuteNonQueryStoredProc(RecomputeProcedure, new VxDbParameter[0]);
            _progress?.Invoke(1, 1);
        }

        /// <summary>
        /// After the strata were rewritten: recomputes the counters on a thread of its own, so the
        /// caller does not wait.
        /// </summary>
        public static void GenerateQuotasCalculationStoreProcAndRecomputeThreaded(int _userId, int _projectId, DBQuestionnaire _questionnaire, QuotaCalculationProgress _progress = null)
        {
            Thread thread = new Thread(() => CalculateQuotas(_userId, _projectId, _questionnaire, 0, _progress));
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
