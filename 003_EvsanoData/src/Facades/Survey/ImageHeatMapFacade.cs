/*
 * Serves image heat map dashboards for a survey by reading question metadata, dashboard status,
 * configuration and response data, and by writing status and configuration back. Heat map
 * questions come from the client's reporting model through LINQ queries, with personal (PII)
 * questions and variables hidden unless the caller has PII access. Every other data method opens
 * its own connection to the client's A4S database, built from ClientId, and runs one stored
 * procedure, so calls share no state beyond ClientId and DataContext. The two license methods
 * check and decrement the ImageHeatMap license counter through DataContext.Current.License.
 */
using System.Linq;
using System.Collections.Generic;
using Evsano.API.Analyze;
using Evsano.Data.Helpers;
using Evsano.API.Enums;
using Evsano.Model.SAT.Enums;
using System;
using Lorvelin.Model.ClientReportingDatabase;
using System.Data.SqlClient;
using Evsano.API.DTO.ImageHeatMap;
using Lorvelin.Model.ResponseModel;
using System.Data;
using Evsano.API.Enums.Client;

namespace Evsano.Data.Facades.Survey
{
    /// <summary>
    /// Inherits ClientId and the data context from DataContextFacade, and every query here is
    /// scoped to that client.
    /// </summary>
    public class ImageHeatMapFacade : DataContextFacade
    {
       
        /// <summary>
        /// Source name that a reporting questionnaire must have for its questions to be listed as
        /// heat map questions.
        /// </summary>
        private const string DEFAULT_SOURCE_NAME = "SAT";
       

        public ImageHeatMapFacade(DataContext context) : base(context) { }

        /// <summary>
        /// Returns questions from GetImageHeatMapQuestionsQuery as dashboard DTOs, each with its
        /// variables and with texts in the requested language. The list is built in memory, and
        /// AsQueryable only wraps it, so later query operators run in memory and not against the
        /// database.
        /// </summary>
        public IQueryable<ImageHeatMapDashboardQuestion> GetQuestionForImageHeatMap(int surveyId, string language, bool hasPiiAccess)
        {


            // Names of the survey's personal variables. Both question names and variable names are
            // checked against this one set.
            var piiVariables = DataContext.Current.Questionnaire[surveyId, 0].GetPersonalVariables();
            var dashboardResponseModel = EFDataManager.Current.GetResponseModel(ClientId, surveyId).Response_Responses.Distinct().ToArray();



            // Without PII access, a question is dropped when its own name is personal or when none
            // of its variables is non-personal. For example, a question whose only variables are
            // all personal is dropped, and so is a question with no variables, because Any is
            // false on an empty set.
            var allDashboardQuestions = GetImageHeatMapQuestionsQuery(surveyId)
                .Where(question => hasPiiAccess || (!piiVariables.Contains(question.Name) && question.Variables.Any(v => !piiVariables.Contains(v.Name))))
                .OrderBy(question => question.Position)
                .Select(question => new ImageHeatMapDashboardQuestion()
                {
                    Id = question.Id,
                    HasDashboard = true,
                    Type = (QuestionTypes)question.Type,
                    Name = question.Name,
                    SourceKey = question.SourceKey,
                    Text = question.QuestionTexts.FirstOrDefault(text => text.Language == language).Text,
                    Variables = question.Variables.Where(variable => hasPiiAccess || !piiVariables.Contains(variable.Name))
                                                            .OrderBy(variable => variable.Id)
                                                            .Select(variable => new ResultsVariable()
                                                            {
                                                                SurveyId = surveyId,
                                                                Id = variable.Id,
                                                                Name = variable.Name,
                                                                Label = variable.VariableTexts.FirstOrDefault(text => text.Language == language).Text,
                                                                Type = (VariableType)variable.Type,
                                                                IsMultiMention = variable.MaxMention > 1,
                                                                ColumnId = variable.ColumnId,
                                                                QuestionType = (QuestionTypes)question.Type,
                                                                SourceKey = variable.SourceKey,
                                                            })
                }).ToList();

            // When no question survives the filter, the reporting model is not queried a second
            // time and the empty list is returned as it is.
            if (allDashboardQuestions != null && allDashboardQuestions.Count > 0)
            {
                // Looks up the reporting questionnaire whose SourceKey equals the survey id, only
                // to read its default language.
                var questionnaire = EFDataManager.Current.GetReportingClientModel(ClientId).ReportQuestionnaires
                                                    .Where(x => x.SourceKey == surveyId)
                                                    .FirstOrDefault();
                string defaultLanguage = questionnaire?.DefaultLanguage;
                // Falls back to "en" when no questionnaire matches or its DefaultLanguage is null.
                // All returned questions get the same SurveyLanguage, whatever language was
                // requested for the texts.
                defaultLanguage = defaultLanguage ?? "en";
                foreach (var item in allDashboardQuestions)
                {
                    item.SurveyLanguage = defaultLanguage;
                }
            }

            return allDashboardQuestions.AsQueryable();
        }

