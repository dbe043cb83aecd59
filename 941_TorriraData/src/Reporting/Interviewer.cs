/*
 * Wraps an interviewer's data row and adds a language that falls back to the manager's current
 * data language when unset, plus a culture derived from that language and cached until the
 * language changes.
 */
using System;
using System.Data;
using System.Globalization;

namespace Torrira.Data.Reporting
{
    [Serializable]
    public class Interviewer : Object
    {
        private string _language = "";

        /// <summary>
        /// Initial Constructor
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_dataRow"></param>
        internal Interviewer(int _id,
            DataRow _dataRow)
            : base(_id, _dataRow)
        {
        }

        /// <summary>
        /// An empty stored value means "not set", so the getter returns Manager.CurrentDataLanguage
        /// instead.
        /// </summary>
        public string Language
        {
            get
            {
                if (_language == "")
                {
                    return Manager.CurrentDataLanguage;
                }

                return _language;
            }
            set
            {
                _language = value;
                // Clearing the cached culture makes the next CultureInfo read rebuild it from the
                // new language.
                cultureInfo = null;
            }
        }

        public string Name
        {
            get
            {
                return Values["Name"] as string;
            }
        }

        private CultureInfo cultureInfo;

        private CultureInfo CultureInfo
        {
            get
            {
                // Built once per language: "fr" (any case) gives fr-CA, "de" gives de-DE, and any
                // other code, such as "es", gives en-CA.
                if (cultureInfo == null)
                {
                    string _culture = "en-CA";
                    string _templateLanguageCode = this.Language.ToLower();
                    if ("fr" == _templateLanguageCode)
                    {
                        _culture = "fr-CA";
                    }
                    else if ("de" == _templateLanguageCode)
                    {
                        _culture = "de-DE";
                    }

                    cultureInfo = new CultureInfo(_culture);
                }

                return cultureInfo;
            }
        }
    }
}
