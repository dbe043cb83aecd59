/*
 * Imports sample data into a project. ExecuteTask checks the respondent license limit for the
 * number of records to import, runs the import adaptor with an InterviewerRespondentImporter, and
 * deletes the source file. It then recalculates quota counters when the importer reports variables
 * or quotas were imported. Exceptions are caught and stored on the observer as Failed, and license
 * notifications for the project are sent in the finally block whatever the outcome.
 */
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Torrira.Business.DataProcessing;
using Torrira.Business.DataProcessing.DTS.Adaptor;
using Evsano.Data;
using Torrira.Business.DataProcessing.Adaptor;
using System;
using System.IO;
using System.Linq;
using Evsano.API.Survey;
using Evsano.Model.SurveyData;
using Torrira.Task.Business.Quotas;
using Torrira.Business.DataProcessing.Importation;
using Torrira.Diagnostic;

namespace Torrira.Task.Business.DTS
{

    [Serializable]
    public class DTSRemoteImportTask : DTSRemoteTask
    {
        #region Constructors
        public DTSRemoteImportTask(int clientId, int taskId,int projectId, string taskName, DTSTaskConfiguration config, TaskObserver observer)
            : base(clientId, taskId, projectId, taskName, config, observer)
        {
        }
        #endregion

        protected override void ExecuteTask()
        {
            try
            {
                if (this.config != null)
                {
                    // The configuration must be a DTSBaseImportTaskConfiguration, or this cast
                    // throws and is reported as a task failure.
                    DTSBaseImportTaskConfiguration _conf = (DTSBaseImportTaskConfiguration)this.config;
                    this.task = DTSTaskFactory.CreateImportTask(config.DataFormat);
                    // The license check runs before the adaptor is checked for null and before any
                    // record is imported. An assertion that throws ends in the catch below.
                    DataContext.Current.License.Assert(LicenseCounterType.MaxRespondents, _conf.NumberOfRecordsToImport, this.ProjectId);

                    if (this.task != null)
                    {
                        _conf.TempFolder = TaskFactory.TempFolder;
                        // The importer is passed to the adaptor and then inspected afterwards for
                        // the variables it handled.
                        InterviewerRespondentImporter importer = new InterviewerRespondentImporter(this.taskId, this.Name, _conf.UserTimeZone);
                        ((IDTSImportTask)this.task).Execute(this.ClientId, this.ProjectId, importer, _conf, this.observer.DTSObserver);

                        try
                        {
                            // Deletion errors are swallowed so that a leftover source file does
                            // not turn a finished import into a failure.
                            File.Delete(_conf.SourceFileName);
                        }
                        catch
                        {
                        }

                        #region Recalculate Quotas
                        // this is in another if but we recalculate quotas at the same time
                        // Not recalculating the quotas here leads to an incorrect amount of free spots on the quotas

                        bool needsQuotaRecalculation = false;

                        // Any imported variable, or an explicit quota import, triggers
                        // recalculation.
                        if (importer.Variables != null && importer.Variables.Count() > 0)
                            needsQuotaRecalculation = true;

                        if (_conf.ImportQuotas)
                            needsQuotaRecalculation = true;

                        if (needsQuotaRecalculation)
                        {
                            // prevent tasks completed email
                            this.observer.DTSObserver.Success = false;
                            this.observer.DTSObserver.TerminatedOn = DateTime.MinValue;

                            // Set progress instead
                            this.observer.Status = TaskStatus.InProgress;
                            this.observer.Progress = 50;

                            // Completed progress will be handled by the quota calculator
                            this.RecalculateQuotaCounters();
                        }
                        #endregion // Recalculate Quotas

                        // Progress is set to 100 on every successful path, whether or not quotas
                        // were recalculated.
                        this.observer.Progress = 100;
                    }
                    else
                    {
                        throw new Exception("Cannot create sample importation task");
                    }
                }
                else
                {
                    throw new Exception("Invalid sample importation configuration");
                }
            }
            catch (Exception ex)
            {
                // Errors are not rethrown; callers learn of them only through the observer's
                // Failed status and message.
                this.observer.Status = TaskStatus.Failed;
                this.observer.Message = ex.Message;
                Logger.Error(ex, "Exeption while running a DTSRemoteImportTask");
            }
            finally
            {
                DataContext.Current.License.SendNotifications(LicenseCounterType.MaxRespondents, this.ProjectId);
            }
        }

        /// <summary>
        /// Recalculates all quota counters with a fresh survey-data unit of work for this client
        /// and project. Progress is reported through the same observer, and the calculator is
        /// disposed once Execute returns.
        /// </summary>
        private void RecalculateQuotaCounters()
        {
            IUnitOfWork unitOfWork = EFDataManager.NewSurveyDataModel(this.ClientId, this.ProjectId);
            QuotasCalculationConfigDTO config = new QuotasCalculationConfigDTO(true); // recalculate with all quotas
            using (Quotas.QuotasCalculator quotaCalculator = new Quotas.QuotasCalculator(this.ClientId, this.ProjectId, unitOfWork, this.observer, config))
            {
                quotaCalculator.Execute();
            }
        }
    }
}
