using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Security;
using Evsano.API.Survey;
using Evsano.Data.DataGrid;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
namespace Evsano.Data.Facades.Survey
{
    public partial class SurveyFacade : DataContextFacade
    {
        #region Folder
        /// <summary>
        /// Create new Folder
        /// </summary>
        /// <param name="userId">current logged-in user id</param>
        /// <param name="name">folder name</param>
        /// <param name="parentFolderId">parent folder id</param>
        /// <param name="defaultThemeId">public or private question library Id</param>
        /// <param name="publicDefaultTheme">Boolean Indicating if public question library is selected or not</param>
        /// <returns>Id of newly created folder</returns>
        public int CreateFolder(int userId, string name, int parentFolderId, int? defaultThemeId, bool publicDefaultTheme)
        {
            // Check if user has permission to modify the parent folder
            Context.Security.CheckPermission(Permissions.ModifyFolder, ObjectTypes.Folder, parentFolderId, userId);

            // Throw exception if the folder exists
            SurveyFolder folder = UnitOfWork.SurveyFolders.FirstOrDefault(f => f.ParentFolderId == parentFolderId && f.Name.ToLower() == name.ToLower());
            // The name match ignores case via ToLower, so "Data" and "data" clash within one
            // parent. Folders in the recycle bin still count as existing.
            if (folder != null)
            {
                // A clash with a recycled folder gets its own exception so the UI can suggest
                // restoring the old folder instead.
                if (folder.Status == (int)SurveyFolderStatus.RecycleBin)
                {
                    // if folder exists in Recycle Bin, let user know the reason(folder name)
                    throw new InRecycleBinException();
                }
                else
                {
                    throw new ItemAlreadyExistsException();
                }
            }

            // Create a folder
            //load into memory the survey seed dictionary table
            var utcNow = DateTime.UtcNow;
            // The seed row exists only to get a new identity value. The folder reuses that Id, so
            // folder Ids and survey Ids come from one shared sequence and never collide.
            SurveySeed newSurveySeedRecord = new SurveySeed
            {

                CreationDate = utcNow
            };

            UnitOfWork.SurveySeeds.Add(newSurveySeedRecord);
            // The seed must be saved before the folder is built, because Entity Framework only
            // fills in the identity Id after SaveChanges.
            UnitOfWork.SaveChanges();
            // use the same ID from Survey Seed
            SurveyFolder newFolder = new SurveyFolder
            {
                Id = newSurveySeedRecord.Id,
                ParentFolderId = parentFolderId,
                Name = name,
                DefaultThemeId = defaultThemeId,
                PublicDefaultTheme = publicDefaultTheme,
                CreatedBy = userId,
                CreationDate = utcNow,
                LastModifiedBy = userId,
                LastModificationDate = utcNow,
                Status = (int)SurveyFolderStatus.Regular
            };
            UnitOfWork.SurveyFolders.Add(newFolder);
            // If this second save fails, the seed row from the first save stays in the table with
            // no folder linked to it.
            UnitOfWork.SaveChanges();
            return newFolder.Id;
        }

        /// <summary>
        /// Update folder by Id
        /// </summary>
        /// <param name="userId">current logged-in user id</param>
        /// <param name="folderId">folder Id for which name need to updated</param>
        /// <param name="name">new name</param>
        /// <param name="defaultThemeId">public or private question library Id</param>
        /// <param name="publicDefaultTheme">Boolean Indicating if public question library is selected or not</param>
        /// <param name="status">new folder status</param>
        public void UpdateFolder(int userId, int folderId, string name, int? defaultThemeId, bool publicDefaultTheme, SurveyFolderStatus status)
        {
            // Check if user has permission to modify folder 
            Context.Security.CheckPermission(Permissions.ModifyFolder, ObjectTypes.Folder, folderId, userId);

            SurveyFolder folder = UnitOfWork.SurveyFolders.FirstOrDefault(f => f.Id == folderId);
            // An unknown folderId returns silently with no change and no exception.
            if (folder != null)
            {
                // Throw exception if new folder name already exists
                SurveyFolder existingFolder = UnitOfWork.SurveyFolders.FirstOrDefault(f => f.Id != folderId && f.ParentFolderId == folder.ParentFolderId && f.Name.ToLower() == name.ToLower());
                if (existingFolder != null)
                {
                    if (existingFolder.Status == (int)SurveyFolderStatus.RecycleBin)
                    {
                        // if folder exists in Recycle Bin, let user know the reason(folder name)
                        throw new InRecycleBinException();
                    }
                    else
                    {
                        throw new ItemAlreadyExistsException();
                    }
                }

                folder.Name = name;
                folder.DefaultThemeId = defaultThemeId;
                folder.PublicDefaultTheme = publicDefaultTheme;
                folder.LastModifiedBy = userId;
                folder.LastModificationDate = DateTime.UtcNow;
                // The status is set directly here, with no cascade to children and no history row,
                // unlike UpdateFolderStatus.
                folder.Status = (int)status;
                UnitOfWork.SaveChanges();

            }
        }

