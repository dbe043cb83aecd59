/*
 * Converts answers both ways between the engine's AnswerCollection and the AnswerModel lists the
 * browser exchanges. Outbound, the nested keys become VariableName, matrix Index and mention
 * Index. Inbound, each matrix of each model becomes its own Answer in a new collection, and the
 * variable id is looked up in the current respondent's project, so that direction needs
 * RespondentContext.Current.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Torrira.S2.Models;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.S2.Converters
{
    /// <summary>
    /// Answers between the survey engine (by variable, then matrix, then mention) and the JSON the
    /// survey application sends and reads.
    /// </summary>
    public static class AnswersConverter
    {
        public static IEnumerable<AnswerModel> Convert(AnswerCollection answers)
        {
            return answers.Select(variable => new AnswerModel
            {
                VariableName = variable.Key,
                QuestionType = variable.Value.Values.Select(answer => answer.QuestionType).FirstOrDefault(type => type.HasValue) ?? 0,
                Matrices = variable.Value.Select(matrix => new MatrixModel
                {
                    Index = matrix.Key,
                    Mentions = matrix.Value.Mentions.Select(mention => new MentionModel
                    {
                        Index = mention.Key,
                        Value = mention.Value.Value,
                        OpenEnd = mention.Value.OpenEnd
                    }).ToList()
                }).ToList()
            }).ToList();
        }

        public static AnswerCollection Convert(IEnumerable<AnswerModel> answers)
        {
            var collection = new AnswerCollection();
            if (answers == null)
                return collection;

            foreach (AnswerModel model in answers)
            {
                // With no project, or no variable of that name, the variable is null and the
                // Answer is built with id 0.
                IVariable variable = RespondentContext.Current.Project?.GetQuestionnaireDataProvider().GetVariable(model.VariableName);
                // Null Matrices or Mentions count as empty. A model with no matrices adds nothing,
                // but a matrix with no mentions still adds an Answer with no mentions.
                foreach (MatrixModel matrix in model.Matrices ?? Enumerable.Empty<MatrixModel>())
                {
                    var answer = new Answer(variable != null ? variable.Id : 0, model.VariableName, matrix.Index) { QuestionType = model.QuestionType };
                    foreach (MentionModel mention in matrix.Mentions ?? Enumerable.Empty<MentionModel>())
                        answer.AddMention(mention.Index, mention.Value, mention.OpenEnd);
                    collection.AddOrUpdate(answer);
                }
            }

            return collection;
        }
    }
}
