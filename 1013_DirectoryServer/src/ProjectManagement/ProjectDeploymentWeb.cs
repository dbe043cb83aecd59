/*
 * Loads a web deployment's project, web space, questionnaire and page-kind 1002 properties from
 * the directory server when constructed. It exposes them through read-only properties, with common
 * and appearance settings both built from the same property list.
 */
using System;
using static DirectoryServer.DirSrvCDLL;
using System.Net.Sockets;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
	/// <summary>
	/// Summary description for ProjectDeploymentWeb.
	/// </summary>
	[Serializable]
	public class ProjectDeploymentWeb : ProjectDeployment
	{	
        private IVxProject project;
		private IVxWebStore webstore;
		private IVxQuestionnaire questionnaire;


		/// <summary>
		/// Holds the project's page properties for this deployment's Kind; CommonSettings and
		/// AppearanceSettings are built from this same list.
		/// </summary>
		private SortedListEx properties;
		protected SortedListEx Properties
		{
			get{return properties;}
		}

		protected CommonSettings commonSettings;
		protected AppearanceSettings appearanceSettings;			
		
		/// <summary>
		/// The page kind is fixed at 1002, and Load runs inside the constructor, so an override of
		/// Load executes before any derived constructor body.
		/// </summary>
		public ProjectDeploymentWeb(ProjectContainer _projectContainer, uint _projectId):base(_projectContainer, _projectId, 1002u)
		{		
            Load(_projectContainer, _projectId);	
		}

		/// <summary>
		/// The project must be fetched first because the questionnaire, page type, name, ID and
		/// properties are all read from it.
		/// </summary>
		protected virtual void Load(ProjectContainer _projectContainer, uint _projectId)
		{
			project = _projectContainer.GetDirectoryServerClient().GetProject(_projectId);
			webstore = _projectContainer.GetDirectoryServerClient().GetProjectWebSpace(_projectId);			
			questionnaire = project.Questionnaire();			
			PageType = project.GetPageType(Kind);
			Name = project.Name;
			ID = project.ID;

			// The explicit cast throws InvalidCastException if the returned property collection is
			// not a SortedListEx.
			properties = (SortedListEx)project.GetPageProperties(Kind);			
			commonSettings = new CommonSettings(properties);			
			appearanceSettings = new AppearanceSettings(properties);
		}		
		
		public CommonSettings CommonSettings
		{
			get
			{
				return commonSettings;
			}
		}		

		public AppearanceSettings AppearanceSettings
		{
			get
			{
				return appearanceSettings;
			}			
		}

		public IVxWebStore WebStore
		{
			get
			{
				return webstore;
			}
		}
		public IVxProject Project
		{
			get
			{
				return project;
			}
		}
		public IVxQuestionnaire Questionnaire
		{
			get
			{
				return questionnaire;
			}
		}
	}
}
