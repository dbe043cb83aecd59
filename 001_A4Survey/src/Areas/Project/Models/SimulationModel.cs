/*
 * Carries the settings for a simulation run between the form and a SimulationDTO: one constructor
 * reads a DTO, and Convert writes one. The two directions differ. Reading skips StartSimulationNow
 * and ProjectId, while Convert sends StartSimulationNow but leaves out AgentName and ProjectId.
 */
using Evsano.API.Projects.DTO;
using System;
using System.ComponentModel.DataAnnotations;
using Resources;


namespace A4Survey.Areas.Project.Models
{
    public class SimulationModel
    {
        /// <summary>
        /// A new form asks for one record, with AgentId 0 and AgentName ***.
        /// </summary>
        public SimulationModel()
        {
            NumberOfRecordsToSimulate = 1;
            AgentId = 0;
            AgentName = "***";
        }

        public SimulationModel(SimulationDTO simulation)
        {
            NumberOfRecordsToSimulate = simulation.NumberOfRecordsToSimulate;
            // If the DTO holds a floating-point delay, Convert.ToInt32 rounds to the nearest whole
            // number with halves going to even, so 2.5 gives 2 and 3.5 gives 4. A string that is
            // not a whole number throws.
            DelayBetweenQuestions = System.Convert.ToInt32(simulation.DelayBetweenQuestions);
            AnswerDistribution = simulation.AnswerDistribution;
            EnableBackwardSkips = simulation.EnableBackwardSkips;
            CreateNewRecords = simulation.CreateNewRecords;
            AgentId = simulation.AgentId;
            SimulationSeed = simulation.SimulationSeed;
            AgentName = simulation.AgentName;
        }

        public SimulationDTO Convert()
        {
            return new SimulationDTO
            {
                AgentId = this.AgentId,
                AnswerDistribution = this.AnswerDistribution,
                CreateNewRecords = this.CreateNewRecords,
                DelayBetweenQuestions = this.DelayBetweenQuestions,
                EnableBackwardSkips = this.EnableBackwardSkips,
                NumberOfRecordsToSimulate = this.NumberOfRecordsToSimulate,
                SimulationSeed = this.SimulationSeed,
                StartSimulationNow = this.StartSimulationNow,
            };
        }

        public int ProjectId { get; set; }

        [Display(Name = "NumberOfRecordsToSimulate", ResourceType = typeof(Labels))]
        public int NumberOfRecordsToSimulate { get; set; }

        public int DelayBetweenQuestions { get; set; }

        public string AnswerDistribution { get; set; }

        public bool EnableBackwardSkips { get; set; }

        public bool CreateNewRecords { get; set; }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(ErrorMessages))]
        public int AgentId { get; set; }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string AgentName { get; set; }

        public int SimulationSeed { get; set; }

        public bool StartSimulationNow { get; set; }
    }
}
