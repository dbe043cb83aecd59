/*
 * Groups the caller's identity values, a command center proxy and the multimode facades behind one
 * interface of read-only properties, so a single object can supply several facades. Some facades
 * are exposed directly, while project-level ones are wrapped in IProjectContext of the facade
 * type.
 */
using Evsano.Data.Facades.MultiMode;
using Evsano.Data.Facades.Project;

namespace Evsano.Data
{
    /// <summary>
    /// Multimode context giving access to the multimode facades
    /// </summary>
    public interface IMultiModeContext
    {
        /// <summary>
        /// Identity values have getters only; nothing in this interface sets them.
        /// </summary>
        int ClientId { get; }
        string Context { get; }
        string Token { get; }
        int UserId { get; }

        /// <summary>
        /// The proxy sits beside the facades for direct API requests.
        /// </summary>
        ICommandCenterProxy CommandCenterProxy { get; }

        IDiagnosticsFacade Diagnostics { get; }
        IMultiModeMediaFacade Media { get; }
        IMultiModeMessagingFacade Messaging { get; }
        IMultiModePortalFacade Portal { get; }
        IProjectFacade Project { get; }
        IMultiModeQuestionnaireFacade Questionnaire { get; }
        IMultiModeReportsFacade Reports { get; }
        IMultiModeSecurityFacade Security { get; }
        IMultiModeSettingsFacade Settings { get; }
        IStatisticsFacade Statistics { get; }
        IMultiModeUserFacade User { get; }
        ITaskSchedulesFacade TaskSchedules { get; }
        IAgentAssignmentFacade AgentAssignments { get; }

        /// <summary>
        /// These facades are reached through the generic IProjectContext wrapper rather than
        /// directly.
        /// </summary>
        IProjectContext<IModuleFacade> Module { get; }
        IProjectContext<ICallBackFacade> CallBack { get; }
        IProjectContext<IResponseFacade> Response { get; }
        IProjectContext<ISimulationFacade> Simulation { get; }
        IProjectContext<IImportationFacade> Importation { get; }
        IProjectContext<IExtractionFacade> Extraction { get; }
        IProjectContext<ICaseFilterFacade> CaseFilter { get; }
        IProjectContext<IProjectSettingsFacade> ProjectSettings { get; }
        IProjectContext<IQuotaFacade> Quotas { get; }
        IProjectContext<ITaskFacade> Tasks { get; }
        IProjectContext<IFileManagerFacade> FileManager { get; }
    }
}
