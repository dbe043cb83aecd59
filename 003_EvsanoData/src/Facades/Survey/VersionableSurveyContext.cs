using System;
using System.Collections.Generic;

namespace Evsano.Data.Facades.Survey
{   
    /// <summary>
    /// Let the same class be available throughout the system while allowing
    /// for keeping references to multiple versions open simultaneously.
    /// Construct one of these classes for each survey type (questionnaire, metadata, etc),
    /// store it and have each contain a collection of versioned data without losing the convention that
    /// if we request two versions at the same time that we get back the same objects.
    /// 
    /// see: DataContext
    /// </summary>
    public class VersionableSurveyContext<T> where T : VersionableSurveyDataContextFacade
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VersionableSurveyContext{T}" /> class.
        /// </summary>
        /// <param name="createFactory">The function to use when creating a new instance of T</param>
        public VersionableSurveyContext(Func<int, int, T> createFactory)
        {
            this.createFactory = createFactory;
        }

        private Func<int, int, T> createFactory;

        /// <summary>
        /// Gets the <see cref="T"/> object for the version specified
        /// </summary>
        /// <param name="surveyId">The survey id.</param>
        /// <param name="version">The version.</param>
        /// <returns>Returns the <see cref="T" /> object for the version specified</returns>
        public virtual T Get(int surveyId, int version)
        {
            T result;
            // VersionKey is a struct of two ints, so dictionary lookups compare by survey id and
            // version values; (5, 2) and a new (5, 2) find the same entry.
            VersionKey key = new VersionKey { Id = surveyId, Version = version };

            if (!innerCollection.TryGetValue(key, out result))
            {
                // The factory output is given its survey id and version here, so the factory need
                // not set them itself.
                result = createFactory(key.Id, key.Version);
                result.SurveyId = key.Id;
                result.Version = key.Version;
                // The dictionary is not synchronized; concurrent callers of one instance could
                // both miss and both add, and the second Add would throw.
                innerCollection.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Gets the <see cref="T" /> with the specified version.
        /// </summary>
        /// <value>
        /// Retrieved self.Get(surveyId, version)
        /// </value>
        /// <returns>The <see cref="VersionableSurveyDataContextFacade" />.</returns>
        public T this[int surveyId, int version]
        {
            get { return Get(surveyId, version); }
        }

        /// <summary>
        /// Gets the <see cref="T" /> of the survey's main version (0), the one that is edited.
        /// </summary>
        public virtual T Get(int surveyId)
        {
            return Get(surveyId, 0);
        }

        /// <summary>
        /// Gets the <see cref="T" /> of the survey's main version (0).
        /// </summary>
        public T this[int surveyId]
        {
            get { return Get(surveyId, 0); }
        }

        /// <summary>
        /// Versioned survey unique identifier (internal to VersionableSurveyContext)
        /// </summary>
        private struct VersionKey
        {
            public int Id { get; set; }
            public int Version { get; set; }
        }

        /// <summary>
        /// Entries are never removed, so every requested survey and version pair stays cached for
        /// the life of this object.
        /// </summary>
        private Dictionary<VersionKey, T> innerCollection = new Dictionary<VersionKey, T>(); // Collection containing versioned survey data
    }
}
