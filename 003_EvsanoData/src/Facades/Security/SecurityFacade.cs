/*
 * Answers permission questions for users against surveys, reports, panels, libraries, analytics
 * and features. It also manages group permission rows and social media and OAuth token records in
 * the client database. Every HasPermission and CheckPermission overload funnels into the
 * long-based HasPermission. That method returns early for administrators, then fetches an
 * allowed/denied bit pair, either per object or per object type, and tests the requested bits
 * against it. The bit pairs and the administrator flag are kept on per-user sets from
 * PermissionCache, and the stored procedures are called from delegates handed to that cache. Group
 * permission rows are read and written through the injected unit of work, and inherited rows are
 * resolved by walking survey folders upward.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.Data.Security.DTO;
using Evsano.Framework.StateManagement;
using Evsano.Model;
using Evsano.Model.ClientDatabase;
using Evsano.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Evsano.API.Client.DTO;
using Torrira.Diagnostic;

using Evsano.Data;

namespace Evsano.Data.Facades.Security
{
    /// <summary>
    /// Database work runs two ways. Raw SqlConnection calls use the client connection string chosen
    /// by ClientId, and entity queries and saves go through UnitOfWork.
    /// </summary>
    public class SecurityFacade : DataContextFacade, ISecurityFacade
    {
        /// <summary>
        /// The methods that add or remove entities call SaveChanges themselves, so each call is
        /// saved on its own rather than batched with others.
        /// </summary>
        private Evsano.Model.Client.IUnitOfWork UnitOfWork { get; set; }

        public SecurityFacade(DataContext context, Evsano.Model.Client.IUnitOfWork unitOfWork)
            : base(context)
        {
            this.UnitOfWork = unitOfWork;
        }

        public ObjectPermissionsDTO GetObjectPermissions(ObjectTypes objectType, int objectId, int userId)
        {
            // A userId of zero or below is rejected outright, while a missing objectId below is
            // only logged.
            if (userId <= 0)
            {
                throw new PermissionDeniedException();
            }

            if (objectId <= 0)
            {
                Logger.Warning("GetObjectPermissions : objectId must be provided");
                // The empty pair (0 allowed, 0 denied) makes every later test for nonzero bits
                // fail.
                return new ObjectPermissionsDTO(0, 0);
            }

            // The user's cache set is always fetched with ObjectTypes.Survey, and the entry inside
            // it is keyed by objectType plus objectId; the delegate builds the value from the
            // database.
            return PermissionCache.GetPermissions(userId, ObjectTypes.Survey).GetOrAddObjectPermissions(objectType, objectId, () =>
            {
                using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId)))
                {
                    connection.Open();

                    using (var command = new SqlCommand("VSM_sp_GetObjectPermissionsForUser", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(new SqlParameter("@iUserId", userId));
                        command.Parameters.Add(new SqlParameter("@vcObjectTypeName", objectType.ToString()));
                        command.Parameters.Add(new SqlParameter("@iObjectId", objectId));

                        using (var reader = command.ExecuteReader())
                        {
                            // Read moves to the first row. HasRows tells whether the result has
                            // any row at all; with none, the user gets the empty pair.
                            reader.Read();

                            if (reader.HasRows)
                            {
                                // Only the first row is used, and both columns are read as 64-bit
                                // bit masks.
                                return new ObjectPermissionsDTO(reader.GetInt64(reader.GetOrdinal("AllowedPermissions")), reader.GetInt64(reader.GetOrdinal("DeniedPermissions")));
                            }

                            return new ObjectPermissionsDTO(0, 0);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Returns type-level bits for a whole object type rather than for one object, and rejects
        /// a userId of zero or below like GetObjectPermissions.
        /// </summary>
        public ObjectPermissionsDTO GetFeaturePermissions(ObjectTypes objectType, int userId)
        {
            if (userId <= 0)
            {
                throw new PermissionDeniedException();
            }

            // Entries go into the user's Feature cache set under ObjectTypes.Feature, with the
            // type's integer value as the object id. For example, Panel's type-level bits are
            // keyed by (int)ObjectTypes.Panel next to true feature entries.
            return PermissionCache.GetPermissions(userId, ObjectTypes.Feature).GetOrAddObjectPermissions(ObjectTypes.Feature, (int) objectType, () =>
            {
                using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId)))
                {
                    connection.Open();

                    using (var command = new SqlCommand("VSM_sp_GetFeaturePermissionsForUser", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(new SqlParameter("@iUserId", userId));
                        command.Parameters.Add(new SqlParameter("@iTypeId", (int) objectType));

                        using (var reader = command.ExecuteReader())
                        {
                            reader.Read();

                            if (reader.HasRows)
                            {
                                return new ObjectPermissionsDTO(reader.GetInt64(reader.GetOrdinal("AllowedPermissions")), reader.GetInt64(reader.GetOrdinal("DeniedPermissions")));
                            }

                            return new ObjectPermissionsDTO(0, 0);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Builds a pair from a reader the caller has already positioned. A null ordinal leaves
        /// that half at the DTO's default, so a caller can read the allowed bits alone.
        /// </summary>
        public ObjectPermissionsDTO ReadObjectPermissions(SqlDataReader reader, int? allowedPermissionsCol, int? deniedPermissionsCol = null)
        {
            var permissions = new ObjectPermissionsDTO();

            if (allowedPermissionsCol.HasValue)
            {
                permissions.AllowedPermissions = reader.SafeRead<long>(allowedPermissionsCol.Value);
            }

            if (deniedPermissionsCol.HasValue)
            {
                permissions.DeniedPermissions = reader.SafeRead<long>(deniedPermissionsCol.Value);
            }

            return permissions;
        }

        /// <summary>
        /// Returns null without writing anything when the parent folder does not exist.
        /// </summary>
        public SurveyFolder CreateSurveyFolder(string name, int parentFolderId, int createdBy)
        {
            var parentFolder = UnitOfWork.SurveyFolders.FirstOrDefault(x => x.Id == parentFolderId);
            SurveyFolder folder = null;
            if (parentFolder != null)
            {
                // The seed row is saved first so that its Id, read after SaveChanges, can become
                // the folder's Id; folders therefore take their ids from SurveySeeds rows.
                var seed = new SurveySeed() { CreationDate = DateTime.UtcNow };
                UnitOfWork.SurveySeeds.Add(seed);
                UnitOfWork.SaveChanges();
                folder = new SurveyFolder()
                {
                    Id = seed.Id,
                    Name = name,
                    ParentFolderId = parentFolderId,
                    CreatedBy = createdBy,
                    CreationDate = DateTime.UtcNow,
                    LastModifiedBy = createdBy,
                    LastModificationDate = DateTime.UtcNow
                };

                UnitOfWork.SurveyFolders.Add(folder);
                UnitOfWork.SaveChanges();
            }
            return folder;
        }

        public IList<PermissionDTO> GetItemPermissions(int itemId, ObjectTypes objectType)
        {
            var list = new List<PermissionDTO>();

            //we need to check for permissions set exclusively for this instance
            IEnumerable<VSM_UserGroupPermission> permissions;
            // A null groupId drops the group filter, so this collects every group's rows set on
            // itemId.
            permissions = GetPermission(null, objectType, itemId);
            //if no permission are found, the we need to fetch the inherited permissions
            if (permissions == null
                || permissions.Count() == 0)
            {
                // GetInheritedPermission is an iterator, so its query runs only when the foreach
                // below enumerates it.
                permissions = GetInheritedPermission(objectType, itemId);
            }

            //now we match a permission to each user, how we build a DTO to bind the Kendo grid
            if (permissions != null)
            {
                foreach (var perm in permissions)
                {

                    if (perm.ObjectId != null)
                    {
                        // Inherited rows from a parent folder also have a non-null ObjectId, so
                        // they land here too and are shown with the requested itemId and
                        // objectType, as if set on this item.
                        var dto = new PermissionDTO(perm.Id, perm.UserGroupId.Value, itemId, (int) objectType,
                            perm.AllowedPermissions, perm.DeniedPermissions) { GroupName = perm.UserGroup.Name };
                        list.Add(dto);
                    }
                    else
                    {
                        //find the global permission (which should always exist)
                        var p = GetPermission(perm.UserGroupId, ObjectTypes.Survey, null).FirstOrDefault();
                        // A row with null ObjectId is global. It is replaced by that group's
                        // global Survey-type row, and the group is left out when none is found.
                        if (p != null)
                        {
                            var dto = new PermissionDTO(p.Id, p.UserGroupId.Value, itemId, (int) objectType,
                                p.AllowedPermissions, p.DeniedPermissions) { GroupName = p.UserGroup.Name };
                            list.Add(dto);
                        }
                    }
                }
            }

            return list;
        }

        public IEnumerable<UserGroupDTO> GetItemGroups(int objectId, ObjectTypes objectType)
        {
            // Yields one entry per matching permission row, so a group appears once for each row
            // it has on the object; ToArray runs the query before returning.
            var groups = UnitOfWork.VSM_UserGroupPermission.Where(p => p.ObjectTypeId == (int)objectType && p.ObjectId == objectId).Select(p => new UserGroupDTO()
            {
                Id = p.UserGroup.Id,
                Name = p.UserGroup.Name
            }).ToArray();

            return groups;
        }

        public IEnumerable<VSM_UserGroupPermission> GetPermission(int? groupId, ObjectTypes objectType, int? objectId = null)
        {
            // A null groupId matches all groups. ObjectId is compared with the given value as is,
            // and ToArray runs the query at call time.
            return UnitOfWork.VSM_UserGroupPermission.Where(p => (groupId == null || p.UserGroupId == groupId) && p.ObjectTypeId == (int)objectType && p.ObjectId == objectId).ToArray();
        }

        public IEnumerable<VSM_UserGroupPermission> GetInheritedPermission(ObjectTypes objectType, int objectId)
        {
            // Each inherited link row gives its referenced permission row, which may belong to a
            // parent folder or be global; grouping by user group then picks one row per group.
            var permissions = UnitOfWork.VSM_UserGroupPermissionInherited.Where(x => x.ObjectId == objectId && x.ObjectTypeId == (int)objectType).Select(x => x.VSM_UserGroupPermission).ToArray();

            foreach (var group in permissions.GroupBy(p => p.UserGroupId))
            {
                VSM_UserGroupPermission permission = null;
                //we seach the parent folders & global permissions to find something (this is non-instance-based permission) to apply to this instance
                if (group.Count() > 1)
                {
                    // The walk starts at the item and moves up one parent per pass. Example:
                    // survey 42 sits in folder 7 under folder 3, and the group has rows for folder
                    // 3 and a global row. Pass one gives parentId 7 with no match, and pass two
                    // gives 3 and picks folder 3's row, the nearest ancestor that has one.
                    var parentId = objectId;
                    do
                    {
                        parentId = GetObjectParentId(objectType, parentId);
                        permission = group.FirstOrDefault(p => p.ObjectId == parentId);
                    } while (permission == null && parentId > 0);
                }

                // The walk stops when parentId reaches 0 without a match, and the group's first
                // row is then used, as it is for a group with a single row.
                if (permission == null)
                {
                    permission = group.FirstOrDefault();
                }
                // GroupBy groups are never empty, so exactly one non-null row is yielded per user
                // group.
                yield return permission;
            }
        }

        /// <summary>
        /// Only the Survey type has a hierarchy here, and every other type returns 0, so the walk
        /// above ends after one pass. The id is tried as a survey first and then as a folder, which
        /// lets one lookup serve the first step up from a survey and later steps between folders.
        /// </summary>
        private int GetObjectParentId(ObjectTypes objectType, int objectId)
        {
            int parentId = 0;
            //folder
            if (objectType == ObjectTypes.Survey)
            {
                var survey = UnitOfWork.Surveys.FirstOrDefault(s => s.Id == objectId);
                if (survey != null)
                {
                    parentId = survey.SurveyFolderId;
                }
                else
                {
                    var folder = UnitOfWork.SurveyFolders.FirstOrDefault(f => f.Id == objectId);
                    if (folder != null)
                    {
                        // A root folder has no parent and gives 0, which ends the walk.
                        parentId = folder.ParentFolderId.GetValueOrDefault();
                    }
                }
            }
            return parentId;
        }

        public IEnumerable<PermissionDTO> GetPermissions(int groupId, int? objectId = null)
        {
            // With objectId null, the first branch matches the group's global rows, those with a
            // null ObjectId; with a value, it matches that object's rows. ObjectId is not copied
            // into the DTO.
            return UnitOfWork.VSM_UserGroupPermission.Where(p => p.UserGroupId == groupId && (objectId == null && p.ObjectId == null || p.ObjectId == objectId)).Select(p => new PermissionDTO()
            {
                Id = p.Id,
                GroupId = p.UserGroupId.Value,
                ObjectTypeId = p.ObjectTypeId,
                AllowedPermissions = p.AllowedPermissions,
                DeniedPermissions = p.DeniedPermissions,
            }).ToArray();
        }

        public VSM_UserGroupPermission SetPermission(int userGroupId, ObjectTypes objectType, int? objectId, long allowedPermissions, long deniedPermissions)
        {
            // A null objectId is sent as DBNull.Value so the procedure receives SQL NULL, the
            // global form of a permission row.
            object objectIdparm = DBNull.Value;
            if (objectId.HasValue)
            {
                objectIdparm = (object)objectId.Value;
            }
            // The procedure is expected to return the id of the row it wrote. If it returns
            // nothing, FirstOrDefault gives 0 and the lookup below searches for Id 0.
            var permissionId = UnitOfWork.ExecuteStoreQuery<int>("EXEC VSM_SetUserGroupPermission @iGroupId=@p0, @vcObjectTypeName=@p1, @iObjectId=@p2, @iAllowedPermissions=@p3, @iDeniedPermissions=@p4", userGroupId, objectType.ToString(), objectIdparm, allowedPermissions, deniedPermissions).FirstOrDefault();

            return UnitOfWork.VSM_UserGroupPermission.FirstOrDefault(p => p.Id == permissionId);
        }

        public void RemovePermission(int userGroupId, ObjectTypes objectType, int objectId)
        {
            VSM_UserGroupPermission permission;
            // Removes at most one row, the first matching group, type and object, and does nothing
            // when none matches.
            permission = GetPermission(userGroupId, objectType, objectId).FirstOrDefault();

            if (permission != null)
            {
                UnitOfWork.VSM_UserGroupPermission.Remove(permission);
                UnitOfWork.SaveChanges();
            }
        }

        public bool IsUserAdministrator(int userId)
        {
            // The administrator flag lives on the user's Survey cache set. Null means not yet
            // asked, so the scalar function runs only while the flag is unset.
            var permissions = PermissionCache.GetPermissions(userId, ObjectTypes.Survey);

            if (!permissions.IsAdministrator.HasValue)
            {
                using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId)))
                {
                    connection.Open();

                    using (var command = new SqlCommand("SELECT dbo.VSM_IsUserAdministrator(@iUserId)", connection))
                    {
                        command.CommandType = CommandType.Text;
                        command.Parameters.Add(new SqlParameter("@iUserId", userId));
                        permissions.IsAdministrator = (bool)command.ExecuteScalar();
                    }
                }
            }

            return permissions.IsAdministrator.Value;
        }

        /// <summary>
        /// Permissions values are widened to long. Whether object or type-level bits are used is
        /// decided by objectId in the core overload.
        /// </summary>
        public virtual bool HasPermission(Evsano.API.Enums.Security.Permissions permissions, int objectId, int userId)
        {
            return this.HasPermission((long)permissions, ObjectTypes.Survey, objectId, userId);
        }

        public virtual bool HasPermission(ReportingPermissions permissions, int objectId, int userId)
        {
            return this.HasPermission((int)permissions, ObjectTypes.Report, objectId, userId);
        }

        public virtual bool HasPermission(Features features, int userId)
        {
            // An objectId of 0 with the Feature type selects type-level bits; the Feature type
            // goes to the same lookup whatever objectId is.
            return this.HasPermission((int)features, ObjectTypes.Feature, 0, userId);
        }
        public virtual bool HasPermission(Features features, int objectId, int userId)
        {
            return this.HasPermission((int)features, ObjectTypes.Feature, objectId, userId);
        }

        public virtual bool HasPermission(PanelPermissions panelPermissions, int userId)
        {
            // Passing 0 here selects Panel's type-level bits, while the objectId overload below
            // uses one panel's bits when the id is nonzero.
            return this.HasPermission((int)panelPermissions, ObjectTypes.Panel, 0, userId);
        }
        public virtual bool HasPermission(Libraries libraryPermission, int userId)
        {
            return this.HasPermission((int)libraryPermission, ObjectTypes.Libraries, 0, userId);
        }
        public virtual bool HasPermission(AdvancedAnalytics advancedAnalyticsPermission, int userId)
        {
            return this.HasPermission((int)advancedAnalyticsPermission, ObjectTypes.AdvanceAnalytics, 0, userId);
        }
        public virtual bool HasPermission(PanelPermissions panelPermissions, int objectId, int userId)
        {
            return this.HasPermission((int)panelPermissions, ObjectTypes.Panel, objectId, userId);
        }

        public virtual bool HasPermission(long permissions, ObjectTypes objectType, int objectId, int userId)
        {
            // Administrators pass every check before any bits are fetched.
            if (IsUserAdministrator(userId))
            {
                return true;
            }

            ObjectPermissionsDTO objectPermissions;

            // Feature always uses type-level bits, and so do Panel, Libraries, Survey and
            // AdvanceAnalytics when objectId is 0. Everything else goes to GetObjectPermissions,
            // including Report with id 0, which yields the empty pair and so fails.
            if (objectType == ObjectTypes.Feature
                || (objectType == ObjectTypes.Panel && objectId == 0)
                || (objectType == ObjectTypes.Libraries && objectId == 0)
                || (objectType == ObjectTypes.Survey && objectId == 0)
                || (objectType == ObjectTypes.AdvanceAnalytics && objectId == 0))
            {
                objectPermissions = GetFeaturePermissions(objectType, userId);
            }
            else
            {
                objectPermissions = GetObjectPermissions(objectType, objectId, userId);
            }

            return HasPermission(permissions, objectPermissions, userId);
        }

        public virtual bool HasPermission(Evsano.API.Enums.Security.Permissions permissions, ObjectPermissionsDTO objectPermissions, int userId)
        {
            return this.HasPermission((long)permissions, objectPermissions, userId);
        }

        public virtual bool HasPermission(ReportingPermissions permissions, ObjectPermissionsDTO objectPermissions, int userId)
        {
            return this.HasPermission((int)permissions, objectPermissions, userId);
        }

        public virtual bool HasPermission(Features features, ObjectPermissionsDTO objectPermissions, int userId)
        {
            return this.HasPermission((int)features, objectPermissions, userId);
        }

        public virtual bool HasPermission(long permissions, ObjectPermissionsDTO objectPermissions, int userId)
        {
            // The userId > 0 guard skips the administrator lookup for a zero or negative id, and
            // the bits alone then decide.
            if (userId > 0 && IsUserAdministrator(userId))
            {
                return true;
            }

            // Denied bits override allowed ones, and every requested bit must remain. Example:
            // request 5 (0101), allowed 7 (0111), denied 4 (0100); 7 & ~4 = 3 (0011), and 5 & 3 =
            // 1, not 5, so the check fails. A request of 0 always passes.
            return (permissions & (objectPermissions.AllowedPermissions & ~objectPermissions.DeniedPermissions)) == permissions;
        }

        public virtual void CheckPermission(Evsano.API.Enums.Security.Permissions permission, ObjectTypes objectType, int objectId, int userId)
        {
            // Administrators skip both the lookup and the bit test.
            if (!IsUserAdministrator(userId))
            {
                var objectPermissions = GetObjectPermissions(objectType, objectId, userId);

                CheckPermission(permission, objectPermissions, userId);
            }
        }

        public virtual void CheckPermission(Evsano.API.Enums.Security.Permissions permission, ObjectPermissionsDTO objectPermissions, int userId)
        {
            if (!this.HasPermission((long)permission, objectPermissions, userId))
            {
                // Thrown when any requested bit is missing or denied.
                throw new PermissionDeniedException();
            }
        }

        public virtual void CheckPermission(Features feature, ObjectTypes objectType, int objectId, int userId)
        {
            // Uses the type-level bits for objectType; objectId does not take part in this lookup.
            if (!IsUserAdministrator(userId))
            {
                var objectPermissions = GetFeaturePermissions(objectType, userId);

                CheckPermission(feature, objectPermissions, userId);
            }
        }

        public virtual void CheckPermission(Features feature, ObjectPermissionsDTO objectPermissions, int userId)
        {
            if (!this.HasPermission((int)feature, objectPermissions, userId))
            {
                throw new PermissionDeniedException();
            }
        }

        public bool CanReadPII(int userId)
        {
            // Trace: HasPermission(Features, userId) passes ObjectTypes.Feature with id 0, so
            // GetFeaturePermissions(Feature, userId) supplies the bits, and PII_Read's bit must be
            // allowed and not denied.
            return HasPermission(Evsano.API.Enums.Security.Features.PII_Read, userId);
        }

        public void CreateOrUpdateSocialMediaAccount(int userId, SocialMediaType type, string accountName, string oAuthToken)
        {
            // Upserts by user, type and account name. A new account is added, an existing one only
            // has its token replaced, and a single SaveChanges covers both cases.
            var account = UnitOfWork.SocialMediaAccounts.FirstOrDefault(s => s.SocialMediaType == (byte)type && s.AccountName == accountName && s.UserId == userId);
            if (account == null)
            {
                account = new SocialMediaAccount()
                {
                    SocialMediaType = (byte)type,
                    UserId = userId,
                    AccountName = accountName
                };
                UnitOfWork.SocialMediaAccounts.Add(account);
            }
            account.OAuthToken = oAuthToken;
            UnitOfWork.SaveChanges();
        }

        public void DeleteSocialMediaAccount(int userId, SocialMediaType type, string accountName)
        {
            // Does nothing when no account matches all three keys.
            var account = UnitOfWork.SocialMediaAccounts.FirstOrDefault(s => s.UserId == userId && s.SocialMediaType == (byte)type && s.AccountName == accountName);
            if (account != null)
            {
                UnitOfWork.SocialMediaAccounts.Remove(account);
                UnitOfWork.SaveChanges();
            }
        }

        public IEnumerable GetSocialMediaAccountsForAutoComplete(int userId, SocialMediaType type)
        {
            // Anonymous Value/Label pairs of account id and name, materialized before returning.
            var accounts = UnitOfWork.SocialMediaAccounts.Where(x => x.UserId == userId && x.SocialMediaType == (byte)type)
                .Select(x => new { Value = x.Id, Label = x.AccountName }).ToArray();

            return accounts;
        }

        public string GetSecurePlaceholder()
        {
            return Labels.SecurePlaceholder;
        }

        public string GetAccessTokenForUser(int userId, SocialMediaType type, string accountName)
        {
            // Returns string.Empty, not null, when accountName is null or no account matches.
            if (accountName != null)
            {
                var account = UnitOfWork.SocialMediaAccounts.FirstOrDefault(s => s.SocialMediaType == (byte)type && s.AccountName == accountName && s.UserId == userId);
                if (account != null)
                {
                    return account.OAuthToken;
                }
            }

            return string.Empty;
        }

        public string GetTokenSecret(SocialMediaType type, string token)
        {
            // Looks the token up by type and token text, and returns string.Empty when none is
            // stored.
            var openAuthToken = UnitOfWork.OpenAuthTokens.FirstOrDefault(s => s.SocialMediaType == (byte)type && s.Token == token);
            if (openAuthToken != null)
            {
                return openAuthToken.TokenSecret;
            }
            return string.Empty;
        }

        public void StoreNewRequestToken(SocialMediaType type, string token, string tokenSecret)
        {
            // Upserts the secret for a request token keyed by type and token text, so storing the
            // same token again overwrites its secret.
            var openAuthToken = UnitOfWork.OpenAuthTokens.FirstOrDefault(s => s.SocialMediaType == (byte)type && s.Token == token);
            if (openAuthToken == null)
            {
                openAuthToken = new OpenAuthToken()
                {
                    Token = token,
                    SocialMediaType = (byte)type
                };
                UnitOfWork.OpenAuthTokens.Add(openAuthToken);
            }
            openAuthToken.TokenSecret = tokenSecret;
            UnitOfWork.SaveChanges();
        }

        public void DeleteRequestToken(SocialMediaType type, string token)
        {

            // Removes the matching request token row if one exists, and does nothing otherwise.
            var openAuthToken = UnitOfWork.OpenAuthTokens.FirstOrDefault(s => s.SocialMediaType == (byte)type && s.Token == token);
            if (openAuthToken != null)
            {
                UnitOfWork.OpenAuthTokens.Remove(openAuthToken);
                UnitOfWork.SaveChanges();
            }
        }
    }
}
