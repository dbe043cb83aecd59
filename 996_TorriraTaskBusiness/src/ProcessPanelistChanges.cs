/*
 * Sends queued panelist changes to the device side in batches. Consecutive rows that share client,
 * panel and command are gathered into one DTO. A batch is sent as POST for command "I" and as
 * DELETE for "D" once a row with a different key arrives. Start processes the rows already queued,
 * asks the data layer to retrieve new changes, then processes again. When the token fires between
 * batches, the id of the row that was reached is recorded, and Cancel passes it to
 * ClearPanelistChanges.
 */
using Evsano.API.Panel;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Model.EvsanoDatabase;
using Evsano.API;
using System;
using System.Linq;
using System.Threading;

namespace Torrira.Task.Business
{
    public class ProcessPanelistChanges : ICancellableTask
    {
        /// <summary>
        /// Snapshot of one change row's fields, copied before they are added to the batch.
        /// </summary>
        private class ProcessPanelistRow
        {
            public ProcessPanelistRow(int clientId, int panelId, int panelistId, string email, string command)
            {
                ClientId = clientId;
                PanelId = panelId;
                PanelistId = panelistId;
                Email = email;
                Command = command;
            }

            public int ClientId { get; set; }
            public int PanelId { get; set; }
            public int PanelistId { get; set; }
            public string Email { get; set; }
            public string Command { get; set; }
        }

        /// <summary>
        /// Both are set by ExecuteChanges when cancellation is seen. lastExecutedId is the row that
        /// closed the sent batch; that row itself has not been applied.
        /// </summary>
        private bool cancelled;
        private int? lastExecutedId;

        #region ICancellableTask Implementation

        public void Start(CancellationToken token)
        {
            // Returns before any data is read or changed.
            if (token.IsCancellationRequested == true)
            {
                Console.WriteLine("Cancelled before running task started");
                return;
            }

            // The second pass picks up the rows fetched by RetrievePanelistChanges. Once cancelled
            // is set, every later step is skipped.
            ExecuteChanges(token);
            if (cancelled == false)
                DataContext.Current.DeviceUser.RetrievePanelistChanges();

            if (cancelled == false)
                ExecuteChanges(token);

            if (cancelled)
                Cancel();
        }

        public void Cancel()
        {
            // Without a recorded row id, nothing is cleared.
            if (lastExecutedId != null)
            {
                DataContext.Current.DeviceUser.ClearPanelistChanges((int)lastExecutedId);
            }
        }

        #endregion ICancellableTask Implementation

        #region Private methods

        private void ExecuteChanges(CancellationToken token)
        {
            IUnitOfWork em = DataContext.Config.GetEvsanoEntities();

            // The platform comes from the "APIPlatform" setting and is stored on the DTO as a
            // byte.
            PanelistChangesDefinitionDTO dto = new PanelistChangesDefinitionDTO(0, 0, "Post");
            Host platform = PlatformsHelper.GetPlatformFromHost(
                    Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("APIPlatform"));
            dto.Platform = (byte) platform;

            // ToArray loads every queued row before the loop starts.
            foreach (PanelistChange row in em.PanelistChanges.ToArray())
            {
                ProcessPanelistRow rowData = new ProcessPanelistRow(row.ClientId, row.PanelId, row.PanelistId, row.Email, row.Command);
                if (dto.Panelists.Count() > 0)
                {
                    // Example: rows (1,5,I), (1,5,I), (1,6,I). The first two accumulate. The third
                    // row's panel differs, so the panel-5 batch is sent as POST and the list is
                    // reset before the third row is added.
                    if (dto.ClientId != rowData.ClientId || dto.PanelId != rowData.PanelId || dto.Command != rowData.Command)
                    {
                        // Commands other than "I" and "D" are not sent, but their batch is still
                        // reset.
                        if (dto.Command == "I")
                            DataContext.Current.DeviceUser.SendDevicePanelistChange("POST", dto);
                        else if (dto.Command == "D")
                            DataContext.Current.DeviceUser.SendDevicePanelistChange("DELETE", dto);

                        // Cancellation is checked only after a batch boundary, so the current row
                        // is left unapplied.
                        if (token.IsCancellationRequested)
                        {
                            cancelled = true;
                            lastExecutedId = row.Id;
                            return;
                        }
                        dto.Panelists = new System.Collections.Generic.List<PanelistDataDTO>();
                    }
                }
                dto.ApplyRow(rowData.ClientId, rowData.PanelId, rowData.PanelistId, rowData.Email, rowData.Command);
            }

        }

        #endregion Private methods
    }
}
