/*
 * Respondent data manager for simulated runs. New respondents are created by a stored procedure
 * keyed on the simulation id, history and online status are never written, and answers are read
 * from the in-memory data provider instead of the database. Activity is written only for
 * respondents that have a disposition, after they are stamped with the simulation id.
 */
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.DAL;
using Evsano.API.Entities;
using System;
using System.Data.SqlClient;

namespace Torrira.SurveySimulator
{
    public class SimulationRespondentDataManager : RespondentDataManager
    {
        private int simulationId;

        public SimulationRespondentDataManager(IRespondentDataProvider respondentDataProvider, BaseSQLDataSource dataSource, Evsano.API.SurveyEngine.ISurveyProjectSettings projectInfo, int simulationId)
            : base(respondentDataProvider, dataSource, projectInfo)
        {
            this.simulationId = simulationId;
        }

        public override ISurveyRespondent NewRespondent(string autoGeneratePinMask)
        {
            using (var conn = dataSource.GetSqlConnection())
            {
                using (var command = new SqlCommand("VSE_sp_CreateNewSimulatedRespondent", conn))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@simulationId", simulationId));

                    // The connection is opened before the command executes and disposed by the
                    // enclosing using block after the reader closes.
                    conn.Open();

                    var respondent = new SimulatedRespondent(simulationId);

                    using (SqlDataReader reader = dataSource.CommandExecutor.ExecuteReader(command))
                    {
                        // The new id is the first column of the first row returned. If no row
                        // comes back, the respondent keeps its default Id.
                        if (reader.Read())
                        {
                            respondent.Id = Convert.ToInt32(reader[0]);

                            // Simulated respondents always get an empty PIN.
                            respondent.Pin = "";
                        }
                    }

                    respondent.IsActive = true;

                    // An empty history is attached. UpdateRespondentHistory writes nothing, and
                    // GetRespondentHistory returns a new empty one.
                    respondent.Historic = new Torrira.SurveyEngine.DAL.RespondentHistory();

                    return respondent;
                }
            }
        }

        public override void UpdateRespondentOnlineStatus(ISurveyRespondent _respondent, bool _isOnline)
        {
            //Do nothing cause simulated respondents don't have online status
        }


        /// <summary>
        /// A respondent with an empty disposition is skipped entirely. Otherwise its SimulationId
        /// is set before the base activity update runs.
        /// </summary>
        protected override void UpdateRespondentActivity(SqlTransaction _transaction, ISurveyRespondent _respondent)
        {
            // Do not update helper variable for simulated respondents
            if (((IRespondent)_respondent).DispositionCode != Evsano.API.Enums.DispositionCode.Empty)
            {
                ((IRespondent)_respondent).SimulationId = simulationId;
                base.UpdateRespondentActivity(_transaction, _respondent);
            }
        }

        protected override void UpdateRespondentHistory(SqlTransaction _transaction, ISurveyRespondent _respondent)
        {
            //Do nothing cause simulated respondent doesn't have history
        }

        protected override IRespondentHistory GetRespondentHistory(int _respondentId)
        {
            return new Torrira.SurveyEngine.DAL.RespondentHistory();
        }

        /// <summary>
        /// The respondentId is ignored. The answer is looked up by variable name and matrix in
        /// DataProvider, so only answers held in the current provider are found.
        /// </summary>
        public override Evsano.API.Answer GetAnswer(int respondentId, IVariable variable, int matrix)
        {
            return DataProvider.GetAnswer(variable.Name, matrix);
        }

    }
}
