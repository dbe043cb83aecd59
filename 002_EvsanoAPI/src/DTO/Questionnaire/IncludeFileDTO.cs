/*
 * A questionnaire's include file name, marked DataTableSearchable, with who last modified it and
 * when.
 */
using System;

namespace Evsano.API.DTO.Questionnaire
{
    public class IncludeFileDTO
    {
        public int QuestionnaireId { get; set; }

        [DataTableSearchable]
        public string Filename { get; set; }

        public DateTime ModifiedOn { get; set; }

        public int ModifiedBy { get; set; }
    }
}
