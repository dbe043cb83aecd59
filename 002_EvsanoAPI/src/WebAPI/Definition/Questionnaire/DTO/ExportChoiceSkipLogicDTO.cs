/*
 * An export skip logic row that also carries a choice id and version.
 */
namespace Evsano.API.WebAPI.Definition.Questionnaire.DTO
{
    public class ExportChoiceSkipLogicDTO : ExportSkipLogicDTO
    {
        public int ChoiceId { get; set; }

        public int ChoiceVersion { get; set; }
    }
}
