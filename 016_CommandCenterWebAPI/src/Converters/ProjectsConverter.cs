/*
 * Builds API project objects from directory-server data. The table-based overloads read ID and
 * ParentID as unsigned ints. They ask the DirectoryServerClient for each project's sample
 * assignment mode and its parent folder's name, then sort by folder name and project name. The
 * telephony overload instead filters rows on per-project property flags. The container overload
 * builds a detailed project that includes A4S deployment state and a configuration gate on CAPI.
 */
using DirectoryServer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters
{
	public class ProjectsConverter
	{
		public static IEnumerable<CommandCenter.API.Definition.Projects.Project> Convert(DataTable dt, DirectoryServerClient dsc)
		{
			// Each row costs two directory calls. ToArray runs all of them before returning, so a
			// failing lookup surfaces here rather than later. ID and ParentID must be stored as
			// uint, because Field<uint> throws InvalidCastException for any other stored type.
			return dt.Rows.Cast<DataRow>()
			.Select(row => new
			{
				row,
				projectId = row.Field<uint>("ID")
			})
			.Select(a => new
			{
				a.row,
				a.projectId,
				folderId = a.row.Field<uint>("ParentID")
			})
			.Select(a => new CommandCenter.API.Definition.Projects.Project
			{
				Id = (int)a.projectId,
				Name = a.row.Field<string>("Name"),
				Status = a.row.Field<int>("Status"),
				SampleAssignmentMode = APIHelper.GetSampleAssignmentMode(dsc, a.projectId),
				FolderId = (int)a.folderId,
				FolderName = dsc.GetItem(a.folderId).Name
			})
			.OrderBy(p => p.FolderName)
			.ThenBy(p => p.Name)
			.ToArray();
		}

		/// <summary>
		/// This is the same pipeline without Status. IsSystemModule is true only for a row whose
		/// project ID equals systemFolderId.
		/// </summary>
		public static IEnumerable<CommandCenter.API.Definition.Projects.WorkflowProject> ConvertWorkflowProject(DataTable dt, DirectoryServerClient dsc, uint systemFolderId)
		{
			return dt.Rows.Cast<DataRow>()
			.Select(row => new
			{
				row,
				projectId = row.Field<uint>("ID")
			})
			.Select(a => new
			{
				a.row,
				a.projectId,
				folderId = a.row.Field<uint>("ParentID")
			})
			.Select(a => new CommandCenter.API.Definition.Projects.WorkflowProject
			{
				Id = (int)a.projectId,
				Name = a.row.Field<string>("Name"),
				SampleAssignmentMode = APIHelper.GetSampleAssignmentMode(dsc, a.projectId),
				FolderId = (int)a.folderId,
				FolderName = dsc.GetItem(a.folderId).Name,
				IsSystemModule = systemFolderId == a.projectId
			})
			.OrderBy(p => p.FolderName)
			.ThenBy(p => p.Name)
			.ToArray();
		}

		/// <summary>
		/// Keeps only the rows whose properties enable Pronto or manual dialing, in table order.
		/// Unlike Convert, it fills neither the folder name nor the sample assignment mode.
		/// </summary>
		public static IEnumerable<CommandCenter.API.Definition.Projects.Project> ConvertTelephonyEnabledProjects(DataTable dt, DirectoryServerClient dsc)
		{
			var returnList = new List<CommandCenter.API.Definition.Projects.Project>();
			foreach (DataRow row in dt.Rows)
			{
				uint projectId = row.Field<uint>("ID");
				uint folderId = row.Field<uint>("ParentID");
				// Both telephony flags come from this one property fetch per row.
				// Convert.ToBoolean throws FormatException if the stored text is not a boolean
				// literal.
				var pList = dsc.GetItemPageProperties(projectId, 12000u);
				var enablepronto = System.Convert.ToBoolean(pList["EnablePronto", bool.FalseString]);
				var enablemanual = System.Convert.ToBoolean(pList["EnableManualDialing", bool.FalseString]);
				// For example, EnablePronto "False" with EnableManualDialing "True" still includes
				// the project, and EnableManual is set to true.
				if (enablepronto || enablemanual)
				{
					returnList.Add(new CommandCenter.API.Definition.Projects.Project
					{
						Id = (int)projectId,
						Name = row.Field<string>("Name"),
						Status = row.Field<int>("Status"),
						FolderId = (int)folderId,
						EnablePronto = enablepronto,
						EnableManual = enablemanual
					});
				}
			}
			return returnList;
		}


		/// <summary>
		/// webSurveyId and a4sModuleActive stay 0 and false unless A4S is enabled and at least one
		/// deployment exists. CAPI is reported as enabled only when both the global "CAPIEnabled"
		/// setting (default false) and the project's own flag are true.
		/// </summary>
		public static CommandCenter.API.Definition.Projects.Project Convert(DirectoryServer.ProjectManagement.ProjectContainer project, DirectoryServerClient dsc)
		{

			int webSurveyId = 0;
			bool a4sModuleActive = false;
			bool _isCAPIEnabled = ((Torrira.Service.IConfiguration)Torrira.Service.ConfigService.Instance).GetBoolean("CAPIEnabled", false);

			if (project.EnableA4S)
			{
				var deploymentsCollection = project.A4SProjects.GetDeploymentsCollection();
				// Only the first deployment is examined, and any others are ignored.
				if (deploymentsCollection.Count() > 0)
				{
					// Now take the First Deployment
					var projectDeployment = (DirectoryServer.ProjectManagement.ProjectDeploymentA4S)deploymentsCollection.First();
					// This is a direct cast, so the check catches only a null first element; an
					// element of another type throws InvalidCastException on the line above.
					if (projectDeployment != null)
					{
						webSurveyId = (int)projectDeployment.DeploymentSettings.SurveyId;
						// The module counts as active only when the deployment's directory item is
						// in the VXD_ITEM_ACTIVE state.
						a4sModuleActive = dsc.GetItemState(projectDeployment.ID) == DirectoryServer.DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE;
					}
				}
			}


			// Building this object makes further calls: the sample assignment mode lookup and
			// BrowseHelper.HasActiveAgents. It also dereferences project.Database.SQLServer.
			return new CommandCenter.API.Definition.Projects.Project()
			{
				Id = (int)project.ID,
				Name = project.Name,
				Description = project.Note,
				Status = (int)project.Status,
				ModifiedOn = project.LastModification,
				SampleAssignmentMode = APIHelper.GetSampleAssignmentMode(dsc, project.ID),
				FolderId = (int)project.ParentID,
				EnableCAPI = _isCAPIEnabled && project.EnableCAPI,
				EnableCATI = project.EnableCATI,
				EnableCAWI = project.EnableCAWI,
				EnableA4S = project.EnableA4S,
				A4SModuleActive = a4sModuleActive,
				WebSurveyId = webSurveyId,
				EnableManual = project.EnableManualDialing,
				EnablePronto = project.EnablePronto,
				SqlServerId = (int)project.Database.SQLServer.ID,
				SqlServerName = project.Database.SQLServer.Name,
				DatabaseId = (int)project.Database.ID,
				QuotaRecalculationRequired = project.IsQuotaRecalculationRequired,
				IsInterviewerActive = BrowseHelper.HasActiveAgents((int)project.ID),
				PublishInMarketSight = project.PublishInMarketSight,
				MarketSightDatasetId = project.MarketSightDatasetId
			};
		}

		/// <summary>
		/// The result is lazy and sorted by name only. HasStrata is always false here.
		/// </summary>
		public static IEnumerable<CommandCenter.API.Definition.Projects.DashboardQuotaProject> ConvertToProjectDashboardQuota(DataTable dt)
		{
			return dt.Rows.Cast<DataRow>()
				.Select(row => new CommandCenter.API.Definition.Projects.DashboardQuotaProject
				{
					Id = (int)row.Field<uint>("ID"),
					Name = row.Field<string>("Name"),
					HasStrata = false,
				})
				.OrderBy(p => p.Name)
				;
		}
	}
}
