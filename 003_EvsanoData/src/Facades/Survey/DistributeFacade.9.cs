/*
 * Counts a user group's email invitations sent in the current UTC month, and records, updates and
 * reads the invitation task history of a distribution. A run is opened with
 * CreateInvitationTaskHistory and later finished by UpdateInvitationTaskHistory, which edits only
 * the newest row for that distribution (highest Id), as returned by GetInvitationTaskHistory.
 * GetDistributionHistory pages the rows newest first and translates failure messages into the
 * requested language.
 */
using Evsano.API.Distribution.DTO;
using Evsano.API.DTO;
using Evsano.Data.DataGrid;
using Evsano.Data.Facades;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.Data.Facades.Survey
{
    public partial class DistributeFacade : DataContextFacade
    {
        #region Invitations

        #region Email

        #region Monthly Email Limit Check

        public int GetMonthlyEmailInvitationsCount(int userGroupId)
        {
            var currentMonth = DateTime.UtcNow.Month;
            var currentYear = DateTime.UtcNow.Year;

            // Each sent-email row is counted once for every inherited survey permission row of the
            // group that matches its survey, and only when its GMT timestamp falls in the current
            // calendar month and year.
            return
                (from esh in UnitOfWork.EmailSentHistories
                 join ugp in UnitOfWork.VSM_UserGroupPermissionInherited
                     on esh.SurveyId equals ugp.ObjectId
                 where ugp.UserGroupId == userGroupId
                       && ugp.ObjectTypeId == (int)API.Enums.Security.ObjectTypes.Survey
                       && esh.TimeStampGMT.Month == currentMonth
                       && esh.TimeStampGMT.Year == currentYear
                 select esh).Count();
        }
        #endregion


        #region Invitation Task History

        public void CreateInvitationTaskHistory(int distributionId)
        {
            var history = new InvitationTaskHistory {
                DistributionId = distributionId,
                ExecutionDateTime = DateTime.UtcNow
            };

            UnitOfWork.InvitationTaskHistory.Add(history);
            // Saving at once makes the new row the one that GetInvitationTaskHistory finds as the
            // latest run.
            UnitOfWork.SaveChanges();
        }

        public InvitationTaskHistory GetInvitationTaskHistory(int distributionId)
        {
            // The highest Id is taken as the most recent run; the result is null when the
            // distribution has no history.
            return UnitOfWork.InvitationTaskHistory
                .Where(i => i.DistributionId == distributionId)
                .OrderByDescending(x => x.Id)
                .FirstOrDefault();
        }

        public void UpdateInvitationTaskHistory(int distributionId, API.Enums.TaskStatus status, int caseCount,
            string message)
        {
            var history = GetInvitationTaskHistory(distributionId);

            // If no row exists, for example because no run was created, nothing is changed and no
            // error is raised.
            if (history != null) {
                history.CaseCount = caseCount;
                history.Status = (byte)status;
                history.Message = message;

                UnitOfWork.SaveChanges();
            }
        }

        public bool DistributionHasScheduleHistory(int distributionId)
        {
            // True only with two or more rows: after a single run it returns false.
            return UnitOfWork.InvitationTaskHistory.Where(history => history.DistributionId == distributionId).Select(history => 1).Count() > 1;
        }

        public DataTableResultDTO GetDistributionHistory(DataTableParamsDTO tableParams, int distributionId, string language)
        {
            // The message is kept only for failed runs; other rows get null and skip translation
            // below.
            byte failedStatus = (byte)API.Enums.TaskStatus.Failed;

            var history = UnitOfWork.InvitationTaskHistory
                .Where(ith => ith.DistributionId == distributionId)
                .OrderByDescending(ith => ith.ExecutionDateTime)
                .Select(ith => new DistributionHistoryDTO { Id = ith.Id, CaseCount = ith.CaseCount, Status = ith.Status, ExecutionTime = ith.ExecutionDateTime, Message = ith.Status == failedStatus ? ith.Message : null });

            var data = DataTableHelper.GetDataTableResult(tableParams, history, false, "Id", true);

            // Translation runs on the already paged result, so only the rows on the returned page
            // are translated.
            foreach (DistributionHistoryDTO item in ((DataTableResultDTO)data).Data as IEnumerable<DistributionHistoryDTO>)
            {
                if (!string.IsNullOrEmpty(item.Message)) {
                    item.Message = Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate(item.Message, language);
                }
            }

            return data;
        }

        #endregion

        #endregion

        #endregion Invitations
    }
}
