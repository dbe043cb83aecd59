/*
 * Names a simulation to run and the user who asked for it.
 */
namespace Evsano.API.SurveySimulator.DTO
{
    public class SimulationTaskDTO
    {
        public int SimulationId { get; set; }
        public int UserId { get; set; }
    }
}
