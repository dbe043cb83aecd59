/*
 * Rebuilds the reporting-database metadata for one questionnaire and then refreshes the compiled
 * JSON of its choice lists. ExecuteTask looks up the reporting source whose name matches
 * SAT_SOURCE_IDENTIFIER. It opens a unit of work on the client database for the configured
 * questionnaire version, deletes that source's existing metadata for the questionnaire through a
 * stored procedure, and runs the transformer on the loaded version. Only after that unit of work
 * is disposed does CompileQuestionnaire open a separate questionnaire context, serialize each
 * choice list of the matching version and save.
 */
using System.Data.SqlClient;
using Lorvelin.Model.ClientReportingDatabase;
using Evsano.API.Entities;
using Evsano.Data;
using Evsano.Model.SAT.Converters;
using Evsano.Model.ReportingClient;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;
using Torrira.Business.DataProcessing.Reporting;
using Torrira.SAT.BLL;
using Torrira.SAT.DAL.UnitOfWork;
using Torrira.Util;

namespace Torrira.Task.Business.Reporting
{
    public class QuestionnaireModelReportingTransformation : Torrira.Task.Business.Task
    {
        /// <summary>
        /// The report source row whose Name equals this value supplies the byte id passed to the
        /// delete procedure.
        /// </summary>
        private const string SAT_SOURCE_IDENTIFIER = "SAT";
        private QuestionnaireModelReportingTransformationConfig config;

        public QuestionnaireModelReportingTransformation(int clientId, int taskId, int projectId, string taskName, QuestionnaireModelReportingTransformationConfig config, TaskObserver observer)
            : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
        }

        protected override void ExecuteTask()
        {
            IUnitOfWork reportingEntities = DataContext.Config.GetClientReportingEntities(this.ClientId);

            ReportSource source = reportingEntities.ReportSources.SingleOrDefault(o => o.Name == SAT_SOURCE_IDENTIFIER);

            using (Torrira.SAT.DAL.UnitOfWork.EFUnitOfWork uow = new Torrira.SAT.DAL.UnitOfWork.EFUnitOfWork(DataContext.Config.GetClientDBConnectionString(ClientId), ClientId, config.QuestionnaireVersion))
            {
                SurveyToReportingModelTransformer transformer = new SurveyToReportingModelTransformer(uow, reportingEntities);

                var questionnaireVersion = uow.QuestionnaireVersions.FindById(config.QuestionnaireId);
                // The delete runs before Transform, so the transformer writes into metadata
                // already cleared for this source; the questionnaire id serves as the source key.
                ClearDatabase(source.Id, config.QuestionnaireId);
                transformer.Transform(questionnaireVersion);
            }

            // Runs after the unit of work above has been disposed, using its own context.
            CompileQuestionnaire();
        }

        private void CompileQuestionnaire()
        {
            using (var context = ContextProvider.GetQuestionnaireContext(this.ClientId, this.config.QuestionnaireId, this.config.UserId))
            {
                // If no version matches the configured number, nothing is compiled or saved.
                var questionnaireVersion = context.Questionnaire.Versions.FirstOrDefault(x => x.Version == this.config.QuestionnaireVersion);

                if (questionnaireVersion != null)
                {
                    var converter = new JsonChoiceListConverter(context);

                    foreach (var choiceList in questionnaireVersion.ChoiceLists)
                    {
                        // Overwrites each choice list's CompiledJSON with its own serialization,
                        // produced by a converter bound to the same context.
                        choiceList.CompiledJSON = JsonConvert.SerializeObject(choiceList, converter);
                    }

                    context.SaveChanges(false, false);
                }
            }
        }

        private void ClearDatabase(byte sourceId, int sourceKey)
        {
            using (var connection = new SqlConnection(DataContext.Config.GetClientReportingDBConnectionString(this.ClientId)))
            {
                using (var command = new SqlCommand("VX_sp_DeleteQuestionnaireMetadata", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    // TinyInt matches the byte type of sourceId, and Int matches the questionnaire
                    // id.
                    command.Parameters.Add(new SqlParameter("@sourceId", SqlDbType.TinyInt) { Value = sourceId });
                    command.Parameters.Add(new SqlParameter("@sourceKey", SqlDbType.Int) { Value = sourceKey });

                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
