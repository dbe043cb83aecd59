/*
 * Collects, for one grid column position, the translatable axis settings already built for that
 * position and, when that column draws on a choice list, the choices of that list.
 */
using System.Collections.Generic;
using System.Linq;

namespace A4Survey.Areas.Survey.Translate.Models
{
    using Evsano.API.Entities;
    using A4Survey.Models;
    using MelviVio.Web.Controls;
    using MelviVio.Web.Controls.Grids;

    public class GridColumnsColumnTranslatorModel
    {
        public GridColumnsColumnTranslatorModel(IList<GridAxisSettings> columnSettings, int position, GridWrapper defaultGridWrapper, BaseTranslateModel baseTranslateModel, IEnumerable<IChoiceList> choiceLists)
        {
            this.BaseTranslateModel = baseTranslateModel;

            this.ColumnPosition = position;
            // Only settings whose Position equals the given position are kept, so an empty list
            // results when none match.
            this.Settings = columnSettings.Where(s => s.Position == position).ToList();

            // The column is found among the default-language grid's choice variable columns at the
            // same position, or null when none sits there.
            ChoiceVariableColumn baseCol = defaultGridWrapper.Columns.OfType<ChoiceVariableColumn>().Where(c => c.Position == position).FirstOrDefault();

            int? choiceListId = defaultGridWrapper.FindChoiceListIdForColumn(baseCol);

            // Choices stays null when no choice list id is found for the column or when no lists
            // are passed in.
            if (choiceListId.HasValue && choiceLists != null)
            {
                this.Choices = choiceLists.Where(c => c.Id == choiceListId).FirstOrDefault().Choices.ToList();
            }
              
        }

        public BaseTranslateModel BaseTranslateModel { get; set; }

        public IList<GridAxisSettings> Settings { get; set; }
        public List<IChoice> Choices { get; set; }
        public int ColumnPosition { get; set; }
    }
}
