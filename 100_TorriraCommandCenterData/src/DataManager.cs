
/*
 * Lazily builds one shared ProjectData on first read and keeps it in a static field, using
 * double-checked locking. Derived managers can replace it under the same lock.
 */
namespace Torrira.CommandCenter.Data
{
    public class DataManager : Torrira.Data.DataManager
    {
        private static readonly object instanceLock = new object();
        private static ProjectData projectData = null;
        public static ProjectData ProjectData
        {
            get
            {
                if (projectData == null)
                {
                    lock (instanceLock)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one waited.
                        if (projectData == null)
                        {
                            projectData = ProjectData.CreateInstance();
                        }
                    }
                }

                return projectData;
            }
            protected set
            {
                lock (instanceLock)
                {
                    projectData = value;
                }
            }
        }
    }
}