        /// <summary>
        /// Base query for heat map questions: it keeps only questions whose questionnaire has the
        /// survey id as SourceKey and the SAT source name, and whose Type equals the given
        /// constant. Results are ordered by Position, and Variables are loaded with the questions.
        /// </summary>
        private IQueryable<ReportQuestion> GetImageHeatMapQuestionsQuery(int surveyId)
        {
            return EFDataManager.Current.GetReportingClientModel(ClientId).ReportQuestions
                                        .Include("Variables")
                                        .Where(question => question.Questionnaire.SourceKey == surveyId
                                            && question.Questionnaire.Source.Name == DEFAULT_SOURCE_NAME
                                            && question.Type == 37)
                                        .OrderBy(question => question.Position);
        }

        /// <summary>
        /// Reads the stored dashboard status for one survey and variable. Only the first row is
        /// used. With no row, a new empty ImageHeatMapDashboardStatus is returned, so callers get
        /// an object and not null.
        /// </summary>
        public ImageHeatMapDashboardStatus GetImageHeatMapDashboardStatus(int surveyId, int variableId)
        {
            var status = new ImageHeatMapDashboardStatus();

            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                var cmd = new SqlCommand("A4S_SP_GetImageHeatMapDashboardStatus", connection) { CommandType = CommandType.StoredProcedure };
                
                cmd.Parameters.AddWithValue("SurveyId", surveyId);
                cmd.Parameters.AddWithValue("VariableId", variableId);

                connection.Open();
                var reader = cmd.ExecuteReader();

                if (reader.Read())
                {
                    // The direct casts need QuestionId, Status, CreatedOn and ModifiedOn to be
                    // non-null in the row. DashboardStatus goes through ToString, so a database
                    // null there becomes an empty string.
                    status = new ImageHeatMapDashboardStatus()
                    {
                        QuestionId = (int)reader["QuestionId"],
                        Status = (bool)reader["Status"],
                        DashboardStatus = reader["DashboardStatus"].ToString(),
                        CreatedOn = (DateTime)reader["CreatedOn"],
                        ModifiedOn = (DateTime)reader["ModifiedOn"],
                    };
                    
                }
            }

            return status;

        }

