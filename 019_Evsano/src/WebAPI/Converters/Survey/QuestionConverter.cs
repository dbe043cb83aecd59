/*
 * Builds API question definitions from survey question entities for one language. The question's
 * variable names are collected in order, its type id is turned into the question-type enum, and
 * its text is read in the given language. The list version applies this to each question lazily.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.WebAPI.Definition.Survey;
using Evsano.API.WebAPI.Definition.Survey.Question;

namespace Evsano.WebAPI.Converters.Survey;

public class QuestionConverter
{
    public Evsano.API.WebAPI.Definition.Survey.Question.Question ConvertToQuestionDefinition(IQuestion question, string language)
    {
        // Variables is counted first and then enumerated a second time to fill the array, so both
        // passes must yield the same items.
        var variables = new string[question.Variables.Count()];
        var i = 0;
        foreach (IVariable item in question.Variables)
        {
            variables[i] = item.Name;
            i++;
        }
        // The type's Id is narrowed to a byte and cast to the enum, and a question with no type is
        // reported as SingleChoice. A missing translation gives an empty string instead of null.
        return new Evsano.API.WebAPI.Definition.Survey.Question.Question()
        {
            Name = question.Name,
            Type = question.Type != null ? (Model.SAT.Enums.QuestionTypes)((byte)question.Type.Id) : Model.SAT.Enums.QuestionTypes.SingleChoice,
            BlockPosition = question.Block.Position,
            Position = question.Position,
            Text = question.GetText(language) ?? string.Empty,
            Variables = variables
        };
    }

    public IEnumerable<Evsano.API.WebAPI.Definition.Survey.Question.Question> ConvertToQuestionDefinitions(List<IQuestion> questions, string language)
    {
        return questions.Select(question => ConvertToQuestionDefinition(question, language));
    }
}
