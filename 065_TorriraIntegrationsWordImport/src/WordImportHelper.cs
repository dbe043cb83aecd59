using System;
using Evsano.API.WebAPI.Definition.Questionnaire;
using System.Linq;
using System.Collections.Generic;
using Evsano.API.Enums;
using Evsano.API.DTO.WordImport;
using Evsano.Model.SAT.Enums;

namespace Torrira.Integrations.WordImport
{
    /// <summary>
    /// A class to provide help for Word Import.
    /// </summary>
    public class WordImportHelper
    {
        /// <summary>
        /// A method to get the question name based on the index.
        /// </summary>
        /// <param name="questionIndex">The index of the question starting at 0.</param>
        /// <returns>A question name with proper formating.</returns>
        private static string GetQuestionName(int questionIndex)
        {
            // Adding one turns the 0-based index into a 1-based name, for example index 0 gives
            // QUESTION_1.
            return String.Format("QUESTION_{0}", (questionIndex + 1));
        }

        /// <summary>
        /// A method to create the required dictionary objects containing texts and language keys.
        /// </summary>
        /// <param name="languages">The list of languages configured in the questionnaire.</param>
        /// <param name="questionData">The word import question from which we'll get the texts.</param>
        /// <returns>An initialized dictionary containing the texts, short texts and title based on the languages.</returns>
        private static IDictionary<string, IDictionary<string, string>> GetTranslatedTexts(IEnumerable<string> languages, WordImportQuestion questionData)
        {
            // Paragraphs are joined with an HTML line break, so the text is meant for HTML
            // display; with no paragraphs the text is an empty string.
            var combinedText = String.Join("<br/>",questionData.TextParagraphs);
            var texts = new Dictionary<string, string>();
            foreach (var language in languages)
            {
                // Every language receives the same untranslated text; an empty language list
                // leaves TEXT empty.
                texts.Add(language, combinedText);
            }
            // TITLE and SHORT_TEXT are present but left empty; only TEXT carries content.
            return new Dictionary<string, IDictionary<string, string>>
            {
                { "TITLE", new Dictionary<string, string>() },
                { "TEXT", texts },
                { "SHORT_TEXT", new Dictionary<string, string>() }
            };
        }

        /// <summary>
        /// A method to get the list choices that should go inside a choicelist.
        /// </summary>
        /// <param name="languages">The list of languages configured in the questionnaire.</param>
        /// <param name="questionData">The word import question from which we'll get the texts.</param>
        /// <returns>A list of choices that use the languages in lists.</returns>
        private static IEnumerable<Choice> CreateChoiceList(IEnumerable<string> languages, WordImportQuestion questionData)
        {
            var choiceList = new List<Choice>();
            // Options is re-counted and indexed with ElementAt on each pass, so it is assumed to
            // be a stable sequence that yields the same items every time.
            for (int index = 0; index < questionData.Options.Count(); index++)
            {
                // Choice values and positions are 1-based: the third option gets Value "3" and
                // Position 3.
                var offsetIndex = index + 1;
                var choiceText = questionData.Options.ElementAt(index);
                var choiceTexts = new Dictionary<string, string>();
                foreach (var language in languages)
                {
                    // Dictionary.Add throws on a duplicate key, so a language listed twice in the
                    // questionnaire makes this throw.
                    choiceTexts.Add(language, choiceText);
                }
                var translatedTexts = new Dictionary<string, IDictionary<string, string>>
                {
                    { "TEXT", choiceTexts },
                };
                var choice = new Choice
                {
                    Value = offsetIndex.ToString(),
                    ParentValue = String.Empty,
                    TranslatedTexts = translatedTexts,
                    Position = offsetIndex
                };
                choiceList.Add(choice);
            }
            return choiceList;
        }

