/*
 * Base for the survey import and export models. It holds the survey id, name, question count and
 * translation languages, and also exposes the languages as one comma-separated string.
 */
using Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace A4Survey.Areas.Survey.Models.ImportExport
{
    public abstract class BaseImportExportModel
    {
        public int SurveyId { get; set; }

        public string SurveyName { get; set; }

        public int Questions { get; set; }

        public IEnumerable<string> TranslationLanguages { get; set; }

        public string TranslationLanguagesJson
        {
            get
            {
                // Joins the languages with commas, so en and de give "en,de"; a null or empty list
                // gives an empty string.
                if ( this.TranslationLanguages != null && this.TranslationLanguages.Count() > 0 )
                    return string.Join( ",", this.TranslationLanguages );

                return string.Empty;
            }
            set
            {
                // A null value leaves the current languages unchanged; an empty string yields a
                // single empty entry, because Split keeps it.
                if ( value != null )
                    this.TranslationLanguages = value.Split( ',' );
            }
        }
    }
}
