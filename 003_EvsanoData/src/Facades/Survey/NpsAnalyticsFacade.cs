/*
 * Supplies the data behind a survey's NPS dashboard from the client's reporting databases: a
 * question list filtered by personal-data access, score statistics, a 0–10 score distribution,
 * trend data, a per-user dashboard configuration, and temporary storage of chart images for report
 * generation. The question list is built through the entity model. Most other methods open a
 * connection to the client's A4S database, call one stored procedure, and map the reader rows into
 * DTOs. The score and trend methods read the question's "Detractors" and "Promoters" settings and
 * pass them on, and each filter string comes from DashboardFiltersHelper with its own table alias.
 * The image methods form a save, get and delete cycle keyed by the request id that the save
 * procedure returns, and these three log exceptions instead of throwing them.
 */
using Lorvelin.Model.ClientReportingDatabase;
using Lorvelin.Model.ResponseModel;
using Evsano.API;
using Evsano.API.Analyze;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.DTO.NpsAnalytics;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.NpsAnalytics;
using Evsano.Data.Helpers;
using Evsano.Model.SAT.Enums;
using Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Survey
{
    public class NpsAnalyticsFacade : DataContextFacade
    {
        /// <summary>
        /// Report questions are kept only when their questionnaire's Source.Name equals this value.
        /// </summary>
        private const string DEFAULT_SOURCE_NAME = "SAT";

        public NpsAnalyticsFacade(DataContext context) : base(context)
        {
        }

        /// <summary>
        /// Without PII access, a question is dropped when its own name is a personal variable or
        /// when none of its variables is non-personal, and the remaining questions show only their
        /// non-personal variables. For example, a question with variables for an email and a score
        /// stays, listing only the score variable. Question text and variable labels use the
        /// requested language and fall back to the survey default language when that text is null.
        /// </summary>
        public IQueryable<NpsDashBoardQuestion> GetResultsDisplayedQuestionsAnalytics(int surveyId, string language, bool hasPiiAccess)
        {
            var piiVariables = DataContext.Current.Questionnaire[surveyId].GetPersonalVariables();
            var surveyDefaultLanguage = DataContext.Current.Analyze.GetSurveyDefaultLanguage(surveyId);
            // Response variable names are loaded once, so that the HasResponses check below can
            // run in memory for each question without another query.
            var responseVariables = EFDataManager.Current.GetResponseModel(ClientId, surveyId).Response_Responses.Distinct().ToArray().Select(rv => rv.VariableName).ToList();

            var reportQuestions = this.GetRequiredReportQuestions(surveyId)
                .Where(question => hasPiiAccess || (
                    !piiVariables.Contains(question.Name)
                    && question.Variables.Any(variable => hasPiiAccess || !piiVariables.Contains(variable.Name)))
                )
                .OrderBy(question => question.Position)
                .Select(question => new NpsDashBoardQuestion
                {
                    Id = question.Id,
                    Type = (QuestionTypes)question.Type,
                    Name = question.Name,
                    Position = question.Position,
                    Text = question.QuestionTexts.FirstOrDefault(text => text.Language == language).Text ?? question.QuestionTexts.FirstOrDefault(text => text.Language == surveyDefaultLanguage).Text,
                    SourceKey = question.SourceKey,
                    Variables = question.Variables.Where(variable => hasPiiAccess || !piiVariables.Contains(variable.Name))
                        .OrderBy(variable => variable.Id)
                        .Select(variable => new ResultsVariable
                        {
                            SurveyId = surveyId,
                            Id = variable.Id,
                            Name = variable.Name,
                            Label = variable.VariableTexts.FirstOrDefault(text => text.Language == language).Text ?? variable.VariableTexts.FirstOrDefault(text => text.Language == surveyDefaultLanguage).Text,
                            Type = (VariableType)variable.Type,
                            IsMultiMention = variable.MaxMention > 1,
                            ColumnId = variable.ColumnId,
                            QuestionType = (QuestionTypes)question.Type,
                            SourceKey = variable.SourceKey,
                        })
                })
                .ToList();

            // HasResponses is set after ToList because it compares against the in-memory name list
            // and cannot be part of the entity query.
            foreach (var question in reportQuestions)
            {
                question.HasResponses = this.QuestionHasResponses(responseVariables, question);
            }

            // The result wraps an in-memory list, so any further query operators a caller applies
            // run in memory and not against the database.
            return reportQuestions.AsQueryable();
        }

        /// <summary>
        /// Returns the survey's questions that come from the default source and have a Numeric,
        /// SingleChoice, Text or TextArea type, ordered by position, with Variables loaded eagerly
        /// through Include.
        /// </summary>
        private IQueryable<Lorvelin.Model.ClientReportingDatabase.ReportQuestion> GetRequiredReportQuestions(int surveyId)
        {
            return EFDataManager.Current.GetReportingClientModel(ClientId).ReportQuestions.Include("Variables")
                .Where(question => question.Questionnaire.SourceKey == surveyId
                    && question.Questionnaire.Source.Name == DEFAULT_SOURCE_NAME
                    && (question.Type == (int)QuestionTypes.Numeric
                        || question.Type == (int)QuestionTypes.SingleChoice
                        || question.Type == (int)QuestionTypes.Text
                        || question.Type == (int)QuestionTypes.TextArea))
                .OrderBy(question => question.Position);
        }

        /// <summary>
        /// True when at least one of the question's displayed variable names is among the response
        /// variable names; Intersect compares with default string equality, which is
        /// case-sensitive. A question whose variables were all removed for PII always returns
        /// false.
        /// </summary>
        private bool QuestionHasResponses(List<string> responseVariableNames, NpsDashBoardQuestion question)
        {
            return question.Variables.Select(v => v.Name).Intersect(responseVariableNames).Any();
        }

        public NpsStatistics GetNpsStatistics(int surveyId, string variableName, FilterAnalytics filterAnalytics = null, TimeZoneInfo timeZoneInfo = null, int clientId = 0)
        {
            int Detractors, Promoters;
            string filter = string.Empty;
            filter = DashboardFiltersHelper.GetFilterString(filterAnalytics, timeZoneInfo, surveyId, clientId, DashboardTypeEnum.NPS, "respondent", true);
            var question = Context.Questionnaire[surveyId].GetVariableByName(variableName).Question;
            Detractors = question.GetSetting<int>("Detractors");
            Promoters = question.GetSetting<int>("Promoters");
            return EFDataManager.Current.GetReportingClientModel(ClientId, surveyId).ExecuteStoreQuery<NpsStatistics>("EXEC A4S_SP_GetNpsScore @surveyId=@p0, @variableName=@p1, @detractors=@p2, @promoters=@p3, @filter=@p4", surveyId, variableName, Detractors, Promoters, filter).FirstOrDefault();
        }
        
        /// <summary>
        /// Rows of score Label and Count are read, passed through
        /// NpsAnalyticsHelper.ConstructNpsDistributionData, and then padded so that every score
        /// from 0 to 10 has an entry. The result is returned in ascending score order.
        /// </summary>
        public List<NpsDistributionData> GetDistributionChartInfo(int surveyId, string variableName, FilterAnalytics filterAnalytics = null, TimeZoneInfo timeZoneInfo = null, int clientId = 0)
        {
            string filter = string.Empty;
            filter = DashboardFiltersHelper.GetFilterString(filterAnalytics, timeZoneInfo, surveyId, clientId, DashboardTypeEnum.NPS, "rsd", false);
            List<NpsDistributionData> distributionData = new List<NpsDistributionData>();
            // Each call opens its own connection to the client's A4S database, and the using block
            // closes it when the block ends.
            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (SqlCommand command = new SqlCommand("A4S_sp_GetNPSDistributionCharts", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("SurveyId", surveyId);
                    command.Parameters.AddWithValue("VariableName", variableName);
                    command.Parameters.AddWithValue("filter", filter);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // Both columns are parsed from their string form, so a NULL value becomes
                        // an empty string and makes int.Parse throw a FormatException.
                        int label = int.Parse(reader["Label"].ToString());
                        int count = int.Parse(reader["Count"].ToString());

                        NpsDistributionData data = new NpsDistributionData
                        {
                            Label = label,
                            Count = count
                        };

                        distributionData.Add(data);
                    }
                }
            }

            distributionData = NpsAnalyticsHelper.ConstructNpsDistributionData(distributionData);
            // Missing scores are added with a count of 0 using fixed bands: 9 and 10 are
            // promoters, 7 and 8 neutral, and 0 to 6 detractors. These bands do not depend on the
            // question's Detractors and Promoters settings. If the list after the helper holds
            // only labels 0, 5 and 10, this loop adds 1 to 4 and 6 as detractors, 7 and 8 as
            // neutral and 9 as a promoter, which gives 11 entries.
            for (int i = 0; i <= 10; i++)
            {
                // Check if the label is missing and add it to the distribution
                if (distributionData.FindIndex(a => a.Label == i) == -1)
                {
                    if (i == 9 || i == 10)
                    {
                        // The category text is looked up in the Labels resources by the enum
                        // member name, and the colour is a fixed hex value for each band.
                        distributionData.Add(new NpsDistributionData() {Label = i, Count = 0, Type = Labels.ResourceManager.GetString(NpsCategory.Promoters.ToString()), Color = "#43B17B" });
                    }
                    else
                    if (i == 7 || i == 8)
                    {
                        distributionData.Add(new NpsDistributionData() {Label = i, Count = 0, Type = Labels.ResourceManager.GetString(NpsCategory.Neutral.ToString()), Color = "#33B6F0" });
                    }
                    else
                    {
                        distributionData.Add(new NpsDistributionData() {Label = i, Count = 0, Type = Labels.ResourceManager.GetString(NpsCategory.Detractors.ToString()), Color = "#E94444" });
                    }    
                }
            }
            // For labels 0 to 10 the index in this list equals the label, so the sort is ascending
            // by score. A label outside that range gets -1 from IndexOf and sorts first.
            List<int> orderPreference = new List<int>{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
            distributionData = distributionData.OrderBy(r => orderPreference.IndexOf(r.Label)).ToList();
            return distributionData;
        }
        /// <summary>
        /// Sends the survey, visibility flag, variable id and user id to the update procedure and
        /// discards any result it returns.
        /// </summary>
        public void UpdateNPSDashboardConfiguration(int userId, int surveyId, bool isVisible, string variableName, int variableId)
        {
            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                SqlCommand command = new SqlCommand("A4S_SP_UpdateNPSDashboardConfiguration", connection)
                {
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@isVisible", isVisible);
                command.Parameters.AddWithValue("@variableId", variableId);
                command.Parameters.AddWithValue("@userId", userId);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Returns an empty configuration object when the procedure returns no rows, and the values
        /// of the last row when it returns several. The direct int casts throw InvalidCastException
        /// if any of those columns is NULL.
        /// </summary>
        public NPSDashboardConfiguration GetNPSDashboardConfiguration(int userId, int surveyId)
        {
            NPSDashboardConfiguration configurationRecord = new NPSDashboardConfiguration();
            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                SqlCommand command = new SqlCommand("A4S_SP_GetNPSDashboardConfiguration", connection)
                {
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@userId", userId);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    configurationRecord.SurveyId = (int)reader["SurveyId"];
                    configurationRecord.UserId = (int)reader["UserId"];
                    configurationRecord.IsVisible = Convert.ToBoolean(reader["IsVisible"]);
                    configurationRecord.ConfigurationId = (int)reader["ConfigurationId"];
                    configurationRecord.VariableId = (int)reader["VariableId"];
                }
            }
                return configurationRecord;
        }
        /// <summary>
        /// Each raw response row is read with its value and last activity date, the date is
        /// converted from UTC to the given time zone, and the rows go to
        /// NpsAnalyticsHelper.GetNpsTrendData along with the question's thresholds. The same
        /// frequencyOption, 1 by default, is passed to both the procedure and the helper.
        /// </summary>
        public NpsTrendData GetNpsTrendRawData(int surveyId, string variableName, TimeZoneInfo timeZoneInfo = null, int frequencyOption = 1, FilterAnalytics filterAnalytics = null, int clientId = 0)
        {
            string filter = string.Empty;
            filter = DashboardFiltersHelper.GetFilterString(filterAnalytics, timeZoneInfo, surveyId, clientId, DashboardTypeEnum.NPS, "rspndt", false);
            var question = Context.Questionnaire[surveyId].GetVariableByName(variableName).Question;
            int detractors;
            int promoters;
            detractors = question.GetSetting<int>("Detractors");
            promoters = question.GetSetting<int>("Promoters");

			List<NPSTrendDateWiseData> trendTable = new List<NPSTrendDateWiseData>();

            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                SqlCommand command = new SqlCommand("A4S_SP_GetNpsTrendRawData", connection)
                {
                    CommandType = CommandType.StoredProcedure
                };

                command.Parameters.AddWithValue("SurveyId", surveyId);
                command.Parameters.AddWithValue("VariableName", variableName);
                command.Parameters.AddWithValue("FrequencyOption", frequencyOption);
                command.Parameters.AddWithValue("filter", filter);

                connection.Open();

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The direct int cast requires ResponseContent to be non-null; a NULL
                        // value throws InvalidCastException even though the target is nullable.
                        int? num = (int)reader["ResponseContent"];
                        DateTime date = DateTime.MinValue;
                        // DBNull converts to an empty string, so a NULL date keeps
                        // DateTime.MinValue instead of reaching the DateTime cast below.
                        if (!string.IsNullOrWhiteSpace(reader["LastActivityDate"].ToString()))
                        {
                            date = ((DateTime)reader["LastActivityDate"]).ConvertTimeFromUtc(timeZoneInfo);
                        }
						trendTable.Add(new NPSTrendDateWiseData() { ResponseContent = num, LastActivityDate = date });
                    }
                }
            }
            return NpsAnalyticsHelper.GetNpsTrendData(trendTable, promoters, detractors, frequencyOption);
        }

        /// <summary>
        /// Reads the sentiment dashboard status for the question. If several rows come back, the
        /// last one wins, and if none come back, the result has IsDashboardExist false and an empty
        /// Status. When a question object is passed, its DashboardCreatedDate is also set to the
        /// text of the "modified" column as a side effect.
        /// </summary>
        public DashboardExist DoesDashboardExistForQuestion(int surveyId, string questionName, NpsDashBoardQuestion question = null)
        {
            DashboardExist isDashboardExist = new DashboardExist();
            bool doesExist = false;
            string status = "";
            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                SqlCommand command = new SqlCommand("A4S_sp_GetSentimentDashboardStatus_V2", connection)
                {
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@questionName", questionName);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    doesExist = Convert.ToBoolean(reader["IsDashboardCreated"]);
                    status = reader["Status"].ToString();
                    if(question != null)
                    {
                        question.DashboardCreatedDate = reader["modified"].ToString();
                    }
                }
                isDashboardExist.Status = status;
                isDashboardExist.IsDashboardExist = doesExist;
                return isDashboardExist;
            }
        }
        /// <summary>
        /// The last row's Count decides the result; with no rows the count stays 0 and the method
        /// returns false. A NULL Count makes int.Parse throw.
        /// </summary>
        public bool HasNpsQuestionResponses(int surveyId, string questionName)
        {
            string spName = "A4S_SP_GetNPSQuestionResponsesCount";
            bool hasResponses = false;
            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                SqlCommand command = new SqlCommand(spName, connection)
                {
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.AddWithValue("@surveyId", surveyId);
                command.Parameters.AddWithValue("@questionName", questionName);
                connection.Open();

                int count = 0;

                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    count = int.Parse(reader["Count"].ToString());
                }
                hasResponses = count > 0;
            }

            return hasResponses;
        }
        /// <summary>
        /// Only one chart image is stored per call, selected by npsChartType: 1 is the score chart,
        /// 2 the distribution chart and 3 the trend chart. Any other value leaves all three images
        /// null, so the procedure receives three NULLs. The method returns the procedure's
        /// RequestId. Guid.Empty comes back when there are no result rows or when any exception is
        /// caught, including invalid Base64 input.
        /// </summary>
        public Guid SaveImagesForNpsReportGeneration(int surveyId, int npsChartType, string imageContent, Guid? inputRequestId)
        {
            byte[] npsScoreImageContent = null;
            byte[] npsDistributionImageContent = null;
            byte[] npsTrendImageContent = null;
            Guid OutputRequestId = Guid.Empty;

            try
            {
                switch (npsChartType)
                {
                    case 1:
                        npsScoreImageContent = Convert.FromBase64String(imageContent);
                        break;
                    case 2:
                        npsDistributionImageContent = Convert.FromBase64String(imageContent);
                        break;
                    case 3:
                       npsTrendImageContent = Convert.FromBase64String(imageContent);
                        break;
                }    
                using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                {
                    // A size of -1 maps the parameter to varbinary(max), so the images are not
                    // truncated. Images not chosen by npsChartType are sent as DBNull.
                    var npsScoreImage = new SqlParameter("@NpsScoreImage", SqlDbType.VarBinary, -1) { Value = npsScoreImageContent == null ? (object)DBNull.Value : npsScoreImageContent };
                    var npsDistributionImage = new SqlParameter("@NpsDistributionImage", SqlDbType.VarBinary, -1) { Value = npsDistributionImageContent == null ? (object)DBNull.Value : npsDistributionImageContent };
                    var npsTrendImage = new SqlParameter("@NpsTrendImage", SqlDbType.VarBinary, -1) { Value = npsTrendImageContent == null ? (object)DBNull.Value : npsTrendImageContent };
                    // When no request id is given, the parameter is sent as DBNull.
                    var inputRequestIdParam = new SqlParameter("@InputRequestId", System.Data.SqlDbType.UniqueIdentifier) { Value = inputRequestId.HasValue ? inputRequestId : (object)DBNull.Value };
                    SqlCommand command = new SqlCommand("A4S_SP_InsertNpsReportImages", connection)
                    {
                        CommandType = CommandType.StoredProcedure
                    };
                    command.Parameters.AddWithValue("@SurveyId", surveyId);
                    command.Parameters.Add(npsScoreImage);
                    command.Parameters.Add(npsDistributionImage);
                    command.Parameters.Add(npsTrendImage);
                    command.Parameters.Add(inputRequestIdParam);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        OutputRequestId = (Guid)reader["RequestId"];
                    }
                    return OutputRequestId;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return OutputRequestId;
            }
        }
        /// <summary>
        /// All rows are read, but only the first is returned. With no rows, First throws
        /// InvalidOperationException, and a NULL image column makes the byte[] cast throw. Both
        /// cases land in the catch block, which logs the error and returns an NpsReportImages with
        /// no images set.
        /// </summary>
        public NpsReportImages GetImagesForNpsReportGeneration(int surveyId, Guid requestId)
        {
            var result = new List<NpsReportImages>();
            try
            {
                using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                {
                    SqlCommand command = new SqlCommand("A4S_SP_GetNpsReportImages", connection)
                    {
                        CommandType = CommandType.StoredProcedure
                    };
                    command.Parameters.AddWithValue("@SurveyId", surveyId);
                    // AddWithValue infers a type from the Guid, and the SqlDbType is then set
                    // explicitly to UniqueIdentifier.
                    command.Parameters.AddWithValue("@InputRequestId", requestId).SqlDbType = SqlDbType.UniqueIdentifier;
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        result.Add(new NpsReportImages
                        {
                            NpsScoreImage = (byte[])reader["NpsScoreImage"],
                            NpsDistributionImage = (byte[])reader["NpsDistributionImage"],
                            NpsTrendImage = (byte[])reader["NpsTrendImage"]
                        });
                    }
                    return result.First();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new NpsReportImages();
            }
        }
        /// <summary>
        /// Returns true only when ExecuteNonQuery reports at least one affected row. If the
        /// procedure suppresses row counts, ExecuteNonQuery returns -1 and this method returns
        /// false. Exceptions are logged and also give false.
        /// </summary>
        public bool DeleteNpsReportImages(NpsReportDTO npsReportInputInfo)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                {
                    SqlCommand command = new SqlCommand("A4S_SP_DeleteNpsReportImages", connection)
                    {
                        CommandType = CommandType.StoredProcedure
                    };
                    command.Parameters.AddWithValue("@SurveyId", npsReportInputInfo.SurveyId);
                    command.Parameters.AddWithValue("@InputRequestId", npsReportInputInfo.ReportGenerationRequestId).SqlDbType = SqlDbType.UniqueIdentifier;
                    connection.Open();
                    var result = command.ExecuteNonQuery();
                    return result > 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }
    }
}
