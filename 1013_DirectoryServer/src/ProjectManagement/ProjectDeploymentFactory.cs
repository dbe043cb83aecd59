/*
 * Maps a page kind and a page type to a deployment class. It either creates a new project on the
 * directory server or wraps an existing one. CreateProjectDeployment names the project, calls
 * CreateProject to get a new ID, constructs the matching class and calls InitializeDefaultValues
 * on it. LoadProjectDeployment asks the server for the stored page type of an existing project and
 * constructs the same class without initializing defaults. Each kind and type pair that the create
 * path builds maps to the same class in the load path, and an unmatched pair returns null in both.
 */
using System;
using DirectoryServer.ProjectManagement.Module.System;
using DirectoryServer.ProjectManagement.Module.Pronto;

namespace DirectoryServer.ProjectManagement
{
    public class ProjectDeploymentFactory
    {
        /// <summary>
        /// pageKind selects the product family: 1008, 1001, 1005, 1002, 1007, 1003, 1009 and 1004
        /// are handled. pageType then selects the class within that family. deploymentName is used
        /// as given, or made unique first for kinds 1003, 1009 and 1004.
        /// </summary>
        public static ProjectDeployment CreateProjectDeployment(ProjectContainer projectContainer,
            uint pageKind, uint pageType, string deploymentName)
        {
            DirectoryServerClient dirSrv = projectContainer.GetDirectoryServerClient();
            // Filled in by CreateProject through the ref argument and then passed to the
            // constructor of the new deployment.
            uint newProjectId = 0;
            // CreateProject takes kinds and types as arrays, so each is wrapped as a one-element
            // array.
            uint[] t1 = new uint[] { pageKind };
            uint[] t2 = new uint[] { pageType };//deploymentType
            string strName = "";
            uint error = 0;
            switch (pageKind)
            {
                case 1008:
                    {
                        ProntoModule module = null;
                        strName = deploymentName;
                        // In this branch CreateProject is called before pageType is matched.
                        error = dirSrv.CreateProject(strName, projectContainer.ID, t1, t2, ref newProjectId);
                        Type moduleType = null;
                        // Only the Type is chosen here; the instance is built afterwards through
                        // Activator, because the constructor arguments differ by type.
                        switch (pageType)
                        {
                            case 6:
                                moduleType = typeof(IVR);
                                break;
                            case 12:
                                moduleType = typeof(IVRMMInbound);
                                break;
                            case 15:
                                moduleType = typeof(Manual);
                                break;
                            default:
                                module = null;
                                break;
                        }
                        if (moduleType != null)
                        {
                            // Manual (15) takes only the container and the ID, while IVR and
                            // IVRMMInbound also take the kind. The u suffix makes the boxed
                            // argument a uint, which matters because Activator matches
                            // constructors by the runtime types of the arguments.
                            if (pageType == 15)
                            {
                                module = (ProntoModule)Activator.CreateInstance(moduleType, new object[] { projectContainer, newProjectId });
                            }
                            else
                            {
                                module = (ProntoModule)Activator.CreateInstance(moduleType, new object[] { projectContainer, newProjectId, 1008u });
                            }
                            // Runs only when a type was matched. An unmatched pageType leaves
                            // module null, and null is returned.
                            module.InitializeDefaultValues();
                        }
                        return module;
                    }
                case 1001:
                    {
                        ProntoModule module = null;
                        strName = deploymentName;
                        // As for 1008, CreateProject is called before the page type is matched.
                        error = dirSrv.CreateProject(strName, projectContainer.ID, t1, t2, ref newProjectId);
                        Type moduleType = null;
                        // This table matches the 1001 table in LoadProjectDeployment. For example,
                        // type 3 gives Preview both when creating and when loading.
                        switch (pageType)
                        {
                            case 1:
                                moduleType = typeof(Predictive);
                                break;
                            case 2:
                                moduleType = typeof(NonPredictive);
                                break;
                            case 3:
                                moduleType = typeof(Preview);
                                break;
                            case 4:
                                moduleType = typeof(Expert);
                                break;
                            case 5:
                                moduleType = typeof(RemoteAgent);
                                break;
                            case 13:
                                moduleType = typeof(RemoteAgentOutbound);
                                break;
                            case 6:
                                moduleType = typeof(IVR);
                                break;
                            case 7:
                                moduleType = typeof(Blend);
                                break;
                            case 11:
                                moduleType = typeof(IVRMMOutbound);
                                break;
                            case 12:
                                moduleType = typeof(IVRMMInbound);
                                break;
                            case 8:
                                moduleType = typeof(Monitoring);
                                break;
                            case 14:
                                moduleType = typeof(Hybrid);
                                break;
                            case 16:
                                moduleType = typeof(ListCleaning);
                                break;
                            default:
                                module = null;
                                break;
                        }
                        if (moduleType != null)
                        {
                            // Only IVR (6) and IVRMMInbound (12) take the extra kind argument,
                            // passed here as 1001u. Every other 1001 type is built from the
                            // container and the ID alone.
                            if (pageType == 6 || pageType == 12)
                            {
                                module = (ProntoModule)Activator.CreateInstance(moduleType, new object[] { projectContainer, newProjectId, 1001u });
                            }
                            else
                            {
                                module = (ProntoModule)Activator.CreateInstance(moduleType, new object[] { projectContainer, newProjectId });
                            }
                            module.InitializeDefaultValues();
                        }
                        return module;
                    }
                case 1005:
                    {
                        strName = deploymentName;
                        ProjectDeploymentCAPI deploymentCAPI;
                        // For CAPI, CreateProject runs only inside a matched case: type 1 builds
                        // ProjectDeploymentCAPI and type 2 builds ProjectDeploymentCAPIBB.
                        switch (pageType)
                        {
                            case 1:
                                error = dirSrv.CreateProject(strName, projectContainer.ID, t1, t2, ref newProjectId);
                                deploymentCAPI = new ProjectDeploymentCAPI(projectContainer, newProjectId);
                                deploymentCAPI.InitializeDefaultValues();
                                break;
                            case 2:
                                error = dirSrv.CreateProject(strName, projectContainer.ID, t1, t2, ref newProjectId);
                                deploymentCAPI = new ProjectDeploymentCAPIBB(projectContainer, newProjectId);
                                deploymentCAPI.InitializeDefaultValues();
                                break;
                            default:
                                deploymentCAPI = null;
                                break;
                        }
                        return deploymentCAPI;
                    }
                case 1002:
                    {
                        strName = deploymentName;
                        ProjectDeployment deployment;
                        // Kind 1002 covers three classes: type 2 is CATI, type 1 is CAWI and type
                        // 4 is CAMI. Each is created only when its type matches.
                        switch (pageType)
                        {
                            case 2:
                                error = dirSrv.CreateProject(strName, projectContainer.ID, t1, t2, ref newProjectId);
                                deployment = new ProjectDeploymentCATI(projectContainer, newProjectId);
                                deployment.InitializeDefaultValues();
                                break;
                            case 1:
                                error = dirSrv.CreateProject(strName, projectContainer.ID, t1, t2, ref newProjectId);
                                deployment = new ProjectDeploymentCAWI(projectContainer, newProjectId);
                                deployment.InitializeDefaultValues();
                                break;
                            case 4:
                                error = dirSrv.CreateProject(strName, projectContainer.ID, t1, t2, ref newProjectId);
                                deployment = new ProjectDeploymentCAMI(projectContainer, newProjectId);
                                deployment.InitializeDefaultValues();
                                break;
                            default:
                                deployment = null;
                                break;
                        }
                        return deployment;
                    }
                // Kind 1007 ignores pageType and always creates a project and a
                // ProjectDeploymentA4S.
                case 1007:
                    {
                        strName = deploymentName;
                        error = dirSrv.CreateProject(strName, projectContainer.ID, t1, t2, ref newProjectId);
                        ProjectDeploymentA4S deploymentA4S = new ProjectDeploymentA4S(projectContainer, newProjectId);
                        deploymentA4S.InitializeDefaultValues();
                        return deploymentA4S;
                    }
                case 1003:
                    {
                        // This kind, along with 1009 and 1004, passes the name through
                        // ProjectMode.CreateUniqueProjectName before creating the project. The
                        // unique name is computed even when pageType is not 1 and null is
                        // returned.
                        strName = ProjectMode.CreateUniqueProjectName(projectContainer.ID, dirSrv, deploymentName);
                        Module.Pronto.ACD acd;
                        // Only page type 1 is supported for this kind.
                        if (pageType == 1)
                        {
                            error = dirSrv.CreateProject(strName, projectContainer.ID, t1, t2, ref newProjectId);
                            acd = new Module.Pronto.ACD(projectContainer, newProjectId);
                            acd.InitializeDefaultValues();
                        }
                        else
                        {
                            acd = null;
                        }
                        return acd;
                    }
                case 1009:
                    {
                        strName = ProjectMode.CreateUniqueProjectName(projectContainer.ID, dirSrv, deploymentName);
                        Module.Pronto.AcdManual acdManual;
                        // As for 1003, only page type 1 creates a project and an AcdManual.
                        if (pageType == 1)
                        {
                            error = dirSrv.CreateProject(strName, projectContainer.ID, t1, t2, ref newProjectId);
                            acdManual = new Module.Pronto.AcdManual(projectContainer, newProjectId);
                            acdManual.InitializeDefaultValues();
                        }
                        else
                        {
                            acdManual = null;
                        }
                        return acdManual;
                    }
                case 1004:
                    {
                        strName = ProjectMode.CreateUniqueProjectName(projectContainer.ID, dirSrv, deploymentName);
                        ProjectDeploymentServNo servNo;
                        // As for 1003, only page type 1 creates a project and a
                        // ProjectDeploymentServNo.
                        if (pageType == 1)
                        {
                            error = dirSrv.CreateProject(strName, projectContainer.ID, t1, t2, ref newProjectId);
                            servNo = new ProjectDeploymentServNo(projectContainer, newProjectId);
                            servNo.InitializeDefaultValues();
                        }
                        else
                        {
                            servNo = null;
                        }
                        return servNo;
                    }
                default:
                    //null stands for Error
                    return null;
            }
        }

