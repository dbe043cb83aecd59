/*
 * Builds the data a view needs to translate a grid question's columns: each column of the
 * default-language grid is paired, by position, with the matching column in a reference language
 * and in the target language. Two left-join queries over the same three wrappers produce label
 * pairs and then one row per translatable setting per column. Reference text goes through HTML
 * sanitizing while target text does not, and gaps become empty strings. The question's choice
 * lists and the default wrapper are also exposed.
 */
using A4Survey.Models;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;

namespace A4Survey.Areas.Survey.Translate.Models {

    /// <summary>
    /// ViewModel for gridcolumns_translator.cshtml
    /// </summary>
    public class GridColumnsTranslatorModel {

        /// <summary>
        /// All properties are filled here once, so the model reflects the question as it stood at
        /// construction.
        /// </summary>
        public GridColumnsTranslatorModel(IQuestionnaireContext context, IQuestion question, BaseTranslateModel baseTranslateModel) {

            // The default grid comes from a data provider over the question itself, while the
            // reference and target grids are read through the questionnaire context in their
            // language.
            var defaultContext = new DefaultControlDataProvider(question, baseTranslateModel.DefaultLanguageCode);
            var defaultGridWrapper = new GridWrapper(defaultContext);
            var referenceGridWrapper = new GridWrapper(context, question, baseTranslateModel.ReferenceLanguageCode);
            var translateGridWrapper = new GridWrapper(context, question, baseTranslateModel.TranslateLanguageCode);
            DefaultGridWrapper = defaultGridWrapper;
            BaseTranslateModel = baseTranslateModel;

            // build columns list
            this.Columns = (from defaultColumn in defaultGridWrapper.Columns
                            join c in referenceGridWrapper.Columns on defaultColumn.Position equals c.Position into tmpSrcColumns
                            join c in translateGridWrapper.Columns on defaultColumn.Position equals c.Position into tmpDestColumns
                            from srcColumn in tmpSrcColumns.DefaultIfEmpty()
                            from destColumn in tmpDestColumns.DefaultIfEmpty()
                            select new GridAxis {
                                // Rows come only from the default grid, so a column that exists
                                // only in the reference or target grid is dropped; if the default
                                // has positions 1, 2, 3 and the target only 1 and 3, position 2
                                // gets an empty ToLanguageText.
                                Position = defaultColumn.Position,
                                FromLanguageText = Validator.SanitizeHtml(srcColumn != null ? srcColumn.Label : String.Empty),
                                ToLanguageText = destColumn != null ? destColumn.Label : String.Empty
                            }).ToList();

            // Unioned into each column's setting keys so a custom error message row is offered
            // even when the default column has none.
            var mandatorySettings = new[] { "CustomErrorMessage" };
            // With UseS2 the mandatory setting is excluded again, so no error message rows are
            // produced in that mode.
            var excludedSettings = context.UseS2 ? new[] { "Position", "CustomErrorMessage" } : new[] { "Position" }; 

            // Settings with these names are flagged as images.
            var imageSettingTypes = new[] {
                "ImageUrl",
                "SelectedImageUrl",
                "HighlightedImageUrl",
                "ClearRatingUrl",
                "ClearRatingHoverImageUrl"
            };

            // build settings list
            ColumnSettings = (from defaultColumn in defaultGridWrapper.Columns
                              join c in referenceGridWrapper.Columns on defaultColumn.Position equals c.Position into tmpSrcColumns
                              join c in translateGridWrapper.Columns on defaultColumn.Position equals c.Position into tmpDestColumns
                              from settingName in defaultColumn.TranslatableSettings.Keys.Union(mandatorySettings)
                              from srcColumn in tmpSrcColumns.DefaultIfEmpty()
                              from destColumn in tmpDestColumns.DefaultIfEmpty()
                              where excludedSettings.Contains(settingName) == false // Never translate position
                              select new GridAxisSettings {
                                  // Target text falls back to the default column's value when the
                                  // target column or its setting is missing, and to an empty
                                  // string after that; `as string` yields null for a stored value
                                  // that is not a string.
                                  Position = defaultColumn.Position,
                                  SettingName = settingName,
                                  IsImage = imageSettingTypes.Contains(settingName),
                                  FromLanguageText = Validator.SanitizeHtml((srcColumn != null &&
                                                                             srcColumn.TranslatableSettings.ContainsKey(settingName)) ?
                                                                             (srcColumn.TranslatableSettings[settingName] as string) : String.Empty),
                                  ToLanguageText = (destColumn != null && destColumn.TranslatableSettings.ContainsKey(settingName)) ?
                                                   (destColumn.TranslatableSettings[settingName] as string) :
                                                   (defaultColumn.TranslatableSettings.ContainsKey(settingName)) ?
                                                   (defaultColumn.TranslatableSettings[settingName] as string) : String.Empty
                              }).ToList();

            // get all choicelists used in this question
            ChoiceLists = context.ChoiceLists.GetChoiceListsOfQuestion(question.Id);
        }

        public BaseTranslateModel BaseTranslateModel { get; set; }

        public IList<GridAxis> Columns { get; set; }

        public IList<GridAxisSettings> ColumnSettings { get; set; }

        /// <summary>
        /// Looked up by question id, covering every choice list the question uses.
        /// </summary>
        public IEnumerable<IChoiceList> ChoiceLists { get; set; }

        public GridWrapper DefaultGridWrapper { get; set; }
    }
}
