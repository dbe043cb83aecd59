/*
 * Caches one facade per project id: the first request for an id creates it through the supplied
 * factory and sets its ProjectId, and every later lookup by Get or the indexer returns that same
 * instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Evsano.Data.Facades.Project
{
    public class ProjectContext<T> : IProjectContext<T>
        where T : IProjectDataContextFacade
    {
        private Dictionary<int, T> innerCollection = new Dictionary<int, T>();
        private Func<int, T> createFactory;

        public ProjectContext(Func<int, T> createFactory)
        {
            this.createFactory = createFactory;
        }

        public virtual T Get(int projectId)
        {
            T value;
            // A miss calls the factory once and stores the result, so later calls for, say,
            // project 5 skip creation.
            if (!innerCollection.TryGetValue(projectId, out value))
            {
                value = createFactory(projectId);
                value.ProjectId = projectId;
                innerCollection.Add(projectId, value);

            }
            return value;
        }

        public T this[int projectId]
        {
            get { return Get(projectId); }
        }
    }
}
