/*
 * An abstract base for a project mode that owns an in-memory list of deployments and keeps it in
 * step with the directory server. The constructor fills the list through the subclass's
 * LoadProjectDeployments. The add, copy and remove paths change both the list and the server,
 * while subclasses decide how a deployment is loaded, saved and copied. The save methods split
 * deployments into ACD and non-ACD kinds, write the chosen group through the subclass's
 * SaveProjectDeployment, and then reset the container's active mode cache. CreateUniqueProjectName
 * is a shared helper that picks a name not yet used under a root item.
 */
using System;
using Torrira.Common.Logging;
using System.Linq;

namespace DirectoryServer.ProjectManagement
{
    [Serializable()]
    public abstract class ProjectMode
    {
        private bool enabled;
        protected uint _projectPageKind;
        protected uint _projectSettingsPageKind;
        protected ProjectContainer projectContainer;
        private ProjectDeploymentCollection projectDeployments;
        /// <summary>
        /// This field is static, so one value is shared by every ProjectMode instance; it is set
        /// immediately before each Find so that the findById predicate has an id to compare
        /// against.
        /// </summary>
        private static uint _searchId;
        protected abstract ProjectDeploymentCollection LoadProjectDeployments(ProjectContainer _projectContainer);
        protected abstract void SaveProjectDeployment(DirectoryServerClient _dirSrvC, ProjectDeployment _projectDeployment);

        protected abstract ProjectDeployment CopyProjectDeployment(ProjectDeployment _sourceProjectDeployment);
        public abstract void CopyTo(ProjectMode _destination, System.Collections.Generic.Dictionary<uint, uint> _projectCopiesIds);
        private static bool findById(ProjectDeployment target)
        {
            return target.ID == _searchId;
        }

        /// <summary>
        /// Returns null when no deployment has the id; otherwise the subclass makes the copy and
        /// the copy is appended to this mode's list.
        /// </summary>
        public ProjectDeployment CopyProjectDeployment(uint _deploymentId)
        {
            _searchId = _deploymentId;
            ProjectDeployment source = projectDeployments.Find(findById);
            if (source == null)
                return null;
            ProjectDeployment copy = CopyProjectDeployment(source);
            projectDeployments.Add(copy);
            return copy;
        }

        public ProjectDeployment AddProjectDeployment(uint pageType, string deploymentName)
        {
            // The factory can return null, and then nothing is saved or added; a created
            // deployment is written to the server before it joins the list.
            ProjectDeployment pd = ProjectDeploymentFactory.CreateProjectDeployment(projectContainer, this.ProjectPageKind, pageType, deploymentName);
            if (pd == null) return null;
            SaveProjectDeployment(projectContainer.GetDirectoryServerClient(), pd);

            projectDeployments.Add(pd);

            return pd;
        }

        public bool RemoveProjectDeployment(uint deploymentId)
        {
            _searchId = deploymentId;
            ProjectDeployment pd = projectDeployments.Find(findById);
            if (pd == null)
                return false;
            // The list entry is removed whatever the server reports; the value returned is the
            // outcome of the server delete alone.
            bool ret = projectDeployments.Remove(pd);
            bool ret1 = DeleteProjectDeployment(pd);
            projectContainer.ResetActiveModeCache(false);
            return ret1;
        }

        /// <summary>
        /// Counts every deployment in the list, skipped ones included, so with three deployments of
        /// which one is ACD the result is 3. The int id is compared with the uint ID by widening
        /// both to long, so a negative id matches nothing.
        /// </summary>
        public uint SaveProjectDeployments(int id)
        {
            uint deploymentCount = 0;
            foreach (ProjectDeployment pd in projectDeployments)
            {
                deploymentCount++;

                if (pd.Kind == (uint)ePageType.DeploymentCatiAcd || pd.Kind == (uint)ePageType.DeploymentCatiAcdWeb)
                    continue;

                if (pd.ID == id)
                    SaveProjectDeployment(projectContainer.GetDirectoryServerClient(), pd);
            }
            projectContainer.ResetActiveModeCache(false);
            return deploymentCount;
        }

