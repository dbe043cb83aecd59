/*
 * Wraps one variable for translation together with its position, every translatable setting name
 * the variable reports, with nothing excluded, and the shared BaseTranslateModel.
 */
using System.Collections.Generic;

namespace A4Survey.Areas.Survey.Translate.Models
{
    using Evsano.API.Entities;
    using A4Survey.Models;

    public class VariablesVariableTranslatorModel
    {
        public VariablesVariableTranslatorModel(IVariable variable, BaseTranslateModel  baseTranslateModel, int position)
        {
            IEnumerable<string> tmpSettingNames = variable.GetAllTranslatableSettingNames();

            this.VariableSettingsNames = tmpSettingNames;

            this.Position = position;
            this.Variable = variable;
            this.BaseTranslateModel = baseTranslateModel;
        }

        public int Position { get; set; }

        public  IVariable Variable { get; set; }

        public IEnumerable<string> VariableSettingsNames { get; set; }

        public BaseTranslateModel BaseTranslateModel { get; set; }
    }
}
