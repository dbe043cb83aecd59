/*
 * View models for translating lookup table texts. LookupTablesTranslateModel fills two drop-downs
 * as soon as it is constructed: the neutral languages from the language helpers, and every lookup
 * table from the current data context. LookupTableTranslatorEditorModel holds the columns and
 * texts for one pair of reference and target languages, kept exactly as they are passed in.
 */
using System.Web.Mvc;
using System.Collections.Generic;
using System.Linq;
using Evsano.Data;
using Evsano.API.DTO;
using Evsano.API.Client.DTO;
using Evsano.Model.ClientDatabase;

namespace A4Survey.Areas.Settings.Models
{
    public class LookupTablesTranslateModel
    {
        public LookupTablesTranslateModel(int lookupTableId, string referenceLanguageCode, string translateLanguageCode)
        {
            LookupTableId = lookupTableId;
            ReferenceLanguageCode = referenceLanguageCode;
            TranslateLanguageCode = translateLanguageCode;
            // The language list is a lazy Select, so its items are rebuilt each time it is
            // enumerated.
            SupportedLanguagesListItems = Helpers.LanguageHelpers.GetNeutralLanguages()
                .Select(language => new SelectListItem { Text = language.Label, Value = language.Value });
            // The table list is materialised with ToArray, so the query runs here in the
            // constructor. Each id becomes its string form for Value.
            LookupTables = DataContext.Current.LookupTables.GetLookupTables()
                .ToArray()
                .Select(lt => new SelectListItem { Text = lt.Name, Value = lt.Id.ToString() })
                .ToArray();
        }

        public IEnumerable<SelectListItem> SupportedLanguagesListItems { get; set; }
        public IEnumerable<SelectListItem> LookupTables { get; set; }
        public int LookupTableId { get; set; }
        public string ReferenceLanguageCode { get; set; }
        public string TranslateLanguageCode { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays false until the caller sets it.
        /// </summary>
        public bool CanModifyTranslations { get; set; }
    }
    
    public class LookupTableTranslatorEditorModel
    {
        public LookupTableTranslatorEditorModel(IList<string> columns, IEnumerable<LookupTablesTranslatableColumnText> texts, string referenceLanguageCode, string translateLanguageCode)
        {
            Columns = columns;
            Texts = texts;
            ReferenceLanguageCode = referenceLanguageCode;
            TranslateLanguageCode = translateLanguageCode;
        }
        
        public IList<string> Columns { get; set; }
        public IEnumerable<LookupTablesTranslatableColumnText> Texts { get; set; }
        public string ReferenceLanguageCode { get; set; }
        public string TranslateLanguageCode { get; set; }
    }
}