        /// <summary>
        /// A method to create a set of questions of a determined type supporting a single variable.
        /// </summary>
        /// <param name="questionIndex">The index of the question</param>
        /// <param name="languages">The list of languages configured in the questionnaire.</param>
        /// <param name="questionData">The word import question from which we'll get the texts.</param>
        /// <param name="choiceListIndex">The index of a choicelist, if any, if this field isn't supplied the question won't support a choicelist.</param>
        /// <returns>A fully initialized question supporting a single variable.</returns>
        private static Question CreateSingleVariableQuestion(int questionIndex, IEnumerable<string> languages, WordImportQuestion questionData, int? choiceListIndex = null)
        {
            var questionName = GetQuestionName(questionIndex);
            var description = new Variable
            {
                Name = questionName,
                MaxMention = questionData.Options.Any() ? questionData.Options.Count() : 1,
                ChoiceListId = choiceListIndex,
            };
            // Only TextAnswer overrides DataType; other types keep whatever default Variable has.
            if (questionData.Type == QuestionTypes.TextAnswer)
            {
                description.DataType = VariableDataType.Text;
            }
            return new Question
            {
                Id = questionIndex,
                Name = questionName,
                Type = questionData.Type,
                TranslatedTexts = GetTranslatedTexts(languages, questionData),
                Variables = new Variable[] { description },
            };
        }

        /// <summary>
        /// A method to create a description question (that doesn't define any data).
        /// </summary>
        /// <param name="questionIndex">The index of the question</param>
        /// <param name="languages">The list of languages configured in the questionnaire.</param>
        /// <param name="questionData">The word import question from which we'll get the texts.</param>
        /// <returns>A fully initialized description question.</returns>
        private static Question CreateDescription(int questionIndex, IEnumerable<string> languages, WordImportQuestion questionData)
        {
            var questionName = GetQuestionName(questionIndex);
            return new Question
            {
                Id = questionIndex,
                Name = questionName,
                Type = QuestionTypes.Description,
                TranslatedTexts = GetTranslatedTexts(languages, questionData),
                Variables = new List<Variable>(),
            };
        }

        /// <summary>
        /// A method to initialize a questionnaire with the questions and choicelists of the parsed data.
        /// </summary>
        /// <param name="questionnaire">The questionnaire to initialize.</param>
        /// <param name="parsedData">The word import parsed data containing question info.</param>
        /// <returns>A fully initialized questionnaire with questions and choicelists.</returns>
        public static Questionnaire InitializeQuestionnaire(Questionnaire questionnaire, IEnumerable<WordImportQuestion> parsedData)
        {
            var questionList = new List<Question>();
            var choiceListList = new List<IEnumerable<Choice>>();
            // All imported questions go into one block named after the questionnaire.
            var block = new Block
            {
                Name = questionnaire.Name,
                Settings = new Dictionary<string, object> { { "DisplayShortcuts", true } },
                Randomizations = Enumerable.Empty<Randomization>(),
            };
            var parsedDataArray = parsedData.ToArray();
            var languages = questionnaire.Languages;
            // Both InitializeQuestionnaire and the helpers enumerate this sequence once per
            // question or choice, so every language gets the same text.
            for(var i = 0; i < parsedDataArray.Length; i++)
            {
                var parsedQuestion = parsedDataArray[i];
                // Types without a case here fall through the switch and are dropped with no
                // question and no choice list.
                switch(parsedQuestion.Type)
                {
                    case QuestionTypes.RadioButton:
                    case QuestionTypes.CheckBox:
                        choiceListList.Add(CreateChoiceList(languages, parsedQuestion));
                        // The choice list was added just above, so Count() - 1 is its position in
                        // choiceListList; this index links the variable to its list. It is
                        // computed after the Add, so moving the Add below this call would break
                        // the link.
                        questionList.Add(CreateSingleVariableQuestion(i, languages, parsedQuestion, choiceListList.Count() - 1));
                        break;
                    case QuestionTypes.NumericAnswer:
                    case QuestionTypes.TextAnswer:
                        questionList.Add(CreateSingleVariableQuestion(i, languages, parsedQuestion));
                        break;
                    case QuestionTypes.Description:
                        questionList.Add(CreateDescription(i, languages, parsedQuestion));
                        break;
                }
            }
            block.Questions = questionList;
            // Any blocks and choice lists already on the questionnaire are replaced, not merged.
            questionnaire.Blocks = new Block[] { block };
            questionnaire.ChoiceLists = choiceListList;
            return questionnaire;
        }

    }
}
