/*
 * Builds API objects for quota strata and for the progress of a project's quota calculation.
 * GetStratumById converts the first matching stratum row and returns an empty Stratum when none
 * exists. GetCalculationStatus reads the project's quota calculation task and returns NotStarted
 * with progress 0 when there is no task. Otherwise GetStatus derives the state from the task's
 * success flag and progress.
 */
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Quotas;
using CommandCenter.API.Definition.Schemes;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Converters;
using DirectoryServer.ProjectManagement;
using System.Data;
using System.Linq;
using System.Web;
using Torrira.Business.Projects.Modules;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using Torrira.Data.StudyDistribution;
using Torrira.Framework.Globalization;
using Torrira.Framework.Globalization.Register;
using Torrira.Security.DataObject;
using Torrira.Service;
using Torrira.Service.Configuration;
using Torrira.Service.DirectoryServer;
using Torrira.Task.BaseLib;
using DBStratum = Torrira.Data.Stratum;
using Stratum = CommandCenter.API.Definition.Quotas.Stratum;

namespace CommandCenter.WebAPI
{
    /// <summary>
    /// We have put all needed functions used in StrataController to separate file in order to avoide from duplicate code
    /// and also being able to call those functions in SignalR
    /// </summary>
    public static class QuotasHelper
    {
        public static Stratum GetStratumById(QuotasDefinition definition, uint interviewerProjectId, int stratumId)
        {
            var dto = new Stratum();
            // GetFirstRow can return null, and then the default Stratum is returned rather than
            // null.
            DataRow stratum = definition.GetStratumById(interviewerProjectId, stratumId).GetFirstRow();
            if (stratum != null)
            {
                dto = StrataConverter.Convert(stratum);
            }
            return dto;
        }
        public static ProjectQuotaCalculationStatus GetCalculationStatus(int projectId, string language)
        {
            var resourceManager = InternationalService.Instance.RessourceManagerInstance;
            // A null result means no calculation task is known for the project.
            var result = QuotasCalculator.GetQuotaCalculationTaskProgress(projectId);
            var dto = new ProjectQuotaCalculationStatus();
            if (result != null)
            {
                dto.Status = GetStatus(result);
                dto.Progress = result.Progress;
            }
            else
            {
                dto.Status = QuotaCalculationStatus.NotStarted;
                dto.Progress = 0;
            }

            return dto;
        }

        /// <summary>
        /// Success wins regardless of progress. A task that has not succeeded counts as InProgress
        /// only when progress is strictly between 0 and 100.
        /// </summary>
        private static QuotaCalculationStatus GetStatus(BusinessTask result)
        {
            var status = QuotaCalculationStatus.NotStarted;
            if (result.Success)
            {
                status = QuotaCalculationStatus.Completed;
            }
            else
            {
                // A task that has not succeeded with progress 0 or 100 is reported as NotStarted.
                // No separate failed state is produced.
                if (result.Progress > 0 && result.Progress < 100)
                {
                    status = QuotaCalculationStatus.InProgress;
                }
            }

            return status;
        }
    }
}
