/*
 * Runs a configured SQL statement against a SQL Server database named by the action's connection
 * string. When a result mapping is configured, it copies values from the first returned row into
 * questionnaire variables. ActionExecuteSQL resolves recalls in both properties, parses the
 * optional JSON mapping and passes the statement to ActionExecuteSQLQuery. ActionExecuteSQLQuery
 * opens its connection, loads the reader into a DataTable and closes the connection again. Each
 * mapped column value becomes the variable's answer in the current matrix of its block, and
 * nothing runs when the application is configured as SaaS.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;
using Evsano.Framework.Configuration;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;


namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action {
    public class ActionExecuteSQL : QuestionAnswerModifierAction {
        public ActionExecuteSQL(IQuestionAction questionAction)
            : base(questionAction, typeof(ExecuteSQLProperties)) { }

        public override QuestionActionType GetActionType() {
            return QuestionActionType.ExecuteSQL;
        }

        public override void Execute(ActionExecutionSource source) {
            // DO NOT USE IN SAAS
            if (ConfigManager.ApplicationConfig.IsSaaS) {
                return;
            }

            // Recalls in the connection string are resolved by the session's RecallEvaluator,
            // while the statement below uses a separate RecallEvaluatorSQLSafe instance.
            string serverInfoStr = source.RecallEvaluator.TransformRecalls(GetProperty<ExecuteSQLProperties>(ExecuteSQLProperties.ConnectionString));
            if (string.IsNullOrEmpty(serverInfoStr)) {
                // The check runs on the transformed text, so a recall that resolves to nothing
                // also fails here; the exception carries an empty value rather than the raw
                // property.
                throw new InvalidActionPropertyException(ExecuteSQLProperties.ConnectionString.ToString(), string.Empty);
            }

            string query = new RecallEvaluatorSQLSafe().TransformRecalls(GetProperty<ExecuteSQLProperties>(ExecuteSQLProperties.SQLStatement));
            if (string.IsNullOrEmpty(query)) {
                // Unlike the connection-string case, the exception reports the untransformed
                // statement text.
                throw new InvalidActionPropertyException(ExecuteSQLProperties.SQLStatement.ToString(), GetProperty<ExecuteSQLProperties>(ExecuteSQLProperties.SQLStatement));
            }

            // Mapping result (Property may not be defined for backward compatibility)
            ActionExecuteSQLResultMapping sqlResult = null;
            // GetProperty throws MissingActionPropertyException when ResultMapping is absent;
            // catching it leaves sqlResult null, so the statement still runs without mapping.
            try {
                if (!string.IsNullOrEmpty(GetProperty<ExecuteSQLProperties>(ExecuteSQLProperties.ResultMapping))) {
                    sqlResult = JsonConvert.DeserializeObject<ActionExecuteSQLResultMapping>(GetProperty<ExecuteSQLProperties>(ExecuteSQLProperties.ResultMapping));
                }
            } catch (MissingActionPropertyException) {
            }

            try {
                ActionExecuteSQLQuery queryProcessor = new ActionExecuteSQLQuery(DataSourceType.Legacy, serverInfoStr);
                if (sqlResult != null && sqlResult.HasMappingDefined) {
                    // Query return result
                    DataTable requestResult = queryProcessor.ExecuteQuery(query);
                    // Only row 0 is read. An empty result, or one with no columns, leaves every
                    // mapped variable unchanged.
                    if (requestResult.Rows.Count > 0 && requestResult.Columns.Count > 0) {
                        foreach (ActionExecuteSQLResultMapping.VariableResultMap result in sqlResult.Mapping) {
                            // Columns[name] yields null for an unknown column name, which sends
                            // that mapping entry to the trace branch instead of failing.
                            DataColumn resultVariable = requestResult.Columns[result.ResultName];
                            if (resultVariable != null) {
                                IVariable variable = source.Project.GetQuestionnaireDataProvider().GetVariable(result.VariableName);
                                if (variable != null) {
                                    // Assign result to variable
                                    string value = requestResult.Rows[0][resultVariable].ToString();

                                    //overwrite current matrix
                                    int matrixIndex = source.RespondentSession.GetBlockMatrix(variable.Question.BlockId.Value);
                                    // The value is written with Mention.Any into the respondent's
                                    // current matrix for the variable's block. Each mapped
                                    // variable is saved through its own UpdateRespondentAnswers
                                    // call.
                                    source.Project.Respondents.UpdateRespondentAnswers(null, new[] { SetVariableAnswer(source, variable, matrixIndex, Mention.Any, value, false) }, true, true);
                                } else {
                                    // Variable do not exist
                                    if (Evsano.Framework.Diagnostic.SurveyEngine.Tracer.IsEnabled) {
                                        // Unknown variables are only traced when the tracer is on;
                                        // otherwise they are skipped with no error.
                                        Evsano.Framework.Diagnostic.SurveyEngine.Tracer.Add(new Evsano.Framework.Diagnostic.SurveyEngine.GenericTrace(source.Question.Id, source.Question.Name, "ActionExecuteSQLInvalidMappingVariableMessage", result.VariableName));
                                    }
                                }
                            } else {
                                // Result column doesn't exist in result
                                if (Evsano.Framework.Diagnostic.SurveyEngine.Tracer.IsEnabled) {
                                    Evsano.Framework.Diagnostic.SurveyEngine.Tracer.Add(new Evsano.Framework.Diagnostic.SurveyEngine.GenericTrace(source.Question.Id, source.Question.Name, "ActionExecuteSQLInvalidMappingMessage", result.ResultName));
                                }
                            }
                        }
                    }
                } else {
                    // Without a mapping, or when HasMappingDefined is false, the statement still
                    // runs and the returned table is discarded.
                    queryProcessor.ExecuteQuery(query);
                }
            } catch (ExecuteSQLActionException) {
                throw;
            }
        }
    }

    /// <summary>
    /// Holds one DbConnection created at construction. Each ExecuteQuery call opens it, runs the
    /// text command and closes it in finally, so the instance can run successive queries.
    /// </summary>
    public class ActionExecuteSQLQuery {
        private DbConnection connection;

        public ActionExecuteSQLQuery(DataSourceType dataSourceType, string connectionString) {
            try {
                if (dataSourceType == DataSourceType.Legacy) {
                    // SqlConnectionStringBuilder parses the string, so a malformed connection
                    // string fails here and is wrapped as UnableToRetrieveConnectionInformation.
                    SqlConnectionStringBuilder connectionInfo = new SqlConnectionStringBuilder(connectionString);
                    connection = new SqlConnection(connectionInfo.ConnectionString);
                }
            } catch (Exception exc) {
                throw new ExecuteSQLActionException(ExecuteSQLActionException.ExceptionReason.UnableToRetrieveConnectionInformation, exc);
            }
        }

        public DataTable ExecuteQuery(string queryString) {
            DataTable res = new DataTable();

            DbCommand command = connection.CreateCommand();
            // Doubled brackets are collapsed before execution, e.g. "[[Name]]" is sent as
            // "[Name]".
            command.CommandText = queryString.Replace("[[", "[").Replace("]]", "]");
            command.CommandType = CommandType.Text;
            // CommandTimeout is in seconds, taken from the SurveyEngine_SqlActionLogicTimeout
            // setting with 30 as default.
            command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SurveyEngine_SqlActionLogicTimeout", 30);

            try {
                // An open failure is reported with the same reason as a bad connection string,
                // separate from QueryExecutionFailed.
                connection.Open();
            } catch (Exception exc) {
                throw new ExecuteSQLActionException(ExecuteSQLActionException.ExceptionReason.UnableToRetrieveConnectionInformation, exc);
            }

            try {
                using (DbDataReader reader = command.ExecuteReader()) {
                    // Load consumes the reader into the table. A statement that returns no rows
                    // yields an empty table, which Execute treats as nothing to map.
                    res.Load(reader);
                }
                return res;
            } catch (Exception exc) {
                throw new ExecuteSQLActionException(ExecuteSQLActionException.ExceptionReason.QueryExecutionFailed, exc);
            } finally {
                // Runs on success and on failure, so the connection is closed after every query
                // attempt.
                if (connection.State != ConnectionState.Closed)
                    connection.Close();
            }
        }
    }
}
