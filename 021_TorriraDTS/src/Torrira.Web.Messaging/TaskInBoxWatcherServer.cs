using System;
using System.Collections.Concurrent;

namespace Torrira.Web.Messaging
{
    /// <summary>
    /// A task whose end the user's task inbox waits for: the task's id, the title of its message
    /// (a resource key such as "##DTS_ExportingTo##") and its description.
    /// </summary>
    [Serializable]
    public class TaskInBoxWatch
    {
        public TaskInBoxWatch(Guid _taskId, string _title, string _description)
        {
            TaskId = _taskId;
            Title = _title;
            Description = _description;
        }

        public Guid TaskId { get; private set; }
        public string Title { get; private set; }
        public string Description { get; private set; }
    }

    /// <summary>
    /// The watches of the tasks the DTS client started, one a task id; a watch added again for
    /// the same task replaces the first.
    /// </summary>
    public static class TaskInBoxWatcherServer
    {
        private static readonly ConcurrentDictionary<Guid, TaskInBoxWatch> watches = new ConcurrentDictionary<Guid, TaskInBoxWatch>();

        public static void AddNewTaskWatch(TaskInBoxWatch _watch)
        {
            watches[_watch.TaskId] = _watch;
        }
    }
}
