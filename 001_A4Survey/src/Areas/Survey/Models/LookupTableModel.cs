namespace A4Survey.Areas.Survey.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.SAT;

    /// <summary>
    /// Columns for the lookup table. Variables of type Other are left out.
    /// </summary>
    public class LookupTableColumnsModel
    {
        public LookupTableColumnsModel(IQuestion question, string language, IQuestionnaireContext context, bool onlyNew = false)
        {
            // When onlyNew is set, only variables with Id 0 are kept, so only rows that have not
            // been saved yet are rendered.
            this.Variables = question != null ? question.Variables.Where(x => x.VariableTypeEnum != VariableType.Other && (!onlyNew || (onlyNew && x.Id == 0))) : Enumerable.Empty<IVariable>();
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

    public class LookupTableRowModel
    {
        public LookupTableRowModel(IVariable variable, string language, bool useS2)
        {
            this.Variable = variable;
            this.Language = language;
            this.UseS2 = useS2;

            // Reads SkipLogic only to trigger its getter while the row is being built.
            var _ = variable.SkipLogic;
        }

        /// <summary>
        /// Gets or sets the variable.
        /// </summary>
        public IVariable Variable { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the use s2.
        /// </summary>
        public bool UseS2 { get; set; }
    }
}
