/*
 * Polls the active incoming mail configurations in an endless loop and runs one MailboxWatcher per
 * configuration, strictly one after another. Failures are logged per mailbox and per pass without
 * ending the loop. The data manager state is cleared after every pass, then the thread sleeps
 * until the next poll, unless mustBeStopped is set.
 */
using System;
using System.Linq;
using System.Threading;
using Evsano.Data;
using Evsano.Model.EvsanoDatabase;
using Torrira.Diagnostic;

namespace Torrira.EmailManagement.Task.Receiver
{
    public class EmailStatusWatcher : Torrira.EmailManagement.Task.Task
    {
        public EmailStatusWatcher()
        {
        }

        /// <summary>
        /// mustBeStopped is checked between mailboxes and after each pass, so a stop request made
        /// during Thread.Sleep takes effect only once the sleep ends.
        /// </summary>
        protected override void ExecuteTask()
        {
            while (true)
            {
                try
                {
                    var incomingEmailConfigurationList = DataContext.System.GetActiveIncomingMailConfigurations();

                    // A null or empty list only logs at debug level and falls through to the stop
                    // check and sleep.
                    if (incomingEmailConfigurationList == null || incomingEmailConfigurationList.Count() == 0)
                    {
                        Logger.Debug("No email job available to process.");
                    }
                    else
                    {
                        // Entries whose Active flag is false are skipped here as well, in memory.
                        foreach (var incomingMailConfiguration in incomingEmailConfigurationList.Where(x => x.Active))
                        {
                            if (mustBeStopped)
                                break;
                            try
                            {
                                var watcher = new MailboxWatcher(incomingMailConfiguration.ClientId, incomingMailConfiguration);
                                var success = watcher.Execute();
                                // A false result only logs a warning, and Join is still called
                                // afterwards.
                                if (!success)
                                {
                                    Logger.Warning(string.Format("Could not execute email task on (Id={0}, InboxEmail={1}).", incomingMailConfiguration.Id, incomingMailConfiguration.InboxEmail), incomingMailConfiguration.Id);
                                }

                                // Joining before moving on means no two mailboxes are ever
                                // processed at the same time.
                                watcher.Join(); // Wait for completition before going next item
                            }
                            catch (Exception e)
                            {
                                // Catching per configuration keeps one failing mailbox from
                                // skipping the remaining ones in this pass.
                                Logger.Error(incomingMailConfiguration.Id, "Email Watcher", e, "Could not execute email task on (Id={0}, InboxEmail={1}). Error message: {2}", incomingMailConfiguration.Id, incomingMailConfiguration.InboxEmail, e.Message);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Could not get emails status. Error message: {0}", e.Message);
                }
                finally
                {
                    // Runs after every pass, including failed ones, before the stop check and
                    // sleep.
                    EFDataManager.Current.ClearState();
                }

                if (mustBeStopped)
                    break;
                Thread.Sleep(THREAD_MAX_SLEEP_TIME);
            }
        }
    }
}
