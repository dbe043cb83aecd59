/*
 * Hands back the DataSet of the reporting manager's statistics collection. If reaching it throws,
 * the exception is logged and callers receive null.
 */
using System;
using System.Data;
using Torrira.Data.Reporting;
using ReportLog = Torrira.Data.Reporting.ReportLog;

namespace Torrira.Reporting.DataSource
{
    public class Statistic
    {
        public static DataSet Get()
        {
            try
            {
                Torrira.Data.Reporting.StatisticCollection stats = Torrira.Data.Reporting.Manager.Statistics;
                return stats.DataSet;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return null;
            }
        }
    }
}