        /// <summary>
        /// Mirrors the id-filtered save above but keeps only ACD and ACD-web deployments; the count
        /// still covers the whole list.
        /// </summary>
        public uint SaveAcdProjectDeployments(int id)
        {
            uint deploymentCount = 0;
            foreach (ProjectDeployment pd in projectDeployments)
            {
                deploymentCount++;

                if (pd.Kind != (uint)ePageType.DeploymentCatiAcd && pd.Kind != (uint)ePageType.DeploymentCatiAcdWeb)
                    continue;

                if (pd.ID == id)
                    SaveProjectDeployment(projectContainer.GetDirectoryServerClient(), pd);
            }
            projectContainer.ResetActiveModeCache(false);
            return deploymentCount;
        }


        /// <summary>
        /// Saves every non-ACD deployment regardless of id and returns the full list count.
        /// </summary>
        public uint SaveProjectDeployments()
        {
            uint deploymentCount = 0;
            foreach (ProjectDeployment pd in projectDeployments)
            {
                deploymentCount++;

                if (pd.Kind == (uint)ePageType.DeploymentCatiAcd || pd.Kind == (uint)ePageType.DeploymentCatiAcdWeb)
                    continue;

                SaveProjectDeployment(projectContainer.GetDirectoryServerClient(), pd);
            }
            projectContainer.ResetActiveModeCache(false);
            return deploymentCount;
        }

        /// <summary>
        /// Saves every ACD or ACD-web deployment and returns the full list count.
        /// </summary>
        public uint SaveAcdProjectDeployments()
        {
            uint deploymentCount = 0;
            foreach (ProjectDeployment pd in projectDeployments)
            {
                deploymentCount++;

                if (pd.Kind != (uint)ePageType.DeploymentCatiAcd && pd.Kind != (uint)ePageType.DeploymentCatiAcdWeb)
                    continue;

                SaveProjectDeployment(projectContainer.GetDirectoryServerClient(), pd);
            }
            projectContainer.ResetActiveModeCache(false);
            return deploymentCount;
        }

        /// <summary>
        /// A zero result from DeleteItem counts as success; subclasses may override this step.
        /// </summary>
        protected virtual bool DeleteProjectDeployment(ProjectDeployment _projectDeployment)
        {
            var dirSrvC = projectContainer.GetDirectoryServerClient();
            return dirSrvC.DeleteItem(_projectDeployment.ID, true) == 0;
        }

        public static string CreateUniqueProjectName(uint rootid, DirectoryServerClient dirsrvc, string name)
        {
            string _newname = name;
            bool exit = false;
            int count = 0;
            // A null list leaves the name unchanged.
            var sorted = dirsrvc.GetDataListFromItemID(rootid, 2, 0, false, 0);
            if (sorted != null)
            {
                // Each pass scans the rows until one equals the current candidate, then tries
                // name_count. Example: with A and A_1 existing, pass 1 turns A into A_1, pass 2
                // turns A_1 into A_2, and pass 3 finds no match and returns A_2. The comparison is
                // case-sensitive.
                while (!exit)
                {
                    exit = true;
                    count += 1;
                    for (int i = 0; (i < sorted.RowCount()) && exit; i++)
                    {
                        if (sorted.GetRowStringValue(i, "Name") == _newname)
                        {
                            exit = false;
                            _newname = name + "_" + count;
                        }
                    }
                }
            }
            return _newname;

        }

        public uint ProjectPageKind
        {
            get { return _projectPageKind; }
            set { _projectPageKind = value; }
        }

        public uint ProjectSettingsPageKind
        {
            get { return _projectSettingsPageKind; }
            set { _projectSettingsPageKind = value; }
        }

        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        public ProjectDeploymentCollection GetDeploymentsCollection()
        {
            return this.projectDeployments;
        }

        public ProjectDeployment GetDeployment(uint _deploymentId)
        {
            // Returns null when no deployment has the id.
            return projectDeployments.FirstOrDefault((pd) => pd.ID == _deploymentId);
        }

        /// <summary>
        /// LoadProjectDeployments is a virtual call made before the subclass constructor body runs,
        /// so an override cannot rely on fields that body assigns. The subclass loaders return null
        /// on error, which leaves the list null.
        /// </summary>
        public ProjectMode(ProjectContainer _projectContainer, uint projectPageKind)
        {
            this.ProjectPageKind = projectPageKind;
            this.projectContainer = _projectContainer;

            this.projectDeployments = LoadProjectDeployments(_projectContainer);
        }
    }
}
