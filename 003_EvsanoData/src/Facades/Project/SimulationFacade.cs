/*
 * Drives a project's simulation through REST calls under projects/{ProjectId}/simulation. These
 * cover per-question code lists and distribution actions, starting, aborting and polling a run,
 * saved properties, agents, and export and import. Reads follow one pattern: fetch a JSON string,
 * return an empty result (an empty sequence, a new DTO or an empty string) when nothing comes
 * back, and otherwise deserialize with Json.NET. Commands are PUTs, most with a null body, so the
 * URL's last segment alone names the action.
 */
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects.DTO;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO;
using Newtonsoft.Json;

namespace Evsano.Data.Facades.Project
{
    public class SimulationFacade : ProjectDataContextFacade, ISimulationFacade
    {
        public SimulationFacade(MultiModeContext context) : base(context) { }

        /// <summary>
        /// Paged variant for table views. The overload below hits the same URL but returns the
        /// whole list deserialized from JSON.
        /// </summary>
        public DataTableResultDTO GetQuestionCodes(DataTableParamsDTO tableParams, string questionName)
        {
            string url = $"projects/{ProjectId}/simulation/questions/{questionName}/codes";
            var simulationAnalysisResult = CommandCenterProxy.ExecuteDataTableRequest<QuestionCodesDTO>(url, Token, tableParams);
            return simulationAnalysisResult;
        }

        public IEnumerable<QuestionCodesDTO> GetQuestionCodes(string questionName)
        {
            string url = $"projects/{ProjectId}/simulation/questions/{questionName}/codes";
            var resultsJson = CommandCenterProxy.ExecuteGetRequest(url, Token);
            // An empty response yields an empty sequence rather than null, so callers can
            // enumerate the result without a null check.
            if (string.IsNullOrEmpty(resultsJson))
                return Enumerable.Empty<QuestionCodesDTO>();

            IEnumerable<QuestionCodesDTO> results = JsonConvert.DeserializeObject<IEnumerable<QuestionCodesDTO>>(resultsJson);
            return results;
        }

        public void UpdateQuestionCode(string questionName, QuestionCodesDTO questionCode)
        {
            // The code's Code property selects the target resource in the path, and the whole DTO
            // goes as the body.
            string url = $"projects/{ProjectId}/simulation/questions/{questionName}/codes/{questionCode.Code}";
            CommandCenterProxy.ExecutePutRequest(url, Token, questionCode);
        }
        
        /// <summary>
        /// Reset, adjust and clear act on one question's distribution, each named only by its final
        /// path segment. ResetAllDistribution below covers the whole project.
        /// </summary>
        public void ResetQuestionCodesDistribution(string questionName)
        {
            string url = $"projects/{ProjectId}/simulation/questions/{questionName}/reset";
            CommandCenterProxy.ExecutePutRequest(url, Token, null);
        }

        public void AdjustQuestionCodesDistribution(string questionName)
        {
            string url = $"projects/{ProjectId}/simulation/questions/{questionName}/adjust";
            CommandCenterProxy.ExecutePutRequest(url, Token, null);
        }

        public void ClearQuestionCodesDistribution(string questionName)
        {
            string url = $"projects/{ProjectId}/simulation/questions/{questionName}/clear";
            CommandCenterProxy.ExecutePutRequest(url, Token, null);
        }

        public void ResetAllDistribution()
        {
            string url = $"projects/{ProjectId}/simulation/resetalldistribution";
            CommandCenterProxy.ExecutePutRequest(url, Token, null);
        }

        public SimulationStatusDTO StartSimulation()
        {
            string url = $"projects/{ProjectId}/simulation/start";
            // The only command here that reads a typed reply: the status right after starting.
            // GetSimulationStatus fetches it again later.
            SimulationStatusDTO simulationStatus = CommandCenterProxy.ExecutePutRequest<string, SimulationStatusDTO>(url, Token, null);
            return simulationStatus;
        }

        public void AbortSimulation()
        {
            string url = $"projects/{ProjectId}/simulation/abort";
            CommandCenterProxy.ExecutePutRequest(url, Token, null);
        }

        public SimulationDTO GetSimulationProperties()
        {
            string url = $"projects/{ProjectId}/simulation/properties";
            var simulationResultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);
            // With no response, a default SimulationDTO comes back instead of null, so callers can
            // read its properties directly.
            if (string.IsNullOrEmpty(simulationResultJson))
                return new SimulationDTO();

            var result = JsonConvert.DeserializeObject<SimulationDTO>(simulationResultJson);
            return result;
        }

        public SimulationStatusDTO GetSimulationStatus()
        {
            string url = $"projects/{ProjectId}/simulation/status";
            var resultJson = CommandCenterProxy.ExecuteGetRequest(url, Token);
            // Same fallback as the properties read: an empty reply gives a fresh
            // SimulationStatusDTO.
            if (string.IsNullOrEmpty(resultJson))
                return new SimulationStatusDTO();

            var result = JsonConvert.DeserializeObject<SimulationStatusDTO>(resultJson);
            return result;
        }

        public void SaveSimulationProperties(SimulationDTO simulationDto)
        {
            string url = $"projects/{ProjectId}/simulation/properties";
            CommandCenterProxy.ExecutePutRequest(url, Token, simulationDto);
        }

        public IEnumerable<SimulationAgentsDTO> GetSimulationAgents()
        {
            string url = $"projects/{ProjectId}/simulation/agents";
            var resultsJson = CommandCenterProxy.ExecuteGetRequest(url, Token);
            if (string.IsNullOrEmpty(resultsJson))
                return Enumerable.Empty<SimulationAgentsDTO>();

            IEnumerable<SimulationAgentsDTO> results = JsonConvert.DeserializeObject<IEnumerable<SimulationAgentsDTO>>(resultsJson);
            return results;
        }

        /// <summary>
        /// Uses a GET even though the action is an export, and returns a string rather than a DTO.
        /// </summary>
        public string SaveSimulationAs()
        {
            string url = $"projects/{ProjectId}/simulation/export";
            var urlJson = CommandCenterProxy.ExecuteGetRequest(url, Token);
            if (string.IsNullOrEmpty(urlJson))
                return string.Empty;

            // The body is a JSON string literal, so deserializing strips its surrounding quotes
            // and escapes instead of returning them raw.
            string urlResult = JsonConvert.DeserializeObject<string>(urlJson);
            return urlResult;
        }

        /// <summary>
        /// The import DTO is sent as the PUT body, and nothing is returned.
        /// </summary>
        public void ImportSimulation(SimulationImportDTO simulationImport)
        {
            string url = $"projects/{ProjectId}/simulation/import";
            CommandCenterProxy.ExecutePutRequest(url, Token, simulationImport);
        }
    }
}
