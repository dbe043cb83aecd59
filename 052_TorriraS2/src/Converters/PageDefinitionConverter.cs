/*
 * Maps the page the engine navigated to into the PageModel the browser renders. The page position
 * and language are copied as they are. Each question becomes its id, name, type name and the
 * non-computed variables it answers, in the page definition's order.
 */
using System.Linq;
using Evsano.API.Enums;
using Torrira.S2.Models;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.S2.Converters
{
    /// <summary>
    /// The page the survey engine navigated to, as the survey application displays it: its questions
    /// and the variables they answer (computed variables are not displayed).
    /// </summary>
    public static class PageDefinitionConverter
    {
        public static PageModel Convert(PageDefinition pageDefinition)
        {
            if (pageDefinition == null)
                return null;

            return new PageModel
            {
                BlockId = pageDefinition.BlockId,
                Matrix = pageDefinition.Matrix,
                Language = pageDefinition.Language,
                IsFirstPage = pageDefinition.IsFirstPage,
                IsLastPage = pageDefinition.IsLastPage,
                Questions = pageDefinition.Questions.Select(question => new PageQuestionModel
                {
                    Id = question.DataQuestion.Id,
                    Name = question.DataQuestion.Name,
                    Type = question.DataQuestion.Type.Name,
                    Variables = question.DataQuestion.Variables
                        .Where(variable => variable.VariableTypeEnum != VariableType.Computed)
                        .Select(variable => new PageVariableModel { Id = variable.Id, Name = variable.Name })
                        .ToList()
                }).ToList()
            };
        }
    }
}
