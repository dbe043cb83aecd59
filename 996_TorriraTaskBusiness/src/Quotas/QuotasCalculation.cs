/*
 * Runs the quota calculation for one project as a task: it marks the observer as running, builds a
 * QuotasCalculator over the project's survey data with the task configuration and the same
 * observer, executes it, and then records completion.
 */
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Model.SAT;
using Evsano.Model.SurveyData;
using System;
using Torrira.Diagnostic;

namespace Torrira.Task.Business.Quotas
{
    public class QuotasCalculation : Torrira.Task.Business.Task
    {
        private QuotasCalculationConfigDTO config;

        public QuotasCalculation(int clientId, int taskId, int projectId, string taskName, QuotasCalculationConfigDTO config, TaskObserver observer)
            : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
        }

        protected override void ExecuteTask()
        {
            try
            {
                ReportTaskAsStarting();
                Evsano.Model.SurveyData.IUnitOfWork surveyDataEntities = DataContext.Config.GetSurveyDataEntities(ClientId, ProjectId);
                // The using block disposes the calculator even when Execute throws, before the
                // catch below records the failure.
                using (var calculator = new QuotasCalculator(ClientId, ProjectId, surveyDataEntities, observer, config))
                {
                    calculator.Execute();
                }
                // Reached only when Execute returns normally, so progress 100 and Completed are
                // set only on success.
                ReportTaskAsCompleted();
            }
            catch (Exception ex)
            {
                // Any failure stops the task with the exception message and is logged, not
                // rethrown.
                observer.Status = TaskStatus.Stopped;
                observer.Message = ex.Message;
                Logger.Error(ex);
            }
        }

        private void ReportTaskAsStarting()
        {
            observer.Message = string.Empty;
            observer.Status = TaskStatus.Running;
            observer.Progress = 0.0;
        }
        private void ReportTaskAsCompleted()
        {
            observer.Progress = 100.0;
            observer.Status = Evsano.API.Enums.TaskStatus.Completed;
            DataContext.SystemTask.UpdateTaskProgress(Id, ClientId, 100);
        }
    }
}
