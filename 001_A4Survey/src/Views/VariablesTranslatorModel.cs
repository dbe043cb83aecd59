using System.Collections.Generic;

namespace A4Survey.Areas.Survey.Translate.Models
{
    using Evsano.API.Entities;
    using A4Survey.Models;

    /// <summary>
    /// The variables table of a question's translation editor (Editors/Translators/_VariablesTranslator), as the basic
    /// question translator editor builds it from the question: its variables, each rendered as the rows of its
    /// translatable settings, under the Variables caption; the table is shown only when a variable of the question has
    /// a translatable setting.
    /// </summary>
    public class VariablesTranslatorModel
    {
        public VariablesTranslatorModel(IQuestion question, BaseTranslateModel baseTranslateModel)
        {
            this.Variables = question.Variables;
            this.Display = question.GetVariablesTranslatableVariableSettingsMaxCount() > 0;
            this.SectionTitle = Resources.Labels.Variables;
            this.BaseTranslateModel = baseTranslateModel;
        }

        public IEnumerable<IVariable> Variables { get; set; }

        public bool Display { get; set; }

        public string SectionTitle { get; set; }

        public BaseTranslateModel BaseTranslateModel { get; set; }
    }
}
