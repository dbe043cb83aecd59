/*
 * Holds an agent's UI preferences: the selectable languages, the chosen language and a logo flag
 * (always set to true). AvailableLanguages is built only when the connection-string constructor
 * has created a Translator; the parameterless constructor leaves it null. Languages come from the
 * AvailableLanguages config value, which falls back to DefaultLanguage and then to "EN". Each
 * entry is cut to its upper-case part before a dash and de-duplicated, and EN and FR are appended
 * if absent. Each kept language gets a label translated into that language.
 */
using Torrira.Resources.Translator;
using Torrira.Service;
using System;
using System.Collections;
using System.Collections.Generic;


namespace Torrira.Agent.UIHelper.DTO
{
    public class PreferencesDTO
    {
        public PreferencesDTO()
        {
            InitPreference();
        }
        /// <summary>
        /// The translator must be assigned before InitPreference, because InitPreference only
        /// builds the language list when a translator exists.
        /// </summary>
        public PreferencesDTO(string sqlCnxString)
        {
            translator = new Translator(sqlCnxString);
            InitPreference();
        }

        Translator translator = null;

        public List<Language> AvailableLanguages { get; set; }
        public string AgentLanguage { get; set; }
        public bool ShowLogo { get; set; }

        private void InitPreference()
        {
            if (translator != null)
            {
                this.AvailableLanguages = GetAvailableLanguages2();
            }
            this.ShowLogo = true;
        }

        /// <summary>
        /// SortedList variant: keys are the language codes (kept in key order) and values are
        /// untranslated placeholder tokens.
        /// </summary>
        private SortedList GetAvailableLanguages()
        {
            SortedList availableLanguages = new SortedList();
            bool contEng = false;
            bool contFre = false;
            string current = String.Empty;
            string defLang = ((IConfiguration)ConfigService.Instance).GetString("DefaultLanguage", "EN");
            // Spaces are removed before splitting, e.g. "en-US, fr,DE" becomes
            // ["en-US","fr","DE"].
            string[] langs = ((IConfiguration)ConfigService.Instance).GetString("AvailableLanguages", defLang).Replace(" ", "").Split(',');
            if (langs.Length == 0)
            {
                langs = new string[2] { "EN", "FR" };
            }
            foreach (string lang in langs)
            {
                if (!String.IsNullOrEmpty(lang))
                {
                    // Only a dash after the first character cuts the code, so "en-US" becomes "EN"
                    // while "-x" stays "-X".
                    int dash = lang.IndexOf('-');
                    if (dash > 0)
                    {
                        current = lang.Substring(0, dash).ToUpper();
                    }
                    else
                    {
                        current = lang.ToUpper();
                    }
                    // Duplicates after this reduction are dropped, e.g. "en-US,en-GB" yields a
                    // single EN.
                    if (!availableLanguages.Contains(current))
                    {
                        if (String.Compare(current, "EN") == 0)
                        {
                            contEng = true;
                        }
                        if (String.Compare(current, "FR") == 0)
                        {
                            contFre = true;
                        }
                        availableLanguages.Add(current, "##PH_LanguageLabel_" + current + "##");
                    }
                }
            }
            if (!contEng)
            {
                availableLanguages.Add("EN", "##PH_LanguageLabel_EN##");
            }
            if (!contFre)
            {
                availableLanguages.Add("FR", "##PH_LanguageLabel_FR##");
            }
            return availableLanguages;
        }
        /// <summary>
        /// List variant: keeps the config order, then appends EN and then FR if absent, e.g. "DE"
        /// gives DE, EN, FR.
        /// </summary>
        private List<Language> GetAvailableLanguages2()
        {
            List<Language> availableLanguages = new List<Language>();
            bool contEng = false;
            bool contFre = false;
            string current = String.Empty;
            string defLang = ((IConfiguration)ConfigService.Instance).GetString("DefaultLanguage", "EN");
            string[] langs = ((IConfiguration)ConfigService.Instance).GetString("AvailableLanguages", defLang).Replace(" ", "").Split(',');
            if (langs.Length == 0)
            {
                langs = new string[2] { "EN", "FR" };
            }
            foreach (string lang in langs)
            {
                // Skips the empty entries left by stray commas, e.g. "EN,,FR" or a trailing comma.
                if (!String.IsNullOrWhiteSpace(lang))
                {
                    int dash = lang.IndexOf('-');
                    if (dash > 0)
                    {
                        current = lang.Substring(0, dash).ToUpper();
                    }
                    else
                    {
                        current = lang.ToUpper();
                    }
                    // The label is looked up with the language's own code before the duplicate
                    // check, so duplicate entries are still translated once each.
                    string translatedText = translator.GetStringTranslated("##PH_LanguageLabel_" + current + "##", current);
                    var newLanguage = new Language(current, translatedText);
                    if (!availableLanguages.Exists(l => l.Lang == newLanguage.Lang))
                    {
                        if (String.Compare(current, "EN") == 0)
                        {
                            contEng = true;
                        }
                        if (String.Compare(current, "FR") == 0)
                        {
                            contFre = true;
                        }
                        availableLanguages.Add(newLanguage);
                    }
                }
            }
            if (!contEng)
            {
                var translatedText = translator.GetStringTranslated("##PH_LanguageLabel_EN##", "EN");
                availableLanguages.Add(new Language() { Lang = "EN", Text = translatedText });
            }
            if (!contFre)
            {
                var translatedText = translator.GetStringTranslated("##PH_LanguageLabel_FR##", "FR");
                availableLanguages.Add(new Language() { Lang = "FR", Text = translatedText });
            }
            return availableLanguages;
        }
    }

    public class Language
    {
        public string Lang { get; set; }
        public string Text { get; set; }
        public Language(string lang, string text)
        {
            Lang = lang;
            Text = text;
        }

        public Language() { }
    }
}
