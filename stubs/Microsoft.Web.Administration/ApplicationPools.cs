// Stand-in for Microsoft.Web.Administration application pools (IIS host, not served): plain
// in-memory settings.
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
    public sealed class ApplicationPool
    {
        private readonly ApplicationPoolRecycling recycling = new ApplicationPoolRecycling();
        private readonly ApplicationPoolProcessModel processModel = new ApplicationPoolProcessModel();

        public string Name { get; set; }

        public string ManagedRuntimeVersion { get; set; }

        public bool Enable32BitAppOnWin64 { get; set; }

        public ApplicationPoolRecycling Recycling { get { return recycling; } }

        public ApplicationPoolProcessModel ProcessModel { get { return processModel; } }
    }

    public sealed class ApplicationPoolRecycling
    {
        public bool DisallowOverlappingRotation { get; set; }
    }

    public sealed class ApplicationPoolProcessModel
    {
        public bool LoadUserProfile { get; set; }
    }

    public sealed class ApplicationPoolCollection : List<ApplicationPool>
    {
        public ApplicationPool Add(string name)
        {
            ApplicationPool pool = new ApplicationPool();
            pool.Name = name;
            // A second pool under a name already in the list is simply added here, where IIS
            // rejects a duplicate name in the application pools collection.
            Add(pool);
            return pool;
        }
    }
}
