/*
 * Runs a task through the task manager on a separate thread and checks the progress and
 * bookkeeping the manager reports. It also round-trips a task passport through its encrypted
 * string. Both tests reset the shared broker configuration, which is why the class joins the
 * broker collection. The running test blocks its task on an event so it can be observed while
 * still active, then releases it and polls until the manager counts no active tasks.
 */
using System;
using System.Threading;
using Torrira.Task.BaseLib;
using Torrira.Task.ServerSrv;
using Xunit;

namespace Platform.Tests
{
    [Collection("broker")]
    public class TaskServerTests
    {
        [Serializable]
        private class WaitingTask : Task
        {
            /// <summary>
            /// NonSerialized keeps the event out of the task's serialized form. The test holds this
            /// same instance and sets it to let Start finish.
            /// </summary>
            [NonSerialized] public readonly ManualResetEvent Release = new ManualResetEvent(false);

            public override string Name => "WaitingTask";

            public override object Start()
            {
                progress = 50;
                // The 5000 ms timeout ends Start even if the test never releases the event.
                Release.WaitOne(5000);
                progress = 100;
                return null;
            }
        }

        [Fact]
        public void TaskManagerRunsASubmittedTaskAndReportsItsProgress()
        {
            // No task log database here: the connection string does not parse and the log calls fail quietly.
            ServiceBrokerTests.UseConfig("<config><AppName>Tests</AppName><TaskServerDatabase>none</TaskServerDatabase></config>");
            var manager = new TaskManager();
            var task = new WaitingTask();

            string id = manager.ExecuteThreadedTask(new TaskPassport("7", "42"), task);
            // Polls up to 100 times at 20 ms intervals, about two seconds in all, for Start to
            // reach its wait at progress 50.
            for (int i = 0; i < 100 && task.Progress != 50; i++) Thread.Sleep(20);

            Assert.Equal(50, manager.GetTaskInfo(id).Progress);
            // Active tasks are listed by project id, the passport's second argument, so 42 finds
            // the task and 43 finds none.
            Assert.Single(manager.GetActiveTasksInfo("42"));
            Assert.Empty(manager.GetActiveTasksInfo("43"));

            task.Release.Set();
            for (int i = 0; i < 100 && manager.ActiveTaskCount() > 0; i++) Thread.Sleep(20);
            Assert.Equal(0, manager.ActiveTaskCount());
            // Once the task finishes, its info is no longer returned, yet ExecutedTaskCount still
            // counts it.
            Assert.Null(manager.GetTaskInfo(id));
            Assert.Equal(1, manager.ExecutedTaskCount);
        }

        [Fact]
        public void PassportSurvivesItsEncryptedForm()
        {
            ServiceBrokerTests.UseConfig("<config><AppName>Tests</AppName></config>");
            var passport = new TaskPassport("7", "42");
            // The key and IV are passed base64-encoded, built from 24 and 8 ASCII bytes
            // respectively.
            string key = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("0123456789abcdefghijklmn")), iv = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("abcdefgh"));

            var copy = new TaskPassport(passport.GetEncripted(iv, key), iv, key);

            Assert.Equal("7", copy.UserId);
            Assert.Equal("42", copy.ProjectId);
            // ApplicationId was never passed to the passport; it is expected to come from the
            // AppName that UseConfig set.
            Assert.Equal("Tests", copy.ApplicationId);
        }
    }
}
