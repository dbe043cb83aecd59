/*
 * Maps API module definitions onto directory-server project deployments, and maps stored ids back
 * to display names. Most save methods follow one pattern. A module whose Id is 0 is added through
 * the matching deployment collection, and the generated id is written back into the module; an
 * existing module is loaded by its id. Settings are then copied, an existing item is renamed
 * through SetItemName (a non-zero result becomes an exception), the collection is saved, and for
 * deployments that hold users the assignments are diffed by GetModuleUserUpdate. Private helpers
 * turn line-group flags and IVR scripts into the shapes the deployments take, and
 * ExtractServerNumber turns server names into numbers. The Get*Name lookups do the reverse by
 * searching lists on the system directory server, and the two status helpers push a state onto a
 * linked item rather than onto the module itself.
 */
namespace CommandCenter.WebAPI
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;

    using CommandCenter.API.Definition.Projects;
    using CommandCenter.API.Enums;

    using DirectoryServer;
    using DirectoryServer.ProjectManagement;
    using static DirectoryServer.ProjectManagement.LineGroup;
    using DirectoryServer.ProjectManagement.Module;
    using DirectoryServer.ProjectManagement.Module.Pronto;
    using DirectoryServer.ProjectManagement.Module.System;

    using Newtonsoft.Json;
    using ProntoModule = DirectoryServer.ProjectManagement.ProntoModule;

    using Torrira.Common.Collections;
    using Torrira.Data;
    using Torrira.Data.AppearanceScheme;
    using Torrira.Service;
    using Torrira.Service.IntegrationService.Data;
    using Torrira.Service.IntegrationService.Tasks;

    /// <summary>
    /// Holds no state apart from constants. Each method builds its own containers, data managers or
    /// connections from the DirectoryServerClient it is given or from the system directory server
    /// singleton, so calls do not affect each other through this class.
    /// </summary>
    public static class ModulesHelper
    {
        /// <summary>
        /// Server name prefixes. ExtractServerNumber uses only their length, for example 12
        /// characters for ProntoserverSuffix, so "ProntoServer05" yields 5. The Get*Name lookups
        /// append a two-digit number to them, so 5 is searched as "ProntoServer05".
        /// </summary>
        public const string ProntoserverSuffix = "ProntoServer";
        public const string TorriraTCPAConnectSuffix = "TorriraTCPAConnect";
        public const string NumberserverSuffix = "NumberServer";
        public const string IvrmmserverSuffix = "IvrmmServer";

        //Ivr Default
        public const string IvrDnisKey = "MultiIvrDnis";
        /// <summary>
        /// Together with IvrDnisKey, these are the column names of the table ToDataTable builds
        /// from IVR scripts, in the order DNIS, script name, max lines. The max-lines column is
        /// typed uint.
        /// </summary>
        public const string IvrScriptNameKey = "MultiIvrScriptName";
        public const string IvrMaxLinesKey = "MultiIvrMaxLines";

        //Line groups
        public const string AdvancedLineGroup = "AdvancedLineGroup";
        public const string AutodialLineGroup = "AutodialLineGroup";
        public const string PreviewCallLineGroup = "PreviewCallLineGroup";

        //Call Center
        public const string AdvanceTransferLine = "AdvanceTransferLine";
        /// <summary>
        /// AdvanceTransferLine and AdvanceTransferPhoneNo are the setting names passed to
        /// EraseSettings before the transfer lists are rewritten. TransferLineKey and
        /// TransferPhoneKey are their indexed forms, so the first assignment is stored under
        /// AdvanceTransferLine[0] and AdvanceTransferPhoneNo[0].
        /// </summary>
        public const string AdvanceTransferPhoneNo = "AdvanceTransferPhoneNo";
        public const string TransferPhoneKey = "AdvanceTransferPhoneNo[{0}]";
        public const string TransferLineKey = "AdvanceTransferLine[{0}]";

        //Agent settings
        public const string TransferGroupInuseKey = "InUse[{0}]";
        public const string TransferGroupKey = "LineGroupNo[{0}]";
        public const string AdvanvedIvrKey = "AdvanceIVRList[{0}]";
        /// <summary>
        /// Appended to a remote agent module's name to name its paired outbound deployment. For
        /// example, a module named Sales gets a partner named Sales_OUTBOUND_REMOTE_PROJECT.
        /// </summary>
        public const string RemoteOutboundAgentSuffixName = "_OUTBOUND_REMOTE_PROJECT";

        /// <summary>
        /// Returns a display label for a project item. The kind checks run in the order written,
        /// and only the first kind the project has is examined further. A page type with no case,
        /// or a project with none of the listed kinds, falls through to "unknown". Monitoring page
        /// types are shown as "Supervisor".
        /// </summary>
        public static string GetProjectType(DirectoryServerClient dsc, uint projectId)
        {
            var project = dsc.GetProject(projectId);
            if (project.HasKind((uint)ProjectKind.ProntoProject))
            {
                switch (project.GetPageType((uint)ProjectKind.ProntoProject))
                {
                    case (int)ProntoModuleType.Predictive:
                        return "Predictive";

                    case (int)ProntoModuleType.NonPredictive:
                        return "Non Predictive";

                    case (int)ProntoModuleType.Preview:
                        return "Preview";

                    case (int)ProntoModuleType.Hybrid:
                        return "Hybrid";

                    case (int)ProntoModuleType.Expert:
                        return "Expert";

                    case (int)ProntoModuleType.RemoteAgent:
                        return "Remote Agent";

                    case (int)ProntoModuleType.IVR:
                        return "IVR";

                    case (int)ProntoModuleType.Blend:
                        return "Blend";

                    case (int)ProntoModuleType.Monitoring:
                        return "Supervisor";

                    case (int)ProntoModuleType.IVRMMOutbound:
                        return "IVR MM Outbound";

                    case (int)ProntoModuleType.IVRMMInbound:
                        return "IVR MM Inbound";
                }
            }
            else if (project.HasKind((uint)ProjectKind.ManualProject))
            {
                // Only the IVR, IVR MM Inbound and Manual page types get a label in this branch;
                // any other page type ends as "unknown".
                switch (project.GetPageType((uint)ProjectKind.ProntoProject))
                {
                    case (int)ProntoModuleType.IVR:
                        return "IVR";
                    case (int)ProntoModuleType.IVRMMInbound:
                        return "IVR MM Inbound";
                }
                if (project.GetPageType((uint)ProjectKind.ProntoProject) == (int)ProntoModuleType.Manual)
                {
                    return "Manual";
                }
            }
            else if (project.HasKind((uint)ProjectKind.CawiProject))
            {
                switch (project.GetPageType((uint)ProjectKind.CawiProject))
                {
                    // CawiSmsDelivery is labelled "CATI", not "CAWI".
                    case (int)CawiModuleType.CawiSurvey:
                        return "CAWI";
                    case (int)CawiModuleType.CawiSmsDelivery:
                        return "CATI";
                }
            }
            else if (project.HasKind((uint)ProjectKind.CapiProject))
            {
                switch (project.GetPageType((uint)ProjectKind.CapiProject))
                {
                    case (int)CapiModuleType.CapiWindows:
                        return "CAPI Windows";
                    case (int)CapiModuleType.CapiBlackberry:
                        return "CAPI Blackberry";
                }
            }
            else if (project.HasKind((uint)ProjectKind.AcdDailing) || project.HasKind((uint)ProjectKind.AcdManualDailing))
            {
                // Both ACD kinds share one label, and no page type is read for them.
                return "ACD";
            }
            else if (project.HasKind((uint)ProjectKind.A4SOutboundProject))
            {
                return "A4S";
            }
            return "unknown";
        }

        /// <summary>
        /// Creates or updates a CAWI deployment of a project and returns its id. An Id of 0 marks a
        /// new module: the deployment is added under module.Name and its generated id replaces
        /// module.Id, which every later step uses. After the settings are copied and an existing
        /// item is renamed, the container is saved. The stored appearance settings for the
        /// deployment are then read back and written again through AppearanceManager.Update.
        /// </summary>
        public static int SaveCawiChanges(int projectId, int userId, DirectoryServerClient dirSrv, Module module)
        {
            // default for an int is 0, so only a module that has never been saved counts as new.
            bool isNew = module.Id == default;
            var projectContainer = new ProjectContainer(dirSrv, (uint)projectId);
            ProjectDeploymentCAWI cawiDeployment;

            //Adding new version
            if (isNew)
            {
                // New deployments are added with the IW_TYPE_CAWI type; the cast assumes the
                // collection returns a ProjectDeploymentCAWI.
                cawiDeployment = (ProjectDeploymentCAWI)projectContainer.CawiProjects.AddProjectDeployment(DirSrvCDLL.IW_TYPE_CAWI, module.Name);
                module.Id = (int)cawiDeployment.ID;
            }
            else
            {
                cawiDeployment = (ProjectDeploymentCAWI)projectContainer.CawiProjects.GetDeployment((uint)module.Id);
            }

            var deploymentSettings = cawiDeployment.DeploymentSettings;

            VxWebStore webStore = null;
            // The web store id is copied even when it is 0. A store object is loaded only for a
            // non-zero id, and only then is the exit URL compared with the store's default.
            deploymentSettings.WebStoreId = module.CAWIProperties.WebStoreId;
            if (module.CAWIProperties.WebStoreId != default)
            {
                webStore = new VxWebStore(dirSrv, (uint)module.CAWIProperties.WebStoreId);
            }

            deploymentSettings.QuestionnaireId = module.QuestionnaireId;
            deploymentSettings.InterviewSampleMode = (CAWIDeploymentSettings.SampleMode)module.CAWIProperties.InterviewSampleMode;
            deploymentSettings.Language = module.CAWIProperties.Language;
            deploymentSettings.StartPageURL = module.CAWIProperties.StartPageURL;
            deploymentSettings.SoftPrompting = module.CAWIProperties.SoftPrompting;

            if (webStore != null)
            {
                // A blank URL (for example "  ") inherits and is replaced by the store's trimmed
                // default. A URL equal to the default, ignoring case and surrounding spaces, also
                // inherits. Any other URL leaves InheritExitURL as it was, so nothing here resets
                // it to false.
                if (module.CAWIProperties.ExitURL.Trim().Length == 0)
                {
                    deploymentSettings.InheritExitURL = true;
                    module.CAWIProperties.ExitURL = webStore.DefaultExitURL.Trim();
                }
                else if (string.Compare(module.CAWIProperties.ExitURL.Trim(), webStore.DefaultExitURL.Trim(), StringComparison.OrdinalIgnoreCase) == 0)
                {
                    deploymentSettings.InheritExitURL = true;
                }
            }

            // This runs after the inheritance check, so a blank URL is stored as the store's
            // default rather than as blank.
            deploymentSettings.ExitURL = module.CAWIProperties.ExitURL;
            deploymentSettings.Username = module.CAWIProperties.Username;
            deploymentSettings.Password = module.CAWIProperties.Password;

            // Only existing deployments are renamed, because a new one was already created under
            // module.Name. A non-zero result from SetItemName becomes an exception carrying the
            // directory server's description. That exception is thrown before
            // SaveProjectDeployments, so the copied settings are not saved on that path.
            if (!isNew)
            {
                //Update Name                
                uint result = dirSrv.SetItemName((uint)module.Id, module.Name);
                if (result != 0)
                {
                    throw new Exception(dirSrv.GetErrorDescription(result));
                }
            }

            projectContainer.CawiProjects.SaveProjectDeployments();

            // The settings read back for this deployment are written again keyed by module.Id and
            // projectId, attributed to userId.
            AppearanceManager moduleAppearanceManager = new AppearanceManager();
            var appearanceSetting = LoadAppearanceSettings(projectId, cawiDeployment);
            moduleAppearanceManager.Update(appearanceSetting, module.Id, projectId, userId);
            return module.Id;
        }

        /// <summary>
        /// Follows the same create-or-load, copy, rename and save sequence as SaveCawiChanges, for
        /// a CAPI deployment added with type 1. It also reconciles assigned users through
        /// GetModuleUserUpdate. After the save and the appearance update, it asks APIHelper to
        /// refresh the module's statistics. Returns module.Id, which for a new module is the
        /// generated id.
        /// </summary>
        public static int SaveCAPIChanges(int projectId, int userId, string userName, DirectoryServerClient dirSrv, Module module)
        {
            bool isNew = module.Id == default;
            var projectContainer = new ProjectContainer(dirSrv, (uint)projectId);
            ProjectDeploymentCAPI capiDeployment;

            //Adding new version
            if (isNew)
            {
                capiDeployment = (ProjectDeploymentCAPI)projectContainer.CapiProjects.AddProjectDeployment(1, module.Name);
                module.Id = (int)capiDeployment.ID;
            }
            else
            {
                capiDeployment = (ProjectDeploymentCAPI)projectContainer.CapiProjects.GetDeployment((uint)module.Id);
            }

            var deploymentSettings = capiDeployment.DeploymentSettings;
            deploymentSettings.QuestionnaireId = module.QuestionnaireId;
            deploymentSettings.AllowSampleCreation = module.CAPIProperties.AllowSampleCreation;
            deploymentSettings.UseCatiScreenModel = module.CAPIProperties.UseCatiScreenModel;
            deploymentSettings.AllowTestQuestionnaire = module.CAPIProperties.AllowTestQuestionnaire;

            // Diffs the deployment's current aliases against the requested ids. Aliases not
            // requested are removed, and requested ids not yet present are added. A null
            // UsersOrGroups removes every alias.
            var modUserUpdate = GetModuleUserUpdate(capiDeployment.Aliases, module.CAPIProperties.UsersOrGroups);
            capiDeployment.UpdateUsers(modUserUpdate, true, dirSrv, module.Id);

            if (!isNew)
            {
                //Update Name                
                uint result = dirSrv.SetItemName((uint)module.Id, module.Name);
                if (result != 0)
                {
                    throw new Exception(dirSrv.GetErrorDescription(result));
                }
            }

            projectContainer.CapiProjects.SaveProjectDeployments();
            AppearanceManager moduleAppearanceManager = new AppearanceManager();
            var appearanceSetting = LoadAppearanceSettings(projectId, capiDeployment);
            moduleAppearanceManager.Update(appearanceSetting, module.Id, projectId, userId);
            APIHelper.RefreshModuleStatistics(module.Id);
            return module.Id;
        }

        /// <summary>
        /// Creates or updates a CATI web deployment. A new deployment is put in the stop state as
        /// soon as it exists, before any settings are copied. Settings, users and search questions
        /// are applied, an existing item is renamed, and the container is saved. Appearance
        /// settings are then written back and module statistics refreshed, in the same order as for
        /// CAPI.
        /// </summary>
        public static int SaveCATIChanges(int projectId, int userId, DirectoryServerClient dirSrv, Module module)
        {
            bool isNew = module.Id == default;
            var prContainer = new ProjectContainer(dirSrv, (uint)projectId);
            ProjectDeploymentCATI catiDeployment;

            //Adding new version
            if (isNew)
            {
                catiDeployment = (ProjectDeploymentCATI)prContainer.CatiProjects.AddProjectDeployment(DirSrvCDLL.IW_TYPE_CATI_WEB, module.Name);
                module.Id = (int)catiDeployment.ID;
                // New CATI deployments start stopped; existing ones keep whatever state they had.
                dirSrv.SetItemState((uint)module.Id, DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_STOP);
            }
            else
            {
                catiDeployment = (ProjectDeploymentCATI)prContainer.CatiProjects.GetDeployment((uint)module.Id);
            }

            var deploymentSettings = catiDeployment.DeploymentSettings;
            deploymentSettings.WebStoreId = module.CATIProperties.WebStoreId;
            deploymentSettings.QuestionnaireId = module.QuestionnaireId;
            deploymentSettings.InterviewSampleMode = (CATIDeploymentSettings.SampleMode)module.CATIProperties.InterviewSampleMode;
            deploymentSettings.Language = module.CATIProperties.Language;
            deploymentSettings.SoftPrompting = module.CATIProperties.SoftPrompting;
            deploymentSettings.CaseRetrieval = (CATIDeploymentSettings.CaseRetrievalOption)module.CATIProperties.CaseRetrieval;
            deploymentSettings.InterviewSampleMode = (CATIDeploymentSettings.SampleMode)module.CATIProperties.InterviewSampleMode;
            deploymentSettings.DataEntryMode = module.CATIProperties.DataEntryMode;
            deploymentSettings.UseCATILayout = module.CATIProperties.UseCATILayout;
            deploymentSettings.AssociateAcdProjectId = module.CATIProperties.AssociateAcdProjectId;
            deploymentSettings.AutomaticNewCaseDelivery = module.CATIProperties.AutomaticNewCaseDelivery;
            // The context pool bounds are copied as given; no relation between the minimum and the
            // maximum is enforced here.
            deploymentSettings.MinContextPoolSize = module.CATIProperties.MinContextPoolSize;
            deploymentSettings.MaxContextPoolSize = module.CATIProperties.MaxContextPoolSize;

            var modUserUpdate = GetModuleUserUpdate(catiDeployment.Aliases, module.CATIProperties.UsersOrGroups);
            catiDeployment.UpdateUsers(modUserUpdate, true, dirSrv, module.Id);

            // Search questions are replaced from the module's list before the container is saved.
            catiDeployment.SearchQuestion.SetSearchQuestions(module.CATIProperties.SearchQuestions);

            if (!isNew)
            {
                //Update Name                
                uint result = dirSrv.SetItemName((uint)module.Id, module.Name);
                if (result != 0)
                {
                    throw new Exception(dirSrv.GetErrorDescription(result));
                }
            }

            // Saves the deployments of the CATI collection after the settings, users, search
            // questions and name are in place.
            prContainer.CatiProjects.SaveProjectDeployments();

            AppearanceManager moduleAppearanceManager = new AppearanceManager();
            var appearanceSetting = LoadAppearanceSettings(projectId, catiDeployment);
            moduleAppearanceManager.Update(appearanceSetting, module.Id, projectId, userId);
            APIHelper.RefreshModuleStatistics(module.Id);
            return module.Id;
        }

        /// <summary>
        /// Builds the add and remove lists that turn a stored alias set into the requested set.
        /// Example: aliases {3, 5} and requested {5, 7} give RemovedUser {3} and AddedUser {7}. A
        /// null request is treated as empty, so every alias is removed. Ids cross between uint and
        /// int by cast, and a requested id listed twice appears twice in AddedUser.
        /// </summary>
        private static ModuleUserUpdate GetModuleUserUpdate(IEnumerable<uint> aliases, IEnumerable<int> userOrGroups)
        {
            var modUserUpdate = new ModuleUserUpdate();
            if (userOrGroups == null)
            {
                userOrGroups = Enumerable.Empty<int>();
            }

            modUserUpdate.RemovedUser = aliases.Where(a => !userOrGroups.Contains((int)a)).ToList();
            modUserUpdate.AddedUser = userOrGroups.Where(x => !aliases.Contains((uint)x)).Select(x => (uint)x).ToList();

            return modUserUpdate;
        }

        /// <summary>
        /// Finds another module in the same context that is already bound to surveyId. It looks for
        /// a page of the A4SOutboundProject kind named SurveyId whose StaticValue equals the survey
        /// id, skips moduleId itself, and returns the owning object's parentId. When nothing
        /// matches it returns 0; when several rows match, ExecuteScalar yields the first row's
        /// value.
        /// </summary>
        public static int GetProjectLinkedToSurvey(int contextId, int surveyId, int moduleId)
        {
            using (SqlConnection con = Torrira.Service.ProviderFactory.Instance.GetSystemDBConnection() as SqlConnection)
            {
                // Each call opens its own connection from the provider factory, and the using
                // block disposes it.
                con.Open();

                using (var cmd = new SqlCommand("select o.parentId from tblPages p inner join tblobjects o ON p.k_id = o.k_Id where o.Context_Id = @contextId AND p.Kind = @kind  AND p.Name = 'SurveyId' AND p.StaticValue = @surveyId AND o.K_id <> @moduleId", con))
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.Parameters.AddWithValue("@contextId", contextId);
                    cmd.Parameters.AddWithValue("@kind", (int)ProjectKind.A4SOutboundProject);
                    // The survey id is bound as text for the comparison with StaticValue, so 42 is
                    // matched as "42".
                    cmd.Parameters.AddWithValue("@surveyId", surveyId.ToString());
                    cmd.Parameters.AddWithValue("@moduleId", moduleId);
                    var result = cmd.ExecuteScalar();
                    // ExecuteScalar gives null when no row is returned; otherwise the value is
                    // unboxed, so parentId must come back as an int.
                    return result == null ? 0 : (int)result;
                }
            }
        }

        /// <summary>
        /// Creates or updates an A4S deployment, added with type 5. It copies the survey,
        /// questionnaire and synchronization flags, manages the quota synchronization task, renames
        /// an existing item and saves the container. Unlike the CAWI, CAPI and CATI saves, it does
        /// no appearance or user handling.
        /// </summary>
        public static int SaveA4sChanges(int projectId, int userId, string context, DirectoryServerClient dirSrv, Module module)
        {
            var projectContainer = new ProjectContainer(dirSrv, (uint)projectId);
            bool isNew = module.Id == default;
            ProjectDeploymentA4S a4sDeployment;

            if (isNew)
            {
                a4sDeployment = (ProjectDeploymentA4S)projectContainer.A4SProjects.AddProjectDeployment(5, module.Name);
                module.Id = (int)a4sDeployment.ID;
            }
            else
            {
                a4sDeployment = (ProjectDeploymentA4S)projectContainer.A4SProjects.GetDeployment((uint)module.Id);
            }

            var deploymentSettings = a4sDeployment.DeploymentSettings;

            int surveyId = module.A4SProperties.SurveyId;
            int questionnaireId = module.QuestionnaireId;

            deploymentSettings.SurveyId = surveyId;
            deploymentSettings.QuestionnaireId = questionnaireId;
            deploymentSettings.SynchronizeQuotas = module.A4SProperties.SynchronizeQuotas;
            deploymentSettings.RemoveCompletedCases = module.A4SProperties.RemoveCompletedCases;
            deploymentSettings.SyncCaseIds = module.A4SProperties.SyncCaseIds;

            // A stored task id is kept, not deleted: the task is set idle when synchronization is
            // on and suspended when it is off. With no stored task and synchronization on, a new
            // task is created and its id is stored in the settings before the save below. With no
            // task and synchronization off, nothing happens.
            if (deploymentSettings.QuotasSynchronizationTaskId > 0)
            {
                IntegrationServiceDataManager dm = new IntegrationServiceDataManager();
                var task = new IntegrationTaskDTO() { Id = deploymentSettings.QuotasSynchronizationTaskId };
                if (module.A4SProperties.SynchronizeQuotas)
                {
                    dm.SetTaskIdle(task);
                }
                else
                {
                    dm.SetTaskSuspended(task);
                }
            }
            else if (module.A4SProperties.SynchronizeQuotas)
            {
                // For a new module, module.Id already holds the generated id at this point, so the
                // task parameters name the real module.
                deploymentSettings.QuotasSynchronizationTaskId = CreateQuotasSynchronizationTask(projectId, userId, module.Id);
            }

            if (!isNew)
            {
                //Update Name                
                uint result = dirSrv.SetItemName((uint)module.Id, module.Name);
                if (result != 0)
                {
                    throw new Exception(dirSrv.GetErrorDescription(result));
                }
            }
            projectContainer.A4SProjects.SaveProjectDeployments();

            return module.Id;
        }

        /// <summary>
        /// Cuts off the first suffix.Length characters and parses the rest, without checking that
        /// the text really starts with the suffix. Example: ("ProntoServer", "ProntoServer05")
        /// parses "05" and returns 5. Null or empty input returns 0, and so does a remainder that
        /// does not parse, because TryParse sets output to 0. A non-empty value must be at least as
        /// long as the suffix, or Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public static int ExtractServerNumber(string suffix, string value)
        {
            int output = 0;
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }
            int.TryParse(value.Substring(suffix.Length), out output);
            return output;
        }

        /// <summary>
        /// Updates the dialing options of an existing project module; it never creates one. The
        /// deployment is fetched from the collection chosen by module.Type, then cast to the class
        /// chosen by module.ProntoModuleType. The two must agree, or the cast throws
        /// InvalidCastException. The chosen settings object is saved straight to the directory
        /// server under module.Id.
        /// </summary>
        public static int SaveProntoAdvancedChanges(int projectId, int userId, DirectoryServerClient dirSrv, ProntoModuleAdvanced module)
        {
            ProjectDeploymentSettings deploymentSettings = null;
            ProntoModule prontoDeployment = null;
            var projectContainer = new ProjectContainer(dirSrv, (uint)projectId);
            // module.Type selects one of four collections; a type outside them leaves
            // prontoDeployment null.
            switch (module.Type)
            {
                case ModuleType.Pronto:
                    prontoDeployment = (ProntoModule)projectContainer.ProntoProjects.GetDeployment((uint)module.Id);
                    break;

                case ModuleType.Manual:
                    prontoDeployment = (ProntoModule)projectContainer.ManualProjects.GetDeployment((uint)module.Id);
                    break;

                case ModuleType.ACD:
                    prontoDeployment = (ProntoModule)projectContainer.ACDProjects.GetDeployment((uint)module.Id);
                    break;

                case ModuleType.AcdManual:
                    prontoDeployment = (ProntoModule)projectContainer.AcdManualProjects.GetDeployment((uint)module.Id);
                    break;
            }
            // Each case copies a different subset. Hybrid and Predictive also take cadence, drop
            // rate, drop timeout and drop script. Hybrid, Preview and Manual take automatic
            // disposition. Preview and Manual set only the answering-machine transfer script, not
            // the answer one. Null script names are stored as empty strings.
            switch (module.ProntoModuleType)
            {
                case ProntoModuleType.Hybrid:
                    var hybridDeploymentSetting = ((Hybrid)prontoDeployment).DeploymentSettings;
                    hybridDeploymentSetting.ExpertProjectId = module.ExpertProjectId;
                    hybridDeploymentSetting.UseAutoDisp = module.UseAutomaticCallDisposition;
                    hybridDeploymentSetting.MakeCpa = module.CallProgressAnalysis;
                    hybridDeploymentSetting.TransferOnAnsIVRScriptName = module.TransferOnAnsIVRScriptName ?? "";
                    hybridDeploymentSetting.TransferOnAnsMachineIVRScriptName = module.TransferOnAnsMachineIVRScriptName ?? "";
                    hybridDeploymentSetting.Cadence = module.Cadence;
                    hybridDeploymentSetting.DesiredDropRate = module.DesiredDropRate;
                    hybridDeploymentSetting.NbRingBeforeNoAnswer = module.NbRingBeforeNoAnswer;
                    hybridDeploymentSetting.TalkToAnsweringMachine = module.TalkToAnsweringMachine;
                    hybridDeploymentSetting.MaxTimeBeforeDrop = module.MaxTimeBeforeDrop;
                    hybridDeploymentSetting.TransferOnDropIVRScriptName = module.TransferOnDropIVRScriptName ?? "";
                    deploymentSettings = hybridDeploymentSetting;
                    break;

                case ProntoModuleType.IVRMMOutbound:
                    var ivrmmOutboundDeploymentSetting = ((IVRMMOutbound)prontoDeployment).DeploymentSettings;
                    ivrmmOutboundDeploymentSetting.ExpertProjectId = module.ExpertProjectId;
                    ivrmmOutboundDeploymentSetting.MakeCpa = module.CallProgressAnalysis;
                    ivrmmOutboundDeploymentSetting.TransferOnAnsIVRScriptName = module.TransferOnAnsIVRScriptName ?? "";
                    ivrmmOutboundDeploymentSetting.TransferOnAnsMachineIVRScriptName = module.TransferOnAnsMachineIVRScriptName ?? "";
                    ivrmmOutboundDeploymentSetting.NbRingBeforeNoAnswer = module.NbRingBeforeNoAnswer;
                    ivrmmOutboundDeploymentSetting.TalkToAnsweringMachine = module.TalkToAnsweringMachine;
                    deploymentSettings = ivrmmOutboundDeploymentSetting;
                    break;

                case ProntoModuleType.ListCleaning:
                    var listCleaningDeploymentSettings = ((ListCleaning)prontoDeployment).DeploymentSettings;
                    listCleaningDeploymentSettings.ExpertProjectId = module.ExpertProjectId;
                    listCleaningDeploymentSettings.MakeCpa = module.CallProgressAnalysis;
                    listCleaningDeploymentSettings.TransferOnAnsIVRScriptName = module.TransferOnAnsIVRScriptName ?? "";
                    listCleaningDeploymentSettings.TransferOnAnsMachineIVRScriptName = module.TransferOnAnsMachineIVRScriptName ?? "";
                    listCleaningDeploymentSettings.NbRingBeforeNoAnswer = module.NbRingBeforeNoAnswer;
                    listCleaningDeploymentSettings.TalkToAnsweringMachine = module.TalkToAnsweringMachine;
                    deploymentSettings = listCleaningDeploymentSettings;
                    break;

                case ProntoModuleType.Predictive:
                    var predictiveDeploymentSettings = ((Predictive)prontoDeployment).DeploymentSettings;
                    predictiveDeploymentSettings.ExpertProjectId = module.ExpertProjectId;
                    predictiveDeploymentSettings.MakeCpa = module.CallProgressAnalysis;
                    predictiveDeploymentSettings.TransferOnAnsIVRScriptName = module.TransferOnAnsIVRScriptName ?? "";
                    predictiveDeploymentSettings.TransferOnAnsMachineIVRScriptName = module.TransferOnAnsMachineIVRScriptName ?? "";
                    predictiveDeploymentSettings.Cadence = module.Cadence;
                    predictiveDeploymentSettings.DesiredDropRate = module.DesiredDropRate;
                    predictiveDeploymentSettings.NbRingBeforeNoAnswer = module.NbRingBeforeNoAnswer;
                    predictiveDeploymentSettings.TalkToAnsweringMachine = module.TalkToAnsweringMachine;
                    predictiveDeploymentSettings.MaxTimeBeforeDrop = module.MaxTimeBeforeDrop;
                    predictiveDeploymentSettings.TransferOnDropIVRScriptName = module.TransferOnDropIVRScriptName ?? "";
                    deploymentSettings = predictiveDeploymentSettings;
                    break;

                case ProntoModuleType.NonPredictive:
                    var nonPredictiveDeploymentSetting = ((NonPredictive)prontoDeployment).DeploymentSettings;
                    nonPredictiveDeploymentSetting.ExpertProjectId = module.ExpertProjectId;
                    nonPredictiveDeploymentSetting.MakeCpa = module.CallProgressAnalysis;
                    nonPredictiveDeploymentSetting.TransferOnAnsIVRScriptName = module.TransferOnAnsIVRScriptName ?? "";
                    nonPredictiveDeploymentSetting.TransferOnAnsMachineIVRScriptName = module.TransferOnAnsMachineIVRScriptName ?? "";
                    nonPredictiveDeploymentSetting.NbRingBeforeNoAnswer = module.NbRingBeforeNoAnswer;
                    nonPredictiveDeploymentSetting.TalkToAnsweringMachine = module.TalkToAnsweringMachine;
                    deploymentSettings = nonPredictiveDeploymentSetting;
                    break;

                case ProntoModuleType.Preview:
                    var previewDeploymentSetting = ((Preview)prontoDeployment).DeploymentSettings;
                    previewDeploymentSetting.ExpertProjectId = module.ExpertProjectId;
                    previewDeploymentSetting.MakeCpa = module.CallProgressAnalysis;
                    previewDeploymentSetting.TransferOnAnsMachineIVRScriptName = module.TransferOnAnsMachineIVRScriptName ?? "";
                    previewDeploymentSetting.NbRingBeforeNoAnswer = module.NbRingBeforeNoAnswer;
                    previewDeploymentSetting.TalkToAnsweringMachine = module.TalkToAnsweringMachine;
                    previewDeploymentSetting.UseAutoDisp = module.UseAutomaticCallDisposition;
                    deploymentSettings = previewDeploymentSetting;
                    break;

                case ProntoModuleType.Manual:
                    var manualDeploymentSetting = ((Manual)prontoDeployment).DeploymentSettings;
                    manualDeploymentSetting.ExpertProjectId = module.ExpertProjectId;
                    manualDeploymentSetting.MakeCpa = module.CallProgressAnalysis;
                    manualDeploymentSetting.TransferOnAnsMachineIVRScriptName = module.TransferOnAnsMachineIVRScriptName ?? "";
                    manualDeploymentSetting.NbRingBeforeNoAnswer = module.NbRingBeforeNoAnswer;
                    manualDeploymentSetting.TalkToAnsweringMachine = module.TalkToAnsweringMachine;
                    manualDeploymentSetting.UseAutoDisp = module.UseAutomaticCallDisposition;
                    deploymentSettings = manualDeploymentSetting;
                    break;

                default:
                    break;
            }

            // The kind decides where the settings are stored: ProntoProject for ModuleType.Pronto,
            // and ManualProject for every other type, ACD and AcdManual included.
            deploymentSettings.SaveSettings(dirSrv, (uint)module.Id, (uint)(module.Type == ModuleType.Pronto ? ProjectKind.ProntoProject : ProjectKind.ManualProject));
            return module.Id;
        }

        /// <summary>
        /// Writes the agent-facing options of an existing project module: dialing, conference,
        /// transfer, DTMF, hold music, recording and advanced transfer lines. When module.Type
        /// matches none of the four collections, or the lookup yields null, it returns 0 without
        /// saving. Otherwise it saves the settings under the deployment's id and returns module.Id.
        /// The deployment must implement IUserContainer, because its agent settings are reached
        /// through that cast.
        /// </summary>
        public static int SaveProntoInterviewersChanges(int projectId, int userId, DirectoryServerClient dirSrv, CommandCenter.API.Definition.Projects.ProntoModuleInterviewers module)
        {
            ProntoModule prontoDeployment = null;
            var projectContainer = new ProjectContainer(dirSrv, (uint)projectId);

            switch (module.Type)
            {
                case ModuleType.Pronto:
                    prontoDeployment = (ProntoModule)projectContainer.ProntoProjects.GetDeployment((uint)module.Id);
                    break;

                case ModuleType.Manual:
                    prontoDeployment = (ProntoModule)projectContainer.ManualProjects.GetDeployment((uint)module.Id);
                    break;

                case ModuleType.ACD:
                    prontoDeployment = (ProntoModule)projectContainer.ACDProjects.GetDeployment((uint)module.Id);
                    break;

                case ModuleType.AcdManual:
                    prontoDeployment = (ProntoModule)projectContainer.AcdManualProjects.GetDeployment((uint)module.Id);
                    break;
            }

            if (prontoDeployment == null)
            {
                return 0;
            }

            var userContainerSettings = ((IUserContainer)prontoDeployment).UserContainer.AgentSettings;
            // UnrestrainedUserDialing is written to both the Call section and the Advanced
            // section.
            userContainerSettings.Call.UnrestrainedUserDialing = module.UnrestrainedUserDialing;
            userContainerSettings.Advanced.Advanced = module.Advanced;

            userContainerSettings.Advanced.UnrestrainedUserDialing = module.UnrestrainedUserDialing;
            userContainerSettings.Advanced.Conference = module.Conference;
            userContainerSettings.Advanced.Transfer = module.Transfer;
            userContainerSettings.Advanced.SentDtmf = module.SentDtmf;
            userContainerSettings.Advanced.OnHoldSoundFile = module.OnHoldSoundFile ?? "";
            userContainerSettings.Advanced.OnHoldSoundFileFormat = module.OnHoldSoundFileFormat ?? "";

            // Recording is switched on every time this method saves; only the format comes from
            // the module.
            userContainerSettings.RecodingPlaying.Recording = true;
            userContainerSettings.RecodingPlaying.RecordFormat = module.ProjectSoundFileFormat ?? "";

            // Transfer lines apply only to the seven listed module types. For any other type the
            // stored lists are left untouched, whichever branch runs.
            if (module.AdvancedLinesAssignment != null && module.AdvancedLinesAssignment.Any())
            {
                switch (module.ProntoModuleType)
                {
                    case ProntoModuleType.Predictive:
                    case ProntoModuleType.Preview:
                    case ProntoModuleType.Manual:
                    case ProntoModuleType.NonPredictive:
                    case ProntoModuleType.Hybrid:
                    case ProntoModuleType.Expert:
                    case ProntoModuleType.Blend:
                        var transferline = new SortedListEx();
                        var advtransferphone = new SortedListEx();
                        int index = 0;
                        // index++ sits in the second Add, so each line and its phone number share
                        // one index. Two assignments give AdvanceTransferLine[0] and [1] and
                        // AdvanceTransferPhoneNo[0] and [1].
                        foreach (var obj in module.AdvancedLinesAssignment)
                        {
                            transferline.Add(string.Format(TransferLineKey, index), obj.AdvancedTransferLine);
                            advtransferphone.Add(string.Format(TransferPhoneKey, index++), obj.AdvancedPhonNumber);
                        }
                        // Stored entries under both transfer setting names are erased for this
                        // module before the new lists are assigned. The erase runs only when at
                        // least one assignment was sent.
                        userContainerSettings.EraseSettings(dirSrv, (uint)module.Id, 10001, AdvanceTransferPhoneNo, AdvanceTransferLine);
                        userContainerSettings.Advanced.TransferLine = transferline;
                        userContainerSettings.Advanced.TransferPhone = advtransferphone;
                        break;
                }
            }
            else
            {
                // With no assignments, both lists are replaced by empty ones without the erase
                // call.
                switch (module.ProntoModuleType)
                {
                    case ProntoModuleType.Predictive:
                    case ProntoModuleType.Preview:
                    case ProntoModuleType.Manual:
                    case ProntoModuleType.NonPredictive:
                    case ProntoModuleType.Hybrid:
                    case ProntoModuleType.Expert:
                    case ProntoModuleType.Blend:
                        userContainerSettings.Advanced.TransferLine = new SortedListEx();
                        userContainerSettings.Advanced.TransferPhone = new SortedListEx();
                        break;
                }
            }

            userContainerSettings.SaveSettings(dirSrv, prontoDeployment.ID);
            return module.Id;
        }

        /// <summary>
        /// Creates or updates a Pronto, Manual, ACD or AcdManual module of a project. module.Type
        /// picks the deployment collection, and module.ProntoModuleType picks the class whose
        /// settings are filled in. An existing item is then renamed, monitored projects are stored,
        /// and the collection is saved by module id. Last, for deployments that hold users,
        /// assignments are reconciled against the aliases the directory server has for the module.
        /// </summary>
        public static int SaveProntoChanges(int projectId, int userId, DirectoryServerClient dirSrv, Module module)
        {
            ProntoModule prontoDeployment = null;
            var projectContainer = new ProjectContainer(dirSrv, (uint)projectId);
            bool isNew = module.Id == default;
            //Adding new version
            if (isNew)
            {
                // New ACD and AcdManual deployments are added with type 1; Pronto and Manual ones
                // use the ProntoModuleType value as their type.
                switch (module.Type)
                {
                    case ModuleType.Pronto:
                        prontoDeployment = (ProntoModule)projectContainer.ProntoProjects.AddProjectDeployment((uint)module.ProntoModuleType, module.Name);
                        break;

                    case ModuleType.Manual:
                        prontoDeployment = (ProntoModule)projectContainer.ManualProjects.AddProjectDeployment((uint)module.ProntoModuleType, module.Name);
                        break;

                    case ModuleType.ACD:
                        prontoDeployment = (ProntoModule)projectContainer.ACDProjects.AddProjectDeployment(1, module.Name);
                        break;

                    case ModuleType.AcdManual:
                        prontoDeployment = (ProntoModule)projectContainer.AcdManualProjects.AddProjectDeployment(1, module.Name);
                        break;
                }
                // The generated id is copied into both module.Id and module.ProntoProperties.Id,
                // so the two stay equal.
                module.Id = (int)prontoDeployment.ID;
                module.ProntoProperties.Id = module.Id;
            }
            else
            {
                switch (module.Type)
                {
                    case ModuleType.Pronto:
                        prontoDeployment = (ProntoModule)projectContainer.ProntoProjects.GetDeployment((uint)module.Id);
                        break;

                    case ModuleType.Manual:
                        prontoDeployment = (ProntoModule)projectContainer.ManualProjects.GetDeployment((uint)module.Id);
                        break;

                    case ModuleType.ACD:
                        prontoDeployment = (ProntoModule)projectContainer.ACDProjects.GetDeployment((uint)module.Id);
                        break;

                    case ModuleType.AcdManual:
                        prontoDeployment = (ProntoModule)projectContainer.AcdManualProjects.GetDeployment((uint)module.Id);
                        break;
                }
            }

            // The default branch handles ProntoModuleType.ACD. Any other type without a case, such
            // as Blend or Expert, gets no settings here and goes straight on to the rename and
            // save.
            switch (module.ProntoModuleType)
            {
                default:
                    if (module.ProntoModuleType == ProntoModuleType.ACD)
                    {
                        // ACD and AcdManual fill the same fields. They differ in the cast target
                        // and in the suffix used to read the server number: ProntoServer for ACD,
                        // the 18-character TCPA connect suffix for AcdManual.
                        if (module.Type == ModuleType.ACD)
                        {
                            var acdDeployment = (ACD)prontoDeployment;
                            acdDeployment.DeploymentSettings.AgentReasignementDelay = module.ProntoProperties.ProntoAcdModule.AgentReasignementDelay;
                            acdDeployment.DeploymentSettings.AllowSearchOnInbound = module.ProntoProperties.ProntoAcdModule.AllowSearchOnInbound;
                            acdDeployment.DeploymentSettings.CatiProjectId = module.ProntoProperties.ProntoAcdModule.CatiProjectId;
                            acdDeployment.DeploymentSettings.DefaultMusicFile = module.ProntoProperties.ProntoAcdModule.DefaultMusicFile ?? "";
                            acdDeployment.DeploymentSettings.MaxNbAgentToTakeNewCall = module.ProntoProperties.ProntoAcdModule.MaxNbAgentToTakeNewCall;
                            acdDeployment.DeploymentSettings.MinNbAgentToTakeNewCall = module.ProntoProperties.ProntoAcdModule.MinNbAgentToTakeNewCall;
                            acdDeployment.DeploymentSettings.OnHoldSoundFileFormat = module.ProntoProperties.ProntoAcdModule.OnHoldSoundFileFormat;
                            acdDeployment.DeploymentSettings.Priority = module.ProntoProperties.Priority;
                            acdDeployment.DeploymentSettings.ProntoNo = ExtractServerNumber(ProntoserverSuffix, module.ProntoProperties.ProntoName);
                            acdDeployment.DeploymentSettings.ServiceLevelAgreement = module.ProntoProperties.ProntoAcdModule.ServiceLevelAgreement;
                            acdDeployment.DeploymentSettings.TargetServiceLevel = module.ProntoProperties.ProntoAcdModule.TargetServiceLevel;
                            // Variables are copied into a new list rather than shared with the
                            // module.
                            acdDeployment.DeploymentSettings.Variables = module.ProntoProperties.ProntoAcdModule.Variables.ToList();
                        }
                        else
                        {
                            var acdDeployment = (AcdManual)prontoDeployment;
                            acdDeployment.DeploymentSettings.AgentReasignementDelay = module.ProntoProperties.ProntoAcdModule.AgentReasignementDelay;
                            acdDeployment.DeploymentSettings.AllowSearchOnInbound = module.ProntoProperties.ProntoAcdModule.AllowSearchOnInbound;
                            acdDeployment.DeploymentSettings.CatiProjectId = module.ProntoProperties.ProntoAcdModule.CatiProjectId;
                            acdDeployment.DeploymentSettings.DefaultMusicFile = module.ProntoProperties.ProntoAcdModule.DefaultMusicFile ?? "";
                            acdDeployment.DeploymentSettings.MaxNbAgentToTakeNewCall = module.ProntoProperties.ProntoAcdModule.MaxNbAgentToTakeNewCall;
                            acdDeployment.DeploymentSettings.MinNbAgentToTakeNewCall = module.ProntoProperties.ProntoAcdModule.MinNbAgentToTakeNewCall;
                            acdDeployment.DeploymentSettings.OnHoldSoundFileFormat = module.ProntoProperties.ProntoAcdModule.OnHoldSoundFileFormat;
                            acdDeployment.DeploymentSettings.Priority = module.ProntoProperties.Priority;
                            acdDeployment.DeploymentSettings.ProntoNo = ExtractServerNumber(TorriraTCPAConnectSuffix, module.ProntoProperties.ProntoName);
                            acdDeployment.DeploymentSettings.ServiceLevelAgreement = module.ProntoProperties.ProntoAcdModule.ServiceLevelAgreement;
                            acdDeployment.DeploymentSettings.TargetServiceLevel = module.ProntoProperties.ProntoAcdModule.TargetServiceLevel;
                            acdDeployment.DeploymentSettings.Variables = module.ProntoProperties.ProntoAcdModule.Variables.ToList();
                        }

                        break;
                    }
                    break;

                case ProntoModuleType.Hybrid:
                    var hybrid = (Hybrid)prontoDeployment;
                    hybrid.DeploymentSettings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                    // ToLineGroupsSettings produces all ten slots, so line groups the client did
                    // not send are written with "0" flags.
                    hybrid.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                    hybrid.DeploymentSettings.MaxAgents = module.ProntoProperties.MaxAgents;
                    hybrid.DeploymentSettings.MaxLines = module.ProntoProperties.MaxLines;
                    hybrid.DeploymentSettings.PhoneFieldName = module.ProntoProperties.ProntoHybridModule.PhoneFieldName ?? "";
                    hybrid.DeploymentSettings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                    hybrid.DeploymentSettings.Priority = module.ProntoProperties.Priority;
                    hybrid.DeploymentSettings.ProntoNo = ExtractServerNumber(ProntoserverSuffix, module.ProntoProperties.ProntoName);
                    // CaseServerNo and InterviewerGroup are set on the deployment object itself,
                    // not on its DeploymentSettings.
                    hybrid.CaseServerNo = ExtractServerNumber(NumberserverSuffix, module.ProntoProperties.ProntoHybridModule.CaseServerName);
                    hybrid.InterviewerGroup = module.ProntoProperties.ProntoHybridModule.InterviewerGroup;
                    break;

                case ProntoModuleType.IVR:
                    var ivr = (IVR)prontoDeployment;
                    ivr.DeploymentSettings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                    ivr.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                    ivr.DeploymentSettings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                    // The suffix is chosen by what the name contains. "ProntoServer04" is cut by
                    // 12 characters and a TCPA connect name by 18, so both yield 4 when they end
                    // in 04.
                    ivr.DeploymentSettings.ProntoNo = ExtractServerNumber(module.ProntoProperties.ProntoName.Contains(TorriraTCPAConnectSuffix) ? TorriraTCPAConnectSuffix : ProntoserverSuffix, module.ProntoProperties.ProntoName);
                    // A null or empty script list sets the setting to null. A non-empty list
                    // becomes a table from which unnamed scripts are dropped, so the table can
                    // still end up with no rows.
                    if (module.ProntoProperties.ProntoIvrModule.IvrScripts != null)
                    {
                        if (module.ProntoProperties.ProntoIvrModule.IvrScripts.ToList().Count > 0)
                        {
                            var ivrScriptDataTable = ToDataTable(module.ProntoProperties.ProntoIvrModule.IvrScripts);
                            ivr.DeploymentSettings.IvrScripts = ivrScriptDataTable;
                        }
                        else
                        {
                            ivr.DeploymentSettings.IvrScripts = null;
                        }
                    }
                    else
                    {
                        ivr.DeploymentSettings.IvrScripts = null;
                    }
                    break;

                case ProntoModuleType.IVRMMInbound:
                    var ivrmmInboundDeployment = (IVRMMInbound)prontoDeployment;
                    ivrmmInboundDeployment.DeploymentSettings.IvrMMProviderId = module.ProntoProperties.ProntoIvrmmInboudModule.IvrMMProviderId;
                    ivrmmInboundDeployment.DeploymentSettings.Language = module.ProntoProperties.ProntoIvrmmInboudModule.Language ?? "";
                    ivrmmInboundDeployment.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                    ivrmmInboundDeployment.DeploymentSettings.ProntoNo = ExtractServerNumber(module.ProntoProperties.ProntoName.Contains(TorriraTCPAConnectSuffix) ? TorriraTCPAConnectSuffix : ProntoserverSuffix, module.ProntoProperties.ProntoName);
                    ivrmmInboundDeployment.DeploymentSettings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                    ivrmmInboundDeployment.DeploymentSettings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                    ivrmmInboundDeployment.IvrmmServerSettings.InterviewerProjectId = module.ProntoProperties.ProntoIvrmmInboudModule.InterviewerProjectId;
                    // Server numbers come from names: the IVRMM server from an IvrmmServer name
                    // with 11 characters cut, so "IvrmmServer02" gives 2.
                    ivrmmInboundDeployment.IvrmmServerSettings.IvrmmServerNo = ExtractServerNumber(IvrmmserverSuffix, module.ProntoProperties.ProntoIvrmmInboudModule.IvrmmServerName);
                    ivrmmInboundDeployment.IvrmmServerSettings.QuestionnaireId = module.ProntoProperties.ProntoIvrmmInboudModule.QuestionnaireId;
                    ivrmmInboundDeployment.IvrmmServerSettings.AssociateAcdProjectId = module.ProntoProperties.ProntoIvrmmInboudModule.AssociateAcdProjectId;
                    break;

                case ProntoModuleType.IVRMMOutbound:
                    var ivrmmOutboundDeployment = ((IVRMMOutbound)prontoDeployment);
                    ivrmmOutboundDeployment.DeploymentSettings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                    ivrmmOutboundDeployment.DeploymentSettings.IvrMMProviderId = module.ProntoProperties.ProntoIvrmmOutboundModule.IvrMMProviderId;
                    ivrmmOutboundDeployment.DeploymentSettings.Language = module.ProntoProperties.ProntoIvrmmOutboundModule.Language ?? "";
                    ivrmmOutboundDeployment.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                    ivrmmOutboundDeployment.DeploymentSettings.MaxAgents = module.ProntoProperties.MaxAgents;
                    ivrmmOutboundDeployment.DeploymentSettings.MaxLines = module.ProntoProperties.MaxLines;
                    ivrmmOutboundDeployment.DeploymentSettings.PhoneFieldName = module.ProntoProperties.ProntoIvrmmOutboundModule.PhoneFieldName ?? "";
                    ivrmmOutboundDeployment.DeploymentSettings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                    ivrmmOutboundDeployment.DeploymentSettings.Priority = module.ProntoProperties.Priority;
                    ivrmmOutboundDeployment.DeploymentSettings.ProntoNo = ExtractServerNumber(ProntoserverSuffix, module.ProntoProperties.ProntoName);
                    // The case server number is parsed from a NumberServer name, for example
                    // "NumberServer07" gives 7; InterviewerGroup and PhoneFieldName are also set
                    // on the deployment object.
                    ivrmmOutboundDeployment.CaseServerNo = ExtractServerNumber(NumberserverSuffix, module.ProntoProperties.ProntoIvrmmOutboundModule.CaseServerName);
                    ivrmmOutboundDeployment.InterviewerGroup = module.ProntoProperties.ProntoIvrmmOutboundModule.InterviewerGroup;
                    ivrmmOutboundDeployment.PhoneFieldName = module.ProntoProperties.ProntoIvrmmOutboundModule.PhoneFieldName ?? "";
                    ivrmmOutboundDeployment.IvrmmServerSettings.InterviewerProjectId = module.ProntoProperties.ProntoIvrmmOutboundModule.InterviewerProjectId;
                    ivrmmOutboundDeployment.IvrmmServerSettings.IvrmmServerNo = ExtractServerNumber(IvrmmserverSuffix, module.ProntoProperties.ProntoIvrmmOutboundModule.IvrmmServerName);
                    ivrmmOutboundDeployment.IvrmmServerSettings.QuestionnaireId = module.ProntoProperties.ProntoIvrmmOutboundModule.QuestionnaireId;
                    ivrmmOutboundDeployment.IvrmmServerSettings.AssociateAcdProjectId = module.ProntoProperties.ProntoIvrmmOutboundModule.AssociateAcdProjectId;
                    break;

                case ProntoModuleType.ListCleaning:
                    // List cleaning reads its options from the ProntoIvrmmOutboundModule part of
                    // the properties. It takes IvrmmServerNo as a number rather than parsing a
                    // server name.
                    var listCleaningDeployment = ((ListCleaning)prontoDeployment);
                    listCleaningDeployment.DeploymentSettings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                    listCleaningDeployment.DeploymentSettings.IvrMMProviderId = module.ProntoProperties.ProntoIvrmmOutboundModule.IvrMMProviderId;
                    listCleaningDeployment.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                    listCleaningDeployment.DeploymentSettings.MaxAgents = module.ProntoProperties.MaxAgents;
                    listCleaningDeployment.DeploymentSettings.MaxLines = module.ProntoProperties.MaxLines;
                    listCleaningDeployment.DeploymentSettings.PhoneFieldName = module.ProntoProperties.ProntoIvrmmOutboundModule.PhoneFieldName ?? "";
                    listCleaningDeployment.DeploymentSettings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                    listCleaningDeployment.DeploymentSettings.Priority = module.ProntoProperties.Priority;
                    listCleaningDeployment.DeploymentSettings.ProntoNo = ExtractServerNumber(ProntoserverSuffix, module.ProntoProperties.ProntoName);
                    listCleaningDeployment.CaseServerNo = ExtractServerNumber(NumberserverSuffix, module.ProntoProperties.ProntoIvrmmOutboundModule.CaseServerName);
                    listCleaningDeployment.InterviewerGroup = module.ProntoProperties.ProntoIvrmmOutboundModule.InterviewerGroup;
                    listCleaningDeployment.PhoneFieldName = module.ProntoProperties.ProntoIvrmmOutboundModule.PhoneFieldName ?? "";
                    listCleaningDeployment.IvrmmServerSettings.InterviewerProjectId = module.ProntoProperties.ProntoIvrmmOutboundModule.InterviewerProjectId;
                    listCleaningDeployment.IvrmmServerSettings.IvrmmServerNo = module.ProntoProperties.ProntoIvrmmOutboundModule.IvrmmServerNo;
                    break;

                case ProntoModuleType.Predictive:
                    var predictive = (Predictive)prontoDeployment;
                    predictive.CaseServerNo = ExtractServerNumber(NumberserverSuffix, module.ProntoProperties.ProntoPredictiveModule.CaseServerName);
                    predictive.InterviewerGroup = module.ProntoProperties.ProntoPredictiveModule.InterviewerGroup;
                    predictive.DeploymentSettings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                    predictive.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                    predictive.DeploymentSettings.MaxAgents = module.ProntoProperties.MaxAgents;
                    predictive.DeploymentSettings.MaxLines = module.ProntoProperties.MaxLines;
                    predictive.DeploymentSettings.PhoneFieldName = module.ProntoProperties.ProntoPredictiveModule.PhoneFieldName ?? "";
                    predictive.DeploymentSettings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                    predictive.DeploymentSettings.Priority = module.ProntoProperties.Priority;
                    predictive.DeploymentSettings.ProntoNo = ExtractServerNumber(ProntoserverSuffix, module.ProntoProperties.ProntoName);
                    // Predictive stores MakeCpa as true here, whatever the module holds.
                    predictive.DeploymentSettings.MakeCpa = true;
                    break;

                case ProntoModuleType.NonPredictive:
                    var nonPredictive = (NonPredictive)prontoDeployment;
                    nonPredictive.CaseServerNo = ExtractServerNumber(NumberserverSuffix, module.ProntoProperties.ProntoNonPredictiveModule.CaseServerName);
                    nonPredictive.InterviewerGroup = module.ProntoProperties.ProntoNonPredictiveModule.InterviewerGroup;
                    nonPredictive.DeploymentSettings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                    nonPredictive.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                    nonPredictive.DeploymentSettings.MaxAgents = module.ProntoProperties.MaxAgents;
                    nonPredictive.DeploymentSettings.MaxLines = module.ProntoProperties.MaxLines;
                    nonPredictive.DeploymentSettings.PhoneFieldName = module.ProntoProperties.ProntoNonPredictiveModule.PhoneFieldName ?? "";
                    nonPredictive.DeploymentSettings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                    nonPredictive.DeploymentSettings.Priority = module.ProntoProperties.Priority;
                    nonPredictive.DeploymentSettings.ProntoNo = ExtractServerNumber(ProntoserverSuffix, module.ProntoProperties.ProntoName);
                    break;

                case ProntoModuleType.Preview:
                    var preview = (Preview)prontoDeployment;
                    preview.DeploymentSettings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                    // Preview takes its CATI and expert project ids from its own
                    // ProntoPreviewModule part, and sets no case server or interviewer group.
                    preview.DeploymentSettings.CatiProjectId = module.ProntoProperties.ProntoPreviewModule.CatiProjectId;
                    preview.DeploymentSettings.ExpertProjectId = module.ProntoProperties.ProntoPreviewModule.ExpertProjectId;
                    preview.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                    preview.DeploymentSettings.MaxAgents = module.ProntoProperties.MaxAgents;
                    preview.DeploymentSettings.MaxLines = module.ProntoProperties.MaxLines;
                    preview.DeploymentSettings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                    preview.DeploymentSettings.Priority = module.ProntoProperties.Priority;
                    preview.DeploymentSettings.ProntoNo = ExtractServerNumber(ProntoserverSuffix, module.ProntoProperties.ProntoName);
                    break;

                case ProntoModuleType.Manual:
                    var manual = (Manual)prontoDeployment;
                    manual.DeploymentSettings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                    manual.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                    manual.DeploymentSettings.MaxAgents = module.ProntoProperties.MaxAgents;
                    manual.DeploymentSettings.MaxLines = module.ProntoProperties.MaxLines;
                    manual.DeploymentSettings.PhoneFieldName = module.ProntoProperties.ProntoManualModule.PhoneFieldName ?? "";
                    manual.DeploymentSettings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                    manual.DeploymentSettings.Priority = module.ProntoProperties.Priority;
                    // Manual reads its server number with the TCPA connect suffix, whatever prefix
                    // ProntoName has.
                    manual.DeploymentSettings.ProntoNo = ExtractServerNumber(TorriraTCPAConnectSuffix, module.ProntoProperties.ProntoName);
                    manual.CaseServerNo = ExtractServerNumber(NumberserverSuffix, module.ProntoProperties.ProntoManualModule.CaseServerName);
                    manual.InterviewerGroup = module.ProntoProperties.ProntoManualModule.InterviewerGroup;
                    break;
            }
            // Existing items only. A failure throws before the monitoring projects or the
            // deployment are saved.
            if (!isNew)
            {
                //Update Name
                uint result = dirSrv.SetItemName((uint)module.Id, module.Name);
                if (result != 0)
                {
                    throw new Exception(dirSrv.GetErrorDescription(result));
                }
            }
            // Monitored projects are replaced by the module's list and saved on their own, before
            // the collection save.
            prontoDeployment.MonitoringProjectIds = module.ProntoProperties.ProjectsToMonitor.ToList();
            prontoDeployment.SaveMonitoringProjects();

            // ACD collections use SaveAcdProjectDeployments, the others SaveProjectDeployments;
            // each is given the module id.
            switch (module.Type)
            {
                case ModuleType.Pronto:
                    projectContainer.ProntoProjects.SaveProjectDeployments(module.Id);
                    break;

                case ModuleType.Manual:
                    projectContainer.ManualProjects.SaveProjectDeployments(module.Id);
                    break;

                case ModuleType.ACD:
                    projectContainer.ACDProjects.SaveAcdProjectDeployments(module.Id);
                    break;

                case ModuleType.AcdManual:
                    projectContainer.AcdManualProjects.SaveAcdProjectDeployments(module.Id);
                    break;
            }

            // Users are reconciled only for deployments that implement IUserContainer. The current
            // aliases are read from the directory server after the save, so the diff starts from
            // stored state rather than from the loaded object.
            if (prontoDeployment is IUserContainer uc)
            {
                var currentUcAliases = projectContainer.GetDirectoryServerClient().GetProjectAliasesReferences((uint)module.Id);
                ModuleUserUpdate modUserUpdate = GetModuleUserUpdate(currentUcAliases, module.ProntoProperties.UsersOrGroups);
                uc?.UserContainer.UpdateUsers(modUserUpdate);
            }

            return module.Id;
        }

        /// <summary>
        /// Creates or updates a module in the SystemProjectGroup rather than in a project; Blend,
        /// Monitoring, RemoteAgent and Expert get type settings. A new Preview or auto-dial module
        /// is first given every user alias found on the group's CATI deployments. The rest follows
        /// SaveProntoChanges: rename, monitored projects (Blend and Expert only), save by id, then
        /// user reconciliation against the stored aliases.
        /// </summary>
        public static int SaveSystemModulesChanges(int userId, DirectoryServerClient dirSrv, Module module)
        {
            try
            {
                ProntoModule prontoSystemModuleDeployment = null;
                var systemContainer = new SystemProjectGroup(dirSrv);
                bool isNew = module.Id == default;
                //Adding new version
                if (isNew)
                {
                    prontoSystemModuleDeployment = (ProntoModule)systemContainer.ProntoProjects.AddProjectDeployment((uint)module.ProntoModuleType, module.Name);
                    module.Id = (int)prontoSystemModuleDeployment.ID;
                    module.ProntoProperties.Id = module.Id;
                    // Preview and IAutoDialModule deployments are reached through
                    // ProntoModuleUserContainer, so they must derive from it or the cast throws.
                    if (prontoSystemModuleDeployment is Preview || prontoSystemModuleDeployment is IAutoDialModule)
                    {
                        UserContainer ucSystemDeployment = ((ProntoModuleUserContainer)prontoSystemModuleDeployment).UserContainer;

                        // Aliases from all CATI deployments are merged without duplicates, so
                        // deployments holding {1, 2} and {2, 3} give {1, 2, 3}. The merged list is
                        // passed only as added users.
                        var catiUsers = new List<uint>();
                        foreach (ProjectDeploymentCATI catiProjectSetting in systemContainer.CatiProjects.GetDeploymentsCollection())
                        {
                            foreach (var catiUserAlias in catiProjectSetting.Aliases)
                            {
                                if (!catiUsers.Contains(catiUserAlias))
                                {
                                    catiUsers.Add(catiUserAlias);
                                }
                            }
                        }

                        var modUserUpdate = new ModuleUserUpdate { AddedUser = catiUsers };
                        ucSystemDeployment.UpdateUsers(modUserUpdate);
                    }
                }
                else
                {
                    prontoSystemModuleDeployment = (ProntoModule)systemContainer.ProntoProjects.GetDeployment((uint)module.Id);
                }

                // Module types without a case here get no type settings but are still renamed and
                // saved.
                switch (module.ProntoModuleType)
                {
                    case ProntoModuleType.Blend:
                        var blend = (Blend)prontoSystemModuleDeployment;
                        // The suffix is picked by what ProntoName contains, as in the IVR case of
                        // SaveProntoChanges.
                        blend.DeploymentSettings.ProntoNo = ExtractServerNumber(module.ProntoProperties.ProntoName.Contains(TorriraTCPAConnectSuffix) ? TorriraTCPAConnectSuffix : ProntoserverSuffix, module.ProntoProperties.ProntoName);
                        blend.DeploymentSettings.MaxAgents = module.ProntoProperties.MaxAgents;
                        blend.DeploymentSettings.MaxLines = module.ProntoProperties.MaxLines;
                        blend.DeploymentSettings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                        blend.DeploymentSettings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                        blend.DeploymentSettings.ExpertProjectId = module.ProntoProperties.ProntoBlendModule.ExpertProjectId;
                        blend.DeploymentSettings.AssociatedProjectId = module.ProntoProperties.ProntoBlendModule.AssociatedProjectId;
                        blend.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                        if (module.ProntoProperties.ProntoBlendModule != null)
                        {
                            blend.DeploymentSettings.GlobalDNCList = module.ProntoProperties.ProntoBlendModule.UseGlobalDoNotCallList;
                        }
                        break;

                    case ProntoModuleType.Monitoring:
                        var monitoring = (Monitoring)prontoSystemModuleDeployment;
                        monitoring.DeploymentSettings.ProntoNo = ExtractServerNumber(module.ProntoProperties.ProntoName.Contains(TorriraTCPAConnectSuffix) ? TorriraTCPAConnectSuffix : ProntoserverSuffix, module.ProntoProperties.ProntoName);
                        monitoring.DeploymentSettings.MaxAgents = module.ProntoProperties.MaxAgents;
                        monitoring.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                        monitoring.DeploymentSettings.SecureAccess = module.ProntoProperties.ProntoMonitoringModule.SecureAccess;
                        monitoring.DeploymentSettings.ValidationCode = module.ProntoProperties.ProntoMonitoringModule.ValidateCode ?? "";
                        break;

                    case ProntoModuleType.RemoteAgent:
                        var remoteAgent = (RemoteAgent)prontoSystemModuleDeployment;
                        remoteAgent.DeploymentSettings.ProntoNo = ExtractServerNumber(module.ProntoProperties.ProntoName.Contains(TorriraTCPAConnectSuffix) ? TorriraTCPAConnectSuffix : ProntoserverSuffix, module.ProntoProperties.ProntoName);
                        remoteAgent.DeploymentSettings.SecureAccess = module.ProntoProperties.ProntoRemoteAgentModule.SecureAccess;
                        remoteAgent.DeploymentSettings.ValidationCode = module.ProntoProperties.ProntoRemoteAgentModule.ValidateCode ?? "";
                        remoteAgent.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                        remoteAgent.DeploymentSettings.AccessPhoneNumber = module.ProntoProperties.ProntoRemoteAgentModule.AccessPhoneNumber ?? "";
                        ProjectDeployment remoteAgentPD;
                        // A PairedRemoteOutbound of 0 means no partner exists yet. The first save
                        // creates the outbound deployment under module.Name plus
                        // RemoteOutboundAgentSuffixName and stores its id; later saves load the
                        // existing partner.
                        if (remoteAgent.DeploymentSettings.PairedRemoteOutbound == 0)
                        {
                            var name = $"{module.Name}{RemoteOutboundAgentSuffixName}";
                            remoteAgentPD = remoteAgent.ProjectContainer.ProntoProjects.AddProjectDeployment((uint)ProntoModuleType.RemoteAgentOutbound, name);
                            remoteAgent.DeploymentSettings.PairedRemoteOutbound = remoteAgentPD.ID;
                        }
                        else
                        {
                            remoteAgentPD = remoteAgent.ProjectContainer.ProntoProjects.GetDeployment(remoteAgent.DeploymentSettings.PairedRemoteOutbound);
                        }
                        if (remoteAgentPD != null)
                        {
                            // The outbound side copies the server, messages, validation code, ANI,
                            // phone template and line groups. It points back to this module
                            // through PairedRemoteInbound.
                            RemoteAgentOutbound rao = (RemoteAgentOutbound)remoteAgentPD;
                            var r_o_settings = rao.DeploymentSettings;
                            r_o_settings.ProntoNo = ExtractServerNumber(module.ProntoProperties.ProntoName.Contains(TorriraTCPAConnectSuffix) ? TorriraTCPAConnectSuffix : ProntoserverSuffix, module.ProntoProperties.ProntoName);
                            r_o_settings.ConnectionMessage = module.ProntoProperties.ProntoRemoteAgentModule.ConnectionMessage ?? "";
                            r_o_settings.DisconnectionMessage = module.ProntoProperties.ProntoRemoteAgentModule.DisconnectionMessage ?? "";
                            r_o_settings.ValidationCode = module.ProntoProperties.ProntoRemoteAgentModule.ValidateCode ?? "";
                            r_o_settings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                            r_o_settings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                            r_o_settings.PairedRemoteInbound = (uint)module.Id;
                            r_o_settings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                            // The partner is saved here by its own id; the remote agent itself is
                            // saved later with the rest.
                            systemContainer.ProntoProjects.SaveProjectDeployments((int)remoteAgentPD.ID);
                        }

                        break;

                    case ProntoModuleType.Expert:
                        var expert = (Expert)prontoSystemModuleDeployment;
                        expert.DeploymentSettings.ProntoNo = ExtractServerNumber(module.ProntoProperties.ProntoName.Contains(TorriraTCPAConnectSuffix) ? TorriraTCPAConnectSuffix : ProntoserverSuffix, module.ProntoProperties.ProntoName);
                        expert.DeploymentSettings.MaxAgents = module.ProntoProperties.MaxAgents;
                        expert.DeploymentSettings.MaxLines = module.ProntoProperties.MaxLines;
                        expert.DeploymentSettings.ANI = module.ProntoProperties.OriginatingPhoneNumber ?? "";
                        expert.DeploymentSettings.GlobalDNCList = module.ProntoProperties.ProntoExpertModule.UseGlobalDoNotCallList;
                        expert.DeploymentSettings.PhoneTemplateId = module.ProntoProperties.PhoneTemplateId;
                        expert.DeploymentSettings.ExpertProjectId = module.ProntoProperties.ProntoExpertModule.ExpertProjectId;
                        expert.DeploymentSettings.LineGroup = ToLineGroupsSettings(module.ProntoProperties.LineGroup);
                        break;
                }

                if (!isNew)
                {
                    //Update Name
                    uint result = dirSrv.SetItemName((uint)module.Id, module.Name);
                    if (result != 0)
                    {
                        throw new Exception(dirSrv.GetErrorDescription(result));
                    }
                }

                // Only Blend and Expert modules store monitored projects.
                if (module.ProntoModuleType == ProntoModuleType.Blend || module.ProntoModuleType == ProntoModuleType.Expert)
                {
                    prontoSystemModuleDeployment.MonitoringProjectIds = module.ProntoProperties.ProjectsToMonitor.ToList();
                    prontoSystemModuleDeployment.SaveMonitoringProjects();
                }

                systemContainer.ProntoProjects.SaveProjectDeployments(module.Id);
                // As in SaveProntoChanges, the diff uses the aliases stored for the module after
                // the save.
                if (prontoSystemModuleDeployment is IUserContainer)
                {
                    var currentUcAliases = systemContainer.GetDirectoryServerClient().GetProjectAliasesReferences((uint)module.Id);
                    (prontoSystemModuleDeployment as IUserContainer)?.UserContainer.UpdateUsers(GetModuleUserUpdate(currentUcAliases, module.ProntoProperties.UsersOrGroups));
                }

                return module.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// System-group counterpart of SaveProntoInterviewersChanges. The deployment is always
        /// taken from the system Pronto collection. For the seven listed types, the transfer
        /// settings are erased and rebuilt even when no assignments were sent, which leaves both
        /// lists empty in that case.
        /// </summary>
        public static int SaveSystemModulesInterviewersChanges(int userId, DirectoryServerClient dirSrv, ProntoModuleInterviewers module)
        {
            ProntoModule prontoSystemModuleDeployment = null;
            var systemContainer = new SystemProjectGroup(dirSrv);
            prontoSystemModuleDeployment = (ProntoModule)systemContainer.ProntoProjects.GetDeployment((uint)module.Id);
            // The deployment must implement IUserContainer, since its agent settings are reached
            // through that cast.
            var userContainerSettings = ((IUserContainer)prontoSystemModuleDeployment).UserContainer.AgentSettings;
            userContainerSettings.Call.UnrestrainedUserDialing = module.UnrestrainedUserDialing;
            userContainerSettings.Advanced.Advanced = module.Advanced;

            userContainerSettings.Advanced.UnrestrainedUserDialing = module.UnrestrainedUserDialing;
            userContainerSettings.Advanced.Conference = module.Conference;
            userContainerSettings.Advanced.Transfer = module.Transfer;
            userContainerSettings.Advanced.SentDtmf = module.SentDtmf;
            userContainerSettings.Advanced.OnHoldSoundFile = module.OnHoldSoundFile ?? "";
            userContainerSettings.Advanced.OnHoldSoundFileFormat = module.OnHoldSoundFileFormat ?? "";

            userContainerSettings.RecodingPlaying.Recording = true;
            userContainerSettings.RecodingPlaying.RecordFormat = module.ProjectSoundFileFormat ?? "";
            switch (module.ProntoModuleType)
            {
                case ProntoModuleType.Predictive:
                case ProntoModuleType.Preview:
                case ProntoModuleType.Manual:
                case ProntoModuleType.NonPredictive:
                case ProntoModuleType.Hybrid:
                case ProntoModuleType.Expert:
                case ProntoModuleType.Blend:
                    var transferline = new SortedListEx();
                    var advtransferphone = new SortedListEx();
                    int index = 0;
                    if (module.AdvancedLinesAssignment != null && module.AdvancedLinesAssignment.Any())
                    {
                        foreach (var obj in module.AdvancedLinesAssignment)
                        {
                            transferline.Add(string.Format(TransferLineKey, index), obj.AdvancedTransferLine);
                            advtransferphone.Add(string.Format(TransferPhoneKey, index++), obj.AdvancedPhonNumber);
                        }
                    }
                    userContainerSettings.EraseSettings(dirSrv, (uint)module.Id, 10001, AdvanceTransferPhoneNo, AdvanceTransferLine);
                    userContainerSettings.Advanced.TransferLine = transferline;
                    userContainerSettings.Advanced.TransferPhone = advtransferphone;
                    break;
            }

            userContainerSettings.SaveSettings(dirSrv, prontoSystemModuleDeployment.ID);
            return module.Id;
        }

        /// <summary>
        /// Expands the sparse list of line groups into ten fixed slots, indexes 0 to 9, each with
        /// four "1" or "0" flags. A slot with no matching group gets "0" for all four. A group
        /// whose Index is outside 0 to 9 is ignored, and if two groups share an index the first
        /// wins. Example: a single group with Index 2 and only Advanced set gives Advanced slot 2
        /// "1" and every other entry "0". lineGroups must not be null.
        /// </summary>
        private static LineGroupSettings ToLineGroupsSettings(this IEnumerable<LineGroups> lineGroups)
        {
            var lineGroupSettings = new LineGroupSettings();
            var advanced = new SortedListEx();
            var autoDial = new SortedListEx();
            var inbound = new SortedListEx();
            var previewCall = new SortedListEx();
            for (int index = 0; index < 10; index++)
            {
                var advancedValue = "0";
                var autoDialValue = "0";
                var inboundValue = "0";
                var previewCallValue = "0";

                var lg = lineGroups.FirstOrDefault(g => g.Index == index);
                if (lg != null)
                {
                    advancedValue = lg.Advanced ? "1" : "0";
                    autoDialValue = lg.AutoDial ? "1" : "0";
                    inboundValue = lg.Inbound ? "1" : "0";
                    previewCallValue = lg.PreviewCall ? "1" : "0";
                }

                // Entry keys are generated by the settings object for each line type and slot
                // rather than built here.
                advanced.Add(lineGroupSettings.CreateNewSettingEntryKey(LineType.Advanced, index), advancedValue);
                autoDial.Add(lineGroupSettings.CreateNewSettingEntryKey(LineType.Autodial, index), autoDialValue);
                inbound.Add(lineGroupSettings.CreateNewSettingEntryKey(LineType.Inbound, index), inboundValue);
                previewCall.Add(lineGroupSettings.CreateNewSettingEntryKey(LineType.PreviewCall, index), previewCallValue);
            }
            lineGroupSettings.Advanced = new LineGroupAdvanced(advanced);
            lineGroupSettings.AutoDial = new LineGroupAutoDial(autoDial);
            lineGroupSettings.Inbound = new LineGroupInbound(inbound);
            lineGroupSettings.PreviewCall = new LineGroupPreviewCall(previewCall);
            return lineGroupSettings;
        }

        /// <summary>
        /// Builds the table the IVR deployment settings take, with one row per script in DNIS,
        /// name, max-lines order. Scripts with a null or empty ScriptName are skipped, so the table
        /// can have no rows.
        /// </summary>
        private static System.Data.DataTable ToDataTable(this IEnumerable<IvrScripts> ivrScripts)
        {
            var dataTable = new System.Data.DataTable("IVR Script Table");
            dataTable.Columns.AddRange(new[]
                                           {
                                               new System.Data.DataColumn(IvrDnisKey, typeof(string)),
                                               new System.Data.DataColumn(IvrScriptNameKey, typeof(string)),
                                               new System.Data.DataColumn(IvrMaxLinesKey, typeof(uint)),
                                           });

            foreach (var ivrScript in ivrScripts.Where(ivrScript => !string.IsNullOrEmpty(ivrScript.ScriptName)))
            {
                dataTable.Rows.Add(ivrScript.Dnis, ivrScript.ScriptName, ivrScript.MaxLines);
            }

            return dataTable;
        }

        /// <summary>
        /// Registers a new quota synchronization task with the integration service and returns the
        /// id CreateTask gives back. The project id, module id and an ExecutionInterval of 60 are
        /// serialized to JSON as the task parameters. The task starts Idle and is recorded as
        /// created by userId.
        /// </summary>
        private static int CreateQuotasSynchronizationTask(int projectId, int userId, int moduleId)
        {
            QuotasSynchronizationSettings quotasSynchronizationSettings = new QuotasSynchronizationSettings()
            {
                ExecutionInterval = 60,
                ProjectId = projectId,
                ModuleId = moduleId,
            };

            IntegrationServiceDataManager dm = new IntegrationServiceDataManager();
            return dm.CreateTask(new IntegrationTaskDTO()
            {
                Type = TaskType.QuotasSynchronization,
                ProxyType = Torrira.Service.IntegrationService.Proxies.ProxyType.CommunicationCenter,
                Status = TaskStatus.Idle,
                ProjectId = projectId,
                Parameters = JsonConvert.SerializeObject(quotasSynchronizationSettings),
                CreatedBy = userId
            });
        }

        /// <summary>
        /// Reads the stored appearance properties of a deployment. Each row of the first table
        /// becomes a PropertyName to PropertyValue entry. With at least one row, the settings are
        /// built from those entries and the deployment; otherwise a default AppearanceSettings is
        /// returned.
        /// </summary>
        public static AppearanceSettings LoadAppearanceSettings(int projectId, ProjectDeployment projectDeployment)
        {
            var dataSet = new AppearanceManager().Read((int)projectDeployment.ID, projectId);
            var projectProperties = new SortedListEx();
            foreach (System.Data.DataRow p in dataSet.Tables[0].Rows)
            {
                projectProperties.Add(p["PropertyName"], p["PropertyValue"]);
            }
            if (projectProperties.Count > 0)
            {
                return new AppearanceSettings(projectProperties, projectDeployment);
            }
            return new AppearanceSettings();
        }

        /// <summary>
        /// Gets the name of the phone template.
        /// </summary>
        /// <param name="phoneTemplateId">The phone template id.</param>
        public static string GetPhoneTemplate(int phoneTemplateId)
        {
            // Looks the template up on the system directory server. A found template gives its
            // name. A missing template with a positive id gives the id in parentheses, so 42 gives
            // "(42)". Zero or a negative id gives an empty string.
            var pt = DirectoryServerService.Instance.GetSystemDirectoryServer().GetItem((uint)phoneTemplateId);
            if (pt != null)
            {
                return pt.Name;
            }

            if (phoneTemplateId > 0)
                return "(" + phoneTemplateId + ")";

            return "";
        }

        /// <summary>
        /// Gets the pronto id.
        /// </summary>
        /// <param name="prontoNo">The pronto no.</param>
        public static uint GetProntoId(int prontoNo)
        {
            // Stays 0 when the system directory server, its list or a matching row is missing.
            uint prontoId = 0;
            var dirSrv = DirectoryServerService.Instance.GetSystemDirectoryServer();
            if (dirSrv != null)
            {
                var pt = dirSrv.GetDataListFromItemID(dirSrv.GetBaseItemId((uint)DirSrvCDLL.BaseItemId.PrivateItemContainer), 7, 10003, false).GetDataTable();
                if (pt != null)
                {
                    // The :00 format pads to two digits, so 3 is searched as "ProntoServer03" or
                    // "TorriraTCPAConnect03". The ID clause also lets a caller pass an item id
                    // instead of a server number. Only the first matching row is used.
                    var filterExpression = $"Name = '{ProntoserverSuffix}{prontoNo:00}' OR Name = '{TorriraTCPAConnectSuffix}{prontoNo:00}' OR ID = {prontoNo}";
                    var foundRow = pt.Select(filterExpression);
                    if (foundRow.Length > 0)
                    {
                        // The ID value is unboxed to uint, so the table must hold that column as
                        // uint.
                        prontoId = (uint)foundRow[0]["ID"];
                    }
                }
            }
            return prontoId;
        }

        /// <summary>
        /// Unlike ExtractServerNumber, this removes the suffix text wherever it occurs and tries
        /// both suffixes in turn. For example, "TorriraTCPAConnect07" gives 7 and "ProntoServer12"
        /// gives 12. Blank input, or text that still will not parse, gives 0.
        /// </summary>
        public static int ExtractProntoNumber(string value)
        {
            // Whitespace-only input returns 0 here, while ExtractServerNumber checks only for null
            // or empty.
            if (string.IsNullOrWhiteSpace(value))
                return 0;
            int prontoNo;
            // A bare number such as "12" parses on the first attempt and returns 12.
            if (int.TryParse(value.Replace(TorriraTCPAConnectSuffix, ""), out prontoNo))
                return prontoNo;
            if (int.TryParse(value.Replace(ProntoserverSuffix, ""), out prontoNo))
                return prontoNo;
            return 0;
        }

        /// <summary>
        /// Gets the name of the pronto.
        /// </summary>
        /// <param name="prontoId">The pronto id.</param>
        public static string GetProntoName(int prontoId)
        {
            // Unlike GetProntoId, this matches by padded name only, not by ID. 3 finds
            // "ProntoServer03" or the TCPA connect name ending in 03, whichever row comes first.
            // Returns an empty string when nothing matches or the server or list is unavailable.
            var prontoName = "";
            var dirSrv = DirectoryServerService.Instance.GetSystemDirectoryServer();
            if (dirSrv != null)
            {
                var pt = dirSrv.GetDataListFromItemID(dirSrv.GetBaseItemId((uint)DirSrvCDLL.BaseItemId.PrivateItemContainer), 7, 10003, false).GetDataTable();
                if (pt != null)
                {
                    var filterExpression = $"Name = '{ProntoserverSuffix}{prontoId:00}' OR Name = '{TorriraTCPAConnectSuffix}{prontoId:00}'";
                    var foundRow = pt.Select(filterExpression);
                    if (foundRow.Length > 0)
                    {
                        prontoName = (string)foundRow[0]["Name"];
                    }
                }
            }
            return prontoName;
        }

        public static string GetProntoName(ProntoModule deployment)
        {
            // When GetSettings returns null, prontoNo stays 0 and the lookup searches for names
            // ending in 00.
            var settings = deployment.GetSettings();
            int prontoNo = 0;
            if (settings != null)
            {
                prontoNo = settings["ProntoNo", 0];
            }
            return GetProntoName(prontoNo);
        }

        /// <summary>
        /// Gets the name of the ivrmm server.
        /// </summary>
        /// <param name="ivrmmServerId">The ivrmm server id.</param>
        public static string GetIvrmmServerName(int ivrmmServerId)
        {
            // Matches either the item ID or the padded IvrmmServer name, so 2 finds ID 2 or
            // "IvrmmServer02", and the first row found wins. Numbers of three or more digits are
            // formatted without padding, so 123 is searched as "IvrmmServer123".
            var ivrmmServerName = "";
            var dirSrv = DirectoryServerService.Instance.GetSystemDirectoryServer();
            if (dirSrv != null)
            {
                // The IVRMM server list comes from its own directory call, not from the private
                // item container.
                var pt = dirSrv.GetIvrmmServers().GetDataTable();

                if (pt != null)
                {
                    var filterExpression = $"ID = {ivrmmServerId} OR Name = '{IvrmmserverSuffix}{ivrmmServerId:00}'";
                    var foundRow = pt.Select(filterExpression);
                    if (foundRow.Length > 0)
                    {
                        ivrmmServerName = (string)foundRow[0]["Name"];
                    }
                }
            }
            return ivrmmServerName;
        }

        /// <summary>
        /// Gets the name of the number server.
        /// </summary>
        /// <param name="numberServerNo">The number server id.</param>
        public static string GetNumberServerName(int numberServerNo)
        {
            // Uses the same lookup as GetIvrmmServerName on a list read from the private item
            // container: ID or padded NumberServer name, so 7 matches ID 7 or "NumberServer07".
            // Returns an empty string when nothing is found.
            var numberServerName = "";
            var dirSrv = DirectoryServerService.Instance.GetSystemDirectoryServer();
            if (dirSrv != null)
            {
                var numberServerContainer = dirSrv.GetBaseItemId((uint)DirSrvCDLL.BaseItemId.PrivateItemContainer);
                var pt = dirSrv.GetDataListFromItemID(numberServerContainer, 7, 10006, false).GetDataTable();

                if (pt != null)
                {
                    var filterExpression = $"ID = {numberServerNo} OR Name = '{NumberserverSuffix}{numberServerNo:00}'";
                    var foundRow = pt.Select(filterExpression);
                    if (foundRow.Length > 0)
                    {
                        numberServerName = (string)foundRow[0]["Name"];
                    }
                }
            }
            return numberServerName;
        }

        /// <summary>
        /// Gets the name of the cati project.
        /// </summary>
        /// <param name="catiProjectId">The cati project id.</param>
        /// <param name="projectId">The cati project. Cati projects are in belongs to a standard torrira project. Therefore cati projects cannot fetch from services directly.
        /// This information needs to be supplied in the projectid parameter.</param>
        public static string GetCatiProjectName(int catiProjectId, int projectId)
        {
            // Loads the deployment with the CATI kind from the given project's container. The name
            // is returned only when the result is a ProjectDeploymentCATI; otherwise the result is
            // an empty string.
            var dirSrv = DirectoryServerService.Instance.GetSystemDirectoryServer();
            if (dirSrv != null)
            {
                var projectContainer = new ProjectContainer(dirSrv, (uint)projectId);
                var deployment = ProjectDeploymentFactory.LoadProjectDeployment(projectContainer, (uint)ProjectKind.CatiProject, (uint)catiProjectId);
                if (deployment is ProjectDeploymentCATI)
                {
                    return deployment.Name;
                }
            }
            return "";
        }

        /// <summary>
        /// Gets the name of the expert module.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="dirSrv">The directory server.</param>
        public static string GetExpertModuleName(uint moduleId, DirectoryServerClient dirSrv)
        {
            // Searches the system group's Pronto collection. An empty string comes back when that
            // collection is null or the id is not an Expert module.
            var systemContainer = new SystemProjectGroup(dirSrv);
            if (systemContainer.ProntoProjects == null)
            {
                return "";
            }
            var projectDeployment = systemContainer.ProntoProjects.GetDeployment(moduleId);
            if (projectDeployment is Expert)
            {
                return projectDeployment.Name;
            }
            return "";
        }

        /// <summary>
        /// Gets the name of the remote agent module.
        /// </summary>
        /// <param name="moduleId">The module id.</param>
        /// <param name="dirSrv">The directory server.</param>
        public static string GetRemoteAgentModuleName(uint moduleId, DirectoryServerClient dirSrv)
        {
            // Same search as GetExpertModuleName, but only a RemoteAgent deployment yields its
            // name.
            var systemContainer = new SystemProjectGroup(dirSrv);
            if (systemContainer.ProntoProjects == null)
            {
                return "";
            }
            var projectDeployment = systemContainer.ProntoProjects.GetDeployment(moduleId);
            if (projectDeployment is RemoteAgent)
            {
                return projectDeployment.Name;
            }
            return "";
        }

        public static string GetAssociatedProntoModuleName(uint moduleId, DirectoryServerClient dirSrv)
        {
            // Returns the name of any item with that id, whatever its kind, and an empty string
            // when the item is missing.
            var systemModule = dirSrv.GetItem(moduleId);
            if (systemModule != null)
            {
                return systemModule.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the name of the associated acd project.
        /// </summary>
        /// <param name="deployment">The deployment.</param>
        /// <param name="projectId">The project id.</param>
        public static string GetAssociatedAcdProjectName(ProjectDeployment deployment, int projectId)
        {
            // Loads the AcdManualDailing kind when the given deployment's Kind is 1008, and
            // AcdDailing otherwise. The name is returned only when the loaded object is an ACD.
            ProjectDeployment acdProject = ProjectDeploymentFactory.LoadProjectDeployment(deployment.ProjectContainer, deployment.Kind == 1008 ? (uint)ProjectKind.AcdManualDailing : (uint)ProjectKind.AcdDailing, (uint)projectId);
            if (acdProject is ACD)
            {
                return acdProject.Name;
            }
            return "";
        }

        /// <summary>
        /// Gets the name of the questionnaire.
        /// </summary>
        /// <param name="dirSrv">The directory server.</param>
        /// <param name="questionnaireId">The questionnaire id.</param>
        public static string GetQuestionnaireName(DirectoryServerClient dirSrv, int questionnaireId)
        {
            // A missing questionnaire and one with an empty name both give an empty string.
            var quest = dirSrv.GetQuestionnaire((uint)questionnaireId);
            if (quest != null && !string.IsNullOrEmpty(quest.Name))
            {
                return quest.Name;
            }
            return "";
        }

        /// <summary>
        /// Applies a state to the case server of an auto-dial project module, not to the module
        /// item itself. The module's kind decides which collection of the project's container is
        /// searched, checked in the order ACD, AcdManual, Pronto, Manual. Modules of other kinds,
        /// and deployments that do not implement IAutoDialModule, are left unchanged.
        /// </summary>
        public static void UpdateProntoModuleStatus(DirectoryServerClient dirSrv, int projectId, int moduleId, DirSrvCDLL.ItemState state)
        {
            // The module is read by its own id; projectId only selects the container that is
            // searched.
            var project = dirSrv.GetProject((uint)moduleId);

            ProjectMode projectMode = null;
            if (project.HasKind((uint)ProjectKind.AcdDailing))
            {
                projectMode = (new ProjectContainer(dirSrv, (uint)projectId)).ACDProjects;
            }
            else if (project.HasKind((uint)ProjectKind.AcdManualDailing))
            {
                projectMode = (new ProjectContainer(dirSrv, (uint)projectId)).AcdManualProjects;
            }
            else if (project.HasKind((uint)ProjectKind.ProntoProject))
            {
                projectMode = (new ProjectContainer(dirSrv, (uint)projectId)).ProntoProjects;
            }
            else if (project.HasKind((uint)ProjectKind.ManualProject))
            {
                projectMode = (new ProjectContainer(dirSrv, (uint)projectId)).ManualProjects;
            }

            if (projectMode != null)
            {
                var deployment = projectMode.GetDeployment((uint)moduleId);
                if (deployment is IAutoDialModule)
                {
                    dirSrv.SetItemState(((IAutoDialModule)deployment).CaseServerId, state);
                }
            }
        }

        /// <summary>
        /// Acts only on Pronto-kind system items whose page type is RemoteAgent. The state is
        /// applied to the paired outbound deployment when one exists, meaning its id is above 0.
        /// The remote agent item's own state is not changed here, and other module types are
        /// ignored.
        /// </summary>
        public static void UpdateSystemModuleStatus(DirectoryServerClient dirSrv, int moduleId, DirSrvCDLL.ItemState state)
        {
            var project = dirSrv.GetItem((uint)moduleId);
            if (project.HasKind((uint)ProjectKind.ProntoProject) && dirSrv.GetItemPageType((uint)moduleId, (uint)ProjectKind.ProntoProject) == (uint)ProntoModuleType.RemoteAgent)
            {
                // The deployment is loaded from the system group with the item's first kind,
                // GetKind(0).
                var remoteAgent = ProjectDeploymentFactory.LoadProjectDeployment(new SystemProjectGroup(dirSrv), project.GetKind(0), (uint)moduleId) as RemoteAgent;
                if (remoteAgent != null && remoteAgent.DeploymentSettings.PairedRemoteOutbound > 0)
                {
                    dirSrv.SetItemState(remoteAgent.DeploymentSettings.PairedRemoteOutbound, state);
                }
            }
        }

        /// <summary>
        /// Collects the project's modules of the kinds its enabled features allow. Each enabled
        /// flag adds kind and type filters, with an empty type array for manual dialing and Pronto,
        /// and all filters go to one GetObjectsAdvanced call. When no feature is enabled, no query
        /// is made and null is returned rather than an empty list.
        /// </summary>
        public static Torrira.Common.Collections.IVoxDataList GetProjectModules(DirectoryServerClient dirSrv, int projectId)
        {
            Torrira.Common.Collections.IVoxDataList modulesList = null;
            var ik = new List<DirectoryServerClient.ItemKind>();
            //checking project's configuration
            var projectContainer = new ProjectContainer(dirSrv, (uint)projectId);
            if (projectContainer.EnableA4S)
            {
                ik.Add(new DirectoryServerClient.ItemKind { _kind = 1007, _types = new uint[] { 5 } });
            }
            if (projectContainer.EnableCAPI)
            {
                ik.Add(new DirectoryServerClient.ItemKind { _kind = 1005, _types = new uint[] { 1 } });
            }

            if (projectContainer.EnableCATI)
            {
                ik.Add(new DirectoryServerClient.ItemKind { _kind = 1002, _types = new uint[] { 2 } });
            }

            if (projectContainer.EnableCAWI)
            {
                ik.Add(new DirectoryServerClient.ItemKind { _kind = 1002, _types = new uint[] { 1 } });
            }

            if (projectContainer.EnableManualDialing)
            {
                ik.Add(new DirectoryServerClient.ItemKind { _kind = 1008, _types = new uint[] { } });
                ik.Add(new DirectoryServerClient.ItemKind { _kind = 1009, _types = new uint[] { } });
            }

            if (projectContainer.EnablePronto)
            {
                ik.Add(new DirectoryServerClient.ItemKind { _kind = 1001, _types = new uint[] { } });
                ik.Add(new DirectoryServerClient.ItemKind { _kind = 1003, _types = new uint[] { } });
            }

            if (ik.Count > 0)
                modulesList = dirSrv.GetObjectsAdvanced((uint)projectId, new uint[] { 2 }, ik.ToArray(), new uint[] { }, string.Empty, string.Empty, false);

            return modulesList;
        }

        public static int GetProjectModulesCount(DirectoryServerClient dirSrv, int projectId)
        {
            // A null result from GetProjectModules counts as 0 modules.
            var modulesList = GetProjectModules(dirSrv, projectId);
            int count = 0;
            if (modulesList != null)
                count = modulesList.RowCount();
            return count;
        }
    }
}
