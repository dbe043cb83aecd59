/*
 * Runs a bulk user deletion as a background task and reports its state through the shared
 * observer. ExecuteTask marks the task running, checks the requesting user's permission, signs
 * that user in to the external service when in multi-mode, deletes the users, then marks
 * completion. Any exception is caught, stored on the observer as Failed with its message, and
 * logged without being rethrown, including a denied permission.
 */
using Evsano.API.DTO.Client;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.Data;
using Evsano.Framework;
using System;

namespace Torrira.Task.Business.Client
{
    public class DeleteUsersTask : Task
    {
        private readonly DeleteUsersConfigDTO config;

        public DeleteUsersTask(int clientId, int taskId, string taskName, DeleteUsersConfigDTO config, TaskObserver observer) : base(clientId, taskId, 0, taskName, observer)
        {
            this.config = config;
        }

        protected override void ExecuteTask()
        {
            SetTaskToRunning();

            try
            {
                // The check uses config.UserId and runs before any other work, so a user without
                // ModifyUsers deletes nothing.
                if (!DataContext.Current.Security.HasPermission(Features.ModifyUsers, config.UserId))
                {
                    throw new PermissionDeniedException();
                }

                // In multi-mode the requesting user is signed in to the panel service before
                // any account is deleted, so a failed sign-in leaves every account in place.
                AuthenticateExternalUser();
                DataContext.Current.User.DeleteUsers(Id, config);
                SetTaskToCompleted();
            }
            catch (Exception ex)
            {
                observer.Status = TaskStatus.Failed;
                observer.Message = ex.Message;
                Diagnostic.Logger.Error(ex);
            }
        }

        private void AuthenticateExternalUser()
        {
            // HasFlag detects multi-mode even when other mode flags are set alongside it.
            if (DataContext.System.GetApplicationMode(ClientId).HasFlag(ApplicationMode.MultiMode))
            {
                MultiModeContext.System.AuthenticateExternalUser(ClientId, config.UserId);
            }
        }

        void SetTaskToRunning()
        {
            observer.Message = string.Empty;
            observer.Status = TaskStatus.Running;
            observer.Progress = (double)0;
        }

        void SetTaskToCompleted()
        {
            observer.Progress = 100;
            observer.Status = TaskStatus.Completed;
            // Completion is also written to the stored task record under this task's Id and
            // ClientId.
            DataContext.SystemTask.UpdateTaskProgress(this.Id, this.ClientId, 100, "");
        }
    }
}
