namespace A4Survey.Areas.Survey.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Newtonsoft.Json;

    /// <summary>
    /// View model for the card list. Only variables whose type is not Other are listed.
    /// </summary>
    public class CardListModel
    {
        public CardListModel(IQuestion question, JsonConverter jsonConverter, string language)
        {
            // A null question gives an empty list instead of failing. The Where filter is lazy, so
            // it is evaluated again each time Variables is enumerated.
            this.Variables = question != null ? question.Variables.Where(x => x.VariableTypeEnum != VariableType.Other) : Enumerable.Empty<IVariable>();

            this.JsonConverter = jsonConverter;
            this.Language = language;
        }

        /// <summary>
        /// Gets or sets the variables.
        /// </summary>
        public IEnumerable<IVariable> Variables { get; set; }

        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the JSON converter.
        /// </summary>
        public JsonConverter JsonConverter { get; set; }

        /// <summary>
        /// Gets or sets the hide group column.
        /// </summary>
        public bool HideGroupColumn { get; set; }

        /// <summary>
        /// Gets or sets the title of the card section.
        /// </summary>
        public string CardSectionTitleLabel { get; set; } = Resources.Labels.Cards;
    }

    public class CardListRowModel
    {
        public CardListRowModel(IVariable variable, JsonConverter jsonConverter, string language, bool hideGroupColumn = false)
        {
            this.Variable = variable;
            this.JsonConverter = jsonConverter;
            this.Language = language;
            this.HideGroupColumn = hideGroupColumn;

            // Reads SkipLogic only to trigger the getter here, while building the row, rather than
            // later while the view renders.
            var _ = variable.SkipLogic;
        }

        /// <summary>
        /// Gets or sets the variable.
        /// </summary>
        public IVariable Variable { get; set; }

        /// <summary>
        /// Gets or sets the JSON converter.
        /// </summary>
        public JsonConverter JsonConverter { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        public string Language { get; set; }

        public bool HideGroupColumn { get; set; }
    }
}
