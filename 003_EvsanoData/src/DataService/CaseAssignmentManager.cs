/*
 * Finds which case assignment rule, if any, matches one respondent by calling a stored procedure
 * in the survey's project database. It can also resolve that rule into an offline user and a
 * respondent location. The survey's rules are loaded once in the constructor, and they only decide
 * whether the database is queried at all, since the matching itself happens in the stored
 * procedure.
 */
using Evsano.API.Enums;
using System;
using System.Linq;
using Evsano.Data.SurveyDataModel;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;


namespace Evsano.Data.DataService
{
    public class CaseAssignmentManager : IAssignCases
    {
        private int ClientId { get; set; }
        private int SurveyId { get; set; }
        private IEnumerable<CaseAssignmentRule> Rules { get; set; }
        private bool ReturnMatchingRule { get; set; }

        public CaseAssignmentManager(int clientId, int surveyId, bool returnMatchingRule = false)
        {
            ClientId = clientId;
            SurveyId = surveyId;
            // If the client has no rule collection, the null-conditional chain leaves Rules null,
            // and Evaluate returns an empty result without opening a connection.
            Rules = DataContext.Get(clientId).CaseAssignmentRules?[SurveyId].GetRules();
            ReturnMatchingRule = returnMatchingRule;
        }

        /// <summary>
        /// EvaluateResult contains the OfflineUserId and RespondentLocation which will bw assigned to respondent
        /// The reults will contain those values only if ReturnMatchingRule is passed as true in the CaseAssignmentManager cstor.
        /// </summary>
        public EvaluateResult Evaluate(int respondentId)
        {
            var result = new EvaluateResult();
            if (Rules != null && Rules.Any())
            {
                using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
                {
                    connection.Open();
                    int ruleId = 0;
                    using (SqlCommand command = new SqlCommand("VSE_sp_EvaluateCaseAssignments", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(new SqlParameter("@ResRespondent", respondentId));

                        SqlParameter returnValue = new SqlParameter("@ruleId", SqlDbType.Int);
                        returnValue.Direction = ParameterDirection.Output;
                        command.Parameters.Add(returnValue);

                        // Execute the command
                        command.ExecuteNonQuery();
                        // The procedure reports the matched rule through the output parameter;
                        // null or DBNull leaves ruleId at 0, which means no match.
                        if (returnValue.Value != null && returnValue.Value != DBNull.Value)
                        {
                            ruleId = (int)returnValue.Value;
                        }

                        // The rule is looked up by id from the cached rules only when the
                        // constructor asked for it, so otherwise a match still yields an
                        // unassigned result.
                        if (ruleId > 0 && ReturnMatchingRule)
                        {
                            var assignmentRule = DataContext.Get(ClientId).CaseAssignmentRules?[SurveyId].GetRule(ruleId);
                            if(assignmentRule != null)
                            {
                                // A rule with an offline user takes its Status as the location,
                                // and a rule without one sends the respondent to Backlog, e.g. no
                                // OfflineUserId gives (null, Backlog).
                                RespondentLocation location = assignmentRule.OfflineUserId.HasValue ? (RespondentLocation)assignmentRule.Status : RespondentLocation.Backlog;
                                result.Assign(assignmentRule.OfflineUserId, location);
                            }
                        }
                    }
                }
            }
            return result;
        }
    }

}
