/*
 * Holds a variable's id and name and whether it is selected.
 */
namespace Evsano.API.SurveySimulator.DTO
{
    public class SimulationVariableDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }
    }    
}