        /// <summary>
        /// Passes every argument to the create-or-update procedure, which decides whether to insert
        /// or update. updateHeatMapImage is sent as a flag next to imageData, and the procedure
        /// receives both. The optional strings default to empty strings and not null, so the
        /// parameters always carry a value.
        /// </summary>
        public void CreateOrUpdateDashboardStatus(int surveyId, int variableId, int questionId, bool status, string dashboardStatus, bool updateHeatMapImage = false, string imageData = "", string message = "")
        {
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                var cmd = new SqlCommand("A4S_SP_CreateOrUpdateImageHeatMapDashboardStatus", connection) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("SurveyId", surveyId);
                cmd.Parameters.AddWithValue("QuestionId", questionId);
                cmd.Parameters.AddWithValue("Status", status);
                cmd.Parameters.AddWithValue("DashboardStatus", dashboardStatus);
                cmd.Parameters.AddWithValue("Message", message);
                cmd.Parameters.AddWithValue("HeatMapImage", imageData);
                cmd.Parameters.AddWithValue("VariableId", variableId);
                cmd.Parameters.AddWithValue("UpdateHeatMapImage", updateHeatMapImage);



                connection.Open();
                // The affected-row count is not used, and the method returns nothing. Errors reach
                // the caller only as exceptions from the command.
                var result = cmd.ExecuteNonQuery();                
            }
        }

        /// <summary>
        /// Calls the same procedure as GetImageHeatMapDashboardStatus but reads HeatMapResult
        /// instead of the identifiers and creation date. Each row overwrites the fields, so the
        /// last row wins. With no rows, the empty status object is returned.
        /// </summary>
        public ImageHeatMapDashboardStatus GetHeatMapImageWithStatus(int surveyId, int variableId)
        {
            var status = new ImageHeatMapDashboardStatus();
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                var cmd = new SqlCommand("A4S_SP_GetImageHeatMapDashboardStatus", connection) { CommandType = CommandType.StoredProcedure };
                
                cmd.Parameters.AddWithValue("SurveyId", surveyId);
                cmd.Parameters.AddWithValue("VariableId", variableId);

                connection.Open();
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        status.HeatMapResult = reader["HeatMapResult"].ToString();
                        status.DashboardStatus = reader["DashboardStatus"].ToString();
                        status.ModifiedOn = (DateTime)reader["ModifiedOn"];
                    }
                }
            }
            return status;
        }
        /// <summary>
        /// Returns one status entry per row for every question of the survey, identified by
        /// VariableId. The list is empty when the procedure returns no rows.
        /// </summary>
        public List<ImageHeatMapDashboardStatus> GetQuestionsStatus(int surveyId)
        {
            var status = new List<ImageHeatMapDashboardStatus>();

            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                var cmd = new SqlCommand("A4S_SP_GetImageHeatMapDashboardStatusForAllQuestions", connection) { CommandType = CommandType.StoredProcedure };

                cmd.Parameters.AddWithValue("SurveyId", surveyId);

                connection.Open();
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var statusItem = new ImageHeatMapDashboardStatus()
                        {
                            VariableId = (int)reader["VariableId"],
                            Status = (bool)reader["Status"],
                            DashboardStatus = reader["DashboardStatus"].ToString()
                        };
                        status.Add(statusItem);

                    }
                }
            }

            return status;
        }
        /// <summary>
        /// Loads raw heat map responses for one question name, one item per row, in the order the
        /// procedure returns them.
        /// </summary>
        public List<HeatmapResponseItem> GetHeatMapResponses(int surveyId, string questionName)
        {
            var  responses = new List<HeatmapResponseItem>();
            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (SqlCommand command = new SqlCommand("A4S_sp_GetImageHeatMapData", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@surveyId", surveyId);
                    command.Parameters.AddWithValue("@questionName", questionName);

                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {                       

                        while (reader.Read())
                        {
                            // Respondent, matrix and mention are cast directly and must be
                            // non-null. Content and the open text go through ToString, so a
                            // database null becomes an empty string.
                            HeatmapResponseItem response = new HeatmapResponseItem
                            {
                                RespondentId = (int)reader["RpsRespondent"],
                                Matrix = (int)reader["RpsMatrix"],
                                Mention = (int)reader["RpsMention"],
                                Value = (string)reader["RpsContent"].ToString(),
                                Comments = (string)reader["RpsOpened"].ToString()
                            };
                            responses.Add(response);
                        }
                    }
                }
            }

            return responses;
        }

        /// <summary>
        /// Reads two counts for a question from two result sets that the procedure returns one
        /// after the other.
        /// </summary>
        public ImageHeatMapResponseCount GetCountForNewResponses(int surveyId, string questionName)
        {
            var responses = new ImageHeatMapResponseCount();

            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (SqlCommand command = new SqlCommand("A4S_SP_GetCountForImageHeatMapNewResponses", connection))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@surveyId", surveyId);
                    command.Parameters.AddWithValue("@VariableName", questionName);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    // If a result set has no row, its count keeps the default of 0. For example,
                    // an empty first set with 5 in the second gives NewUpdatesCount 0 and
                    // NewResponsesCount 5.
                    if (reader.Read())
                    {
                        responses.NewUpdatesCount = (int)reader["NewUpdatesCount"];
                    }

                    reader.NextResult(); // Move to the next results set because we do have two select queries.

                    if (reader.Read())
                    {
                        responses.NewResponsesCount = (int)reader["NewResponsesCount"];
                    }
                }
            }

            return responses;
        }

        /// <summary>
        /// Stores whether a user's heat map dashboard is visible for a survey, together with the
        /// selected variable. The procedure receives all four values.
        /// </summary>
        public void UpdateImageHeatMapDashboardConfiguration(int userId, int surveyId, bool isVisible, int variableId)
        {
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                var cmd = new SqlCommand("A4S_SP_UpdateImageHeatMapDashboardConfiguration", connection) { CommandType = System.Data.CommandType.StoredProcedure };
                cmd.Parameters.AddWithValue("@surveyId", surveyId);
                cmd.Parameters.AddWithValue("@isVisible", isVisible);
                cmd.Parameters.AddWithValue("@variableId", variableId);
                cmd.Parameters.AddWithValue("@userId", userId);
                connection.Open();
                var result = cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads a user's dashboard configuration for a survey. Each row overwrites the fields, so
        /// the last row wins. With no rows, a default object is returned with zero ids and
        /// IsVisible false.
        /// </summary>
        public ImageHeatMapDashboardConfiguration GetImageHeatMapDashboardConfiguration(int userId, int surveyId)
        {
            var response = new ImageHeatMapDashboardConfiguration();

            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (SqlCommand command = new SqlCommand("A4S_SP_GetImageHeatMapDashboardConfiguration", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@surveyId", surveyId);
                    command.Parameters.AddWithValue("@userId", userId);

                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        response.SurveyId = ((int)reader["SurveyId"]);
                        response.UserId = ((int)reader["UserId"]);
                        // Convert.ToBoolean accepts a bit column as well as a numeric value, and
                        // any non-zero number becomes true.
                        response.IsVisible = Convert.ToBoolean(reader["IsVisible"]);
                        response.ConfigurationId = ((int)reader["ConfigurationId"]);
                        response.VariableId = ((int)reader["VariableId"]);
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Runs the procedure that copies new responses for a question into the heat map reference
        /// table, passing the question name as variableName. The row count is discarded.
        /// </summary>
        public void CopyNewResponsesReferencesIntoReferenceTable(int surveyId, string questionName)
        {
            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                var cmd = new SqlCommand("A4S_SP_CopyingResponsesIntoImageHeatMapResponsesForLicenses", connection) { CommandType = CommandType.StoredProcedure };

                cmd.Parameters.AddWithValue("surveyId", surveyId);
                cmd.Parameters.AddWithValue("variableName", questionName);

                connection.Open();

                var result = cmd.ExecuteNonQuery();

            }
        }
        /// <summary>
        /// Asks the license service whether requestCount more ImageHeatMap units are available.
        /// This does not consume them.
        /// </summary>
        public bool HasRemainingLicenseCountForImageHeatMap(int requestCount)
        {
            var counter = LicenseCounterType.ImageHeatMap;
            var hasRemainingCount = DataContext.Current.License.Check(counter, requestCount);
            return hasRemainingCount;
        }

        /// <summary>
        /// Decrements the ImageHeatMap counter by decrementCount. The finally block makes sure
        /// notifications for that counter are sent even if Decrement throws, and the exception
        /// still reaches the caller after that.
        /// </summary>
        public void DecrementLicensesForImageHeatMap(int decrementCount)
        {
            try
            {
                var counter = LicenseCounterType.ImageHeatMap;
                DataContext.Current.License.Decrement(counter, decrementCount);
            }
            finally
            {
                var counter = LicenseCounterType.ImageHeatMap;
                DataContext.Current.License.SendNotifications(counter);
            }
        }
    }
}
