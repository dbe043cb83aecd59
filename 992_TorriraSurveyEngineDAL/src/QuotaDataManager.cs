/*
 * Implements the quota manager interface against the project database. Strata are read by a query
 * on the Quota table, while counter updates and quota checks go to stored procedures. Respondent
 * strata reach those procedures as comma-joined id strings built by their ToString. Each method
 * opens and disposes its own connection, so calls share no connection or transaction. The
 * connection string is chosen by ProjectDataSource from the client and project ids.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API.SurveyEngine;
using Torrira.Diagnostic;

namespace Torrira.SurveyEngine.DAL
{
    public class QuotaDataManager : ProjectDataSource, IQuotaDataManager
    {
        #region constructor

        public QuotaDataManager(ISurveyProjectSettings projectInfo)
              : base(projectInfo.ClientId, projectInfo.Id)
        { }
        #endregion

        #region IQuotaDataManager members
        /// <summary>
        /// Reads only rows whose QtStratum is above 0. Each row's StratumData is registered under
        /// every name in QtVariables, upper-cased. For example, "q1,Q2" files the same stratum
        /// under "Q1" and "Q2". A null column, or one with no entries, is filed under "$UNPARSED$".
        /// </summary>
        public StrataCollection GetStrata()
        {
            Logger.Trace("GetStrata");
            var strata = new StrataCollection();

            using (var conn = GetSqlConnection())
            using (var cmd = new SqlCommand("SELECT [QtQuotaId], [QtCriterion], [QtVariables] FROM Quota WHERE [QtStratum] > 0", conn))
            {
                cmd.CommandType = CommandType.Text;
                conn.Open();

                using (var reader = CommandExecutor.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        var stratum = new StratumData(this, (int)reader["QtQuotaId"], reader["QtCriterion"].ToString());

                        string[] variables = null;
                        if (reader["QtVariables"] != DBNull.Value)
                            variables = reader["QtVariables"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        if (variables != null && variables.Count() > 0)
                        {
                            foreach (var variable in variables)
                                strata.AddStratum(variable.ToUpper(), stratum);
                        }
                        else
                            strata.AddStratum("$UNPARSED$", stratum);
                    }
                }
            }
            return strata;
        }

        /// <summary>
        /// Both wrappers share UpdateOnlineCounters; a decrement always sends false for the
        /// used-counter flag.
        /// </summary>
        public virtual void IncrementOnlineCounters(IRespondentStrata strata, bool incrementUsedCounters)
        {
            UpdateOnlineCounters(strata, null, incrementUsedCounters);
        }

        public virtual void DecrementOnlineCounters(IRespondentStrata strata)
        {
            UpdateOnlineCounters(null, strata, false);
        }

        private void UpdateOnlineCounters(IRespondentStrata increment, IRespondentStrata decrement, bool incrementUsedCounters)
        {
            Logger.Trace("IncrementOnlineCounters increment={0}, decrement={1}", increment, decrement);
            using (var conn = GetSqlConnection())
            using (var cmd = new SqlCommand("VSE_sp_UpdateOnlineCounters", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@Increment", SqlDbType.VarChar).Value = Convert.ToString(increment);
                cmd.Parameters.Add("@Decrement", SqlDbType.VarChar).Value = Convert.ToString(decrement);
                cmd.Parameters.Add("@incrementUsedCounters", SqlDbType.Bit).Value = incrementUsedCounters;

                conn.Open();
                CommandExecutor.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Passes the respondent id and both strata strings, encoded as in UpdateOnlineCounters,
        /// plus the quota flag as a bit. The respondent must be non-null because its Id is read for
        /// the trace.
        /// </summary>
        public virtual void UpdateStrataCounters(IRespondent respondent, IRespondentStrata increment, IRespondentStrata decrement, bool quotasEnabled)
        {
            Logger.Trace("UpdateStrataCounters respondent={0}, increment={1}, decrement={2}", respondent.Id, increment, decrement);
            using (var conn = GetSqlConnection())
            using (var cmd = new SqlCommand("VSE_sp_UpdateStrataCounters", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@RespondentId", SqlDbType.Int).Value = respondent.Id;
                cmd.Parameters.Add("@Increment", SqlDbType.VarChar).Value = Convert.ToString(increment);
                cmd.Parameters.Add("@Decrement", SqlDbType.VarChar).Value = Convert.ToString(decrement);
                cmd.Parameters.Add("@QuotasEnabled", SqlDbType.Bit).Value = quotasEnabled;

                conn.Open();
                CommandExecutor.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Sends the respondent id and its strata as a comma-joined string; the procedure applies
        /// the quota calculation.
        /// </summary>
        public virtual void CalculateQuotas(IRespondent respondent, IRespondentStrata strata)
        {
            Logger.Trace("CalculateQuotas strata={0}", strata);
            using (var conn = GetSqlConnection())
            using (var cmd = new SqlCommand("VSE_sp_CalculateQuotas", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@RespondentId", SqlDbType.Int).Value = respondent.Id;
                cmd.Parameters.Add("@Strata", SqlDbType.VarChar).Value = Convert.ToString(strata);

                conn.Open();
                CommandExecutor.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Calls strata.ToString directly, so a null strata throws here, unlike the
        /// Convert.ToString paths. A scalar count above 0 means at least one listed quota is met or
        /// closed.
        /// </summary>
        public bool AreQuotasMetOrClosed(IRespondentStrata strata)
        {
            Logger.Trace("AreQuotasMetOrClosed");
            int quotasClosedCount;
            using (var conn = GetSqlConnection())
            using (var cmd = new SqlCommand("VSE_sp_AreQuotasMetOrClosed", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@QuotaIds", SqlDbType.VarChar, 500).Value = strata.ToString();
                conn.Open();
                quotasClosedCount = ConvertDbValue<int>(CommandExecutor.ExecuteScalar(cmd));
            }
            return quotasClosedCount > 0;
        }

        /// <summary>
        /// Quotas count as enabled when the procedure's scalar is above 0.
        /// </summary>
        public bool AreQuotasEnabled()
        {
            Logger.Trace("AreQuotasEnabled");
            int quotasEnabled;
            using (var conn = GetSqlConnection())
            using (var cmd = new SqlCommand("VSE_sp_AreQuotasEnabled", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                quotasEnabled = ConvertDbValue<int>(CommandExecutor.ExecuteScalar(cmd));
            }
            return quotasEnabled > 0;
        }

        /// <summary>
        /// QtQuota and QtFrequence are read as double and truncated toward zero, so 12.9 becomes
        /// 12. The casts throw if a column is null or has another type. The criterion is left
        /// empty. When no row comes back, an InvalidStratum for the id is returned rather than
        /// null.
        /// </summary>
        public Stratum GetStratum(int id)
        {
            using (var conn = GetSqlConnection())
            using (var cmd = new SqlCommand("VSE_sp_GetStratumInfo", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@QtQuotaId", id);
                conn.Open();
                using (var reader = CommandExecutor.ExecuteReader(cmd))
                {
                    if (reader.Read())
                        return new Stratum((int)reader["QtQuotaId"], "", (int)((double)reader["QtQuota"]), (int)reader["QtOnline"], (int)((double)reader["QtFrequence"]), (int)reader["QtUnused"], (int)reader["QtStatus"]);
                }
            }
            return new InvalidStratum(id);
        }
        #endregion
    }
}
