/*
 * Runs a user-rename request as a background task. It marks its observer as running and checks
 * that the requesting user may modify users. When the client runs in multi-mode it authenticates
 * that user externally, then performs the rename through the data context and marks the observer
 * completed. Any exception along the way is caught, logged, and recorded on the observer as Failed
 * with its message, so nothing reaches the caller.
 */
using Evsano.API.DTO.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.Data;
using Torrira.Diagnostic;
using System;
using TaskStatus = Evsano.API.Enums.TaskStatus;

namespace Torrira.Task.Business.Client
{
    public class RenameUsersTask : Task
    {
        private readonly RenameUsersConfigDTO config;

        public RenameUsersTask(int clientId, int taskId, string taskName, RenameUsersConfigDTO config, TaskObserver observer) : base(clientId, taskId, 0, taskName, observer)
        {
            this.config = config;
        }

        protected override void ExecuteTask()
        {
            SetTaskToRunning();

            try
            {
                // The check uses config.UserId, the user who asked for the rename, and it throws
                // before any external authentication or rename happens.
                if (!DataContext.Current.Security.HasPermission(Features.ModifyUsers, config.UserId))
                {
                    throw new PermissionDeniedException();
                }
                AuthenticateExternalUser();
                DataContext.Current.User.RenameUsers(this.Id, config);
                SetTaskToCompleted();
            }
            catch (Exception ex)
            {
                this.observer.Status = TaskStatus.Failed;
                this.observer.Message = ex.Message;
                Logger.Error(ex);
            }
        }
        void AuthenticateExternalUser()
        {
            // Only in multi-mode is the external user authenticated before the rename.
            if (DataContext.System.GetApplicationMode(this.ClientId).HasFlag(Evsano.Framework.ApplicationMode.MultiMode))
            {
                 MultiModeContext.System.AuthenticateExternalUser(this.ClientId, config.UserId);
            }
        }
        /// <summary>
        /// Clears any earlier message and resets progress to 0, so the observer shows a fresh run.
        /// </summary>
        private void SetTaskToRunning()
        {
            this.observer.Message = string.Empty;
            this.observer.Status = TaskStatus.InProgress;
            this.observer.Progress = 0;
        }
        private void SetTaskToCompleted()
        {
            this.observer.Progress = 100;
            this.observer.Status = TaskStatus.Completed;
            // Progress 100 is written both to the in-memory observer and to the stored task
            // record, with an empty message.
            DataContext.SystemTask.UpdateTaskProgress(Id, this.ClientId, 100, "");      
        }
    }
}