        /// <summary>
        /// This permanently delete a folder.
        /// </summary>
        /// <param name="clientId">client id</param>
        /// <param name="userId">current logged-in user id</param>
        /// <param name="folderId">folder id to delete</param>
        /// <param name="byPassSecurity">if true the permission check is skipped</param>
        public void PermanentlyDeleteFolder(int clientId,int userId, int folderId, bool byPassSecurity = false)
        {
            // Check if user has permission to Delete folder and Sub Folders
            if (!byPassSecurity)
            {
                Context.Security.CheckPermission(Permissions.RemoveFolder, ObjectTypes.Folder, folderId, userId);
            }

            // Status history is written before the stored procedure runs. If the procedure then
            // fails, the DeletePermanently history row stays saved.
            UpdateFolderStatus(folderId, userId, SurveyFolderStatus.DeletePermanently);
            try
            {
                // This opens the connection with the ClientId property, not the clientId parameter
                // passed to this method.
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId,AcuityDbTypes.A4S)))
                {
                    using (SqlCommand cmd = new SqlCommand("VX_sp_DeleteSurveyFolder", conn))
                    {
                        conn.Open();
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("@iId", folderId));
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SqlException ex)
            {
                // The stored procedure signals a non-empty folder either with this marker message
                // or with SQL error 547, a constraint conflict. Both map to
                // FolderNotEmptyException so callers can tell the user to empty the folder first.
                if (ex.Message.Equals("##ErrorMessage_DeleteErrorFolderHasProjects##") ||
                    ex.Number == 547)
                {
                    throw new FolderNotEmptyException();
                }
                else
                {
                    // "throw ex" resets the stack trace to this line, so the log shows where it
                    // was rethrown, not where it started in ADO.NET.
                    throw ex;
                }
            }

