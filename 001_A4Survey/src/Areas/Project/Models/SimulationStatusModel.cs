/*
 * Wraps a simulation's status, its message and whether it can be aborted, copied as they are from
 * a SimulationStatusDTO. The empty constructor leaves each value at its default.
 */
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System.ComponentModel.DataAnnotations;
using Resources;

namespace A4Survey.Areas.Project.Models
{
    public class SimulationStatusModel
    {
        public SimulationStatus Status { get; set; }

        public string Message { get; set; }

        public bool CanAbort { get; set; }

        public SimulationStatusModel()
        {
        }

        public SimulationStatusModel(SimulationStatusDTO simulationStatus)
        {
            this.Status = simulationStatus.Status;
            this.Message = simulationStatus.Message;
            this.CanAbort = simulationStatus.CanAbort;
        }
    }
}
