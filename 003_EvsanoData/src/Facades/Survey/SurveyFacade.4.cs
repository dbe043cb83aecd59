/*
 * Serves the survey facade's reads and small writes: a paged list of live respondent sessions,
 * survey and folder lookups, survey counts, public survey links, mail counters and start/end
 * dates. Data comes either from stored procedures run over ADO.NET against the session or client
 * database, or from LINQ over the UnitOfWork sets. GetOnlineConnections builds its filter string
 * once and passes it both to the page query and to GetOnlineConnectionsCount, so the total is
 * counted under the same filter. GetFolders turns its flat folder rows into a tree so that a
 * folder holding active surveys also blocks deletion of its ancestors.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using Evsano.Data.DataGrid;
using Evsano.API.Survey;
using Evsano.Model.ClientDatabase;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Torrira.Diagnostic;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Interfaces.Survey;
using Evsano.API.Responses;
using Evsano.Model;
using Evsano.API.Enums.Security;
using Evsano.Data.Panel;
using Evsano.Data.Survey;
using Evsano.Data.Security;

namespace Evsano.Data.Facades.Survey
{
	public partial class SurveyFacade : Evsano.Data.Facades.DataContextFacade
	{
		/// <summary>
		/// Returns one page of live sessions for a data table. The page comes from the stored
		/// procedure in row mode, and the total comes from a second, count-only call to the same
		/// procedure.
		/// </summary>
		public Evsano.API.DTO.DataTableResultDTO GetOnlineConnections(Evsano.API.DTO.DataTableParamsDTO tableParams, int userId)
		{
			List<OnlineConnectionDTO> list = new List<OnlineConnectionDTO>();
			// IP addresses are kept unless the current client exists and has turned off IP
			// persistence. With no client id above zero, the setting is never looked up.
			bool disableRespondentIpPersistence = false;
			if (Evsano.Data.DataContext.Current.ClientId > 0)
			{
				var client = Evsano.Data.DataContext.System.GetClient(Evsano.Data.DataContext.Current.ClientId, false);
				if (client != null)
				{
					disableRespondentIpPersistence = client.DisableRespondentIpPersistence;
				}
			}
			string searchContent = tableParams.IsSearch ? tableParams.Search : string.Empty;
			// The sort column is bracket-quoted before it goes into the ORDER BY text, for example
			// "IpAddress" sorted descending gives "[IpAddress] DESC". Without a sort request, the
			// order is ProjectName ascending.
			string sortOrder = tableParams.IsSort ? string.Format("{0} {1}", QuoteSqlIdentifier(tableParams.SortColumn), tableParams.SortAscending ? "ASC" : "DESC") : "ProjectName ASC";
			var filters = new List<string>();
			using (var connection = new SqlConnection(DataContext.Config.SessionDBConnectionString))
			using (var cmd = new SqlCommand("VX_listsp_GetOnlineConnections", connection))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				if (!string.IsNullOrEmpty(searchContent))
				{
					// The search text is placed inside a quoted SQL literal in the filter string,
					// so single quotes are doubled: O'Brien becomes O''Brien.
					string escapedSearch = searchContent.Replace("'", "''");
					// A row matches when the text appears anywhere in any one of the four columns.
					filters.Add("(ProjectName LIKE '%" + escapedSearch + "%' OR IpAddress LIKE '%" + escapedSearch + "%' OR RespondentId LIKE '%" + escapedSearch + "%' OR CurrentQuestionAlias LIKE '%" + escapedSearch + "%')");
				}
				if (tableParams.AdvancedFilter != null && tableParams.AdvancedFilter.Count() > 0)
				{
					// The advanced filter is one more clause, combined with the search clause by
					// AND below.
					filters.Add(DataTableHelper.GetSqlAdvancedFilter(tableParams));
				}
				cmd.Parameters.AddWithValue("@ClientId", ClientId);
				cmd.Parameters.AddWithValue("@UserId", userId);
				// With no search and no advanced filter, the list joins to an empty string.
				cmd.Parameters.AddWithValue("@Filter", string.Join(" AND ", filters));
				cmd.Parameters.AddWithValue("@SortOrder", sortOrder);
				// Page bounds are passed as 1-based and inclusive: PageStart 20 with PageLength 10
				// sends StartIndex 21 and EndIndex 30.
				cmd.Parameters.AddWithValue("@StartIndex", tableParams.PageStart + 1);
				cmd.Parameters.AddWithValue("@EndIndex", tableParams.PageStart + tableParams.PageLength);
				cmd.Parameters.AddWithValue("@CountOnly", false);
				connection.Open();
				using (var dataReader = cmd.ExecuteReader())
				{
					// Column ordinals are looked up once, before the read loop, not for each row.
					var sessionIdColumn = dataReader.GetOrdinal("SessionId");
					var projectNameColumn = dataReader.GetOrdinal("ProjectName");
					var ipAdressColumn = dataReader.GetOrdinal("IpAddress");
					var interviewDurationColumn = dataReader.GetOrdinal("InterviewDuration");
					var respondentIdColumn = dataReader.GetOrdinal("RespondentId");
					var currentQuestionAliasColumn = dataReader.GetOrdinal("CurrentQuestionAlias");
					var loginDateTimeColumn = dataReader.GetOrdinal("LoginDateTime");
					var lastRequestColumn = dataReader.GetOrdinal("LastRequest");
					while (dataReader.Read())
					{
						var onlineConnection = new OnlineConnectionDTO();
						onlineConnection.Id = dataReader.GetString(sessionIdColumn);
						onlineConnection.SurveyName = dataReader.GetString(projectNameColumn);
						// When persistence is off, the IP column is not read at all and the DTO
						// gets an empty string.
						onlineConnection.IpAddress = disableRespondentIpPersistence ? string.Empty : dataReader.GetString(ipAdressColumn);
						onlineConnection.SessionDuration = dataReader.GetString(interviewDurationColumn);
						onlineConnection.CaseId = dataReader.GetString(respondentIdColumn);
						onlineConnection.CurrentQuestion = dataReader.GetString(currentQuestionAliasColumn);
						onlineConnection.LoginDateTime = dataReader.GetDateTime(loginDateTimeColumn);
						onlineConnection.LastRequest = dataReader.GetDateTime(lastRequestColumn);
						list.Add(onlineConnection);
					}
				}
			}
			// TotalDisplayedRecords is only the number of rows on this page. TotalRecords reruns
			// the same joined filter on a separate connection after the reader has been closed.
			return new Evsano.API.DTO.DataTableResultDTO
			{
				Echo = tableParams.Echo,
				Data = list,
				TotalRecords = GetOnlineConnectionsCount(userId, string.Join(" AND ", filters)),
				TotalDisplayedRecords = list.Count
			};
		}

		/// <summary>
		/// Wraps a name in square brackets and doubles any closing bracket, so "a]b" becomes
		/// "[a]]b]". A null name gives "[]".
		/// </summary>
		private static string QuoteSqlIdentifier(string identifier)
		{
			return "[" + (identifier ?? string.Empty).Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Asks the procedure for a count only. It sends -1 as both indices and an empty sort, and
		/// reads the first column of the first row as an int.
		/// </summary>
		private int GetOnlineConnectionsCount(int userId, string search = "")
		{
			int count = 0;
			using (var connection = new SqlConnection(DataContext.Config.SessionDBConnectionString))
			using (var cmd = new SqlCommand("VX_listsp_GetOnlineConnections", connection))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.AddWithValue("@ClientId", ClientId);
				cmd.Parameters.AddWithValue("@UserId", userId);
				cmd.Parameters.AddWithValue("@Filter", search);
				cmd.Parameters.AddWithValue("@SortOrder", string.Empty);
				cmd.Parameters.AddWithValue("@StartIndex", -1);
				cmd.Parameters.AddWithValue("@EndIndex", -1);
				cmd.Parameters.AddWithValue("@CountOnly", true);
				connection.Open();
				count = (int)cmd.ExecuteScalar();
			}
			return count;
		}

		public bool IsUniqueSurveyIdentifier(int surveyId, string surveyIdentifier)
		{
			// The comparison ignores case under the current culture. The survey being edited is
			// left out, so keeping its own identifier still counts as unique.
			int surveyCount = UnitOfWork.Surveys.Where(survey => survey.CustomSurveyIdentifier.Equals(surveyIdentifier, StringComparison.CurrentCultureIgnoreCase) && survey.Id != surveyId).Count();
			return surveyCount == 0;
		}

		public string GetSurveyLink(int surveyId)
		{
			Evsano.Model.ClientDatabase.Survey survey = UnitOfWork.Surveys.FirstOrDefault(s => s.Id == surveyId);
			// The base address is the survey engine URL chosen by the survey's UseS2 flag.
			UriBuilder urlBuilder = new UriBuilder(Evsano.Data.SitesInfo.Current.GetSurveyEngineUrl(survey.UseS2));
			var prj = new { CustomSurveyIdentifier = survey.CustomSurveyIdentifier, CustomDomain = survey.CustomDomain };
			string surveyLink = "";
			if (!string.IsNullOrEmpty(prj.CustomSurveyIdentifier))
			{
				// The client id and the custom identifier are added after the engine path: path
				// "/", client 12 and identifier "abc" give "/12/abc/".
				urlBuilder.Path = string.Format("{0}{1}/{2}/", urlBuilder.Path, ClientId, prj.CustomSurveyIdentifier);
				if (!string.IsNullOrEmpty(prj.CustomDomain))
				{
					// A custom domain is applied only when a custom identifier is also set. It
					// replaces only the host and scheme, so the port still comes from the engine
					// URL.
					UriBuilder customDomainBuilder = new UriBuilder(prj.CustomDomain);
					urlBuilder.Host = customDomainBuilder.Host;
					urlBuilder.Scheme = customDomainBuilder.Scheme;
				}
			}
			// Setting the port to -1 makes UriBuilder leave it out. Ports 80 and 443 are dropped
			// whatever the scheme is.
			if (urlBuilder.Port == 80 || urlBuilder.Port == 443)
			{
				urlBuilder.Port = -1;
			}
			surveyLink = urlBuilder.ToString();
			return surveyLink;
		}

		public int GetSurveysCount()
		{
			return UnitOfWork.Surveys.Count();
		}

		public int GetStartedSurveysCount()
		{
			return UnitOfWork.Surveys.Where(s => s.Status == (int)Evsano.API.Enums.SurveyStatus.Started).Count();
		}

		public int GetSurveysCount(int userGroupId)
		{
			// Joins each survey to its inherited group permission rows and counts the joined rows
			// for the group with object type 2.
			return UnitOfWork.Surveys.Join(UnitOfWork.VSM_UserGroupPermissionInherited, s => s.Id, ugp => ugp.ObjectId, (s, ugp) => new { Survey = s, GroupPermission = ugp })
				.Where(s => s.GroupPermission.UserGroupId == userGroupId && s.GroupPermission.ObjectTypeId == 2)
				.Select(s => s.Survey).Count();
		}

		public int GetStartedSurveysCount(int userGroupId)
		{
			// Same join as the count above, narrowed further to surveys whose Status is 3.
			return UnitOfWork.Surveys.Join(UnitOfWork.VSM_UserGroupPermissionInherited, s => s.Id, ugp => ugp.ObjectId, (s, ugp) => new { Survey = s, GroupPermission = ugp })
				.Where(s => s.GroupPermission.UserGroupId == userGroupId
						&& s.GroupPermission.ObjectTypeId == 2
						&& s.Survey.Status == 3).Select(s => s.Survey).Count();
		}

		/// <summary>
		/// The counter is changed by a stored procedure on a new client connection. Any error is
		/// logged and then rethrown, so the caller still sees it.
		/// </summary>
		public void IncrementProjectBounceEmails(int surveyId, int nbBouncedEmails)
		{
			try
			{
				using (var SqlConn = Evsano.Data.DataContext.Config.CreateNewConnection(ClientId))
				using (var cmd = new SqlCommand("VX_sp_IncrementProjectMailBounced", SqlConn))
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.Parameters.AddRange(new[] { new SqlParameter("@iProjectId", surveyId), new SqlParameter("@iNbBouncedEmail", nbBouncedEmails) });
					SqlConn.Open();
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				Torrira.Diagnostic.Logger.Error(ex);
				throw;
			}
        }

        /// <summary>
        /// Same pattern as the bounce counter, using the sent-mail procedure and parameter.
        /// </summary>
        public void IncrementProjectSentEmails(int surveyId, int nbSentEmails)
		{
            try
            {
                using (var SqlConn = Evsano.Data.DataContext.Config.CreateNewConnection(ClientId))
                using (var cmd = new SqlCommand("VX_sp_IncrementProjectMailSent", SqlConn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddRange(new[] { new SqlParameter("@iProjectId", surveyId), new SqlParameter("@iNbSentEmail", nbSentEmails) });
                    SqlConn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
                throw;
            }
        }

		/// <summary>
		/// Both dates are overwritten, and null clears a date. An unknown survey id is ignored and
		/// nothing is saved.
		/// </summary>
		public void UpdateProjectStartEndDates(int surveyId, DateTime? startDate, DateTime? endDate)
		{
			Evsano.Model.ClientDatabase.Survey survey = UnitOfWork.Surveys.FirstOrDefault(s => s.Id == surveyId);
			if (survey != null)
			{
				survey.StartDate = startDate;
				survey.EndDate = endDate;
				UnitOfWork.SaveChanges();
			}
		}

		public IEnumerable<ICategory> GetPublicFolders()
		{
			// Reads from a separate model built on the public content database, not the client
			// UnitOfWork. Folders whose parent id is 1 are left out.
			var publicDataContext = EFDataManager.NewClientModel(DataContext.Config.EvsanoPublicContentDBConnectionString);
			var firstLevelCategories = publicDataContext.SurveyFolders.Where(f => f.ParentFolderId != 1).Select(f =>
																												 new Torrira.SAT.DAL.Entities.Category
																												 {
																													 Id = f.Id,
																													 Name = f.Name
																												 }).ToArray();
			return firstLevelCategories;
		}


		public int GetCompletedSurveysCount()
		{
			// Counts only surveys whose IsCompleted flag is true.
			return UnitOfWork.Surveys.Count(s => s.IsCompleted == true);
		}

		/// <summary>
		/// Recupère une liste de dossier
		/// </summary>
		public virtual IEnumerable<Evsano.API.DTO.FolderDTO> GetFolders(int userId, bool onlyActive = false)
		{
			// Reads the folders the procedure returns for the user, marks each with modify and
			// delete rights, and then withdraws delete rights up the tree wherever active surveys
			// are found.
			IList<Evsano.API.DTO.FolderDTO> folders = new List<Evsano.API.DTO.FolderDTO>();
			using (var SqlConn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
			using (var cmd = new SqlCommand("VX_listsp_GetProjectFolders", SqlConn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				SqlConn.Open();
				cmd.Parameters.AddWithValue("@iUserId", userId);
				cmd.Parameters.AddWithValue("@onlyActive", onlyActive);
				using (var data = cmd.ExecuteReader())
				{
					int idIndex = data.GetOrdinal("k_Id");
					int parentIdIndex = data.GetOrdinal("ParentId");
					int nameIndex = data.GetOrdinal("Name");
					int statusIndex = data.GetOrdinal("Status");
					// Unlike the required columns above, the permission columns are looked up as
					// nullable ordinals. When one is null, its mask keeps the DTO's default.
					int? allowedPermissionIndex = data.SafeGetOrdinal("AllowedPermissions");
					int? deniedPermissionIndex = data.SafeGetOrdinal("DeniedPermissions");
					while (data.Read())
					{
						var folder = new FolderDTO
						{
							Id = data.GetInt32(idIndex),
							ParentId = data.SafeRead<int>(parentIdIndex),
							Name = data.GetString(nameIndex),
							Status = data.GetInt32(statusIndex)
						};
						// Folders named exactly "System" or "Public Templates" are dropped and get
						// no permission check.
						if (folder.Name != "System" && folder.Name != "Public Templates")
						{
							var objectPermissions = new ObjectPermissionsDTO();
							if (allowedPermissionIndex.HasValue)
							{
								objectPermissions.AllowedPermissions = data.SafeRead<long>(allowedPermissionIndex.Value);
							}
							if (deniedPermissionIndex.HasValue)
							{
								objectPermissions.DeniedPermissions = data.SafeRead<long>(deniedPermissionIndex.Value);
							}
							// Both rights are computed from this row's allowed and denied masks
							// for the given user.
							folder.CanBeModified = Context.Security.HasPermission(Evsano.API.Enums.Security.Permissions.Modify, objectPermissions, userId);
							folder.CanBeDeleted = Context.Security.HasPermission(Evsano.API.Enums.Security.Permissions.Delete, objectPermissions, userId);
							folders.Add(folder);
						}
					}
				}
			}
			// The tree is built only from the folders kept above, so any parent link to a dropped
			// folder is not part of it.
			var nodes = FolderDTONode.CreateTree(folders);
			if (nodes.Any())
			{
				IHasActiveSurveysStrategy hasActiveSurveysStrategy;
				// Administrators and other users get different strategies for deciding whether a
				// folder has active surveys.
				if (Context.Security.IsUserAdministrator(userId))
				{
					hasActiveSurveysStrategy = new AdministratorHasActiveSurveysStrategy(ClientId);
				}
				else
				{
					hasActiveSurveysStrategy = new HasActiveSurveysStrategy(ClientId, userId);
				}
				foreach (var node in nodes)
				{
					foreach (var child in node.Traverse())
					{
						// The strategy is asked only about folders that are still deletable. When
						// one has active surveys, that folder and each ancestor up to the root
						// lose CanBeDeleted: if C lies under B and B under A, all three are
						// marked.
						if (child.Value.CanBeDeleted && hasActiveSurveysStrategy.HasActiveSurveys(child.Value.Id))
						{
							FolderDTONode current = child;
							while (current != null)
							{
								current.Value.CanBeDeleted = false;
								current = current.Parent;
							}
						}
					}
				}
			}
			return folders;
		}

		public System.Collections.IEnumerable GetFoldersForAutoComplete(int userId)
		{
			// Unlike GetFolders, this sends no @onlyActive value, keeps every row including System
			// folders, and returns anonymous Id/Name pairs with no permission flags.
			var list = new System.Collections.ArrayList();
			using (var SqlConn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
			using (var cmd = new SqlCommand("VX_listsp_GetProjectFolders", SqlConn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.AddWithValue("@iUserId", userId);
				SqlConn.Open();
				using (IDataReader dataReader = cmd.ExecuteReader())
				{
					int idIndex = dataReader.GetOrdinal("k_Id");
					int nameIndex = dataReader.GetOrdinal("Name");
					while (dataReader.Read())
					{
						list.Add(new { Id = dataReader.GetInt32(idIndex), Name = dataReader.GetString(nameIndex) });
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Retrieve a folder information
		/// </summary>
		/// <param name="userId">The user requesting the folder</param>
		/// <param name="folderName">The name of the folder</param>
		public SurveyFolderDTO GetFolder(int userId, string folderName)
		{
			// Names are compared after upper-casing both sides. The lookup runs before the
			// permission check because the check needs the folder's id.
			SurveyFolderDTO folder = GetFolderByPredicate(f => f.Name.ToUpper() == folderName.ToUpper());
			Context.Security.CheckPermission(Evsano.API.Enums.Security.Permissions.View, ObjectTypes.Folder, folder.Id, userId);
			return folder;
		}

		public SurveyFolderDTO GetFolder(int userId, int folderId)
		{
			// With an id already known, the View permission is checked before the folder is read.
			Context.Security.CheckPermission(Evsano.API.Enums.Security.Permissions.View, ObjectTypes.Folder, folderId, userId);
			return GetFolderByPredicate(f => f.Id == folderId);
		}

		public FolderDTO GetRootFolder(int userId)
		{
			// The root is the first folder whose ParentId is 0, taken from the full GetFolders
			// result, delete-right pass included.
			return GetFolders(userId).FirstOrDefault(f => f.ParentId == 0);
		}

		public SurveyFolderDTO GetFolderForApi(int folderId)
		{
			return GetFolderByPredicate(folder => folder.Id == folderId);
		}

		/// <summary>
		/// The first folder that matches, as GetFolderForApi gives it; null when none does.
		/// </summary>
		private SurveyFolderDTO GetFolderByPredicate(System.Linq.Expressions.Expression<Func<SurveyFolder, bool>> predicate)
		{
			// A folder with no parent gets ParentId 0, which is the value GetRootFolder looks for.
			return UnitOfWork.SurveyFolders.Where(predicate)
				.Select(folder => new SurveyFolderDTO
				{
					Id = folder.Id,
					Name = folder.Name,
					ParentId = folder.ParentFolderId ?? 0,
					DefaultThemeId = folder.DefaultThemeId,
					PublicDefaultTheme = folder.PublicDefaultTheme,
					SurveyFolderStatus = folder.Status
				}
			).FirstOrDefault();
		}

		/// <summary>
		/// One survey with its folder and status as the survey lists give them; null when no
		/// survey has the id.
		/// </summary>
		public SurveyDTO GetSurvey(int surveyId)
		{
			return GetSurvey(UnitOfWork.Surveys.Where(s => s.Id == surveyId));
		}

		/// <summary>
		/// The survey of that name, as GetSurvey(int) gives it; null when none has it.
		/// </summary>
		public SurveyDTO GetSurvey(string name)
		{
			return GetSurvey(UnitOfWork.Surveys.Where(s => s.Name == name));
		}

		/// <summary>
		/// Both public GetSurvey overloads use this projection. FolderName comes through the
		/// survey's folder navigation, and the first match is returned.
		/// </summary>
		private static SurveyDTO GetSurvey(IQueryable<Evsano.Model.ClientDatabase.Survey> surveys)
		{
			return surveys
				.Select(s => new SurveyDTO
				{
					Id = s.Id,
					Name = s.Name,
					Description = s.Description,
					FolderId = s.SurveyFolderId,
					FolderName = s.SurveyFolder.Name,
					Status = s.Status,
					DeployNeeded = s.DeployNeeded,
					IsCompleted = s.IsCompleted,
					PublishInMarketSight = s.PublishInMarketSight,
					MarketSightDatasetId = s.MarketSightDatasetId,
					UseS2 = s.UseS2
				}).FirstOrDefault();
		}

		/// <summary>
		/// When the survey last went to Stopped and who stopped it (UpdateSurveyStatus stamps these);
		/// null when the survey is missing. The user is given by full name and by user name.
		/// </summary>
		public SurveyStatusDTO GetSurveyLastStopDate(int surveyId, string surveyName)
		{
			// Only the two stop columns are selected, not the whole survey row.
			var survey = UnitOfWork.Surveys.Where(s => s.Id == surveyId).Select(s => new { s.LastStoppedDate, s.LastStoppedBy }).FirstOrDefault();
			if (survey == null) return null;
			var user = GetStatusUser(survey.LastStoppedBy);
			return new SurveyStatusDTO { SurveyLastStopDate = survey.LastStoppedDate, SurveyLastStopUser = user?.Item1, SurveyLastStopUserName = user?.Item2 };
		}

		/// <summary>
		/// When the survey last went Live and who started it, as GetSurveyLastStopDate gives the stop.
		/// </summary>
		public SurveyStatusDTO GetSurveyLastStartDate(int surveyId, string surveyName)
		{
			var survey = UnitOfWork.Surveys.Where(s => s.Id == surveyId).Select(s => new { s.LastStartedDate, s.LastStartedBy }).FirstOrDefault();
			if (survey == null) return null;
			var user = GetStatusUser(survey.LastStartedBy);
			return new SurveyStatusDTO { SurveyLastStartDate = survey.LastStartedDate, SurveyLastStartUser = user?.Item1, SurveyLastStartUserName = user?.Item2 };
		}

		private Tuple<string, string> GetStatusUser(int? userId)
		{
			if (!userId.HasValue) return null;
			var user = UnitOfWork.Users.Where(u => u.Id == userId.Value).Select(u => new { u.FirstName, u.LastName, u.UserName }).FirstOrDefault();
			// The full name is trimmed, so a missing first name gives "Doe" and not " Doe". The
			// result is null when the id is null or no user has it.
			return user == null ? null : Tuple.Create((user.FirstName + " " + user.LastName).Trim(), user.UserName);
		}

		public bool FolderExists(int folderId)
		{
			// Only checks whether a folder with this id exists; no folder data is loaded.
			return UnitOfWork.SurveyFolders.Any(folder => folder.Id == folderId);
		}
	}
}
