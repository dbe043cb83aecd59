/*
 * Adds a supervisor's list of projects to monitor. The list is fetched once from an indexed page
 * property and cached. ProjectCanBeMonitored checks membership using the project id's decimal
 * text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Torrira.Common.Collections;

namespace DirectoryServer
{
	/// <summary>
	/// Summary description for VxSupervisorProject.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	public class VxSupervisorProject : 
		VxProject,IVxSupervisorProject
	{
		/// <summary>
		/// Null until first use; Load does not reset it, so a reload keeps the earlier list.
		/// </summary>
		protected ISortedListEx projectstomonitor=null;

		public VxSupervisorProject() : this (null,0)
		{
		}

		public VxSupervisorProject(DirectoryServerClient _dirsrvclient,uint id) : base(_dirsrvclient,id)
		{
		}

		public override void	Load(DirectoryServerClient _dirsrvclient,uint id)
		{
			base.Load (_dirsrvclient,id);
		}

		public ISortedListEx GetProjectsToMonitor()
		{
			if (projectstomonitor==null)
			{
				projectstomonitor=GetPageIndexedPropertyValues(VxSvrPageKind.PAGEKIND_SUPERVISORPROJECTSTOMONITOR,"ProjectsToMonitorId");
			}
			return projectstomonitor;
		}

		public bool ProjectCanBeMonitored(uint projectid)
		{
			ISortedListEx pitems=GetProjectsToMonitor();
			// The id is looked up as its decimal text, e.g. 42 as the key 42.
			return(pitems.ContainsKey(projectid.ToString()));
		}
	}
}
