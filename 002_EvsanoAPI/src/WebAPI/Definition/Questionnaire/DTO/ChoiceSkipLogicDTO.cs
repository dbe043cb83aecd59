/*
 * Pairs a choice's id and version with a skip logic; FromExport takes the choice fields from an
 * export row plus the logic built from it, matching the factory shape Enumerate expects.
 */
namespace Evsano.API.WebAPI.Definition.Questionnaire.DTO
{
    public class ChoiceSkipLogicDTO
    {
        public int ChoiceId { get; set; }

        public int ChoiceVersion { get; set; }

        public Evsano.API.Entities.ISkipLogic SkipLogic { get; set; }


        public static ChoiceSkipLogicDTO FromExport(ExportChoiceSkipLogicDTO choice, ExportSkipLogic skipLogic)
        {
            return new ChoiceSkipLogicDTO() { ChoiceId = choice.ChoiceId, ChoiceVersion = choice.ChoiceVersion, SkipLogic = skipLogic };
        }

        

    }
}
