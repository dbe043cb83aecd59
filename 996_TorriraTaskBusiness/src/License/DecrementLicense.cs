/*
 * Background task that lowers one license counter by one for the client named in its
 * configuration. It reports InProgress, then either Completed with stored progress 100, or Failed
 * with the exception message after logging it; exceptions never reach the caller.
 */
using Evsano.API.DTO.Licenses;
using Evsano.API.Enums;
using Evsano.Data;
using Torrira.Diagnostic;
using System;

namespace Torrira.Task.Business.License
{
    public class DecrementLicense : Task
    {
        private LicenseTaskDTO config;

        public DecrementLicense(int clientId, int taskId, int projectId, string taskName, LicenseTaskDTO config, TaskObserver observer) : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
        }

        protected override void ExecuteTask()
        {
            try
            {
                ReportTaskAsStarting();
                // The data context is picked by config.ClientId, while the completion progress is
                // stored under the task's own ClientId.
                DataContext.Get(this.config.ClientId).License.Decrement(this.config.Type, 1, 0);
                ReportTaskAsCompleted();
            }
            catch (Exception ex)
            {
                this.observer.Status = TaskStatus.Failed;
                this.observer.Message = ex.Message;
                Logger.Error(ex);
            }
        }

        private void ReportTaskAsStarting()
        {
            this.observer.Message = string.Empty;
            this.observer.Status = TaskStatus.InProgress;
            this.observer.Progress = 0;
        }
        private void ReportTaskAsCompleted()
        {
            this.observer.Progress = 100;
            this.observer.Status = TaskStatus.Completed;
            // Progress 100 is written both to the observer and to the stored task record, with an
            // empty message.
            DataContext.SystemTask.UpdateTaskProgress(Id, this.ClientId, 100, "");
        }
    }
}
