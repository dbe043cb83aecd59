namespace A4Survey.Areas.Survey.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using Evsano.API.Entities;

    /// <summary>
    /// Lists the image areas. Unlike the other lists, no variable type is filtered out here.
    /// </summary>
    public class AreaListModel
    {
        public AreaListModel(IQuestion question, string language)
        {
            // A null question gives an empty sequence.
            this.Variables = question != null ? question.Variables : Enumerable.Empty<IVariable>();
            this.Language = language;
        }

        /// <summary>
        /// Gets or sets the variables.
        /// </summary>
        public IEnumerable<IVariable> Variables { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        public string Language { get; set; }
    }

    public class AreaListRowModel
    {
        /// <summary>
        /// RowIndex is supplied by the caller and is not checked against the list.
        /// </summary>
        public AreaListRowModel(IVariable variable, int rowIndex, string language)
        {
            this.Variable = variable;
            this.RowIndex = rowIndex;
            this.Language = language;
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
    }
}
