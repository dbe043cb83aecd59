using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.Factory
{
    /// <summary>
    /// Manage the factories of the surveyengine
    /// </summary>
    public class FactoryManager
    {
        /// <summary>
        /// This is null until Initialize runs, and Current returns null before then.
        /// </summary>
        private static FactoryManager factoryManagerInstance;

        /// <summary>
        /// Set the token factory
        /// </summary>
        /// <param name="surveyTokenFactory">The factory</param>
        public static void Initialize(ISurveyTokenFactory surveyTokenFactory)
        {
            // Each call replaces the instance. References already taken from Current keep the old
            // factory.
            factoryManagerInstance = new FactoryManager(surveyTokenFactory);
        }

        /// <summary>
        /// Returns a reference to the factory manager
        /// </summary>
        public static FactoryManager Current
        {
            get { return factoryManagerInstance; }
        }

        /// <summary>
        /// Gets the factory that add premades tokens (overriden in CRM)
        /// </summary>
        public ISurveyTokenFactory SurveyTokenFactory { get; private set; }


        private FactoryManager(ISurveyTokenFactory surveyTokenFactory)
        {
            SurveyTokenFactory = surveyTokenFactory;
        }
    }
}
