using System;

namespace Torrira.Globalization
{
    /// <summary>
    /// Abstract class for resource management
    /// </summary>
    public abstract class ResourceManagerBase
    {
        #region Constructors
        /// <summary>
        /// ResourceManagerBase constructor
        /// </summary>
        protected ResourceManagerBase() { }
        #endregion

        #region Methods
        /// <summary>
        /// Translates resource to target language
        /// </summary>
        /// <param name="_messageKey">Message key</param>
        /// <param name="_language">Language</param>
        /// <returns>Translation for given message key and language</returns>
        public abstract string Translate(string _resourceKey, string _language);

        /// <summary>
        /// Translates rosource for specified language
        /// </summary>
        /// <param name="resourceKey">Message key</param>
        /// <param name="languages">Languages with priority order</param>
        public abstract string Translate(string resourceKey, params string[] languages);

        /// <summary>
        /// Translates resource to target language with given parameters
        /// </summary>
        /// <param name="_messageKey">Message key</param>
        /// <param name="_language">Language</param>
        /// <param name="_params">Parameters</param>
        /// <returns>Translation for given message key and language</returns>
        public abstract string Translate(string _resourceKey, string _language, params Object[] _params);

        /// <summary>
        /// Translates resource with default language
        /// </summary>
        /// <param name="_messageKey">Message key</param>
        /// <param name="_language">Language</param>
        /// <param name="_params">Parameters</param>
        /// <returns>Translation for given message key and language</returns>
        public abstract string TranslateWithDefaultLanguage(string _resourceKey, string _language, string _DefaultLanguage);
        #endregion
    }    
}