        /// <summary>
        /// Wraps an existing project instead of creating one. The class is chosen from the page
        /// type stored on the server, and InitializeDefaultValues is not called, so the existing
        /// settings are kept.
        /// </summary>
        public static ProjectDeployment LoadProjectDeployment(ProjectContainer projectContainer,
            uint pageKind, uint _projectId)
        {
            DirectoryServerClient dirSrv = projectContainer.GetDirectoryServerClient();

            // The stored page type is read once, before the kind is examined, and every branch
            // except 1007 switches on it.
            uint deploymentType = dirSrv.GetItemPageType(_projectId, pageKind);
            ProjectDeployment projectDeployment = null;
            switch (pageKind)
            {
                case 1008:
                    {
                        switch (deploymentType)
                        {
                            case 6:
                                // The IVR and IVRMMInbound constructors receive the kind the page
                                // belongs to: 1008 here and 1001 in the next block.
                                projectDeployment = new IVR(projectContainer, _projectId, 1008);
                                break;
                            case 12:
                                projectDeployment = new IVRMMInbound(projectContainer, _projectId, 1008);
                                break;
                            case 15:
                                // Manual is built from the container and the ID alone, as it is in
                                // CreateProjectDeployment.
                                projectDeployment = new Manual(projectContainer, _projectId);
                                break;
                            default:
                                projectDeployment = null;
                                break;
                        }
                        break;
                    }
                case 1001:
                    {
                        switch (deploymentType)
                        {
                            case 1:
                                projectDeployment = new Predictive(projectContainer, _projectId);
                                break;
                            case 2:
                                projectDeployment = new NonPredictive(projectContainer, _projectId);
                                break;
                            case 3:
                                projectDeployment = new Preview(projectContainer, _projectId);
                                break;
                            case 4:
                                projectDeployment = new Expert(projectContainer, _projectId);
                                break;
                            case 6:
                                projectDeployment = new IVR(projectContainer, _projectId, 1001);
                                break;
                            case 5:
                                // RemoteAgent, RemoteAgentOutbound and Monitoring need a
                                // SystemProjectGroup. The cast throws InvalidCastException if the
                                // container is any other type.
                                projectDeployment = new RemoteAgent((SystemProjectGroup)projectContainer, _projectId);
                                break;
                            case 13:
                                projectDeployment = new RemoteAgentOutbound((SystemProjectGroup)projectContainer, _projectId);
                                break;
                            case 7:
                                projectDeployment = new Blend(projectContainer, _projectId);
                                break;
                            case 11:
                                projectDeployment = new IVRMMOutbound(projectContainer, _projectId);
                                break;
                            case 12:
                                projectDeployment = new IVRMMInbound(projectContainer, _projectId, 1001);
                                break;
                            case 8:
                                projectDeployment = new Monitoring((SystemProjectGroup)projectContainer, _projectId);
                                break;
                            case 14:
                                projectDeployment = new Hybrid(projectContainer, _projectId);
                                break;
                            case 16:
                                projectDeployment = new ListCleaning(projectContainer, _projectId);
                                break;
                            default:
                                projectDeployment = null;
                                break;
                        }
                        break;
                    }
                case 1005:
                    {
                        switch (deploymentType)
                        {
                            case 1:
                                projectDeployment = new ProjectDeploymentCAPI(projectContainer, _projectId);
                                break;
                            case 2:
                                projectDeployment = new ProjectDeploymentCAPIBB(projectContainer, _projectId);
                                break;
                            default:
                                projectDeployment = null;
                                break;
                        }
                        break;
                    }
                case 1002:
                    {
                        switch (deploymentType)
                        {
                            case 2:
                                projectDeployment = new ProjectDeploymentCATI(projectContainer, _projectId);
                                break;
                            case 1:
                                projectDeployment = new ProjectDeploymentCAWI(projectContainer, _projectId);
                                break;
                            case 4:
                                projectDeployment = new ProjectDeploymentCAMI(projectContainer, _projectId);
                                break;
                            default:
                                projectDeployment = null;
                                break;
                        }
                        break;
                    }
                case 1007:
                    {
                        // Kind 1007 does not use deploymentType and always yields a
                        // ProjectDeploymentA4S.
                        projectDeployment = new ProjectDeploymentA4S(projectContainer, _projectId);
                        break;
                    }
                case 1003:
                    {
                        switch (deploymentType)
                        {
                            case 1:
                                projectDeployment = new Module.Pronto.ACD(projectContainer, _projectId);
                                break;
                            default:
                                projectDeployment = null;
                                break;
                        }
                        break;
                    }
                case 1009:
                    {
                        switch (deploymentType)
                        {
                            case 1:
                                projectDeployment = new Module.Pronto.AcdManual(projectContainer, _projectId);
                                break;
                            default:
                                projectDeployment = null;
                                break;
                        }
                        break;
                    }
                case 1004:
                    {
                        switch (deploymentType)
                        {
                            case 1:
                                projectDeployment = new ProjectDeploymentServNo(projectContainer, _projectId);
                                break;
                            default:
                                projectDeployment = null;
                                break;
                        }
                        break;
                    }
                default:
                    {
                        // An unknown kind yields null, as does an unknown type within a known
                        // kind.
                        projectDeployment = null;
                        break;
                    }
            }
            return projectDeployment;
        }
    }
}
