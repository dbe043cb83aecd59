/*
 * Block identity with its questions in processed form, using ProcessedQuestion from the DTO
 * namespace instead of Question as Block does.
 */
using System.Collections.Generic;
using Evsano.API.DTO.WebAPI.Definition.Questionnaire;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class ProcessedSurveyBlock
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public IEnumerable<ProcessedQuestion> Questions { get; set; }
    }
}
