/*
 * Saves each agent's tool bar and logo choices off the request thread. AddNewTask queues a (user
 * id, tool bar on top, show logo) triple and pulses the queue, and the one background thread made
 * by Start dequeues the triples in order and writes them. Stop clears the running flag and wakes
 * the thread, which then returns even if triples are still queued.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Torrira.Agent.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace Torrira.Agent
{
    /// <summary>
    /// Writes the agents' console preferences (tool bar on top, logo shown) to [PhoneLinkPref] on a
    /// background thread, so a page method does not wait for the database. Started and stopped with
    /// the application.
    /// </summary>
    public class UpdatePrefs
    {
        public static readonly UpdatePrefs Instance = new UpdatePrefs();

        private readonly Queue<Tuple<uint, bool, bool>> m_tasks = new Queue<Tuple<uint, bool, bool>>();
        private string m_szConnectionString;
        private Thread m_thread;
        private bool m_bRunning;

        public void Start(string _cnxString)
        {
            lock (m_tasks)
            {
                m_szConnectionString = _cnxString;
                // A second Start only replaces the connection string used by later writes; no
                // second thread is made.
                if (m_thread != null)
                {
                    return;
                }
                m_bRunning = true;
                m_thread = new Thread(Run) { IsBackground = true, Name = "UpdatePrefs" };
                m_thread.Start();
            }
        }

        public void Stop()
        {
            lock (m_tasks)
            {
                m_bRunning = false;
                Monitor.PulseAll(m_tasks);
            }
            if (m_thread != null)
            {
                // Waits at most five seconds for a write in progress; the thread reference is
                // dropped either way.
                m_thread.Join(5000);
                m_thread = null;
            }
        }

        public void AddNewTask(uint _userId, bool _toolbarTop, bool _showLogo)
        {
            lock (m_tasks)
            {
                m_tasks.Enqueue(Tuple.Create(_userId, _toolbarTop, _showLogo));
                Monitor.PulseAll(m_tasks);
            }
        }

        /// <summary>Number of preferences waiting to be written.</summary>
        public int PendingCount
        {
            get { lock (m_tasks) { return m_tasks.Count; } }
        }

        private void Run()
        {
            while (true)
            {
                Tuple<uint, bool, bool> task;
                lock (m_tasks)
                {
                    // The loop guards against waking with nothing queued. The flag is checked
                    // before the queue, so a stop ends the thread without taking the triples still
                    // queued.
                    while (m_bRunning && m_tasks.Count == 0)
                    {
                        Monitor.Wait(m_tasks);
                    }
                    if (!m_bRunning)
                    {
                        return;
                    }
                    // The triple is taken under the lock but written after the lock is released,
                    // so AddNewTask never waits on the database.
                    task = m_tasks.Dequeue();
                }
                try
                {
                    DataManager.UserData.SetTopToolbar(task.Item1, task.Item2);
                    VxDbClient dbClient = new VxDbClient(VxDbType.Sql, m_szConnectionString);
                    dbClient.ExecuteNonQuery("UPDATE [PhoneLinkPref] SET [ShowLogo]=@showLogo WHERE [k_Id]=@userId",
                        new[] { new VxDbParameter(VxDbType.Sql, "@showLogo", task.Item3), new VxDbParameter(VxDbType.Sql, "@userId", (int)task.Item1) });
                }
                catch (Exception ex)
                {
                    // A failed write is logged and dropped, not requeued, and the loop goes on
                    // with the next triple.
                    VxLogger.Instance.LogError(string.Format("UpdatePrefs> Could not save the preferences of user {0}: {1}", task.Item1, ex.Message));
                }
            }
        }
    }
}