            // The trace is only reached when the procedure succeeds. A failed delete leaves no
            // trace entry here, only the history row.
            Torrira.Diagnostic.Logger.Trace("Folder change status folderId={0} UserId={1} Status={2}", new object[] { folderId, userId, SurveyFolderStatus.DeletePermanently });
        }

        /// <summary>
        /// Restore folders to normal from recycle bin also puts back sub folders and surveys back to normal
        /// </summary>
        /// <param name="userId">current logged-in user id</param>
        /// <param name="folderId">folder id to restore</param>
        /// <param name="includeAllChildrens">if true sub folders and surveys are restored too</param>
        public void RestoreFolder(int userId, int folderId, bool includeAllChildrens = false)
        {
            UpdateFolderStatus(folderId, userId, SurveyFolderStatus.Regular, includeAllChildrens);
        }

        /// <summary>
        /// Move selected survey folders(ALL loaded files from list) to destination folder
        /// </summary>
        /// <param name="userId">current Logged-in user id</param>
        /// <param name="parentFolderId">destination folder id</param>
        /// <param name="folderIds">Selected folder ids to move</param>
        public void MoveFoldersToFolder(int userId, int parentFolderId, int[] folderIds)
        {
            // Get All loaded files
            foreach (SurveyFolder loadedFolder in UnitOfWork.SurveyFolders.Where(f => folderIds.Contains(f.Id)).ToArray())
            {
                // Skip if already in destination folder
                if (loadedFolder.ParentFolderId == parentFolderId)
                {
                    // Folders already in the destination are skipped before the permission and
                    // path checks run.
                    continue;
                }
                // Do not move if folder and destination are same or, if we do not have permsiion
                if (CanMoveFolder(userId, parentFolderId, loadedFolder.Id))
                {
                    // A folder that fails CanMoveFolder is skipped silently. The other folders
                    // still move, and one save at the end commits all accepted moves together.
                    loadedFolder.ParentFolderId = parentFolderId;
                }                
            }
            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Checks Permission if folders or Projects can be moved to destination loaded file.
        /// Return false if the folder or Project to be moved is the same as the folder it is trying to move into it
        /// Return false if we do not have Edit Permission on the folder
        /// Return false if the folder we are moving contains a folder with the same name as one of the Projects and Folders in the path leading up to the folder it is trying to move into
        /// Return false if the folder we are moving contains a Project with the same name as one of the Folders in the path leading up to the folder it is trying to move into
        /// Continue recursively up the tree, has to return true for every move in order to receive a true answer    
        /// </summary>
        /// <param name="userId">Logged in user id</param>
        /// <param name="parentFolderId">Destination folder Id</param>
        /// <param name="folderId">Folder Id to Move(Load)</param>
        /// <returns>is Permitted</returns>
        private bool CanMoveFolder(int userId, int parentFolderId, int folderId)
        {
            // Only the moved folder's permission is checked here. The destination folder's
            // permission is not checked.
            if (Context.Security.HasPermission(Permissions.ModifyFolder, folderId, userId) == false || parentFolderId == folderId)
            {
                return false;
            }

            SurveyFolderDTO folderToMove = GetFolder(userId, folderId);

            // Walks upward from the destination through SurveyFolder2, read here as the parent
            // link, until the root has no parent. Reaching the folder being moved means the
            // destination is inside it, so the move would form a cycle.
            SurveyFolder parentFolder = UnitOfWork.SurveyFolders.FirstOrDefault(f=>f.Id == parentFolderId);
            while (parentFolder != null)
            {
                // SurveyFolder1 is read here as the child collection. A different folder with the
                // same name (case-sensitive) at any level on the path blocks the move, not just at
                // the destination.
                if (parentFolder.Id == folderId || parentFolder.SurveyFolder1.Any(x => x.Name == folderToMove.Name && x.Id != folderToMove.Id))
                {
                    return false;
                }
                parentFolder = parentFolder.SurveyFolder2;
            }
            return true;
        }

        /// <summary>
        /// Update Folder or Survey Status 
        /// Update/Archive Folder and all the children folder/surveys including archived ones from archived to normal
        /// Update/Recycle Folder and all the children folder/surveys including recycled ones from normal to archived
        /// Update/DeletePermanently Folder and all the children folder/surveys including deleted ones
        /// </summary>
        /// <param name="folderId">folder Id</param>
        /// <param name="userId">current Logged-in user id</param>
        /// <param name="status">new Folder/Survey Status</param>
        /// <param name="includeAllChildItems">if true will update all child items also</param>
        public void UpdateFolderStatus(int folderId, int userId, SurveyFolderStatus status, bool includeAllChildItems = false)
        {
            // Permanent delete skips this check because PermanentlyDeleteFolder has already run
            // its own RemoveFolder check, or bypassed it on purpose.
            if (status != SurveyFolderStatus.DeletePermanently)
            {
                // Check if user has permission to modify folder
                Context.Security.CheckPermission(Permissions.ModifyFolder, ObjectTypes.Folder, folderId, userId);
            }

            SurveyFolder folder = UnitOfWork.SurveyFolders.FirstOrDefault(f => f.Id == folderId);

            if (folder != null)
            {
                switch (status)
                {
                    case SurveyFolderStatus.Regular:
                        {
                            // Restoring also restores every ancestor, so a restored folder never
                            // sits under a recycled parent. Children are restored only when asked.
                            UpdateParentFolders(folderId, userId, SurveyFolderStatus.Regular);
                            if (includeAllChildItems)
                            {
                                // Also Updates All the Child Folders Recursively
                                UpdateChildrenFolders(folderId, folder.Name, userId, SurveyFolderStatus.Regular);
                            }
                            break;
                        }

                    case SurveyFolderStatus.RecycleBin:
                        {
                            // Also Updates All the Child Folders Recursively
                            UpdateChildrenFolders(folderId, folder.Name, userId, SurveyFolderStatus.RecycleBin);

                            break;
                        }

                    // Only a history row is written. The actual delete is done by the stored
                    // procedure in PermanentlyDeleteFolder.
                    case SurveyFolderStatus.DeletePermanently:
                        {
                            AddSurveyFolderHistoryChange(folderId, userId, folder.Name, SurveyFolderStatus.DeletePermanently);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Recursively update parents of a child with status or restore, for recycling/restoring folders and files
        /// </summary>
        /// <param name="folderId">folder id</param>
        /// <param name="userId">current logged-in user id</param>
        private void UpdateParentFolders(int folderId, int userId, SurveyFolderStatus folderStatus)
        {
            SurveyFolder folder;
            // This assumes folderId exists. A missing row leads to a NullReferenceException on the
            // next line.
            folder = UnitOfWork.SurveyFolders.FirstOrDefault(x => x.Id == folderId);
            // Recursion stops at parent Id 1 or lower, so the folder with Id 1 is treated as the
            // root and never changes status. Ancestors are updated from the top down, and each one
            // gets its own history row.
            if (folder.ParentFolderId > 1)
            {
                UpdateParentFolders((int)folder.ParentFolderId, userId, folderStatus);
            }
            folder.Status = (int)folderStatus;
            UnitOfWork.SaveChanges();
            AddSurveyFolderHistoryChange(folder.Id, userId, folder.Name, folderStatus);
        }

        private void UpdateChildrenFolders(int folderId, string folderName, int userId, SurveyFolderStatus folderStatus)
        {
            // Get SubFolders
            List<SurveyFolder> subFolders = UnitOfWork.SurveyFolders.Where(x => x.ParentFolderId == folderId).ToList();
            // Depth-first: subfolders are handled, and get their history rows, before this
            // folder's own status changes.
            if (subFolders.Any())
            {
                // Recursivly Update Status For SubFoldesr
                subFolders.ForEach(x => UpdateChildrenFolders(x.Id, x.Name, userId, folderStatus));
            }

            // Update Status of Surveys IN the folder.
            // big assumpating here that EVERY survey can be deleted and recyled
            SurveyStatus surveyStatus = (folderStatus == SurveyFolderStatus.RecycleBin) ? SurveyStatus.RecycleBin : SurveyStatus.Closed;
            // Update Status of Folder

            SurveyFolder surveyFolder = UnitOfWork.SurveyFolders.FirstOrDefault(x => x.Id == folderId);
            surveyFolder.Status = (int)folderStatus;

            List<Evsano.Model.ClientDatabase.Survey> surveys = UnitOfWork.Surveys.Where(x => x.SurveyFolderId == folderId).ToList();
            // if we are restoring a recyled project lets not restore LIVE projects only return ones that are not ON dash
            if (folderStatus == SurveyFolderStatus.Regular)
            {
                // On restore, only surveys that are currently Recycled are changed. Surveys in
                // other states, such as live ones, keep their status.
                surveys = surveys.Where(x => x.Status == (int)SurveyStatus.RecycleBin).ToList();
            }

            surveys.ForEach(x => UpdateSurveyStatus(x.Id, userId, surveyStatus));
            UnitOfWork.SaveChanges();
            AddSurveyFolderHistoryChange(folderId, userId, folderName, folderStatus);
        }

        /// <summary>
        /// Folder Audit
        /// Insert a row into SurveyFolderStatusHistory table, everytime a change happen inside SurveyFolders for any folder
        /// </summary>
        /// <param name="folderId">folder id</param>
        /// <param name="userId">user who made the change</param>
        /// <param name="folderName">folder name</param>
        /// <param name="status">new folder status</param>
        private void AddSurveyFolderHistoryChange(int folderId, int userId, string folderName, SurveyFolderStatus status)
        {
            UnitOfWork.SurveyFolderStatusHistories.Add(new SurveyFolderStatusHistory
            {
                FolderId = folderId,
                ModifiedBy = userId,
                Status = (int)status,
                Date = DateTime.UtcNow,
                Name = folderName,
            });
            // Each history row is saved at once. A cascade over N folders therefore makes many
            // separate saves, not one atomic transaction.
            UnitOfWork.SaveChanges();
        }
        #endregion Folder

        #region Respondent filter
        /// <summary>
        /// Get the filter Xml from the filter id
        /// </summary>
        /// <param name="surveyId">Project Id</param>
        /// <param name="filterId">filter Id</param>
        /// <returns>RespondentFilter and null where no respondent filter found.</returns>
        public Respondent.RespondentFilter GetRespondentFilter(int surveyId, int filterId)
        {
            try
            {
                Evsano.Data.Respondent.RespondentFilter respondentFilter = null;
                // The adapter's Fill opens and closes the connection itself, so no Open call is
                // needed here, unlike the methods below.
                using (var connection = DataContext.Config.CreateNewConnection(ClientId))
                {
                    using (var command = new SqlCommand("VX_sp_GetRespondentFilter", connection))
                    {
                        command.Parameters.Add(new SqlParameter("@iProjectId", surveyId));
                        command.Parameters.Add(new SqlParameter("@iFilterId", filterId));
                        command.CommandType = CommandType.StoredProcedure;
                        SqlDataAdapter da = new SqlDataAdapter(command);
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        if (dt.Rows.Count > 0)
                        {
                            // A NULL DataXML turns into an empty string through Convert.ToString.
                            // That, or whitespace, gives back null just like a missing row.
                            string filterXml = Convert.ToString(dt.Rows[0]["DataXML"]);
                            if (!string.IsNullOrWhiteSpace(filterXml))
                            {
                                // The type name passed in must match the @nvcType value that
                                // create and update store, which is this class's full name.
                                respondentFilter = Respondent.RespondentFilter.CreateObject(filterXml, typeof(Respondent.RespondentFilter).ToString());
                            }
                        }
                    }
                }

                return respondentFilter;
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex, $"{ex.Message}", new object[] { });
                // The bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// Creates a new respondent filter.
        /// </summary>
        /// <param name="respondentFilter">The respondent filter to be created.</param>
        public void CreateRespondentFilter(Respondent.RespondentFilter respondentFilter)
        {
            try
            {
                using (var connection = DataContext.Config.CreateNewConnection(ClientId))
                {
                    using (var command = new SqlCommand("VX_sp_CreateRespondentFilter", connection))
                    {
                        connection.Open();
                        command.Parameters.Add(new SqlParameter("@iProjectId", respondentFilter.ProjectId));
                        command.Parameters.Add(new SqlParameter("@nvcName", respondentFilter.Name));
                        command.Parameters.Add(new SqlParameter("@nvcDataXML", respondentFilter.ToXMLString()));
                        command.Parameters.Add(new SqlParameter("@nvcType", respondentFilter.GetType().ToString()));
                        command.CommandType = CommandType.StoredProcedure;
                        // The procedure is expected to return the new filter Id as a scalar. If it
                        // returns nothing, FilterId keeps its previous value.
                        var value = command.ExecuteScalar();
                        if (value != null && value != DBNull.Value)
                        {
                            respondentFilter.FilterId = Convert.ToInt32(value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex, $"{ex.Message}", new object[] { });
                throw;
            }
        }

        /// <summary>
        /// Edits an existing respondent filter.
        /// </summary>
        /// <param name="filterId">The ID of the respondent filter.</param>
        /// <param name="respondentFilter">The respondent filter to be edited.</param>
        public void UpdateRespondentFilter(int filterId, Respondent.RespondentFilter respondentFilter)
        {
            try
            {
                using (var connection = DataContext.Config.CreateNewConnection(ClientId))
                {
                    using (var command = new SqlCommand("VX_sp_UpdateRespondentFilter", connection))
                    {
                        connection.Open();
                        command.Parameters.Add(new SqlParameter("@iProjectId", respondentFilter.ProjectId));
                        command.Parameters.Add(new SqlParameter("@iFilterId", filterId));
                        command.Parameters.Add(new SqlParameter("@nvcName", respondentFilter.Name));
                        command.Parameters.Add(new SqlParameter("@nvcDataXML", respondentFilter.ToXMLString()));
                        command.Parameters.Add(new SqlParameter("@nvcType", respondentFilter.GetType().ToString()));
                        command.CommandType = CommandType.StoredProcedure;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex, $"{ex.Message}", new object[] { });
                throw;
            }
        }
        #endregion Respondent filter

        #region Survey Custom Property Definitions
       
        /// <summary>
        /// Gets all custom property definitions.
        /// </summary>
        /// <param name="tableParams">paging, sorting and filtering parameters of the grid</param>
        /// <returns>the page of custom property definitions</returns>
        public DataTableResultDTO GetCustomPropertyDefinitions(DataTableParamsDTO tableParams)
        {
            var customPropertyDefinitions = GetCustomPropertyDefinitions();
            // The full definition list is loaded first. Paging, sorting and filtering are then
            // applied in memory by DataTableHelper, using "Id" as the key column.
            return DataTableHelper.GetDataTableResult<SurveyCustomPropertyDefinitionDTO>(tableParams, customPropertyDefinitions, false, "Id", true);
        }

        /// <summary>
        /// All custom property definitions, with the names of the users who created and last
        /// modified them.
        /// </summary>
        public IQueryable<SurveyCustomPropertyDefinitionDTO> GetCustomPropertyDefinitions()
        {
            return from definition in UnitOfWork.SurveyCustomPropertyDefinitions
                   join creator in UnitOfWork.Users on definition.CreatedBy equals (int?)creator.Id into creators
                   from creator in creators.DefaultIfEmpty()
                   join modifier in UnitOfWork.Users on definition.ModifiedBy equals (int?)modifier.Id into modifiers
                   from modifier in modifiers.DefaultIfEmpty()
                   select new SurveyCustomPropertyDefinitionDTO
                   {
                       Id = definition.Id,
                       Name = definition.Name,
                       DefaultValue = definition.DefaultValue,
                       CreatedBy = creator.UserName,
                       CreatedOn = definition.CreationDate,
                       ModifiedBy = modifier.UserName,
                       ModifiedOn = definition.ModifiedDate
                   };
        }

        public void AddSurveyCustomPropertyDefinition(SurveyCustomPropertyDefinitionDTO surveyCustomPropertyDefinition, int userId)
        {
            // The name check runs before the insert. Two concurrent adds with the same name can
            // both pass this check.
            VerifySurveyCustomPropertyDefinitionUniqueName(surveyCustomPropertyDefinition.Name);
            UnitOfWork.SurveyCustomPropertyDefinitions.Add(new SurveyCustomPropertyDefinition
            {
                Name = surveyCustomPropertyDefinition.Name,
                DefaultValue = surveyCustomPropertyDefinition.DefaultValue,
                CreatedBy = userId,
                CreationDate = DateTime.UtcNow,
                ModifiedBy = userId,
                ModifiedDate = DateTime.UtcNow
            });
            UnitOfWork.SaveChanges();
        }

        public void UpdateSurveyCustomPropertyDefinition(SurveyCustomPropertyDefinitionDTO surveyCustomPropertyDefinition, int userId)
        {

            // The check leaves out this definition's own Id, so saving an unchanged or case-only
            // renamed name is accepted.
            VerifySurveyCustomPropertyDefinitionUniqueName(surveyCustomPropertyDefinition.Name, surveyCustomPropertyDefinition.Id);

            var dbSurveyCustomPropertyDefinition = UnitOfWork.SurveyCustomPropertyDefinitions.Where(def => def.Id == surveyCustomPropertyDefinition.Id).FirstOrDefault();
            if (dbSurveyCustomPropertyDefinition != null)
            {
                dbSurveyCustomPropertyDefinition.Name = surveyCustomPropertyDefinition.Name;
                dbSurveyCustomPropertyDefinition.DefaultValue = surveyCustomPropertyDefinition.DefaultValue;
                dbSurveyCustomPropertyDefinition.ModifiedBy = userId;
                dbSurveyCustomPropertyDefinition.ModifiedDate = DateTime.UtcNow;
                UnitOfWork.SaveChanges();
            }
            else
            {
                // The uniqueness check has already run by this point, so a duplicate name is
                // reported even when the Id does not exist.
                throw new ItemNotFoundException(surveyCustomPropertyDefinition.Id, surveyCustomPropertyDefinition.Name);
            }
        }

        private void VerifySurveyCustomPropertyDefinitionUniqueName(string name, int definitionId = 0)
        {
            // With the default definitionId of 0, no row is excluded, which assumes real Ids are
            // never 0.
            if (UnitOfWork.SurveyCustomPropertyDefinitions.Where(def => def.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase) && def.Id != definitionId).Any())
            {
                throw new ItemAlreadyExistsException();
            }
        }

        public void DeleteSurveyCustomPropertyDefinitions(int[] itemIds)
        {
            foreach (var id in itemIds)
            {
                // An Id with no match gives null, which is then passed to Remove.
                SurveyCustomPropertyDefinition dbSurveyCustomPropertyDefinitions = UnitOfWork.SurveyCustomPropertyDefinitions.FirstOrDefault(def => def.Id == id);
                UnitOfWork.SurveyCustomPropertyDefinitions.Remove(dbSurveyCustomPropertyDefinitions);
            }
            // All removals are committed in one save, so an error stops the whole batch.
            UnitOfWork.SaveChanges();
        }
        #endregion Survey Custom Property Definitions
    }
}
