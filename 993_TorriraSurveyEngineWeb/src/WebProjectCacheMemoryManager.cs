using System;
using Torrira.SurveyEngine.SessionStateManagement;

namespace Torrira.SurveyEngine.Web
{
    /// <summary>
    /// Process-wide holder of two caches, one for live projects and one for test projects, each
    /// with its own duration. Initialize must run before any access to Current.
    /// </summary>
    public class WebProjectCacheMemoryManager
    {
        private static WebProjectCacheMemoryManager current;

        /// <summary>
        /// Prevents a default instance of the <see cref="WebProjectCacheMemoryManager" /> class from being created.
        /// </summary>
        /// <param name="_projectCacheDuration">Duration of the _project cache.</param>
        /// <param name="_testProjectCacheDuration">Duration of the _test project cache.</param>
        WebProjectCacheMemoryManager(int _projectCacheDuration, int _testProjectCacheDuration)
        {
            this.ProjectCache = new DataCollectionProjectCacheProvider(_projectCacheDuration);
            this.TestProjectCache = new DataCollectionProjectCacheProvider(_testProjectCacheDuration);
        }
        /// <summary>
        /// Initializes the specified _project cache duration.
        /// </summary>
        /// <param name="_projectCacheDuration">Duration of the _project cache.</param>
        /// <param name="_testProjectCacheDuration">Duration of the _test project cache.</param>
        public static void Initialize(int _projectCacheDuration, int _testProjectCacheDuration)
        {
            // Each call replaces the instance, so any cached projects held by the earlier one are
            // no longer reachable through Current.
            current = new WebProjectCacheMemoryManager(_projectCacheDuration, _testProjectCacheDuration);
        }
        /// <summary>
        /// Gets the current.
        /// </summary>
        /// <value>
        /// The current.
        /// </value>
        /// <exception cref="InvalidOperationException">WebProjectMemoryManager is not initialized</exception>
        public static WebProjectCacheMemoryManager Current
        {
            get
            {
                // Reading Current before Initialize throws rather than returning null, so a
                // missing startup call fails loudly at first use.
                if (current == null)
                {
                    throw new InvalidOperationException("WebProjectMemoryManager is not initialized");
                }
                return current;
            }
        }
        /// <summary>
        /// Gets the cache.
        /// </summary>
        /// <value>
        /// The cache.
        /// </value>
        public DataCollectionProjectCacheProvider ProjectCache { get; private set; }
        /// <summary>
        /// Gets the test cache.
        /// </summary>
        /// <value>
        /// The test cache.
        /// </value>
        public DataCollectionProjectCacheProvider TestProjectCache { get; private set; }
    }
}
