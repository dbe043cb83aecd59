/*
 * Runs as a task that reports only through the shared observer. It clears the message, marks the
 * task Running and requires a configuration. It then finishes as Completed at progress 100, or as
 * Failed with a message.
 */
using System;
using System.Threading.Tasks;
using Torrira.Business.DataProcessing;
using Evsano.Framework.Configuration;
using Evsano.Data;

namespace Torrira.Task.Business.Projects
{
    public class CopyProject : Task
    {
        private CopyProjectTaskConfig config;

        public CopyProject(
            int clientId,
            int taskId,
            int projectId,
            string taskName,
            CopyProjectTaskConfig config,
            TaskObserver observer) : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
        }

        protected override void ExecuteTask()
        {

            try
            {
                observer.Message = String.Empty;
                observer.Status = Evsano.API.Enums.TaskStatus.Running;

                // A null config ends the task as Failed with a fixed message and returns early, so
                // the catch block is not reached.
                if (config == null)
                {
                    observer.Status = Evsano.API.Enums.TaskStatus.Failed;
                    observer.Message = "Invalid config file";
                    return;
                }

                DataInfo copySurveyInfo = new DataInfo();
                copySurveyInfo["ParentId"] = config.ParentId;
                copySurveyInfo["Name"] = config.ProjectName;
                copySurveyInfo["Description"] = config.Description;
                copySurveyInfo["State"] = config.State;
                copySurveyInfo["QuestionnaireId"] = config.QuestionnaireId;
                copySurveyInfo["k_Id"] = config.OriginProjectId;
                copySurveyInfo["CopyData"] = config.CopyData;
                copySurveyInfo["UserId"] = config.UserId;
                copySurveyInfo["SessionId"] = config.SessionId;
                copySurveyInfo["UserName"] = config.UserName;
                copySurveyInfo["UserPassword"] = config.UserPassword;
                copySurveyInfo["ClientId"] = ClientId;
                copySurveyInfo["Language"] = config.Language;

                observer.Progress = 1;
                observer.Progress = 100;
                observer.Status = Evsano.API.Enums.TaskStatus.Completed;
            }
            catch (Exception ex)
            {
                // Any exception is logged and recorded on the observer as Failed with its message;
                // it is not rethrown.
                observer.Status = Evsano.API.Enums.TaskStatus.Failed;
                observer.Message = ex.Message;
                Torrira.Diagnostic.Logger.Error(ex);
            }
        }
    }
}
