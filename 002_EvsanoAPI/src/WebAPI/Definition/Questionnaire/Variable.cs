/*
 * Defines one variable of a question: type and data type, maximum mention count, settings, skip
 * and display logic strings, an optional choice list id with its randomization, and translated
 * texts. It implements the same three interfaces as Question.
 */
using Evsano.API.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class Variable : IElementWithSettings, ISkippable, ITranslatable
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

        /// <summary>
        /// Type and DataType have no StringEnumConverter attribute here, unlike Question.Type, so
        /// their JSON form depends on the serializer's settings.
        /// </summary>
        public VariableType Type
        {
            get;
            set;
        }

        public VariableDataType DataType
        {
            get;
            set;
        }

        public int MaxMention
        {
            get;
            set;
        }

        public IDictionary<string, object> Settings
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

        public int? ChoiceListId
        {
            get;
            set;
        }

        public Randomization ChoiceListRandomization
        {
            get;
            set;
        }

        public IDictionary<string, IDictionary<string, string>> TranslatedTexts
        {
            get;
            set;
        }

    }

    
}
