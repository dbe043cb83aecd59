/*
 * Converts Directory Server data into the API's module models. Three Convert overloads walk
 * DataTable rows or a deployment collection and produce lightweight Module or DashBoardModule
 * records. For each row they ask the DirectoryServerClient for parent names, deployment labels,
 * survey URLs and telephony server names. Convert(ProjectDeployment) builds a full Module by
 * testing the deployment's runtime type and handing off to the settings-specific Convert
 * overloads, and the Pronto overload in turn calls GetLineGroupSettings and ModulesHelper lookups.
 * ConvertToInterviewers and ConvertToAdvanced build separate Pronto views, and the first uses
 * GetAdvancedLinesAssignment to match agent transfer lines to the server's line groups.
 */
using CommandCenter.API.Definition.Projects;
using CommandCenter.API.Enums;
using DirectoryServer;
using DirectoryServer.ProjectManagement;
using DirectoryServer.ProjectManagement.Module;
using DirectoryServer.ProjectManagement.Module.Pronto;
using DirectoryServer.ProjectManagement.Module.System;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torrira.Common.Collections;
using Pronto = DirectoryServer.ProjectManagement.Module.Pronto;
using SystemModule = DirectoryServer.ProjectManagement.Module.System;
using ProntoModule = CommandCenter.API.Definition.Projects.ProntoModule;

namespace CommandCenter.WebAPI.Converters
{
    /// <summary>
    /// Every member shown here is static, so callers use the converter without creating an
    /// instance.
    /// </summary>
    public class ModulesConverter : DataTableConverter
    {
        /// <summary>
        /// Maps each row of a module listing to a DashBoardModule with only id, parent id, name and
        /// status. Because this is an iterator, no row is read until the caller enumerates the
        /// result, and each enumeration reads the table again.
        /// </summary>
        public static IEnumerable<DashBoardModule> Convert(DataTable dt)
        {
            foreach (DataRow r in dt.Rows)
            {
                // The Id and ParentId columns must hold uint values, since Field<uint> throws
                // InvalidCastException for DBNull or another stored type. In an unchecked context,
                // the cast to int turns values above int.MaxValue into negative numbers.
                var dashBoardModule = new DashBoardModule
                {
                    Id = (int)r.Field<uint>("Id"),
                    ParentId = (int)(r.Field<uint>("ParentId")),
                    Name = r.Field<string>("Name"),
                    Status = r.Field<int>("Status")
                };
                yield return dashBoardModule;
            }
        }
        /// <summary>
        /// Builds a Module for each row and fills it in from the directory server: the parent name,
        /// a deployment label from GetProjectType, a display kind from GetProjectKind, and extras
        /// that depend on the type. Each row costs several server calls, all made lazily as the
        /// result is enumerated.
        /// </summary>
        public static IEnumerable<Module> Convert(DataTable dt, DirectoryServerClient dsc)
        {
            foreach (DataRow r in dt.Rows)
            {
                // The parent id is read once as uint so it can serve both the GetItem lookup and,
                // cast to int, the ParentId field.
                uint parentId = r.Field<uint>("ParentId");
                // When the server returns no item for the parent id, the null-conditional leaves
                // ParentName null instead of throwing.
                var parentName = dsc.GetItem(parentId)?.Name;
                // GetProjectType and GetProjectKind each fetch the page-kind list for the same id
                // separately, so building one module makes two such calls.
                var module = new Module
                {
                    Id = (int)r.Field<uint>("Id"),
                    ParentId = (int)parentId,
                    Name = r.Field<string>("Name"),
                    ParentName = parentName,
                    Status = r.Field<int>("Status"),
                    DeploymentType = GetProjectType(r.Field<uint>("Id"), dsc),
                    DisplayModuleType = GetProjectKind(r.Field<uint>("Id"), dsc)
                };
                // The extras depend on module.Type: web survey links for CATI and CAWI, telephony
                // details for the Pronto family, and A4S properties for A4S. Any other type gets
                // none of them.
                switch (module.Type)
                {
                    case ModuleType.CATI:
                    case ModuleType.CAWI:
                        // GetWebProjectURL is called with false for the live link and with true
                        // for the test link.
                        module.SurveyURL = dsc.GetWebProjectURL((uint)module.Id, false);
                        module.TestSurveyURL = dsc.GetWebProjectURL((uint)module.Id, true);
                        break;
                    // Pronto, ACD, AcdManual and Manual modules share this path, and each resolves
                    // a Pronto number and a telephony server name.
                    case ModuleType.Pronto:
                    case ModuleType.ACD:
                    case ModuleType.AcdManual:
                    case ModuleType.Manual:
                        // ProntoNo comes from the item's page 1001 properties and falls back to 0
                        // when absent. The group list under base item 1 is then filtered with
                        // "System.ProntoNo=<n>"; for example, prontoNo 3 gives
                        // "System.ProntoNo=3".
                        int prontoNo = dsc.GetItemPageProperties((uint)module.Id, 1001).GetIntValue("ProntoNo", 0);
                        uint prontoLineId = dsc.GetBaseItemId(1);
                        var line = dsc.GetGroupListItemDescBy(prontoLineId, 7U, 10003U, 0U, $"System.ProntoNo={prontoNo}", false);
                        // Only the first matching row's Name is used. With no match,
                        // TelephonyServer keeps its prior value and ProntoName below copies that
                        // value.
                        if (line.RowCount() > 0)
                        {
                            module.TelephonyServer = line.GetRowStringValue(0, "Name");
                        }
                        // ProntoName mirrors TelephonyServer, so both fields report the same name
                        // found above.
                        module.ProntoProperties = new ProntoModule { ProntoNo = prontoNo, ProntoName = module.TelephonyServer };
                        break;
                    case ModuleType.A4S:
                        // A4S properties come from page 1007 of the item and go through
                        // ConvertToA4S, which fills only SurveyId and LastSynchronization.
                        module.A4SProperties = Converters.ModulesConverter.ConvertToA4S(dsc.GetItemPageProperties((uint)module.Id, 1007));
                        break;
                }
                yield return module;
            }
        }

        /// <summary>
        /// Returns a label for a module's deployment type by checking which page kinds the item
        /// has, then the page type of that kind. Kind 1001 is checked first, and if its page type
        /// has no label here, the method falls through to the later checks instead of returning.
        /// For example, kinds {1001} with page type 14 return "Hybrid", while page type 9 ends at
        /// "unknown".
        /// </summary>
        static string GetProjectType(uint moduleId,DirectoryServerClient dsc)
        {
            var pageKinds = dsc.GetItemPageKindList(moduleId);
            if (pageKinds.HasKind(1001))
            {
                var result = dsc.GetItemPageType(moduleId, 1001);
                switch (result)
                {
                    case 1:
                        return "Predictive";
                    case 2:
                        return "Non Predictive";
                    case 3:
                        return "Preview";
                    case 14:
                        return "Hybrid";
                    case 4:
                        return "Expert";
                    case 5:
                        return "Remote Agent";
                    case 6:
                        return "IVR";
                    case 7:
                        return "Blend";
                    case 8:
                        return "Supervisor";
                    case 11:
                        return "IVR MM Outbound";
                    case 12:
                        return "IVR MM Inbound";
                }
            }
            // This is a plain if, not else-if, so it runs even after the 1001 block found no
            // match. The else-if chain below is reached only when kind 1008 is absent. For
            // example, kinds {1008,1002} with a 1008 page type of 1 skip the 1002 check and return
            // "unknown".
            if (pageKinds.HasKind(1008))
            {
                var result = dsc.GetItemPageType(moduleId, 1008);
                switch (result)
                {
                    case 6:
                        return "IVR";
                    case 12:
                        return "IVR MM Inbound";
                    case 15:
                        return "Manual";
                }
            }
            else if (pageKinds.HasKind(1002))
            {
                var result = dsc.GetItemPageType(moduleId, 1002);
                switch (result)
                {
                    case 1:
                        return "CAWI";
                    case 2:
                        return "CATI";
                }
            }
            else if (pageKinds.HasKind(1005))
            {
                var result = dsc.GetItemPageType(moduleId, 1005);
                switch (result)
                {
                    case 1:
                        return "CAPI Windows";
                    case 2:
                        return "CAPI Blackberry";
                }
            }
            else if (pageKinds.HasKind(1003) || pageKinds.HasKind(1009))
            {
                return "ACD";
            }
            else if (pageKinds.HasKind(1007))
            {
                return "A4S";
            }
            return "unknown";
        }

