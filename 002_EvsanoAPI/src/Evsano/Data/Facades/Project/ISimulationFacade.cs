/*
 * Declares simulation control and configuration for the project set through the inherited
 * ProjectId. It covers reading and saving properties, starting and aborting a run, and polling
 * status. It also handles per-question code distributions: read, update, adjust, clear, reset and
 * reset all. Simulations can be imported or saved under another name.
 */
using System.Collections.Generic;
using A4S = Evsano.API.Projects;
using System.Web.Configuration;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects.DTO;


namespace Evsano.Data.Facades.Project
{
    public interface ISimulationFacade : IProjectDataContextFacade
    {
        void AbortSimulation();
        void AdjustQuestionCodesDistribution(string questionName);
        void ClearQuestionCodesDistribution(string questionName);
        /// <summary>
        /// Unpaged and paged overloads of the code list for one question.
        /// </summary>
        IEnumerable<QuestionCodesDTO> GetQuestionCodes(string questionName);
        DataTableResultDTO GetQuestionCodes(DataTableParamsDTO tableParams, string questionName);
        IEnumerable<SimulationAgentsDTO> GetSimulationAgents();
        SimulationDTO GetSimulationProperties();
        SimulationStatusDTO GetSimulationStatus();
        void ImportSimulation(SimulationImportDTO simulationImport);
        void ResetAllDistribution();
        void ResetQuestionCodesDistribution(string questionName);
        /// <summary>
        /// Takes no arguments and returns a string.
        /// </summary>
        string SaveSimulationAs();
        void SaveSimulationProperties(SimulationDTO simulationDto);
        /// <summary>
        /// Returns the same status type as GetSimulationStatus, so the first status arrives without
        /// a separate poll.
        /// </summary>
        SimulationStatusDTO StartSimulation();
        void UpdateQuestionCode(string questionName, QuestionCodesDTO questionCode);
    }
}
