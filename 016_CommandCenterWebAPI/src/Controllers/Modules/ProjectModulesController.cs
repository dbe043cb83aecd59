/*
 * Lists and creates a project's modules. Get either loads every module of the project or asks the
 * directory server only for items of the kinds that match the requested type. It converts the rows
 * to Module objects and then fills in details from each module's project deployment. CAPI, CATI,
 * CAWI and A4S modules get a questionnaire id and name, and the Pronto and ACD types get telephony
 * server details. DataTableHelper then pages, sorts, searches and filters the result in the
 * caller's language. Post hands the module to the ModulesHelper save method for its type and
 * echoes the body back with 201.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Projects;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using DirectoryServer.ProjectManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.Common.Collections;

namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>
    /// This service supports the querying, the creation and the removing of the project's modules.
    /// </summary>
    public class ProjectModulesController : BaseApiController
    {
        /// <summary>
        /// GET - Queries the modules.
        /// </summary>
        /// <param name="projectId">The project Id.</param>
        /// <param name="type">The module type used for filtering.</param>
        /// <param name="offset"></param>
        /// <param name="limit"></param>
        /// <param name="sort"></param>
        /// <param name="search"></param>
        /// <param name="filter"></param>
        /// <returns>A list of modules.</returns>
        [HttpResponseContentType(typeof(IEnumerable<Module>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "READ")]
        public HttpResponseMessage Get(int projectId, int type = 0, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            // The container is built once here and reused by the loop below to look up each
            // module's deployment.
            var project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
            IEnumerable<Module> modules = Enumerable.Empty<Module>();

            // Any int is accepted by this cast, and a value with no case in the switch below
            // leaves the kind list empty.
            ModuleType moduleType = (ModuleType)type;

            // A type of zero or below means no filtering, so all modules of the project are
            // loaded.
            if (type <= 0)
            {
                //Get all modules for the project
                IVoxDataList dataList = ModulesHelper.GetProjectModules(this.CurrentIdentity.DirectoryServerClient, projectId);
                // A null list leaves the result empty. Otherwise the rows are materialised with
                // ToArray, so the loop below edits the same Module objects that are returned
                // rather than new ones from a second run of the conversion.
                if (dataList != null)
                    modules = ModulesConverter.Convert(dataList.GetDataTable(), this.CurrentIdentity.DirectoryServerClient).ToArray();
            }
            else
            {
                // These are the defaults for every typed query: item type 2, no object types, and
                // no kind entries unless a case below fills them.
                DirectoryServerClient.ItemKind[] ids = new DirectoryServerClient.ItemKind[0];
                uint[] itemTypes = new uint[] { 2u };
                uint[] objTypes = new uint[0];
                switch (moduleType)
                {
                    // Cati and Cawi both ask for kind 1002 and differ only in the type list, 2 for
                    // Cati and 1 for Cawi. Capi uses kind 1005 with type 1.
                    case ModuleType.Cati:
                        ids = new DirectoryServerClient.ItemKind[1];
                        ids[0]._kind = 1002u;
                        ids[0]._types = new uint[] { 2u };
                        break;
                    case ModuleType.Capi:
                        ids = new DirectoryServerClient.ItemKind[1];
                        ids[0]._kind = 1005u;
                        ids[0]._types = new uint[] { 1u };
                        break;
                    case ModuleType.Cawi:
                        ids = new DirectoryServerClient.ItemKind[1];
                        ids[0]._kind = 1002u;
                        ids[0]._types = new uint[] { 1u };
                        break;
                    // Pronto passes kinds 1001 and 1003 together, each with an empty type list.
                    case ModuleType.Pronto:
                        ids = new DirectoryServerClient.ItemKind[2];
                        ids[0]._kind = 1001u;
                        ids[1]._kind = 1003u;
                        ids[0]._types = new uint[0];
                        ids[1]._types = new uint[0];
                        break;
                    case ModuleType.Acd:
                        ids = new DirectoryServerClient.ItemKind[1];
                        ids[0]._kind = 1003u;
                        ids[0]._types = new uint[0];
                        break;
                    case ModuleType.AcdCati:
                        ids = new DirectoryServerClient.ItemKind[1];
                        ids[0]._kind = 1009u;
                        ids[0]._types = new uint[0];
                        break;
                    // The combined types put two kind entries into one query, for example 1003 and
                    // 1009 for AcdAndAcdCati.
                    case ModuleType.AcdAndAcdCati:
                        ids = new DirectoryServerClient.ItemKind[2];
                        ids[0]._kind = 1003u;
                        ids[0]._types = new uint[0];
                        ids[1]._kind = 1009u;
                        ids[1]._types = new uint[0];
                        break;
                    case ModuleType.A4s:
                        ids = new DirectoryServerClient.ItemKind[1];
                        ids[0]._kind = 1007u;
                        ids[0]._types = new uint[] { 5u };
                        break;
                    case ModuleType.AcdManualAndAcdProject:
                        ids = new DirectoryServerClient.ItemKind[2];
                        ids[0]._kind = 1008u;
                        ids[0]._types = new uint[0];
                        ids[1]._kind = 1009u;
                        ids[1]._types = new uint[0];
                        break;
                }

                // The search runs under the project id with the filters built above, and the two
                // empty strings and false are the same for every type.
                IVoxDataList dataList = this.CurrentIdentity.DirectoryServerClient.GetObjectsAdvanced((uint)projectId, itemTypes, ids, objTypes, string.Empty, string.Empty, false);
                modules = ModulesConverter.Convert(dataList.GetDataTable(), this.CurrentIdentity.DirectoryServerClient).ToList();

            }

            // The list is materialised in both branches, so this check and the loop enumerate the
            // same objects.
            if (modules != null && modules.Any())
            {
                // Only these eight types are looked up further, and any other type is returned
                // exactly as converted from the rows.
                foreach (Module module in modules.Where(m => m.Type == ModuleType.Pronto || m.Type == ModuleType.Acd || m.Type == ModuleType.AcdManualAndAcdProject
                        || m.Type == ModuleType.AcdCati || m.Type == ModuleType.Capi || m.Type == ModuleType.Cati || m.Type == ModuleType.Cawi || m.Type == ModuleType.A4s))
                {
                    ProjectDeployment deployment = null;
                    Module mod = null;
                    if (module.Type == ModuleType.Capi || module.Type == ModuleType.Cati || module.Type == ModuleType.Cawi || module.Type == ModuleType.A4s)
                    {

                        // Each interviewing type has its own deployment collection, and the only
                        // type reaching the final else is Cawi.
                        if (module.Type == ModuleType.Capi)
                            deployment = project.CapiProjects.GetDeployment((uint)module.Id);
                        else if (module.Type == ModuleType.Cati)
                            deployment = project.CatiProjects.GetDeployment((uint)module.Id);
                        else if (module.Type == ModuleType.A4s)
                            deployment = project.A4SProjects.GetDeployment((uint)module.Id);
                        else
                            deployment = project.CawiProjects.GetDeployment((uint)module.Id);

                        // mod only supplies values, which are copied onto module, the object that
                        // is returned.
                        mod = ModulesConverter.Convert(deployment);

                        // The deployment's questionnaire id is used when it is positive, and the
                        // project's otherwise. For example, 0 on the deployment and 17 on the
                        // project gives 17.
                        module.QuestionnaireId = (int)(mod.QuestionnaireId > 0 ? (uint)mod.QuestionnaireId : project.QuestionnaireId);
                        var questionnaire = CurrentIdentity.DirectoryServerClient.GetQuestionnaire((uint)module.QuestionnaireId);
                        // The id and name are replaced only when the questionnaire is found with a
                        // non-blank name. Otherwise the fallback id stays and no name is set.
                        if (questionnaire != null && !string.IsNullOrWhiteSpace(questionnaire.Name))
                        {
                            module.QuestionnaireId = (int)questionnaire.ID;
                            module.QuestionnaireName = questionnaire.Name;
                        }
                    }
                    else if (module.Type == ModuleType.Pronto || module.Type == ModuleType.Acd || module.Type == ModuleType.AcdManualAndAcdProject || module.Type == ModuleType.AcdCati)
                    {
                        // Acd modules come from ACDProjects, and Pronto modules from
                        // ProntoProjects in the else branch below.
                        if (module.Type == ModuleType.Acd)
                        {
                            deployment = project.ACDProjects.GetDeployment((uint)module.Id);
                        }
                        else if (module.Type == ModuleType.AcdManualAndAcdProject || module.Type == ModuleType.AcdCati)
                        {
                            // AcdManualAndAcdProject and AcdCati modules are both looked up first
                            // in ManualProjects and then in AcdManualProjects.
                            deployment = project.ManualProjects.GetDeployment((uint)module.Id);
                            if (deployment == null)
                                deployment = project.AcdManualProjects.GetDeployment((uint)module.Id);
                        }
                        else
                        {
                            deployment = project.ProntoProjects.GetDeployment((uint)module.Id); //PRONTO
                        }

                        mod = ModulesConverter.Convert(deployment);

                        // The server name and number, sample group and originating phone number
                        // are copied from the converted deployment onto the listed module.
                        module.TelephonyServer = mod.ProntoProperties.ProntoName;
                        module.SampleGroup = mod.GetSampleGroup();
                        module.OriginatingPhoneNumber = mod.ProntoProperties.OriginatingPhoneNumber;
                        module.ProntoProperties.ProntoName = mod.ProntoProperties.ProntoName;
                        module.ProntoProperties.ProntoNo = mod.ProntoProperties.ProntoNo;
                    }
                }
            }

            // Paging, sorting, searching and filtering happen only here, after every module has
            // been loaded and filled in. Duplicate numbers are allowed in the number column.
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(modules, this.CurrentIdentity.Language, offset, limit, sort, search, filter, enabelDuplicateNumbersInNumberColumn: true));
        }

        /// <summary>
        /// POST - Creates the module.
        /// </summary>
        /// <param name="projectId">The project Id.</param>
        /// <param name="module">The module to be created.</param>
        /// <response code="201">The module has been created.</response>
        /// <response code="404">The project Id is invalid.</response>
        /// <response code="403">The user does not have the permission to create this module.</response>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeCreateObject("projectId", "PROJECT", 2u)]
        public HttpResponseMessage Post(int projectId, [FromBody]Module module)
        {
            // Each type is routed to its save method, and a type without a case saves nothing but
            // still gets 201.
            switch (module.Type)
            {
                case CommandCenter.API.Enums.ModuleType.Cati:
                    ModulesHelper.SaveCATIChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient, module);
                    break;
                case CommandCenter.API.Enums.ModuleType.Capi:
                    ModulesHelper.SaveCAPIChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.Name, CurrentIdentity.DirectoryServerClient, module);
                    break;
                case CommandCenter.API.Enums.ModuleType.Cawi:
                    ModulesHelper.SaveCawiChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient, module);
                    break;
                case CommandCenter.API.Enums.ModuleType.Pronto:
                case CommandCenter.API.Enums.ModuleType.Acd:
                case CommandCenter.API.Enums.ModuleType.AcdCati:
                case CommandCenter.API.Enums.ModuleType.AcdManualAndAcdProject:
                    ModulesHelper.SaveProntoChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient, module);
                    break;
                case CommandCenter.API.Enums.ModuleType.A4s:
                    ModulesHelper.SaveA4sChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.Context, CurrentIdentity.DirectoryServerClient, module);
                    break;
            }

            // The response body is the same module object that was passed to the save helper.
            return Request.CreateResponse(HttpStatusCode.Created, module);
        }
    }
}