        /// <summary>
        /// Returns a coarser label than GetProjectType. Kind 1001 gives "Pronto" with no page-type
        /// check, 1008 or 1009 give "Manual", and the CAWI, CATI, CAPI, ACD and A4S rules follow.
        /// Order decides the result when an item has several kinds; for example, kinds {1001,1002}
        /// give "Pronto".
        /// </summary>
        static string GetProjectKind(uint moduleId, DirectoryServerClient dsc)
        {
            var pageKinds = dsc.GetItemPageKindList(moduleId);
            if (pageKinds.HasKind(1001))
                return "Pronto";
            else if (pageKinds.HasKind(1008) || pageKinds.HasKind(1009) )
                return "Manual";
            else if (pageKinds.HasKind(1002))
            {
                var result = dsc.GetItemPageType(moduleId, 1002);
                switch (result)
                {
                    case 1:
                        return "CAWI";
                    case 2:
                        return "CATI";
                }
            }
            else if (pageKinds.HasKind(1005))
            {
                var result = dsc.GetItemPageType(moduleId, 1005);
                switch (result)
                {
                    case 1:
                        return "CAPI Windows";
                    case 2:
                        return "CAPI Blackberry";
                }
            }
            else if (pageKinds.HasKind(1003) || pageKinds.HasKind(1009))
            {
                return "ACD";
            }
            else if (pageKinds.HasKind(1007))
            {
                return "A4S";
            }
            return "unknown";
        }

        /// <summary>
        /// A lighter variant for tables whose key column is named "ID" rather than "Id".
        /// DeploymentType comes from ModulesHelper.GetProjectType instead of the local helper, and
        /// ParentId and ParentName keep their defaults. Rows are read lazily, as in the overloads
        /// above.
        /// </summary>
        public static IEnumerable<Module> Convert(DataTable dt, ModuleType type, DirectoryServerClient dsc)
        {
            foreach (DataRow r in dt.Rows)
            {
                var id = r.Field<uint>("ID");
                var module = new Module
                {
                    Id = (int)id,
                    Name = r.Field<string>("Name"),
                    DeploymentType = ModulesHelper.GetProjectType(dsc, id),
                    Status = r.Field<int>("Status")
                };
                // As in the row overload above, only CATI and CAWI modules get live and test
                // survey links.
                if (module.Type == ModuleType.CATI || module.Type == ModuleType.CAWI)
                {
                    module.SurveyURL = dsc.GetWebProjectURL((uint)module.Id, false);
                    module.TestSurveyURL = dsc.GetWebProjectURL((uint)module.Id, true);
                }
                yield return module;
            }
        }

        /// <summary>
        /// Returns a deferred LINQ query, so the collection is walked and ModulesHelper is called
        /// only when the result is iterated, and again on every re-enumeration. Deployments with
        /// PageType 13 are left out, and the given type is stamped onto every module.
        /// </summary>
        public static IEnumerable<Module> Convert(ProjectDeploymentCollection projectDeploymentCollection, ModuleType type, DirectoryServerClient dsc)
        {
            // The typed range variable inserts a Cast<ProjectDeployment>(), so any element of
            // another type makes enumeration throw InvalidCastException.
            return from ProjectDeployment projectDeployment in projectDeploymentCollection
                   where projectDeployment.PageType != 13U
                   select new Module
                   {
                       // TelephonyServer is looked up only for Pronto, which also requires the
                       // deployment to be a DirectoryServer ProntoModule for the cast to succeed;
                       // other types get "". DeploymentType maps page type 7 to "Blend", 4 to
                       // "Expert", 8 to "Monitoring" and 5 to "RemoteAgent"; any other value, such
                       // as 1, gives "NonSystem".
                       Id = (int)projectDeployment.ID,
                       ParentId = (int)projectDeployment.Project.ParentID,
                       Name = projectDeployment.Name,
                       Type = type,
                       TelephonyServer = type == ModuleType.Pronto ? ModulesHelper.GetProntoName((DirectoryServer.ProjectManagement.ProntoModule)projectDeployment) : "",
                       Status = (int)projectDeployment.Project.Status,
                       DeploymentType = projectDeployment.PageType == 7U ? "Blend" : projectDeployment.PageType == 4U ? "Expert" : projectDeployment.PageType == 8U ? "Monitoring" : projectDeployment.PageType == 5U ? "RemoteAgent" : "NonSystem"
                   };
        }
        /// <summary>
        /// Builds a full Module for one deployment and picks the branch by runtime type. The CAPI,
        /// CATI, CAWI and A4S branches set Type themselves and copy settings through the matching
        /// Convert overload. Pronto-family deployments take Type from Kind and details from
        /// Convert(ProntoModule). Any other deployment returns with only the base fields, and Type
        /// keeps its default.
        /// </summary>
        public static Module Convert(ProjectDeployment deployment)
        {
            // The client comes from the deployment's own container rather than from a parameter,
            // and the survey URL lookups below use it.
            var dsc = deployment.ProjectContainer.GetDirectoryServerClient();
            var module = new Module
            {
                Id = (int)deployment.ID,
                ParentId = (int)deployment.Project.ParentID,
                Name = deployment.Name,
                ParentName = deployment.Project.Name,
                Status = (int)deployment.Project.Status
            };
            // The is-checks run in order and the first match wins, so a class deriving from two of
            // these types takes the earlier branch.
            if (deployment is ProjectDeploymentCAPI)
            {
                module.Type = ModuleType.CAPI;
                var dep = (ProjectDeploymentCAPI)deployment;
                var settings = dep.DeploymentSettings;
                // Overload resolution picks the CAPI settings overload from the static type.
                // UsersOrGroups is then set to the deployment's aliases cast to int, through a
                // deferred Select.
                module.CAPIProperties = Convert(settings);
                module.CAPIProperties.UsersOrGroups = dep.Aliases.Select(a => (int)a);
                module.QuestionnaireId = settings.QuestionnaireId;
            }
            else if (deployment is ProjectDeploymentCATI)
            {
                module.Type = ModuleType.CATI;
                var dep = (ProjectDeploymentCATI)deployment;
                var settings = dep.DeploymentSettings;
                module.CATIProperties = Convert(settings);
                // Search questions come only from the deployment, because the CATI settings
                // overload does not set them.
                module.CATIProperties.SearchQuestions = dep.SearchQuestion.GetSearchQuestions();
                module.CATIProperties.UsersOrGroups = dep.Aliases.Select(a => (int)a);
                module.QuestionnaireId = settings.QuestionnaireId;
                module.SurveyURL = dsc.GetWebProjectURL((uint)module.Id, false);
                module.TestSurveyURL = dsc.GetWebProjectURL((uint)module.Id, true);
            }
            else if (deployment is ProjectDeploymentCAWI)
            {
                module.Type = ModuleType.CAWI;
                var settings = ((ProjectDeploymentCAWI)deployment).DeploymentSettings;
                module.CAWIProperties = Convert(settings);
                module.QuestionnaireId = settings.QuestionnaireId;
                module.SurveyURL = dsc.GetWebProjectURL((uint)module.Id, false);
                module.TestSurveyURL = dsc.GetWebProjectURL((uint)module.Id, true);
            }
            else if (deployment is ProjectDeploymentA4S)
            {
                module.Type = ModuleType.A4S;
                var settings = ((ProjectDeploymentA4S)deployment).DeploymentSettings;
                module.A4SProperties = Convert(settings);
                module.QuestionnaireId = settings.QuestionnaireId;
            }
            else if (deployment is DirectoryServer.ProjectManagement.ProntoModule)
            {
                // Kinds 1001, 1003, 1009 and 1008 map to Pronto, ACD, AcdManual and Manual; any
                // other Kind gives Unknown.
                switch (deployment.Kind)
                {
                    case 1001:
                        module.Type = ModuleType.Pronto;
                        break;
                    case 1003:
                        module.Type = ModuleType.ACD;
                        break;
                    case 1009:
                        module.Type = ModuleType.AcdManual;
                        break;
                    case 1008:
                        module.Type = ModuleType.Manual;
                        break;
                    default:
                        module.Type = ModuleType.Unknown;
                        break;
                }
                // These checks are separate ifs rather than else-if, so all of them run. If the
                // deployment matches more than one type through inheritance, the last match sets
                // ProntoModuleType, and a deployment matching none leaves it at its default.
                if (deployment is Pronto.ACD)
                {
                    module.ProntoModuleType = ProntoModuleType.ACD;
                }
                if (deployment is Pronto.Hybrid)
                {
                    module.ProntoModuleType = ProntoModuleType.Hybrid;
                }
                if (deployment is Pronto.IVR)
                {
                    module.ProntoModuleType = ProntoModuleType.IVR;
                }
                if (deployment is Pronto.IVRMMInbound)
                {
                    module.ProntoModuleType = ProntoModuleType.IVRMMInbound;
                }
                if (deployment is Pronto.IVRMMOutbound)
                {
                    module.ProntoModuleType = ProntoModuleType.IVRMMOutbound;
                }
                if (deployment is Pronto.ListCleaning)
                {
                    module.ProntoModuleType = ProntoModuleType.ListCleaning;
                }
                if (deployment is Pronto.Predictive)
                {
                    module.ProntoModuleType = ProntoModuleType.Predictive;
                }
                if (deployment is Pronto.NonPredictive)
                {
                    module.ProntoModuleType = ProntoModuleType.NonPredictive;
                }
                if (deployment is Pronto.Preview)
                {
                    module.ProntoModuleType = ProntoModuleType.Preview;
                }
                if (deployment is Pronto.Manual)
                {
                    module.ProntoModuleType = ProntoModuleType.Manual;
                }
                // The enclosing branch already tested for this type, so the cast succeeds.
                // TelephonyServer then copies the ProntoName produced here, which is filled only
                // when ProntoNo is positive.
                module.ProntoProperties = Convert((DirectoryServer.ProjectManagement.ProntoModule)deployment);
                module.TelephonyServer = module.ProntoProperties.ProntoName;
                dsc.GetGroupListItemDescByAdvanced(dsc.GetBaseItemId(1), new uint[]{7}, 10003U, new uint[0], "System.ProntoNo=" + module.ProntoProperties.ProntoNo)
                    .GetDataTable();
            }

            return module;
        }

