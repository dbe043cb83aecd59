/*
 * A project with an unsigned id and a name marked DataTableSearchable.
 */
namespace Evsano.API.DTO.Questionnaire
{
    public class QuestionnaireProjectDTO
    {
        public uint Id { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }
    }
}
