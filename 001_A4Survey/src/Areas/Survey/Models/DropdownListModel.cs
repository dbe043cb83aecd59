namespace A4Survey.Areas.Survey.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.SAT;

    /// <summary>
    /// View model for the dropdown list. It drops variables of type Other and passes on the
    /// context's UseS2 flag.
    /// </summary>
    public class DropdownListModel
    {
        public DropdownListModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            // A null question gives an empty sequence. The context must still be non-null, because
            // UseS2 is read from it.
            this.Variables = question != null ? question.Variables.Where(x => x.VariableTypeEnum != VariableType.Other) : Enumerable.Empty<IVariable>();
            this.Language = language;
            this.UseS2 = context.UseS2;
        }

        /// <summary>
        /// Gets or sets the variables.
        /// </summary>
        public IEnumerable<IVariable> Variables { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the use s2.
        /// </summary>
        public bool UseS2 { get; set; }
    }

    public class DropdownListRowModel
    {
        public DropdownListRowModel(IVariable variable, int rowIndex, string language, bool useS2)
        {
            this.Variable = variable;
            this.RowIndex = rowIndex;
            this.Language = language;
            this.UseS2 = useS2;

            var choiceList = variable?.ChoiceList;
            IVariable sameAsVariable = null;
            string sameAsVariableName = string.Empty;

            // A choice list is "same as" another question's when it also contains a variable whose
            // QuestionId differs from this one. The first such variable found supplies the name
            // that is shown.
            if (choiceList != null && (sameAsVariable = choiceList.Variables.FirstOrDefault(v => v.QuestionId != variable.QuestionId)) != null)
            {
                sameAsVariableName = sameAsVariable.Name;
            }

            // With no choice list, this falls back to id 0 and an empty name.
            this.UseSameAs = new UseSameAsModel(choiceList?.Id ?? 0, sameAsVariableName);
        }

        /// <summary>
        /// Gets or sets the variable.
        /// </summary>
        public IVariable Variable { get; set; }

        /// <summary>
        /// Gets or sets the row index.
        /// </summary>
        public int RowIndex { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the use same as option.
        /// </summary>
        public UseSameAsModel UseSameAs { get; set; }

        /// <summary>
        /// Gets or sets the use s2.
        /// </summary>
        public bool UseS2 { get; set; }
    }
}
