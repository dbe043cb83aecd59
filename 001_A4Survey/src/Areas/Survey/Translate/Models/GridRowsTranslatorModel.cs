using System;
using System.Collections.Generic;
using System.Linq;
using A4Survey.Models;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Utilities;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;

namespace A4Survey.Areas.Survey.Translate.Models
{
    /// <summary>
    /// One row or column of a grid question in the translator: its position and its text in the reference and in the
    /// target language (written from the grid translator models that build it and the views that show it).
    /// </summary>
    public class GridAxis
    {
        public int Position { get; set; }
        public string FromLanguageText { get; set; }
        public string ToLanguageText { get; set; }
    }

    /// <summary>
    /// One translatable setting of a grid row or column (its name, and whether it holds an image address).
    /// </summary>
    public class GridAxisSettings : GridAxis
    {
        public string SettingName { get; set; }
        public bool IsImage { get; set; }
    }

    /// <summary>
    /// The rows of a grid question in the translator, as the grid question translator editors build it; the rows
    /// counterpart of GridColumnsTranslatorModel: the default-language grid decides the rows, the reference and target
    /// rows are matched by position, and each translatable setting of a row gets its own entry (its position is never
    /// translated). The translator posts them back as RowTranslatableSettings.
    /// </summary>
    public class GridRowsTranslatorModel
    {
        public GridRowsTranslatorModel(IQuestionnaireContext context, IQuestion question, BaseTranslateModel baseTranslateModel)
        {
            var defaultGridWrapper = new GridWrapper(new DefaultControlDataProvider(question, baseTranslateModel.DefaultLanguageCode));
            var referenceGridWrapper = new GridWrapper(context, question, baseTranslateModel.ReferenceLanguageCode);
            var translateGridWrapper = new GridWrapper(context, question, baseTranslateModel.TranslateLanguageCode);
            BaseTranslateModel = baseTranslateModel;

            Rows = (from defaultRow in defaultGridWrapper.Rows
                    join r in referenceGridWrapper.Rows on defaultRow.Position equals r.Position into tmpSrcRows
                    join r in translateGridWrapper.Rows on defaultRow.Position equals r.Position into tmpDestRows
                    from srcRow in tmpSrcRows.DefaultIfEmpty()
                    from destRow in tmpDestRows.DefaultIfEmpty()
                    select new GridAxis
                    {
                        Position = defaultRow.Position,
                        FromLanguageText = Validator.SanitizeHtml(srcRow != null ? srcRow.Label : String.Empty),
                        ToLanguageText = destRow != null ? destRow.Label : String.Empty
                    }).ToList();

            RowSettings = (from defaultRow in defaultGridWrapper.Rows
                           join r in referenceGridWrapper.Rows on defaultRow.Position equals r.Position into tmpSrcRows
                           join r in translateGridWrapper.Rows on defaultRow.Position equals r.Position into tmpDestRows
                           from settingName in defaultRow.TranslatableSettings.Keys
                           from srcRow in tmpSrcRows.DefaultIfEmpty()
                           from destRow in tmpDestRows.DefaultIfEmpty()
                           where settingName != "Position"
                           select new GridAxisSettings
                           {
                               Position = defaultRow.Position,
                               SettingName = settingName,
                               FromLanguageText = Validator.SanitizeHtml(srcRow != null && srcRow.TranslatableSettings.ContainsKey(settingName) ?
                                                                         srcRow.TranslatableSettings[settingName] as string : String.Empty),
                               ToLanguageText = destRow != null && destRow.TranslatableSettings.ContainsKey(settingName) ?
                                                destRow.TranslatableSettings[settingName] as string :
                                                defaultRow.TranslatableSettings[settingName] as string
                           }).ToList();
        }

        public BaseTranslateModel BaseTranslateModel { get; set; }

        public IList<GridAxis> Rows { get; set; }

        public IList<GridAxisSettings> RowSettings { get; set; }
    }
}
