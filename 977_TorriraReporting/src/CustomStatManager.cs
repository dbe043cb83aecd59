using System;
using System.Collections.Generic;

namespace Torrira.Reporting
{
    /// <summary>
    /// Holds one detail store per statistic key. Keys compare case-sensitively.
    /// </summary>
    [Serializable()]
    internal class CustomStatManager
    {
        private readonly Dictionary<string, CustomStatComposanteDetail> customStatComposanteCollection = new Dictionary<string, CustomStatComposanteDetail>();

        /// <summary>
        /// Add StatType to manage
        /// </summary>
        /// <param name="_theKey"></param>
        public void AddComposanteDetail(string _theKey)
        {
            // A key added twice keeps its first detail object and the values already in it.
            if (!this.customStatComposanteCollection.ContainsKey(_theKey))
                this.customStatComposanteCollection.Add(_theKey, new CustomStatComposanteDetail());
        }

        /// <summary>
        /// IF Statistique that is managed by custom stat manager
        /// </summary>
        /// <param name="_theKey"></param>
        /// <returns></returns>
        public bool IsCompsanteNeeded(string _theKey)
        {
            return this.customStatComposanteCollection.ContainsKey(_theKey);
        }

        /// <summary>
        /// Get the value of Statistique manage by this class
        /// </summary>
        /// <param name="_theKey"></param>
        /// <returns></returns>
        public CustomStatComposanteDetail GetCustomStatComposanteDetail(string _theKey)
        {
            // Throws KeyNotFoundException for a key never added, so check IsCompsanteNeeded first.
            return this.customStatComposanteCollection[_theKey];
        }
    }
}
