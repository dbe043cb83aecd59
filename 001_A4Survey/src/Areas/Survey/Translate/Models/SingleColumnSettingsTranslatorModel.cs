/*
 * Builds, for a grid question, one GridAxisSettings row per column and setting name that pairs the
 * reference-language text with the target-language text. Three GridWrapper views of the same
 * question are loaded from one questionnaire context, one each for the default, reference and
 * translate language codes, and their columns are matched by Position. ToList runs the query while
 * the context is still open, before the using block disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace A4Survey.Areas.Survey.Translate.Models
{
    using Evsano.API.Entities;
    using Evsano.API.SAT;
    using Evsano.Utilities;
    using A4Survey.Models;
    using BLL = Torrira.SAT.BLL;
    using A4Survey.StateManagement;
    using MelviVio.Web.Controls;
    using MelviVio.Web.Controls.Grids;

    public class SingleColumnSettingsTranslatorModel
    {
        public SingleColumnSettingsTranslatorModel(IQuestion question, BaseTranslateModel baseTranslateModel, string[] excludedSettings, string[] mandatorySettings)
        {
            using (IQuestionnaireContext context = BLL.ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, baseTranslateModel.QuestionnaireId, Context.Current.Session.User.Id, false))
            {
                GridWrapper defaultGridWrapper = new GridWrapper(context, question, baseTranslateModel.DefaultLanguageCode);
                GridWrapper referenceGridWrapper = new GridWrapper(context, question, baseTranslateModel.ReferenceLanguageCode);
                GridWrapper translateGridWrapper = new GridWrapper(context, question, baseTranslateModel.TranslateLanguageCode);


                // SettingNames is set to an empty array, so the setting names used for each column
                // are carried by the rows in ColumnSettings.
                this.SettingNames = new string[0];
                // A setting whose name is in this list is flagged IsImage on its row.
                string[] imageSettingTypes = { "ImageUrl", "SelectedImageUrl", "HighlightedImageUrl", "ClearRatingUrl", "ClearRatingHoverImageUrl" };

                // The group joins keep every default column even when the reference or translate
                // grid has no column at that position, giving an empty group instead.
                var tmpColumns =  from defaultColumn in defaultGridWrapper.Columns
                             join tmpSrcColumn in referenceGridWrapper.Columns on ((Axis)defaultColumn).Position equals ((Axis)tmpSrcColumn).Position into srcColumns
                             join tmpDestColumn in translateGridWrapper.Columns on ((Axis)defaultColumn).Position equals ((Axis)tmpDestColumn).Position into destColumns
                             select new { defaultColumn, tmpSrcColumns = srcColumns,tmpDestColumns = destColumns};

                // Each column's setting names are the default column's translatable keys plus
                // mandatorySettings, with Union dropping duplicates; these are crossed with the
                // reference and translate columns at that position, and DefaultIfEmpty supplies
                // one null when a group is empty. For example, keys Text and ImageUrl plus a
                // mandatory Text give two rows for a column.
                this.ColumnSettings = (from tmpGrid in tmpColumns.Select(a => new { a, settingNames = ((Axis)a.defaultColumn).TranslatableSettings.Keys.Union(mandatorySettings)  })
                 from settingName in tmpGrid.settingNames
                 from tmpSrc in (tmpGrid.a.tmpSrcColumns.DefaultIfEmpty())
                 from tmpDest in (tmpGrid.a.tmpDestColumns.DefaultIfEmpty())
                                      where !excludedSettings.Contains(settingName)
                                      select new GridAxisSettings
                                      {
                                          // Reference text is HTML-sanitized and is empty when the
                                          // setting is missing; target text falls back to the
                                          // default column's value and then to empty, so an
                                          // untranslated setting shows its default-language text.
                                          Position = ((Axis)tmpSrc).Position,
                                          SettingName = settingName,
                                          IsImage = imageSettingTypes.Contains(settingName),
                                          FromLanguageText = Validator.SanitizeHtml(tmpSrc != null && ((Axis)tmpSrc).TranslatableSettings.ContainsKey(settingName) ? ((Axis)tmpSrc).TranslatableSettings[settingName] as string : string.Empty),
                                          ToLanguageText = (tmpDest != null && ((Axis)tmpDest).TranslatableSettings.ContainsKey(settingName) ? ((Axis)tmpDest).TranslatableSettings[settingName] as string : ((Axis)tmpGrid.a.defaultColumn).TranslatableSettings.ContainsKey(settingName) ? ((Axis)tmpGrid.a.defaultColumn).TranslatableSettings[settingName] as string : string.Empty)
                                      }).ToList();
                // ColumnCount counts the default-language grid's columns only.
                this.ColumnCount = defaultGridWrapper.Columns.Count();
            }


            this.Question = question;

            this.BaseTranslateModel = baseTranslateModel;
        }

        public IQuestion Question { get; set; }

        public IEnumerable<string> SettingNames { get; set; }

        public int ColumnCount { get; set; }
        public IEnumerable<GridAxisSettings> ColumnSettings { get; set; }

        public BaseTranslateModel BaseTranslateModel { get; set; }
    }
}