        /// <summary>
        /// Returns the line group names defined on the Pronto server with the given id, in server
        /// order. A name's position in this list is the index used in the AdvancedLineGroup keys
        /// below.
        /// </summary>
        static List<string> GetLines(ProjectDeployment projectDeployment, int prontoId)
        {
            return projectDeployment.ProjectContainer.GetDirectoryServerClient().GetProntoServer((uint)prontoId).LineGroupName.ToList();
        }
        /// <summary>
        /// Pairs the agent settings' transfer lines and phones with the Pronto server's line
        /// groups, keeping only lines flagged as advanced for this deployment. Returns an empty
        /// list when the page type has no case here or the line group has no Advanced settings.
        /// </summary>
        static List<AdvancedLinesAssignment> GetAdvancedLinesAssignment(ProjectDeployment projectDeployment, int prontoId)
        {
            var Advanced = new List<AdvancedLinesAssignment>();
            // The deployment must implement IUserContainer; otherwise the explicit cast throws
            // InvalidCastException.
            var agentSettings = ((IUserContainer)projectDeployment).UserContainer.AgentSettings;
            DirectoryServer.ProjectManagement.LineGroupSettings lineGroup = null;
            var lines = GetLines(projectDeployment, prontoId);
            // Only page types 1, 2, 7, 3, 14, 4 and 15 supply a line group here. Each cast assumes
            // the page type matches the concrete class, and a mismatch throws
            // InvalidCastException.
            switch (projectDeployment.PageType)
            {
                case 1:
                    lineGroup = ((Pronto.Predictive)projectDeployment).DeploymentSettings.LineGroup;
                    break;
                case 2:
                    lineGroup = ((Pronto.NonPredictive)projectDeployment).DeploymentSettings.LineGroup;
                    break;
                case 7:
                    lineGroup = ((SystemModule.Blend)projectDeployment).DeploymentSettings.LineGroup;
                    break;
                case 3:
                    lineGroup = ((Pronto.Preview)projectDeployment).DeploymentSettings.LineGroup;
                    break;
                case 14:
                    lineGroup = ((Pronto.Hybrid)projectDeployment).DeploymentSettings.LineGroup;
                    break;
                case 4:
                    lineGroup = ((SystemModule.Expert)projectDeployment).DeploymentSettings.LineGroup;
                    break;
                case 15:
                    lineGroup = ((Pronto.Manual)projectDeployment).DeploymentSettings.LineGroup;
                    break;
            }
            // For an unlisted page type, lineGroup stays null and the method returns the empty
            // list before reading any transfer lines.
            if (lineGroup == null || lineGroup.Advanced == null)
            {
                return Advanced;
            }
            var values = lineGroup.Advanced.Values;
            // Transfer lines and phones come from the agent settings of the deployment's user
            // container, not from the line group.
            var transferLine = agentSettings.Advanced.TransferLine;
            var transferPhone = agentSettings.Advanced.TransferPhone;
            // TransferLine and TransferPhone are read with the same index i, so TransferPhone
            // needs at least as many entries as TransferLine.
            for (int i = 0; i < transferLine.Count; i++)
            {
                string line = transferLine.GetByIndex(i).ToString();
                // Transfer lines that do not appear among the server's line group names are
                // skipped.
                if (lines.IndexOf(line) >= 0)
                {
                    // The key is "AdvancedLineGroup[n]", where n is the line's position in the
                    // server list. A line is skipped when that entry is non-null and not "1", and
                    // kept when it is null. For example, with lines ["A","B"], transfer line "B"
                    // reads "AdvancedLineGroup[1]"; "0" drops it, while "1" or null keeps it.
                    if (values[$"{"AdvancedLineGroup"}[{lines.IndexOf(line)}]"] != null && values[$"{"AdvancedLineGroup"}[{lines.IndexOf(line)}]"].ToString() != "1")
                        continue;
                    // Index is the position in the agent's transfer list, while LineIndex is the
                    // position in the server's line group list; the two differ when the lists are
                    // ordered differently.
                    Advanced.Add(new AdvancedLinesAssignment()
                    {
                        Index = i,
                        LineIndex = lines.IndexOf(line),
                        AdvancedTransferLine = transferLine.GetByIndex(i).ToString(),
                        AdvancedPhonNumber = transferPhone.GetByIndex(i).ToString(),
                    });
                }
            }
            return Advanced;
        }
        /// <summary>
        /// Builds one LineGroups entry for each non-null line group name on the Pronto server, and
        /// sets each entry's flags from the deployment's line group settings at the same position.
        /// Null names are skipped, but Index keeps the server position, so names ["A", null, "C"]
        /// give entries with indexes 0 and 2.
        /// </summary>
        public static List<LineGroups> GetLineGroupSettings(DirectoryServerClient dsc, ProjectDeployment projectDeployment, int prontoNo)
        {
            // The Pronto number is turned into a server id by ModulesHelper.GetProntoId before the
            // server is fetched.
            var prontoLines = dsc.GetProntoServer(ModulesHelper.GetProntoId(prontoNo)).LineGroupName;
            var LineGroups = new List<LineGroups>();
            for (int i = 0; i < prontoLines.Length; i++)
            {
                var line = prontoLines[i];
                if (line != null)
                {
                    bool isAdvanced = false;
                    bool isOutbound = false;
                    bool isPreview = false;
                    bool isInbound = false;
                    bool isAutoDial = false;

                    DirectoryServer.ProjectManagement.LineGroupSettings lineGroup = null;
                    // A null deployment is accepted and gives the server's line names with every
                    // flag false.
                    if (projectDeployment != null)
                    {
                        // This switch covers more page types than the one in
                        // GetAdvancedLinesAssignment, including 11, 16, 12, 6, 8, 5 and 13. Each
                        // cast assumes the page type matches the concrete class and throws
                        // InvalidCastException otherwise. A page type not listed leaves every flag
                        // false.
                        switch (projectDeployment.PageType)
                        {
                            case 1:
                                lineGroup = ((Pronto.Predictive)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 2:
                                lineGroup = ((Pronto.NonPredictive)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 7:
                                lineGroup = ((SystemModule.Blend)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 3:
                                lineGroup = ((Pronto.Preview)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 14:
                                lineGroup = ((Pronto.Hybrid)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 4:
                                lineGroup = ((SystemModule.Expert)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 11:
                                lineGroup = ((Pronto.IVRMMOutbound)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 16:
                                lineGroup = ((Pronto.ListCleaning)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 12:
                                lineGroup = ((Pronto.IVRMMInbound)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 6:
                                lineGroup = ((Pronto.IVR)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 8:
                                lineGroup = ((SystemModule.Monitoring)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 5:
                                lineGroup = ((SystemModule.RemoteAgent)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 13:
                                lineGroup = ((SystemModule.RemoteAgentOutbound)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                            case 15:
                                lineGroup = ((Pronto.Manual)projectDeployment).DeploymentSettings.LineGroup;
                                break;
                        }
                        if (lineGroup != null)
                        {
                            // Each flag is read from the i-th value of its list and is true only
                            // for the string "1". A list that is missing or holds no more than i
                            // entries leaves the flag false. For example, Advanced values
                            // ["1","0"] give true at index 0 and false at indexes 1 and 2.
                            if (lineGroup.Advanced != null && lineGroup.Advanced.Values.Count > i)
                            {
                                isAdvanced = lineGroup.Advanced.Values.GetByIndex(i).ToString() == "1";
                            }
                            // Outbound and AutoDial are both set from the AutoDial list, so the
                            // two flags always agree.
                            if (lineGroup.AutoDial != null && lineGroup.AutoDial.Values.Count > i)
                            {
                                isOutbound = lineGroup.AutoDial.Values.GetByIndex(i).ToString() == "1";
                            }
                            if (lineGroup.AutoDial != null && lineGroup.AutoDial.Values.Count > i)
                            {
                                isAutoDial = lineGroup.AutoDial.Values.GetByIndex(i).ToString() == "1";
                            }
                            if (lineGroup.PreviewCall != null && lineGroup.PreviewCall.Values.Count > i)
                            {
                                isPreview = lineGroup.PreviewCall.Values.GetByIndex(i).ToString() == "1";
                            }
                            if (lineGroup.Inbound != null && lineGroup.Inbound.Values.Count > i)
                            {
                                isInbound = lineGroup.Inbound.Values.GetByIndex(i).ToString() == "1";
                            }
                        }
                    }
                    LineGroups.Add(new LineGroups()
                    {
                        GroupName = line,
                        Advanced = isAdvanced,
                        Outbound = isOutbound,
                        AutoDial = isAutoDial,
                        PreviewCall = isPreview,
                        Inbound = isInbound,
                        Index = i
                    });
                }
            }
            return LineGroups;
        }
        /// <summary>
        /// Builds the interviewer-facing view of a Pronto-family deployment. It holds the agent
        /// recording and call-handling options, Type from Kind, ProntoModuleType from the concrete
        /// class, and the advanced transfer-line assignments. The deployment must implement
        /// IUserContainer, as the cast below requires.
        /// </summary>
        public static ProntoModuleInterviewers ConvertToInterviewers(ProjectDeployment deployment, int contextId)
        {
            ProjectDeploymentSettings settings = null;
            var dep = (IUserContainer)deployment;
            var deploymentModule = new ProntoModuleInterviewers
            {
                Id = (int)deployment.ID,
                Name = deployment.Name,
                Status = (int)deployment.Project.Status,

                ProjectSoundFileFormat = dep.UserContainer.AgentSettings.RecodingPlaying.RecordFormat,
                Advanced = dep.UserContainer.AgentSettings.Advanced.Advanced,
                UnrestrainedUserDialing = dep.UserContainer.AgentSettings.Advanced.UnrestrainedUserDialing,
                SentDtmf = dep.UserContainer.AgentSettings.Advanced.SentDtmf,
                Conference = dep.UserContainer.AgentSettings.Advanced.Conference,
                Transfer = dep.UserContainer.AgentSettings.Advanced.Transfer,
                OnHoldSoundFileFormat = dep.UserContainer.AgentSettings.Advanced.OnHoldSoundFileFormat,
                OnHoldSoundFile = dep.UserContainer.AgentSettings.Advanced.OnHoldSoundFile,
            };


            // Kinds other than 1001, 1008, 1003 and 1009 leave Type at its default.
            switch (deployment.Kind)
            {
                case 1001:
                    deploymentModule.Type = ModuleType.Pronto;
                    break;
                case 1008:
                    deploymentModule.Type = ModuleType.Manual;
                    break;
                case 1003:
                    deploymentModule.Type = ModuleType.ACD;
                    break;
                case 1009:
                    deploymentModule.Type = ModuleType.AcdManual;
                    break;
            }

            // The else-if chain stops at the first matching class, and only these seven classes
            // supply settings. Any other deployment keeps settings null, so ProntoNo and
            // AdvancedLinesAssignment stay unset.
            if (deployment is Pronto.Hybrid)
            {
                settings = ((Pronto.Hybrid)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.Hybrid;
            }
            else if (deployment is Pronto.NonPredictive)
            {
                settings = ((Pronto.NonPredictive)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.NonPredictive;
            }
            else if (deployment is Pronto.Predictive)
            {
                settings = ((Pronto.Predictive)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.Predictive;
            }
            else if (deployment is Pronto.Preview)
            {
                settings = ((Pronto.Preview)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.Preview;
            }
            else if (deployment is Pronto.Manual)
            {
                settings = ((Pronto.Manual)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.Manual;
            }
            else if(deployment is SystemModule.Blend)
            {
                settings = ((SystemModule.Blend)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.Blend;
            }
            else if (deployment is SystemModule.Expert)
            {
                settings = ((SystemModule.Expert)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.Expert;
            }

            // ProntoNo is read only when the key exists, and the indexer's second argument is the
            // fallback. The number is converted to a server id by ModulesHelper.GetProntoId before
            // the transfer lines are matched.
            if (settings != null && settings.Settings.ContainsKey("ProntoNo"))
            {
                deploymentModule.ProntoNo = settings.Settings["ProntoNo", 0];
                deploymentModule.AdvancedLinesAssignment = GetAdvancedLinesAssignment(deployment, (int)ModulesHelper.GetProntoId(deploymentModule.ProntoNo));
            }
            return deploymentModule;
        }
        /// <summary>
        /// Builds the advanced-options view of a Pronto-family deployment. Type comes from Kind,
        /// and ProntoModuleType and automatic call disposition come from the concrete class. Expert
        /// project, Pronto number and call-progress values come from the deployment settings.
        /// Unlike ConvertToInterviewers, this method also recognizes IVRMMOutbound.
        /// </summary>
        public static ProntoModuleAdvanced ConvertToAdvanced(ProjectDeployment deployment, int contextId)
        {
            ProjectDeploymentSettings settings = null;
            var deploymentModule = new ProntoModuleAdvanced
            {
                Id = (int)deployment.ID,
                Name = deployment.Name,
                Status = (int)deployment.Project.Status,
            };
            switch (deployment.Kind)
            {
                case 1001:
                    deploymentModule.Type = ModuleType.Pronto;
                    break;
                case 1008:
                    deploymentModule.Type = ModuleType.Manual;
                    break;
                case 1003:
                    deploymentModule.Type = ModuleType.ACD;
                    break;
                case 1009:
                    deploymentModule.Type = ModuleType.AcdManual;
                    break;
            }

            if (deployment is Pronto.Hybrid)
            {
                settings = ((Pronto.Hybrid)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.Hybrid;
                // Hybrid's settings are cast to HybridDeploymentSettings to read UseAutoDisp. Only
                // Hybrid, Preview and Manual set UseAutomaticCallDisposition.
                deploymentModule.UseAutomaticCallDisposition = ((HybridDeploymentSettings)settings).UseAutoDisp;
            }
            else if (deployment is Pronto.IVRMMOutbound)
            {
                settings = ((Pronto.IVRMMOutbound)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.IVRMMOutbound;
            }
            else if (deployment is Pronto.NonPredictive)
            {
                settings = ((Pronto.NonPredictive)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.NonPredictive;
            }
            else if (deployment is Pronto.Predictive)
            {
                settings = ((Pronto.Predictive)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.Predictive;
            }
            else if (deployment is Pronto.Preview)
            {
                settings = ((Pronto.Preview)deployment).DeploymentSettings;
                deploymentModule.UseAutomaticCallDisposition = ((Pronto.Preview)deployment).DeploymentSettings.UseAutoDisp;
                deploymentModule.ProntoModuleType = ProntoModuleType.Preview;
            }
            else if (deployment is Pronto.Manual)
            {
                settings = ((Pronto.Manual)deployment).DeploymentSettings;
                deploymentModule.UseAutomaticCallDisposition = ((Pronto.Manual)deployment).DeploymentSettings.UseAutoDisp;
                deploymentModule.ProntoModuleType = ProntoModuleType.Manual;
            }
            else if (deployment is SystemModule.Blend)
            {
                settings = ((SystemModule.Blend)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.Blend;
            }
            else if (deployment is SystemModule.Expert)
            {
                settings = ((SystemModule.Expert)deployment).DeploymentSettings;
                deploymentModule.ProntoModuleType = ProntoModuleType.Expert;
            }

            // Settings is null only when the deployment matched none of the branches, and then the
            // result carries just id, name, status and Type.
            if (settings != null)
            {
                // ExpertProjectId falls back to 0 when missing, and the name is resolved only for
                // a positive id.
                deploymentModule.ExpertProjectId = settings.Settings["ExpertProjectId", 0];
                if (deploymentModule.ExpertProjectId > 0)
                {
                    deploymentModule.ExpertProjectName = ModulesHelper.GetExpertModuleName((uint)deploymentModule.ExpertProjectId, deployment.ProjectContainer.GetDirectoryServerClient());
                }
                deploymentModule.ProntoNo = settings.Settings["ProntoNo", 0];
                // Call-progress fields are copied only when the settings object is a
                // CPADeploymentSettings. Cadence and drop-rate fields are copied only when it is
                // also a PredictiveDeploymentSettings.
                if (settings is CPADeploymentSettings)
                {
                    var cpaSettings = (CPADeploymentSettings)settings;
                    deploymentModule.CallProgressAnalysis = cpaSettings.MakeCpa;
                    deploymentModule.TransferOnAnsMachineIVRScriptName = cpaSettings.TransferOnAnsMachineIVRScriptName;
                    deploymentModule.TransferOnAnsIVRScriptName = cpaSettings.TransferOnAnsIVRScriptName;
                    deploymentModule.NbRingBeforeNoAnswer = cpaSettings.NbRingBeforeNoAnswer;
                    deploymentModule.TalkToAnsweringMachine = cpaSettings.TalkToAnsweringMachine;
                    if (settings is PredictiveDeploymentSettings)
                    {
                        var predictiveSettings = (PredictiveDeploymentSettings)settings;
                        deploymentModule.Cadence = predictiveSettings.Cadence;
                        deploymentModule.MaxTimeBeforeDrop = predictiveSettings.MaxTimeBeforeDrop;
                        deploymentModule.TransferOnDropIVRScriptName = predictiveSettings.TransferOnDropIVRScriptName;
                        deploymentModule.DesiredDropRate = predictiveSettings.DesiredDropRate;
                    }
                }
            }
            return deploymentModule;
        }
        /// <summary>
        /// Converts a Pronto-family deployment into the API's ProntoModule. Common fields come from
        /// GetSettings with fallbacks: MaxLines 999, MaxAgents 998, and 0 or "" for the rest. ACD
        /// and AcdManual deployments then get an ACD sub-model. All other deployments get line
        /// groups, a phone template and one sub-model chosen by concrete class.
        /// </summary>
        public static ProntoModule Convert(DirectoryServer.ProjectManagement.ProntoModule deployment)
        {
            var dsc = deployment.ProjectContainer.GetDirectoryServerClient();
            var settings = deployment.GetSettings();
            // UsersOrGroups is a deferred Select over the project aliases, so the ids are cast to
            // int only when the result is enumerated.
            var deploymentModule = new ProntoModule
            {
                Id = (int)deployment.ID,
                Name = deployment.Name,
                Status = (int)deployment.Project.Status,
                ProjectsToMonitor = deployment.MonitoringProjectIds,
                MaxLines = settings["MaxLines", 999],
                MaxAgents = settings["MaxAgents", 998],
                ProntoNo = settings["ProntoNo", 0],
                OriginatingPhoneNumber = settings["ANI", ""],
                PhoneTemplateId = settings["PhoneTemplateId", 0],
                Priority = settings["ProjectPriority", 0],

                UsersOrGroups = dsc.GetProjectAliasesReferences(deployment.Project.ID).Select(x => (int)x),
            };
            // For ACD deployments, the branch below reassigns Type, so this mapping is provisional
            // for them. Kinds not listed leave Type at its default.
            switch (deployment.Kind)
            {
                case 1001:
                    deploymentModule.Type = ModuleType.Pronto;
                    break;
                case 1008:
                    deploymentModule.Type = ModuleType.Manual;
                    break;
                case 1003:
                    deploymentModule.Type = ModuleType.ACD;
                    break;
                case 1009:
                    deploymentModule.Type = ModuleType.AcdManual;
                    break;
            }


            // The CATI project name is resolved up front, and only for a positive id, because both
            // the ACD branch and the Preview branch use it.
            var catiProjectId = settings["CatiProjectId", 0];
            var catiProjectName = catiProjectId > 0 ? ModulesHelper.GetCatiProjectName(catiProjectId, (int)deployment.ProjectContainer.ID) : "";
            if (deployment is Pronto.ACD || deployment is Pronto.AcdManual)
            {

                // Both branches replace this new settings object; it only gives acdSettings its
                // type before the choice.
                var acdSettings = new Pronto.ACDDeploymentSettings();
                if (deployment is Pronto.ACD)
                {
                    acdSettings = ((Pronto.ACD)deployment).DeploymentSettings;
                }
                else
                {
                    acdSettings = ((Pronto.AcdManual)deployment).DeploymentSettings;
                }
                // This overwrites the Type chosen by the Kind switch above. Pronto.ACD deployments
                // report ACD and AcdManual ones report AcdManual, whatever their
                // Kind.
                deploymentModule.Type = deployment is Pronto.ACD ? ModuleType.ACD : ModuleType.AcdManual;
                // ACD and AcdManual both report ProntoModuleType.ACD, so only Type tells them
                // apart.
                deploymentModule.ProntoModuleType = ProntoModuleType.ACD;
                // The ACD Priority replaces the ProjectPriority value read from the generic
                // settings above.
                deploymentModule.Priority = acdSettings.Priority;
                // The ACD branch resolves the Pronto name but, unlike the else branch, fills no
                // LineGroup.
                if (deploymentModule.ProntoNo > 0)
                {
                    deploymentModule.ProntoName = ModulesHelper.GetProntoName(deploymentModule.ProntoNo);
                }
                deploymentModule.ProntoAcdModule = new ProntoAcdModule
                {
                    TargetServiceLevel = acdSettings.TargetServiceLevel,
                    MinNbAgentToTakeNewCall = acdSettings.MinNbAgentToTakeNewCall,
                    MaxNbAgentToTakeNewCall = acdSettings.MaxNbAgentToTakeNewCall,
                    AgentReasignementDelay = acdSettings.AgentReasignementDelay,
                    ServiceLevelAgreement = acdSettings.ServiceLevelAgreement,
                    CatiProjectId = catiProjectId,
                    CatiProjectName = catiProjectName,
                    AllowSearchOnInbound = acdSettings.AllowSearchOnInbound,
                    Variables = acdSettings.Variables,
                    DefaultMusicFile = acdSettings.DefaultMusicFile,
                    OnHoldSoundFileFormat = acdSettings.OnHoldSoundFileFormat
                };
            }
            else
            {
                // ProntoName and LineGroup are filled only when ProntoNo is positive; with 0,
                // LineGroup keeps its default.
                if (deploymentModule.ProntoNo > 0)
                {
                    deploymentModule.ProntoName = ModulesHelper.GetProntoName(deploymentModule.ProntoNo);
                    deploymentModule.LineGroup = GetLineGroupSettings(dsc, deployment, deploymentModule.ProntoNo);
                }
                if (deploymentModule.PhoneTemplateId > 0)
                {
                    deploymentModule.PhoneTemplate = ModulesHelper.GetPhoneTemplate(deploymentModule.PhoneTemplateId);
                }
                var expertProjectId = settings["ExpertProjectId", 0];
                var expertProjectName = expertProjectId > 0 ? ModulesHelper.GetExpertModuleName((uint)expertProjectId, dsc) : "";
                // Use of the global do-not-call list defaults to on: a missing GlobalDNCList key
                // reads as "1", and any other stored value, such as "0", turns it off.
                var useGlobalDNCList = settings["GlobalDNCList", "1"] == "1";
                ////////// Pheone Field Name
                var phoneNumberFieldName = settings["PhoneNumberFieldName", ""];
                ////////LANGUAGE    E.g. EN, FR, ES
                var language = settings["LANGUAGE", "EN"];
                ////////ValidationCode
                var validationCode = settings["ValidationCode", ""];
                // Secure access is inferred from a ValidationCode that is not blank, so "  "
                // counts as no code. The RemoteAgent and Monitoring branches use this flag.
                var validateCodeProvided = !string.IsNullOrWhiteSpace(validationCode);

                int ivrServerNo = 0, questionaireNo = 0, acdProjectId = 0;
                // NisFilterConnectMsg and NisFilterRingTime are read for every deployment here,
                // but only the ListCleaning sub-model uses them.
                string waitMessage = settings["NisFilterConnectMsg", ""];
                int maxWaitTime = settings["NisFilterRingTime", 0];
                // The IVR server, questionnaire and ACD project ids are read from whichever IVRMM
                // class the deployment is. ListCleaning fills only the server number, and all
                // three stay 0 for other classes.
                if (deployment is Pronto.IVRMMInbound || deployment is Pronto.IVRMMOutbound)
                {
                    ivrServerNo = deployment is Pronto.IVRMMInbound ? ((Pronto.IVRMMInbound)deployment).IvrmmServerSettings.IvrmmServerNo : ((Pronto.IVRMMOutbound)deployment).IvrmmServerSettings.IvrmmServerNo;
                    questionaireNo = deployment is Pronto.IVRMMInbound ? ((Pronto.IVRMMInbound)deployment).IvrmmServerSettings.QuestionnaireId : ((Pronto.IVRMMOutbound)deployment).IvrmmServerSettings.QuestionnaireId;
                    acdProjectId = deployment is Pronto.IVRMMInbound ? ((Pronto.IVRMMInbound)deployment).IvrmmServerSettings.AssociateAcdProjectId : ((Pronto.IVRMMOutbound)deployment).IvrmmServerSettings.AssociateAcdProjectId;
                }
                if (deployment is Pronto.ListCleaning)
                {
                    ivrServerNo = ((Pronto.ListCleaning)deployment).IvrmmServerSettings.IvrmmServerNo;
                }
                var caseProviderId = settings["CaseProviderId", 0];
                int casePipeId = 0;
                var casePipeName = "";
                int interviewerGroup = 0;
                // When a case provider is set, its project's page 1004 properties supply the
                // number server id and interviewer group, and ModulesHelper resolves the number
                // server name. Otherwise these stay 0 and "".
                if (caseProviderId > 0)
                {
                    var setting = dsc.GetProject((uint)caseProviderId).GetPageProperties(1004);
                    casePipeId = setting["NumberServerId", 0];
                    casePipeName = ModulesHelper.GetNumberServerName(casePipeId);
                    interviewerGroup = setting["InterviewerGroup", 0];
                }

                // The chain tests classes in order and the first match wins. A deployment matching
                // none keeps ProntoModuleType at its default and gets no sub-model.
                if (deployment is Pronto.Hybrid)
                {
                    deploymentModule.ProntoModuleType = ProntoModuleType.Hybrid;
                    deploymentModule.ProntoHybridModule = new ProntoHybridModule
                    {
                        CaseServerNo = casePipeId,
                        CaseServerName = casePipeName,
                        CaseServerId = caseProviderId,
                        InterviewerGroup = interviewerGroup,
                        PhoneFieldName = phoneNumberFieldName
                    };
                }
                else if (deployment is Pronto.IVR)
                {
                    // Each IvrScripts row must hold MultiIvrDnis and MultiIvrScriptName as strings
                    // and MultiIvrMaxLines as uint. Select is deferred, so the rows are read only
                    // when the scripts are enumerated.
                    DirectoryServer.ProjectManagement.IvrDeploymentSettings settings1 = ((Pronto.IVR)deployment).DeploymentSettings;
                    deploymentModule.ProntoModuleType = ProntoModuleType.IVR;
                    deploymentModule.ProntoIvrModule = new ProntoIvrModule
                    {
                        IvrScripts = settings1.IvrScripts.Rows.Cast<DataRow>().Select(row => new IvrScripts
                        {
                            Dnis = row.Field<string>("MultiIvrDnis"),
                            ScriptName = row.Field<string>("MultiIvrScriptName"),
                            MaxLines = (int)row.Field<uint>("MultiIvrMaxLines")
                        })
                    };
                }
                else if (deployment is Pronto.IVRMMInbound)
                {
                    // QuestionnaireName is looked up only for a positive questionnaire id, but the
                    // IVR server and ACD project names are requested for any id, including 0.
                    deploymentModule.ProntoModuleType = ProntoModuleType.IVRMMInbound;
                    deploymentModule.ProntoIvrmmInboudModule = new ProntoIvrmmInboudModule
                    {
                        Language = language,
                        IvrMMProviderId = settings["IvrMMProviderId", 0],
                        IvrmmServerNo = ivrServerNo,
                        QuestionnaireId = questionaireNo,
                        AssociateAcdProjectId = acdProjectId,
                        InterviewerProjectId = settings["InterviewerProjectId", 0],
                        QuestionnaireName = questionaireNo > 0 ? ModulesHelper.GetQuestionnaireName(dsc, questionaireNo) : "",
                        IvrmmServerName = ModulesHelper.GetIvrmmServerName(ivrServerNo),
                        AssociateAcdProjectName = ModulesHelper.GetAssociatedAcdProjectName(deployment, acdProjectId)
                    };

                }
                else if (deployment is Pronto.IVRMMOutbound)
                {
                    deploymentModule.ProntoModuleType = ProntoModuleType.IVRMMOutbound;
                    deploymentModule.ProntoIvrmmOutboundModule = new ProntoIvrmmOutboundModule
                    {
                        Language = language,
                        IvrmmServerNo = ivrServerNo,
                        QuestionnaireId = questionaireNo,
                        AssociateAcdProjectId = acdProjectId,
                        CaseServerNo = casePipeId,
                        CaseServerName = casePipeName,
                        InterviewerGroup = interviewerGroup,
                        PhoneFieldName = phoneNumberFieldName,
                        QuestionnaireName = questionaireNo > 0 ? ModulesHelper.GetQuestionnaireName(dsc, questionaireNo) : "",
                        IvrmmServerName = ModulesHelper.GetIvrmmServerName(ivrServerNo),
                        AssociateAcdProjectName = ModulesHelper.GetAssociatedAcdProjectName(deployment, acdProjectId)
                    };

                }
                else if (deployment is Pronto.ListCleaning)
                {
                    deploymentModule.ProntoModuleType = ProntoModuleType.ListCleaning;

                    deploymentModule.ProntoListCleaningModule = new ProntoListCleaningModule
                    {
                        IvrmmServerNo = ivrServerNo,
                        CaseServerNo = casePipeId,
                        CaseServerName = casePipeName,
                        InterviewerGroup = interviewerGroup,
                        PhoneFieldName = phoneNumberFieldName,
                        IvrmmServerName = ModulesHelper.GetIvrmmServerName(ivrServerNo),
                        NisFilterConnectMsg = waitMessage,
                        NisFilterRingTime = maxWaitTime
                    };

                }
                else if (deployment is Pronto.NonPredictive)
                {
                    deploymentModule.ProntoModuleType = ProntoModuleType.NonPredictive;
                    deploymentModule.ProntoNonPredictiveModule = new ProntoNonPredictiveModule
                    {
                        CaseServerNo = casePipeId,
                        CaseServerName = casePipeName,
                        CaseServerId = caseProviderId,
                        InterviewerGroup = interviewerGroup,
                        PhoneFieldName = phoneNumberFieldName
                    };

                }
                else if (deployment is Pronto.Predictive)
                {
                    deploymentModule.ProntoModuleType = ProntoModuleType.Predictive;
                    deploymentModule.ProntoPredictiveModule = new ProntoPredictiveModule
                    {
                        CaseServerNo = casePipeId,
                        CaseServerName = casePipeName,
                        CaseServerId = caseProviderId,
                        InterviewerGroup = interviewerGroup,
                        PhoneFieldName = phoneNumberFieldName
                    };

                }
                else if (deployment is Pronto.Preview)
                {
                    deploymentModule.ProntoModuleType = ProntoModuleType.Preview;
                    // Preview reuses the CATI project name resolved before the ACD split, along
                    // with the expert project name resolved above.
                    deploymentModule.ProntoPreviewModule = new ProntoPreviewModule
                    {
                        CatiProjectId = catiProjectId,
                        CatiProjectName = catiProjectName,
                        ExpertProjectId = expertProjectId,
                        ExpertProjectName = expertProjectName,
                    };

                }
                else if (deployment is Pronto.Manual)
                {
                    deploymentModule.ProntoModuleType = ProntoModuleType.Manual;
                    deploymentModule.ProntoManualModule = new ProntoManualModule
                    {
                        CaseServerNo = casePipeId,
                        CaseServerName = casePipeName,
                        CaseServerId = caseProviderId,
                        InterviewerGroup = interviewerGroup,
                        PhoneFieldName = phoneNumberFieldName
                    };
                }
                else if (deployment is DirectoryServer.ProjectManagement.Module.System.Blend)
                {
                    deploymentModule.ProntoModuleType = ProntoModuleType.Blend;
                    // Automatic call blending is reported as on whenever AssociatedProjectId is
                    // positive, and the associated module's name is resolved only in that case.
                    var associatedProjectId = settings["AssociatedProjectId", 0];
                    deploymentModule.ProntoBlendModule = new ProntoBlendModule
                    {
                        AutomaticCallBlending = associatedProjectId > 0,
                        UseGlobalDoNotCallList = useGlobalDNCList,
                        AssociatedProjectId = associatedProjectId,
                        AssociatedProjectName = associatedProjectId > 0 ? ModulesHelper.GetAssociatedProntoModuleName((uint)associatedProjectId, dsc) : "",
                        ExpertProjectId = expertProjectId,
                        ExpertProjectName = expertProjectName
                    };
                }
                else if (deployment is DirectoryServer.ProjectManagement.Module.System.Expert)
                {
                    deploymentModule.ProntoModuleType = ProntoModuleType.Expert;
                    deploymentModule.ProntoExpertModule = new ProntoExpertModule
                    {
                        UseGlobalDoNotCallList = useGlobalDNCList,
                        ExpertProjectId = expertProjectId,
                        ExpertProjectName = expertProjectName
                    };
                }
                else if (deployment is RemoteAgent)
                {
                    string ani = "";
                    int phoneTemplateId = 0;

                    // For a paired outbound plan, the plan's ANI and phone template replace the
                    // generic values, and its AutoDial and Outbound flags are copied onto lines
                    // with the same GroupName. Without a pairing, OriginatingPhoneNumber becomes
                    // "" and PhoneTemplateId becomes 0, overwriting the values set above.
                    var pairedRemoteOutboundId = settings["PairedRemoteOutbound", 0];
                    if (pairedRemoteOutboundId > 0)
                    {
                        // The paired deployment is fetched from the container's ProntoProjects and
                        // cast to RemoteAgentOutbound, so a deployment of another class throws
                        // InvalidCastException.
                        var outboundPlan = deployment.ProjectContainer.ProntoProjects.GetDeployment((uint)pairedRemoteOutboundId);
                        var dep = ((SystemModule.RemoteAgentOutbound)outboundPlan).DeploymentSettings;
                        ani = dep.ANI ?? "";
                        phoneTemplateId = dep.PhoneTemplateId;
                        var lines = GetLineGroupSettings(dsc, outboundPlan, deploymentModule.ProntoNo);
                        // The loop assigns to members of the iteration variable, which compiles
                        // only if LineGroups is a class, so the updates land on the entries held
                        // by LineGroup. Matching is by GroupName, and FirstOrDefault takes the
                        // first entry when names repeat.
                        foreach (var line in deploymentModule.LineGroup.ToList())
                        {
                            var kv = lines.Where(x => x.GroupName == line.GroupName).FirstOrDefault();
                            if (kv != null)
                            {
                                line.AutoDial = kv.AutoDial;
                                line.Outbound = kv.Outbound;
                            }
                        }
                    }

                    deploymentModule.ProntoModuleType = ProntoModuleType.RemoteAgent;
                    deploymentModule.OriginatingPhoneNumber = ani;
                    deploymentModule.PhoneTemplateId = phoneTemplateId;
                    // PhoneTemplate is replaced only for a positive template id from the paired
                    // plan. With no pairing, it keeps any template resolved from the generic
                    // settings above, while PhoneTemplateId becomes 0.
                    if (phoneTemplateId > 0)
                    {
                        deploymentModule.PhoneTemplate = ModulesHelper.GetPhoneTemplate(phoneTemplateId);
                    }
                    // DefaultRemoteProject is read without a fallback and passed to
                    // System.Convert.ToBoolean. A string value must be "True" or "False", ignoring
                    // case, because other text such as "1" throws FormatException.
                    deploymentModule.ProntoRemoteAgentModule = new ProntoRemoteAgentModule
                    {
                        SecureAccess = validateCodeProvided,
                        ValidateCode = validationCode,
                        PairedRemoteOutbound = pairedRemoteOutboundId,
                        AccessPhoneNumber = settings["AccessPhoneNumber", ""],
                        ConnectionMessage = settings["ConnectMessage", ""],
                        DisconnectionMessage = settings["DisconnectMessage", ""],
                        DefaultRemoteProject = System.Convert.ToBoolean(settings["DefaultRemoteProject"])
                    };
                }
                else if (deployment is Monitoring)
                {
                    // Monitoring carries only the secure-access pair derived from ValidationCode.
                    deploymentModule.ProntoModuleType = ProntoModuleType.Monitoring;
                    deploymentModule.ProntoMonitoringModule = new ProntoMonitoringModule
                    {
                        SecureAccess = validateCodeProvided,
                        ValidateCode = validationCode
                    };
                }
            }
            return deploymentModule;
        }
        /// <summary>
        /// Copies the CAPI deployment settings field by field into the API model. UsersOrGroups is
        /// left for the caller, which fills it from the deployment's aliases.
        /// </summary>
        public static CAPIModule Convert(CAPIDeploymentSettings settings)
        {
            return new CAPIModule
            {
                UseCatiScreenModel = settings.UseCatiScreenModel,
                AllowTestQuestionnaire = settings.AllowTestQuestionnaire,
                AllowSampleCreation = settings.AllowSampleCreation,
                DispatchedCases = settings.DispatchedCases,
                AppearanceVersion = settings.AppearanceVersion,
            };
        }
        /// <summary>
        /// Copies the CATI settings, casting CaseRetrieval and InterviewSampleMode to the API enums
        /// by numeric value, so an out-of-range number passes through as an undefined enum value.
        /// SearchQuestions and UsersOrGroups are added by the caller.
        /// </summary>
        public static CATIModule Convert(CATIDeploymentSettings settings)
        {
            return new CATIModule
            {
                WebStoreId = settings.WebStoreId,
                CaseRetrieval = (CaseRetrievalOption)settings.CaseRetrieval,
                InterviewSampleMode = (SampleMode)settings.InterviewSampleMode,
                Language = settings.Language,
                DataEntryMode = settings.DataEntryMode,
                UseCATILayout = settings.UseCATILayout,
                AssociateAcdProjectId = settings.AssociateAcdProjectId,
                AppearanceVersion = settings.AppearanceVersion,
                SoftPrompting = settings.SoftPrompting,
                AutomaticNewCaseDelivery = settings.AutomaticNewCaseDelivery,
                MinContextPoolSize = settings.MinContextPoolSize,
                MaxContextPoolSize = settings.MaxContextPoolSize
            };
        }
        /// <summary>
        /// Copies the CAWI settings, including the stored Username and Password, into the API
        /// model, casting InterviewSampleMode by numeric value.
        /// </summary>
        public static CAWIModule Convert(CAWIDeploymentSettings settings)
        {
            return new CAWIModule
            {
                Username = settings.Username,
                Password = settings.Password,
                WebStoreId = settings.WebStoreId,
                InterviewSampleMode = (SampleMode)settings.InterviewSampleMode,
                Language = settings.Language,
                StartPageURL = settings.StartPageURL,
                ExitURL = settings.ExitURL,
                InheritExitURL = settings.InheritExitURL,
                AppearanceVersion = settings.AppearanceVersion,
                SoftPrompting = settings.SoftPrompting
            };
        }
        /// <summary>
        /// Copies the A4S deployment settings field by field; it fills many more fields than
        /// ConvertToA4S does from raw properties.
        /// </summary>
        public static A4SModule Convert(A4SDeploymentSettings settings)
        {
            return new A4SModule
            {
                SurveyId = settings.SurveyId,
                SynchronizeQuotas = settings.SynchronizeQuotas,
                QuotasSynchronizationTaskId = settings.QuotasSynchronizationTaskId,
                RemoveCompletedCases = settings.RemoveCompletedCases,
                QuestionnaireExtractResult = settings.QuestionnaireExtractResult,
                QuestionnaireImportResult = settings.QuestionnaireImportResult,
                LastSynchronization = settings.LastSynchronization,
                InterviewerProjectId = settings.InterviewerProjectId,
                SyncCaseIds = settings.SyncCaseIds,
                SyncHistoryJSON = settings.SyncHistoryJSON,
            };
        }
        /// <summary>
        /// Builds an A4S model from raw page properties instead of a typed settings object, and
        /// fills only SurveyId and LastSynchronization.
        /// </summary>
        public static A4SModule ConvertToA4S(ISortedListEx dirSrvSettings)
        {
            // System.Convert.ToInt32 gives 0 for a null SurveyId and throws on text that is not
            // numeric. LastSynchronization becomes null when the value is missing or does not
            // parse as a date, because TryParse returns false for a null string.
            return new A4SModule
            {
                SurveyId = System.Convert.ToInt32(dirSrvSettings["SurveyId"]),
                LastSynchronization = DateTime.TryParse((dirSrvSettings["LastSynchronization"])?.ToString(), out DateTime lastSync) ? lastSync : (DateTime?)null,
            };
        }
    }
}
