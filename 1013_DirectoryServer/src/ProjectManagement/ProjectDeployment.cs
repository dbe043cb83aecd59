/*
 * An abstract deployment record that, when given a container, fetches its project from the
 * container's directory server client and copies that project's name and id.
 * ProjectDeploymentCollection is a plain serializable list of these records. Name, ID, PageType
 * and Kind are plain settable values, so callers can overwrite what the constructor fetched.
 * InitializeDefaultValues uses reflection over the concrete type's fields to reach any
 * deployment-settings objects a subclass holds.
 */
using System;
using System.Reflection;

namespace DirectoryServer.ProjectManagement
{
    [Serializable()]
    public abstract class ProjectDeployment
    {
        private string _name;
        private uint _type;
        private uint _id;
        private IVxProject _project;

        protected ProjectContainer projectContainer;

        public ProjectContainer ProjectContainer
        {
            get { return projectContainer; }
        }

        /// <summary>
        /// With a null container nothing is fetched: Name, ID and Project stay at their defaults,
        /// only Kind is set, and ProjectContainer returns null.
        /// </summary>
        protected ProjectDeployment(ProjectContainer _projectContainer, uint _projectId, uint kind)
        {
            if (_projectContainer != null)
            {
                projectContainer = _projectContainer;
                _project = _projectContainer.GetDirectoryServerClient().GetProject(_projectId);
                _name = _project.Name;
                // ID is taken from the fetched project, not copied directly from _projectId.
                _id = _project.ID;
            }
            this.Kind = kind;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public uint ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// PageType is backed by _type, which the constructor never sets, so it stays zero until
        /// assigned.
        /// </summary>
        public uint PageType
        {
            get { return _type; }
            set { _type = value; }
        }

        public uint Kind { get; set; }

        public IVxProject Project
        {
            get { return _project; }
            set { _project = value; }
        }

        public void InitializeDefaultValues()
        {
            // GetFields on the runtime type with NonPublic returns that type's private and
            // protected instance fields and the inherited protected ones, but not private fields
            // declared on base classes, so settings held privately in a base class are not
            // visited.
            FieldInfo[] infos = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (FieldInfo info in infos)
            {
                object obj = info.GetValue(this);
                // Fields that hold null or any other type are skipped.
                if (obj != null && obj is ProjectDeploymentSettings)
                {
                    ProjectDeploymentSettings pds = (ProjectDeploymentSettings)obj;
                    pds.CopyTo(pds);
                }
            }
        }
    }

    [Serializable()]
    public class ProjectDeploymentCollection : System.Collections.Generic.List<ProjectDeployment>
    {
        public ProjectDeploymentCollection()
        {
        }
    }
}
