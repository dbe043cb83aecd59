/*
 * Checks the conversion of parsed Word questions into a questionnaire, and the list of Amazon
 * regions. The Word import puts every kept question in one block and names them by position. It
 * writes their text in each of the questionnaire's languages. It builds one choice list per
 * question with options, referenced by that list's index in ChoiceLists.
 */
using System.Linq;
using Evsano.API.DTO.WordImport;
using Evsano.API.Enums;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.Model.SAT.Enums;
using Torrira.Integrations.Amazon;
using Torrira.Integrations.WordImport;
using Xunit;

namespace Business.Tests
{
    public class IntegrationsTests
    {
        [Fact]
        public void Word_import_questions_become_one_block_with_choice_lists_linked_by_position()
        {
            var questionnaire = new Questionnaire { Name = "Imported", Languages = new[] { "en", "fr" } };
            var parsed = new[]
            {
                new WordImportQuestion { Type = QuestionTypes.Description, TextParagraphs = new[] { "Welcome", "Thanks" }, Options = new string[0] },
                new WordImportQuestion { Type = QuestionTypes.RadioButton, TextParagraphs = new[] { "Age?" }, Options = new[] { "Under 30", "30 or more" } },
                new WordImportQuestion { Type = QuestionTypes.TextAnswer, TextParagraphs = new[] { "Comment" }, Options = new string[0] },
                new WordImportQuestion { Type = QuestionTypes.CheckBox, TextParagraphs = new[] { "Colours" }, Options = new[] { "Red", "Blue", "Green" } },
                new WordImportQuestion { Type = QuestionTypes.Slider, TextParagraphs = new[] { "Dropped" }, Options = new string[0] },
            };

            // The slider is not converted, so five parsed questions give four.
            WordImportHelper.InitializeQuestionnaire(questionnaire, parsed);

            var questions = questionnaire.Blocks.Single().Questions.ToArray();
            Assert.Equal(new[] { "QUESTION_1", "QUESTION_2", "QUESTION_3", "QUESTION_4" }, questions.Select(q => q.Name));
            // Paragraphs are joined with <br/>, and the text is set for fr as well as en.
            Assert.Equal("Welcome<br/>Thanks", questions[0].TranslatedTexts["TEXT"]["fr"]);
            Assert.Empty(questions[0].Variables);
            // Choice lists are numbered in the order their questions appear: the radio question's
            // list is 0 and the checkbox's is 1, while the description and text questions take
            // none.
            Assert.Equal(0, questions[1].Variables.Single().ChoiceListId);
            Assert.Null(questions[2].Variables.Single().ChoiceListId);
            Assert.Equal(VariableDataType.Text, questions[2].Variables.Single().DataType);
            Assert.Equal(1, questions[3].Variables.Single().ChoiceListId);
            // A checkbox may take as many mentions as it has options, here 3.
            Assert.Equal(3, questions[3].Variables.Single().MaxMention);
            var colours = questionnaire.ChoiceLists.ElementAt(1).ToArray();
            // Choice values are positions counted from 1, while the option wording goes into the
            // TEXT translations.
            Assert.Equal(new[] { "1", "2", "3" }, colours.Select(c => c.Value));
            Assert.Equal("Blue", colours[1].TranslatedTexts["TEXT"]["en"]);
        }

        [Fact]
        public void Amazon_regions_are_offered_by_their_system_names()
        {
            var regions = new AwsService().GetRegions().ToList();

            Assert.Contains("us-east-1", regions);
            Assert.Contains("eu-west-1", regions);
        }
    }
}
