/*
 * Keeps one survey facade per survey id, built by a supplied factory on first request and reused
 * afterwards, with the id stored on the facade before it is shared.
 */
using Evsano.Data.SurveyDataModel;
using System;
using System.Collections.Concurrent;
using System.Resources;
using System.Web;

namespace Evsano.Data.Facades.Survey
{
    public class SurveyContext<T> where T : ISurveyDataContextFacade
    {
        public SurveyContext(Func<int, T> createFactory)
        {
            this.createFactory = createFactory;
        }

        /// <summary>
        /// Called with the survey id, and only on a cache miss.
        /// </summary>
        private Func<int, T> createFactory;
        private ConcurrentDictionary<int, T> innerCollection = new ConcurrentDictionary<int, T>();

        public virtual T Get(int surveyId)
        {
            T surveyFacade;
            if (!innerCollection.TryGetValue(surveyId, out surveyFacade))
            {
                surveyFacade = createFactory(surveyId);
                surveyFacade.SurveyId = surveyId;
                // If two threads miss at once, both build a facade, but GetOrAdd keeps only the
                // first one stored and both callers get that one.
                surveyFacade = innerCollection.GetOrAdd(surveyId, surveyFacade);
            }

            return surveyFacade;
        }

        /// <summary>
        /// Uses the surveyId as the key for the Factory dictionary
        /// </summary>
        public T this[int surveyId]
        {
            get { return Get(surveyId); }
        }
    }

    public abstract class SurveyDataContextFacade : DataContextFacade, ISurveyDataContextFacade
    {
        public int SurveyId { get; set; }

        public SurveyDataContextFacade(DataContext context) : base(context)
        {
        }
    }
}
