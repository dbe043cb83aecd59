/*
 * Forms the root of a questionnaire definition: identity and version, a UseS2 flag, settings,
 * languages with a default, blocks, choice lists, question styles, shortcuts, randomizations,
 * column and survey property maps, translated texts and a theme. It implements
 * IElementWithSettings and ITranslatable with the same Settings and TranslatedTexts shapes as
 * Question and Theme. Every member is a plain auto-property, so nothing here ties members
 * together, such as DefaultLanguage being one of Languages.
 */
using System;
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class Questionnaire : IElementWithSettings, ITranslatable
    {
        public string _v
        {
            get;
            set;
        }
        public DateTime _d
        {
            get;
            set;
        }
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
        public int Version
        {
            get;
            set;
        }
        public bool UseS2
        {
            get;
            set;
        }
        public IDictionary<string, object> Settings
        {
            get;
            set;
        }
        public IEnumerable<string> Languages
        {
            get;
            set;
        }
        public string DefaultLanguage
        {
            get;
            set;
        }
        public IEnumerable<Block> Blocks
        {
            get;
            set;
        }
        /// <summary>
        /// Each entry is itself a sequence of Choice, one inner sequence per choice list.
        /// </summary>
        public IEnumerable<IEnumerable<Choice>> ChoiceLists
        {
            get;
            set;
        }
        public IEnumerable<QuestionStyle> QuestionStyles
        {
            get;
            set;
        }
        public IEnumerable<Shortcut> Shortcuts
        {
            get;
            set;
        }
        public IEnumerable<Randomization> Randomizations
        {
            get;
            set;
        }
        public IDictionary<string, string> Columns
        {
            get;
            set;
        }
        public IDictionary<string, string> SurveyProperties
        {
            get;
            set;
        }
        public IDictionary<string, IDictionary<string, string>> TranslatedTexts
        {
            get;
            set;
        }
        public Theme Theme
        {
            get;
            set;
        }
    }
}
