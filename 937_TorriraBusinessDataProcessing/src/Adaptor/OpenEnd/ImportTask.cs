/*
 * Imports an open-end CSV back into the project's survey data. Execute runs the base import and
 * Initialize, then reads the file with the OpenEnd Reader, which yields for each data line a
 * respondent holding the id under $Q and one response. Each response goes to
 * UpdateRespondentResponse with that id, the user, alias, matrix, mention, code and open-end text.
 * SaveChanges is called once, after the last line. The observer gets the reader's progress, then
 * success or a wrapped error, then the end time and 100%, and the finally block disposes the unit
 * of work.
 */
using System;
using System.Data;
using Evsano.Data;
using Evsano.Model.SurveyData;
using Torrira.Common.DataAccessLayer;
using Torrira.SAT.BLL;

namespace Torrira.Business.DataProcessing.Adaptor.OpenEnd
{
    public class ImportTask : DTSBaseImportTask, IDTSImportTask
    {
        int currentLanguage;
        public ImportTask()
        {
        }

        #region ISupportDTS Implementation
        public override string SupportedFormat
        {
            get
            {
                return "OPEN.CSV";        
            }
        }

        public override void Execute(int clientId, int projectId, DTSRespondentImporter respondentImporter, DTSBaseImportTaskConfiguration config, DTSTaskObserver observer)
        {
            base.Execute(clientId, projectId, respondentImporter, config, observer);
            Initialize(clientId, projectId, config, observer);
            currentLanguage = config.GetIntParameter("CurrentImportLanguage", 0);
            // The unit of work is created before the try so that the finally block can dispose it
            // whatever happens; a throw on any line skips SaveChanges.
            IUnitOfWork surveyDataEntities = DataContext.Config.GetSurveyDataEntities(clientId, projectId);
            try
            {

                var reader = new Reader(config);

                // These start at 1, but int.TryParse sets its out value to 0 on failure, so an
                // empty or non-numeric roster row or mention index is passed as 0.
                int matrixIndex = 1;
                int mentionIndex = 1;
                while (reader.Read())
                {

                    // Progress is the reader's percentage of the file's bytes read so far.
                    observer.ProgressPercentage = reader.Progress;
                    // Resp_Id must parse as an integer; otherwise int.Parse throws and the whole
                    // import fails.
                    int rpsQuestion = int.Parse(reader.Current.GetValue("$Q"));

                    foreach (DTSRespondent.ResResponse _record in reader.Current.Responses)
                    {
                        int.TryParse(_record.RpsMatrix, out matrixIndex);
                        int.TryParse(_record.RpsMention, out mentionIndex);

                        DataContext.Current.Respondent[projectId].UpdateRespondentResponse(surveyDataEntities,
                                                                                                             null,
                                                                                                             rpsQuestion,
                                                                                                             config.UserId,
                                                                                                             _record.RpsQuestion,
                                                                                                             matrixIndex,
                                                                                                             mentionIndex,
                                                                                                             _record.RpsContent,
                                                                                                             _record.RpsOpened
                                                                                                             );
                    }
                }
                surveyDataEntities.SaveChanges();
                observer.Success = true;


            }
            catch (Exception ex)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
                throw;
            }
            finally
            {
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;
                surveyDataEntities.Dispose();
                surveyDataEntities = null;
            }
        }

        /// <summary>
        /// The preview builds a new Reader on the configured source file and leaves the reading to
        /// the importer's ExecutePreview.
        /// </summary>
        public override DataSet ExecutePreview(int _clientId, int _projectId, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
        {
            base.ExecutePreview(_clientId, _projectId, _respondentImporter, _config);
            Initialize(_clientId, _projectId, _config, null);

            try
            {
                return _respondentImporter.ExecutePreview(ClientId, ProjectId, new Reader(_config), _config);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }


}
