using System;

namespace DirectoryServer.ProjectManagement
{
	/// <summary>
	/// This class represents all the security related things of a project
	/// </summary>
	[Serializable]
	public class ProjectSecurity
	{
        /// <summary>
        /// Both getters here return null, never an empty array, so callers must check for null
        /// before iterating.
        /// </summary>
        public string[] GetProfiles()
        {
            return null;
        }

        public void AddProfile()
        { 
        }

        public void RemoveProfile()
        { 
        }

        public IVxUser[] GetAgents()
        {
            return null;
        }

        public void AddAgent()
        { 
        }

        public void RemoveAgent()
        {
        }
	}
}
