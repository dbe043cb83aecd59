/*
 * Defines one question in a questionnaire definition: its type, style, variables, row and column
 * axes, actions run before loading and after answering, randomization settings, skip and display
 * logic, lookup filter and page-break flag. Like Variable it implements IElementWithSettings,
 * ISkippable and ITranslatable, and like Questionnaire and Theme it keeps settings as a
 * string-to-object map and translated texts as nested string maps.
 */
using Evsano.Model.SAT.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class Question : IElementWithSettings, ISkippable, ITranslatable
    {
        public int Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public IDictionary<string, object> Settings
        {
            get;
            set;
        }

        /// <summary>
        /// StringEnumConverter writes and reads Type as the enum member's name instead of its
        /// number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public QuestionTypes Type
        {
            get;
            set;
        }

        public int? StyleId
        {
            get;
            set;
        }

        public IDictionary<string, IDictionary<string, string>> TranslatedTexts
        {
            get;
            set;
        }

        public IEnumerable<QuestionAction> PreLoadActions
        {
            get;
            set;
        }

        public IEnumerable<QuestionAction> PostAnswerActions
        {
            get;
            set;
        }

        public IList<Variable> Variables
        {
            get;
            set;
        }

        public IList<Axis> Rows
        {
            get;
            set;
        }

        public IList<Axis> Columns
        {
            get;
            set;
        }

        /// <summary>
        /// Each of the four targets has its own Randomization object, whose GetBounds resolves that
        /// target's bounds.
        /// </summary>
        public Randomization VariableRandomization
        {
            get;
            set;
        }

        public Randomization ChoiceListRandomization
        {
            get;
            set;
        }

        public Randomization RowRandomization
        {
            get;
            set;
        }

        public Randomization ColumnRandomization
        {
            get;
            set;
        }

        public string SkipLogic
        {
            get;
            set;
        }

        public string DisplayLogic
        {
            get;
            set;
        }

        public LookupFilter LookupFilter
        {
            get;
            set;
        }

        public bool IsPageBreak
        {
            get;
            set;
        }
    }
}
