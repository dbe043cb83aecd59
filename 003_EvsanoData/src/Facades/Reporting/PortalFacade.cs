/*
 * Manages the reporting portal's users, user groups, portals, companies and portal images in the
 * client database, and mirrors them to an external platform through PlatformSynchronizer. Most
 * entity kinds follow one pattern: a private query projects rows into DTOs, public readers load
 * them as lists, data-table pages or value/label pairs, and CreateOrUpdateX saves the local row
 * and returns its Id. A matching CreateOrUpdateCommandCenterX then pushes that saved row out and
 * stores the returned external id. The caller must save locally first, because the sync methods
 * look the row up by its local Id and send its links by their external ids. The user-report
 * methods at the end skip the unit of work and call stored procedures over a direct SqlConnection.
 */
#region Using

using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Portal;
using Evsano.API.Exceptions;
using Evsano.API.Reporting;
using Evsano.API.Settings;
using Evsano.Data.DataGrid;
using Evsano.Model;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torrira.Diagnostic;
using Torrira.Util;

#endregion

namespace Evsano.Data.Facades.Reporting
{
    /// <summary>
    /// Extends DataContextFacade, from which it takes ClientId (used for every sync call and
    /// connection string), DataContext and Logger; all entity reads and writes go through the
    /// injected unit of work.
    /// </summary>
    public class PortalFacade : DataContextFacade
    {
        /// <summary>
        /// Entity sets for users, groups, portals, link rows, rights, companies and images; every
        /// change in this class is committed by calling SaveChanges on it.
        /// </summary>
        private Evsano.Model.Client.IUnitOfWork UnitOfWork { get; set; }

        public PortalFacade(DataContext context, Evsano.Model.Client.IUnitOfWork unitOfWork) : base(context)
        {
            UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Shared projection behind GetUsers and its overloads. With active left null the filter
        /// passes every user; true or false keeps only users with that flag. DefaultPortalName
        /// stays null when the user has no default portal, and Portals lists only the user's own
        /// link rows, not portals reached through a group.
        /// </summary>
        private IQueryable<PortalUserDTO> GetUsersQuery(bool? active = null)
        {
            return UnitOfWork.PortalUsers.Where(u => !active.HasValue || u.Active == active.Value).Select(u => new PortalUserDTO
            {
                Id = u.Id,
                ExternalId = u.CC3UserId,
                UserName = u.UserName,
                Password = u.Password,
                FirstName = u.FirstName,
                MiddleName = u.MiddleName,
                LastName = u.LastName,
                Language = u.Language,
                Active = u.Active,
                Email = u.Email,

                CompanyId = u.CompanyId,
                CompanyName = u.Company.Name,

                GroupIds = u.PortalUserGroups.Select(g => g.Id),

                DefaultPortalId = u.DefaultPortalId,
                DefaultPortalName = u.DefaultPortalId.HasValue ? u.Portal.Name : null,
                Portals = u.UserOrGroupInPortals.Select(p => new PortalDTO
                {
                    Id = p.PortalId,
                    Name = p.Portal.Name
                })
            });
        }

        /// <summary>
        /// Runs the unfiltered projection at once and returns an array, so the caller gets every
        /// user, active or not, in the query's natural order.
        /// </summary>
        public IEnumerable<PortalUserDTO> GetUsers()
        {
            return GetUsersQuery().ToArray();
        }

        /// <summary>
        /// Reads an optional "active" quick filter from the grid request; when it is absent the
        /// value is null and all users are shown. The query is ordered by UserName before paging
        /// and sorting are handed to DataTableHelper.
        /// </summary>
        public DataTableResultDTO<PortalUserDTO> GetUsers(DataTableParamsDTO tableParams)
        {
            var active = tableParams.GetQuickFilterParam<bool?>("active");
            return DataTableHelper.GetDataTableResult(tableParams, GetUsersQuery(active).OrderBy(u => u.UserName), true, "Id", true);
        }

        /// <summary>
        /// The ids sequence is used inside the query as a membership test; ids that match no user
        /// are ignored, and the result is sorted by UserName.
        /// </summary>
        public IEnumerable<PortalUserDTO> GetUsers(IEnumerable<int> ids)
        {
            return GetUsersQuery().Where(u => ids.Contains(u.Id)).OrderBy(u => u.UserName).ToArray();
        }

        /// <summary>
        /// Returns every user, active or not, as anonymous Value/Label pairs ordered by user name,
        /// for binding to a drop-down.
        /// </summary>
        public IEnumerable GetUsersForDropDown()
        {
            return UnitOfWork.PortalUsers.OrderBy(g => g.UserName).Select(g => new
            {
                Value = g.Id,
                Label = g.UserName
            }).ToArray();
        }

        /// <summary>
        /// Joins the portal to its link rows and keeps rows that name a user; rows that name only a
        /// group have a null PortalUserId and are skipped, so the list holds only users assigned to
        /// the portal directly.
        /// </summary>
        public IEnumerable GetUsersForDropDown(int portalId)
        {
            return UnitOfWork.Portals.SelectMany(p => p.UserOrGroupInPortals, (p, ugp) => new { p, ugp }).Where(x => x.p.Id == portalId && x.ugp.PortalUserId != null).Select(x => new
            {
                Value = x.ugp.PortalUser.Id,
                Label = x.ugp.PortalUser.UserName
            }).ToArray();
        }

        /// <summary>
        /// Builds the full edit view of one user, or returns null when no user has that Id. The PII
        /// right is kept out of SurveyRights and reported as the HasPIIAccess flag instead;
        /// CreateOrUpdateUser relies on that split. Portals hides inactive portals unless
        /// loadInactivePortals is true. Unlike GetUsersQuery, the password is not copied into the
        /// DTO.
        /// </summary>
        public PortalUserDTO GetUser(int id, bool loadInactivePortals = false)
        {
            // The enum name is read into a local string first so the query compares FeatureName
            // against a plain string value.
            string piiPermission = PortalPermissions.HasPII.ToString();
            return UnitOfWork.PortalUsers.Where(u => u.Id == id).Select(u => new PortalUserDTO
            {
                Id = u.Id,
                ExternalId = u.CC3UserId,
                UserName = u.UserName,
                FirstName = u.FirstName,
                MiddleName = u.MiddleName,
                LastName = u.LastName,
                Active = u.Active,
                Email = u.Email,
                CompanyId = u.CompanyId,
                CompanyName = u.Company.Name,
                DefaultPortalId = u.DefaultPortalId,
                DefaultPortalName = u.Portal.Name,
                Language = u.Language,
                TimeZone = u.Timezone,
                GroupIds = u.PortalUserGroups.Select(p => p.Id),
                Portals = u.UserOrGroupInPortals.Where(p => loadInactivePortals || p.Portal.Active).Select(p => new PortalDTO
                {
                    Id = p.PortalId,
                    Name = p.Portal.Name
                }),
                SurveyRights = u.PortalUserRights.Where(p => !p.IsExternal && p.FeatureName != piiPermission).Select(p => p.FeatureName),
                ProjectRights = u.PortalUserRights.Where(p => p.IsExternal).Select(p => p.FeatureName),
                HasPIIAccess = u.PortalUserRights.Any(p => p.FeatureName == piiPermission)
            }).FirstOrDefault();
        }

        /// <summary>
        /// Returns the password column exactly as stored, which CreateOrUpdateUser writes through
        /// Encrypter.Encrypt; null when the user does not exist.
        /// </summary>
        public string GetUserPassword(int id)
        {
            return UnitOfWork.PortalUsers.Where(u => u.Id == id).Select(u => u.Password).FirstOrDefault();
        }

        /// <summary>
        /// Inserts a new user when no row has user.Id (for example Id 0), otherwise updates that
        /// row, then syncs groups, portals and rights and saves once at the end. Each collection on
        /// the DTO (GroupIds, Portals, SurveyRights, ProjectRights) is applied only when it is not
        /// null: null leaves the stored links as they are, while an empty collection removes them
        /// all. Returns the saved user's Id, or 0 for a null DTO.
        /// </summary>
        public int CreateOrUpdateUser(PortalUserDTO user)
        {
            if(user == null)
            {
                return 0;
            }
            // User names must be unique regardless of case across every other user: "Admin"
            // clashes with an existing "ADMIN" unless that row has the same Id.
            if(UnitOfWork.PortalUsers.Any(u => u.Id != user.Id && u.UserName.ToUpper() == user.UserName.ToUpper()))
            {
                throw new ItemAlreadyExistsException();
            }
            var a = UnitOfWork.PortalUsers.FirstOrDefault(p => p.Id == user.Id);
            if(a == null)
            {
                // A new user starts with the encrypted form of an empty string, so the password
                // column is never left unset when no password is supplied.
                a = new PortalUser();
                a.Password = Encrypter.Encrypt(string.Empty);
                UnitOfWork.PortalUsers.Add(a);
            }
            a.UserName = user.UserName?.Trim();
            a.FirstName = user.FirstName;
            a.MiddleName = user.MiddleName;
            a.LastName = user.LastName;
            a.Email = user.Email;
            a.CompanyId = user.CompanyId;
            a.DefaultPortalId = user.DefaultPortalId;
            a.Language = user.Language;
            a.Timezone = user.TimeZone;
            a.Active = user.Active;
            // ModifiedDate is stamped in UTC on every save, even when no field changed.
            a.ModifiedDate = DateTime.UtcNow;
            // An empty or null password keeps the stored one, so edit forms can leave the password
            // blank without clearing it.
            if(!string.IsNullOrEmpty(user.Password))
            {
                a.Password = Encrypter.Encrypt(user.Password);
            }
            if(user.GroupIds != null)
            {
                //Remove Groups
                var currentGroupIds = a.PortalUserGroups.Select(x => x.Id);
                // Groups not listed in GroupIds are removed from the membership. The list is
                // copied with ToArray because removing items while enumerating the live collection
                // would break the loop.
                foreach(var item in a.PortalUserGroups.Where(x => !user.GroupIds.Contains(x.Id)).ToArray())
                {
                    a.PortalUserGroups.Remove(item);
                }

                //Add Groups
                foreach(var id in user.GroupIds.Where(x => !currentGroupIds.Contains(x)))
                {
                    // Each added group is loaded from the unit of work by id and attached to the
                    // user's membership collection.
                    a.PortalUserGroups.Add(UnitOfWork.PortalUserGroups.FirstOrDefault(x => x.Id == id));
                }
            }
            if(user.Portals != null)
            {
                //Remove Portals
                var portalIds = user.Portals.Select(x => x.Id);
                // Link rows for portals missing from user.Portals are deleted through the link-row
                // set, not just detached from the user's collection.
                foreach(var item in a.UserOrGroupInPortals.Where(x => !portalIds.Contains(x.PortalId)).ToArray())
                {
                    UnitOfWork.UserOrGroupInPortals.Remove(item);
                }
                // Read after the removal loop, so only portal ids the user has no link for are
                // added next.
                var currentPortalIds = a.UserOrGroupInPortals.Select(x => x.PortalId);

                //Add Portals
                foreach(var id in portalIds.Where(x => !currentPortalIds.Contains(x)))
                {
                    // A new link row gets both the user and the loaded Portal, so the new user's
                    // row and its links are saved together in one SaveChanges.
                    a.UserOrGroupInPortals.Add(new UserOrGroupInPortal
                    {
                        PortalId = id,
                        PortalUser = a,
                        Portal = UnitOfWork.Portals.FirstOrDefault(x => x.Id == id)
                    });
                }
            }

            if(user.SurveyRights != null)
            {
                //Remove Rights
                foreach(var item in a.PortalUserRights.Where(p => !p.IsExternal && !user.SurveyRights.Contains(p.FeatureName)).ToArray())
                {
                    UnitOfWork.PortalUserRights.Remove(item);
                }
                // Internal rights are those with IsExternal false; this deferred list is read
                // after the removals so only names not yet stored are added.
                var currentUserRights = a.PortalUserRights.Where(p => !p.IsExternal).Select(x => x.FeatureName);

                //Add Rights
                foreach(var id in user.SurveyRights.Where(x => !currentUserRights.Contains(x)))
                {
                    a.PortalUserRights.Add(new PortalUserRight
                    {
                        IsExternal = false,
                        FeatureName = id
                    });
                }
            }

            // The PII right is stored as an internal right whose FeatureName is the HasPII enum
            // name, the same value GetUser and HasPIIAccess test for.
            string piiPermission = PortalPermissions.HasPII.ToString();
            if (user.HasPIIAccess)
            {
                //Add Rights
                a.PortalUserRights.Add(new PortalUserRight
                {
                    IsExternal = false,
                    FeatureName = piiPermission
                });
            }

            if(user.ProjectRights != null)
            {
                //Remove Rights
                foreach(var item in a.PortalUserRights.Where(p => p.IsExternal && !user.ProjectRights.Contains(p.FeatureName)).ToArray())
                {
                    UnitOfWork.PortalUserRights.Remove(item);
                }
                var currentUserRights = a.PortalUserRights.Where(p => p.IsExternal).Select(x => x.FeatureName);

                //Add Rights
                foreach(var id in user.ProjectRights.Where(x => !currentUserRights.Contains(x)))
                {
                    a.PortalUserRights.Add(new PortalUserRight
                    {
                        IsExternal = true,
                        FeatureName = id
                    });
                }
            }
            // One SaveChanges commits the user and all link and right changes together; the new Id
            // is available only after this call.
            UnitOfWork.SaveChanges();

            return a.Id;
        }

        /// <summary>
        /// Pushes a user already saved locally to the external platform. It rewrites the DTO in
        /// place: CompanyId and DefaultPortalId become the external ids of the stored company and
        /// default portal, and a non-blank password is re-encrypted with EncryptForCommandCenter.
        /// The caller's DTO is therefore changed after this call. The user is created remotely when
        /// it has no CC3UserId yet, otherwise updated, and then its portals, groups and project
        /// rights are sent.
        /// </summary>
        public void CreateOrUpdateCommandCenterUser(int userId, PortalUserDTO user)
        {
            var _user = UnitOfWork.PortalUsers.FirstOrDefault(p => p.Id == userId);

            // The external ids come from the stored entity's navigation properties, not from the
            // incoming DTO; when the user has no company or default portal the DTO values are left
            // as they came in.
            if (_user.Company != null)
            {
                user.CompanyId = _user.Company.ExternalId;
            }
            if (_user.Portal != null)
            {
                user.DefaultPortalId = _user.Portal.ExternalId;
            }

            //This is to support our CC3 User Password which MUST be encrypted with an Encrypt/Decrypt password which is different than our A4 ones.
            if (!string.IsNullOrWhiteSpace(user.Password))
            {
                user.Password = Encrypter.EncryptForCommandCenter(user.Password);
            }
            
            if (!_user.CC3UserId.HasValue)
            {
                // The id returned by the create call is saved at once, so a later failure in the
                // portal, group or rights sync does not cause a second remote create on the next
                // attempt.
                _user.CC3UserId = PlatformSynchronizer.DoCreate(ClientId, PlatformSynchronizer.SyncAction.ReportingUser, user);
                UnitOfWork.SaveChanges();
            }
            else
            {
                PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.ReportingUser, _user.CC3UserId.Value, user);
            }

            // Only portals that have an external id can be sent; Distinct keeps one entry per
            // external portal. Example: links to portals with external ids 7, 7 and none send [7].
            var portalIds = _user.UserOrGroupInPortals.Where(x => x.Portal.ExternalId != null).Select(x => x.Portal.ExternalId.Value).Distinct().ToArray();
            PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.ReportingUserPortals, _user.CC3UserId.Value, portalIds);

            // Groups that have not been synced yet (no ExternalId) are left out of the group list.
            var groupIds = _user.PortalUserGroups.Where(x => x.ExternalId != null).Select(x => x.ExternalId.Value).ToArray();
            PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.ReportingUserGroups, _user.CC3UserId.Value, groupIds);
            // The project rights are sent straight from the DTO, not from the stored rights, so
            // they reflect what the caller passed in.
            PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.ReportingUserRights, _user.CC3UserId.Value, user.ProjectRights);
        }

        /// <summary>
        /// Records an external id assigned elsewhere; an unknown local id is ignored without error.
        /// </summary>
        public void UpdateUserExternalId(int id, int externalId)
        {
            var user = UnitOfWork.PortalUsers.FirstOrDefault(p => p.Id == id);
            if(user != null)
            {
                user.CC3UserId = externalId;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// For each selected user that has a CC3UserId, the remote delete is sent first and the
        /// local row is then marked for removal; all local deletions are committed by one
        /// SaveChanges at the end. The users are loaded into an array first so removals do not
        /// change the sequence being looped over. Users without an external id are removed only
        /// locally.
        /// </summary>
        public void DeleteUsers(int userId, IEnumerable<int> ids)
        {
            var users = UnitOfWork.PortalUsers.Where(q => ids.Contains(q.Id)).ToArray();
            foreach (var a in users)
            {
                if (a.CC3UserId.HasValue)
                {
                    PlatformSynchronizer.DoDelete(ClientId, PlatformSynchronizer.SyncAction.ReportingUser, a.CC3UserId.Value);
                }
                UnitOfWork.PortalUsers.Remove(a);
            }

            UnitOfWork.SaveChanges();
        }
        /// <summary>
        /// Shared group projection, ordered by Name; PortalIds lists the portals each group is
        /// linked to.
        /// </summary>
        private IQueryable<PortalUserGroupDTO> GetUserGroupsQuery()
        {
            return UnitOfWork.PortalUserGroups.Select(g => new PortalUserGroupDTO
            {
                Id = g.Id,
                ExternalId = g.ExternalId,
                Name = g.Name,
                Description = g.Description,
                PortalIds = g.UserOrGroupInPortals.Select(p => p.PortalId)
            }).OrderBy(g => g.Name);
        }

        public IEnumerable<PortalUserGroupDTO> GetUserGroups()
        {
            return GetUserGroupsQuery().ToArray();
        }

        /// <summary>
        /// Passes the name-ordered group query to DataTableHelper for paging and sorting.
        /// </summary>
        public DataTableResultDTO<PortalUserGroupDTO> GetUserGroups(DataTableParamsDTO tableParams)
        {
            return DataTableHelper.GetDataTableResult(tableParams, GetUserGroupsQuery(), true, "Id", true);
        }

        /// <summary>
        /// Returns the group with the given Id, or null when none exists.
        /// </summary>
        public PortalUserGroupDTO GetUserGroup(int id)
        {
            return UnitOfWork.PortalUserGroups.Where(g => g.Id == id).Select(g => new PortalUserGroupDTO
            {
                Id = g.Id,
                ExternalId = g.ExternalId,
                Name = g.Name,
                Description = g.Description,
                PortalIds = g.UserOrGroupInPortals.Select(p => p.PortalId)
            }).FirstOrDefault();
        }

        /// <summary>
        /// Every group as Value/Label pairs plus Description, ordered by name.
        /// </summary>
        public IEnumerable GetGroupsForDropDown()
        {
            return UnitOfWork.PortalUserGroups.OrderBy(g => g.Name).Select(g => new
            {
                Value = g.Id,
                Label = g.Name,
                Description = g.Description
            }).ToArray();
        }

        /// <summary>
        /// Only link rows that name a group are kept, giving the groups assigned to the given
        /// portal.
        /// </summary>
        public IEnumerable GetGroupsForDropDown(int portalId)
        {
            return UnitOfWork.Portals.SelectMany(p => p.UserOrGroupInPortals, (p, ugp) => new { p, ugp }).Where(x => x.p.Id == portalId && x.ugp.PortalUserGroupId != null).Select(x => new
            {
                Value = x.ugp.PortalUserGroup.Id,
                Label = x.ugp.PortalUserGroup.Name,
                Description = x.ugp.PortalUserGroup.Description
            }).ToArray();
        }

        /// <summary>
        /// Same insert-or-update pattern as CreateOrUpdateUser: returns 0 for null, rejects a name
        /// that matches another group's name regardless of case, trims the name, and reconciles
        /// portal links only when PortalIds is not null. Returns the saved group's Id.
        /// </summary>
        public int CreateOrUpdateUserGroup(PortalUserGroupDTO userGroup)
        {
            if(userGroup == null)
            {
                return 0;
            }
            if(UnitOfWork.PortalUserGroups.Any(g => g.Id != userGroup.Id && g.Name.ToUpper() == userGroup.Name.ToUpper()))
            {
                throw new ItemAlreadyExistsException();
            }
            var p = UnitOfWork.PortalUserGroups.FirstOrDefault(x => x.Id == userGroup.Id);
            if(p == null)
            {
                p = new PortalUserGroup();
                UnitOfWork.PortalUserGroups.Add(p);
            }
            p.Name = userGroup.Name?.Trim();
            p.Description = userGroup.Description;
            p.ModifiedDate = DateTime.UtcNow;

            if (userGroup.PortalIds != null)
            {
                //Remove Portals
                foreach (var item in p.UserOrGroupInPortals.Where(x => !userGroup.PortalIds.Contains(x.PortalId)).ToArray())
                {
                    UnitOfWork.UserOrGroupInPortals.Remove(item);
                }
                // Deferred, so it reflects the links left after the removals above.
                var currentPortalIds = p.UserOrGroupInPortals.Select(x => x.PortalId);

                //Add Portals
                foreach (var id in userGroup.PortalIds.Where(x => !currentPortalIds.Contains(x)))
                {
                    // The new link row carries the portal but no group reference of its own; it is
                    // tied to the group by being added to the group's collection.
                    p.UserOrGroupInPortals.Add(new UserOrGroupInPortal
                    {
                        PortalId = id,
                        Portal = UnitOfWork.Portals.FirstOrDefault(x => x.Id == id)
                    });
                }
            }

            UnitOfWork.SaveChanges();

            return p.Id;
        }

        /// <summary>
        /// Creates the group remotely when it has no ExternalId and saves the returned id,
        /// otherwise updates it; then sends the group's portal list by external id. The group must
        /// already exist locally under userGroupId.
        /// </summary>
        public void CreateOrUpdateCommandCenterUserGroup(int userGroupId, PortalUserGroupDTO userGroup)
        {
            var p = UnitOfWork.PortalUserGroups.FirstOrDefault(g => g.Id == userGroupId);
            if (!p.ExternalId.HasValue)
            {
                p.ExternalId = PlatformSynchronizer.DoCreate(ClientId, PlatformSynchronizer.SyncAction.ReportingGroup, userGroup);
                UnitOfWork.SaveChanges();
            }
            else
            {
                PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.ReportingGroup, p.ExternalId.Value, userGroup);
            }

            // Links whose portal is not loaded or has no external id are skipped, and duplicates
            // are dropped before sending.
            var portalIds = p.UserOrGroupInPortals.Where(x => x.Portal != null && x.Portal.ExternalId != null).Select(x => x.Portal.ExternalId.Value).Distinct().ToArray();
            PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.ReportingGroupPortals, p.ExternalId.Value, portalIds);
        }

        /// <summary>
        /// Stores an externally assigned id for a group; an unknown local id is ignored.
        /// </summary>
        public void UpdateGroupExternalId(int id, int externalId)
        {
            var group = UnitOfWork.PortalUserGroups.FirstOrDefault(p => p.Id == id);
            if(group != null)
            {
                group.ExternalId = externalId;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Replaces a group's portal links with exactly portalIds and saves; does nothing when the
        /// group is not found. New link rows carry only the PortalId, unlike
        /// CreateOrUpdateUserGroup, which also sets Portal.
        /// </summary>
        public void UpdateGroupPortals(int id, IEnumerable<int> portalIds)
        {
            var group = UnitOfWork.PortalUserGroups.FirstOrDefault(p => p.Id == id);
            if(group != null)
            {
                //Remove Portals
                foreach (var item in group.UserOrGroupInPortals.Where(x => !portalIds.Contains(x.PortalId)).ToArray())
                {
                    UnitOfWork.UserOrGroupInPortals.Remove(item);
                }
                var currentPortalIds = group.UserOrGroupInPortals.Select(x => x.PortalId);

                //Add Portals
                foreach (var id2 in portalIds.Where(x => !currentPortalIds.Contains(x)))
                {
                    group.UserOrGroupInPortals.Add(new UserOrGroupInPortal
                    {
                        PortalId = id2
                    });
                }

                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// For each selected group, sends the remote delete when it has an ExternalId, then removes
        /// it locally; the removals are committed together at the end.
        /// </summary>
        public void DeleteUserGroups(int userId, IEnumerable<int> ids)
        {
            var userGroups = UnitOfWork.PortalUserGroups.Where(q => ids.Contains(q.Id));
            foreach (var a in userGroups)
            {
                if(a.ExternalId.HasValue)
                {
                    PlatformSynchronizer.DoDelete(ClientId, PlatformSynchronizer.SyncAction.ReportingGroup, a.ExternalId.Value);
                }
                UnitOfWork.PortalUserGroups.Remove(a);
            }

            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Lists the members of one group through the group's user collection; the stored password
        /// is included in each DTO.
        /// </summary>
        public IEnumerable<PortalUserDTO> GetGroupUsers(int groupId)
        {
            return UnitOfWork.PortalUserGroups.SelectMany(g => g.PortalUsers, (g, u) => new { g, u }).Where(h => h.g.Id == groupId).Select(h => new PortalUserDTO
            {
                Id = h.u.Id,
                ExternalId = h.u.CC3UserId,
                UserName = h.u.UserName,
                FirstName = h.u.FirstName,
                MiddleName = h.u.MiddleName,
                LastName = h.u.LastName,
                Active = h.u.Active,
                Email = h.u.Email,
                Password = h.u.Password,
                CompanyName = h.u.Company.Name
            }).ToArray();
        }

        /// <summary>
        /// Replaces the group's membership with exactly userIds, where null means remove every
        /// member, and saves. When the group already exists remotely, it then sends the full member
        /// list by external user id.
        /// </summary>
        public void UpdateGroupUsers(int groupId, IEnumerable<int> userIds)
        {
            if(userIds == null)
            {
                userIds = Enumerable.Empty<int>();
            }
            var group = UnitOfWork.PortalUserGroups.FirstOrDefault(x => x.Id == groupId);
            if(group != null)
            {
                //Remove Users
                foreach(var item in group.PortalUsers.Where(x => !userIds.Contains(x.Id)).ToArray())
                {
                    group.PortalUsers.Remove(item);
                }
                // Deferred list of member ids, read after the removals so only new ids are added.
                var currentUserIds = group.PortalUsers.Select(x => x.Id);

                //Add Users
                foreach(var id in userIds.Where(x => !currentUserIds.Contains(x)))
                {
                    group.PortalUsers.Add(UnitOfWork.PortalUsers.FirstOrDefault(x => x.Id == id));
                }

                // The local save happens before the remote update, so the member list sent is the
                // one just committed.
                UnitOfWork.SaveChanges();

                if (group.ExternalId.HasValue)
                {
                    // Members that have no CC3UserId yet are left out. Example: members with
                    // external ids 12, none and 40 send [12, 40].
                    var syncUserIds = group.PortalUsers.Where(u => u.CC3UserId.HasValue).Select(u => u.CC3UserId.Value).ToArray();
                    PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.ReportingGroupUsers, group.ExternalId.Value, syncUserIds);
                }
            }
        }

        /// <summary>
        /// Shared portal projection ordered by Name; a null active keeps every portal, true or
        /// false keeps only those with that flag.
        /// </summary>
        private IQueryable<PortalDTO> GetPortalsQuery(bool? active = null)
        {
            return UnitOfWork.Portals.Where(p => !active.HasValue || p.Active == active.Value).Select(p => new PortalDTO
            {
                Id = p.Id,
                ExternalId = p.ExternalId,
                Name = p.Name,
                Description = p.Description,
                Active = p.Active,
                UseDefaultTheme = p.UseDefaultTheme
            }).OrderBy(p => p.Name);
        }

        public IEnumerable<PortalDTO> GetPortals()
        {
            return GetPortalsQuery().ToArray();
        }

        /// <summary>
        /// The optional active flag filters portals before DataTableHelper applies paging and
        /// sorting.
        /// </summary>
        public DataTableResultDTO<PortalDTO> GetPortals(DataTableParamsDTO tableParams, bool? active = null)
        {
            var portals = GetPortalsQuery(active);
            
            return DataTableHelper.GetDataTableResult(tableParams, portals, true, "Id", true);
        }

        /// <summary>
        /// Every portal, active or not, as Value/Label pairs ordered by name.
        /// </summary>
        public IEnumerable GetPortalsForDropDown()
        {
            return UnitOfWork.Portals.OrderBy(p => p.Name).Select(p => new
            {
                Value = p.Id,
                Label = p.Name
            }).ToArray();
        }

        /// <summary>
        /// Portals the given user is linked to directly, through their own link rows; portals
        /// reached only through a group are not included.
        /// </summary>
        public IEnumerable GetUserPortalsForDropDown(int userId)
        {
            return UnitOfWork.PortalUsers.SelectMany(u => u.UserOrGroupInPortals, (u, p) => new { u, p }).Where(h => h.u.Id == userId).Select(h => new
            {
                Value = h.p.Portal.Id,
                Label = h.p.Portal.Name
            }).ToArray();
        }

        /// <summary>
        /// Never returns null: when no portal has the Id, the result is a new empty PortalDTO with
        /// Id 0. Style is filled only when the portal uses a custom theme, so callers must expect a
        /// null Style for default-themed portals.
        /// </summary>
        public PortalDTO GetPortal(int id)
        {
            var portal = UnitOfWork.Portals.FirstOrDefault(p => p.Id == id);
            var retVal = new PortalDTO();
            if(portal != null)
            {
                retVal.Id = portal.Id;
                retVal.ExternalId = portal.ExternalId;
                retVal.Name = portal.Name;
                retVal.Description = portal.Description;
                retVal.Active = portal.Active;
                retVal.UseDefaultTheme = portal.UseDefaultTheme;
                if (!portal.UseDefaultTheme)
                {
                    retVal.Style = new PortalStyleDTO
                    {
                        HeaderLogoImageId = portal.HeaderLogoImageId,
                        HeaderLogoAlign = portal.HeaderLogoAlign,
                        HeaderBackgroundColor = portal.HeaderBackgroundColor,
                        HeaderBackgroundImageId = portal.HeaderBackgroundImageId,
                        HeaderBackgroundImageRepeat = portal.HeaderBackgroundImageRepeat,
                        FooterHtml = portal.FooterHtml,
                        FooterTextAlignment = portal.FooterTextAlignment,
                        FooterTextColor = portal.FooterTextColor,
                        FooterLinkColor = portal.FooterLinkColor,
                        FooterBackgroundColor = portal.FooterBackgroundColor
                    };
                }
            }
            return retVal;
        }

        /// <summary>
        /// Insert-or-update for portals with the same null, case-insensitive duplicate name and
        /// trimming rules as users and groups; returns the saved portal's Id.
        /// </summary>
        public int CreateOrUpdatePortal(PortalDTO portal)
        {
            if(portal == null)
            {
                return 0;
            }
            if(UnitOfWork.Portals.Any(p => p.Id != portal.Id && p.Name.ToUpper() == portal.Name.ToUpper()))
            {
                throw new ItemAlreadyExistsException();
            }
            var p = UnitOfWork.Portals.FirstOrDefault(x => x.Id == portal.Id);
            if(p == null)
            {
                p = new Portal();
                UnitOfWork.Portals.Add(p);
            }
            p.Name = portal.Name?.Trim();
            p.Description = portal.Description;
            p.Active = portal.Active;
            p.ModifiedDate = DateTime.UtcNow;
            p.UseDefaultTheme = portal.UseDefaultTheme;
            // Style columns are written only for a custom theme with a Style supplied. Turning
            // UseDefaultTheme on leaves the stored style values as they were, and GetPortal then
            // simply stops returning them.
            if (!portal.UseDefaultTheme && portal.Style != null)
            {
                p.HeaderLogoImageId = portal.Style.HeaderLogoImageId;
                p.HeaderLogoAlign = portal.Style.HeaderLogoAlign;
                p.HeaderBackgroundColor = portal.Style.HeaderBackgroundColor;
                p.HeaderBackgroundImageId = portal.Style.HeaderBackgroundImageId;
                p.HeaderBackgroundImageRepeat = portal.Style.HeaderBackgroundImageRepeat;
                p.FooterHtml = portal.Style.FooterHtml;
                p.FooterTextAlignment = portal.Style.FooterTextAlignment;
                p.FooterTextColor = portal.Style.FooterTextColor;
                p.FooterLinkColor = portal.Style.FooterLinkColor;
                p.FooterBackgroundColor = portal.Style.FooterBackgroundColor;
            }
            UnitOfWork.SaveChanges();

            return p.Id;
        }

        /// <summary>
        /// Creates or updates the portal remotely, saving a newly returned external id, then sends
        /// the custom theme. The theme step needs the portal's external id, so it must run after
        /// the create or update. The DTO's Style is changed in place before it is sent.
        /// </summary>
        public void CreateOrUpdateCommandCenterPortal(int portalId, PortalDTO portal)
        {
            var p = UnitOfWork.Portals.FirstOrDefault(_p => _p.Id == portalId);
            if(!p.ExternalId.HasValue)
            {
                p.ExternalId = PlatformSynchronizer.DoCreate(ClientId, PlatformSynchronizer.SyncAction.ReportingPortal, portal);
                UnitOfWork.SaveChanges();
            }
            else
            {
                PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.ReportingPortal, p.ExternalId.Value, portal);
            }

            if (!portal.UseDefaultTheme && portal.Style != null)
            {
                // Local ids in the style are swapped for external ones: PortalId becomes the
                // portal's external id, and each image id is replaced by that image's ExternalId
                // through GetImageExternalId.
                portal.Style.PortalId = p.ExternalId.Value;
                if (portal.Style.HeaderLogoImageId.HasValue)
                {
                    // If the image row is missing or was never synced, GetImageExternalId returns
                    // null and the style is sent without that image.
                    portal.Style.HeaderLogoImageId = GetImageExternalId(portal.Style.HeaderLogoImageId.Value);
                }
                if (portal.Style.HeaderBackgroundImageId.HasValue)
                {
                    portal.Style.HeaderBackgroundImageId = GetImageExternalId(portal.Style.HeaderBackgroundImageId.Value);
                }
                PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.ReportingPortalTheme, p.ExternalId.Value, portal.Style);
            }
        }

        /// <summary>
        /// Stores an externally assigned id for a portal; an unknown local id is ignored.
        /// </summary>
        public void UpdatePortalExternalId(int id, int externalId)
        {
            var portal = UnitOfWork.Portals.FirstOrDefault(p => p.Id == id);
            if(portal != null)
            {
                portal.ExternalId = externalId;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// For each selected portal, sends the remote delete when an external id exists, then marks
        /// the row for removal; the array copy lets the loop remove rows safely from the set while
        /// iterating, and one SaveChanges commits all removals.
        /// </summary>
        public void DeletePortals(int userId, IEnumerable<int> ids)
        {
            var portals = UnitOfWork.Portals.Where(p => ids.Contains(p.Id)).ToArray();
            foreach (var p in portals)
            {
                if(p.ExternalId != null)
                {
                    PlatformSynchronizer.DoDelete(ClientId, PlatformSynchronizer.SyncAction.ReportingPortal, p.ExternalId.Value);
                }
                UnitOfWork.Portals.Remove(p);
            }

            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Users linked to the portal directly through link rows that name a user; group links are
        /// skipped. ExternalId and Password are not filled.
        /// </summary>
        public IEnumerable<PortalUserDTO> GetPortalUsers(int portalId)
        {
            return UnitOfWork.Portals.SelectMany(p => p.UserOrGroupInPortals, (p, ugp) => new { p, ugp }).Where(x => x.p.Id == portalId && x.ugp.PortalUserId != null).Select(x => new PortalUserDTO
            {
                Id = x.ugp.PortalUser.Id,
                UserName = x.ugp.PortalUser.UserName,
                FirstName = x.ugp.PortalUser.FirstName,
                MiddleName = x.ugp.PortalUser.MiddleName,
                LastName = x.ugp.PortalUser.LastName,
                Active = x.ugp.PortalUser.Active,
                Email = x.ugp.PortalUser.Email,
                CompanyName = x.ugp.PortalUser.Company.Name
            }).ToArray();
        }

        /// <summary>
        /// Replaces the portal's direct user links with exactly userIds, where null means remove
        /// them all, and saves. Does nothing when the portal is not found.
        /// </summary>
        public void UpdatePortalUsers(int portalId, IEnumerable<int> userIds)
        {
            var p = UnitOfWork.Portals.FirstOrDefault(x => x.Id == portalId);
            if(p != null)
            {
                userIds = userIds ?? Enumerable.Empty<int>();
                //Remove Users
                foreach(var item in p.UserOrGroupInPortals.Where(x => x.PortalUserId != null && !userIds.Contains((int)x.PortalUserId)).ToArray())
                {
                    UnitOfWork.UserOrGroupInPortals.Remove(item);
                }
                // Read after the removals, so it holds the user ids still linked and only new ids
                // are added.
                var currentUserIds = p.UserOrGroupInPortals.Where(x => x.PortalUserId != null).Select(x => (int)x.PortalUserId);

                //Add Users
                foreach(var id in userIds.Where(x => !currentUserIds.Contains(x)))
                {
                    // The new row carries only PortalUserId; it is tied to the portal by being
                    // added to the portal's collection.
                    p.UserOrGroupInPortals.Add(new UserOrGroupInPortal
                    {
                        PortalUserId = id
                    });
                }

                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Company projection ordered by Name; the primary-contact columns are mapped to the DTO's
        /// short names such as FirstName and Email.
        /// </summary>
        private IQueryable<CompanyDTO> GetCompaniesQuery()
        {
            return UnitOfWork.Companies.Select(c => new CompanyDTO
            {
                Id = c.Id,
                ExternalId = c.ExternalId,
                Name = c.Name,
                FirstName = c.PrimaryContactFirstName,
                LastName = c.PrimaryContactLastName,
                Email = c.PrimaryContactEmail,
                PhoneNumber = c.PrimaryContactPhoneNumber
            }).OrderBy(c => c.Name);
        }

        public IEnumerable<CompanyDTO> GetCompanies()
        {
            return GetCompaniesQuery().ToArray();
        }

        /// <summary>
        /// Passes the name-ordered company query to DataTableHelper; the result type here is the
        /// non-generic DataTableResultDTO.
        /// </summary>
        public DataTableResultDTO GetCompanies(DataTableParamsDTO tableParams)
        {
            return DataTableHelper.GetDataTableResult(tableParams, GetCompaniesQuery(), true, "Id", true);
        }

        /// <summary>
        /// Every company as Value/Label pairs ordered by name.
        /// </summary>
        public IEnumerable GetCompaniesForDropDown()
        {
            return UnitOfWork.Companies.OrderBy(c => c.Name).Select(c => new
            {
                Value = c.Id,
                Label = c.Name
            }).ToArray();
        }

        /// <summary>
        /// Returns one company or null when the Id is not found; ExternalId is not copied into this
        /// DTO.
        /// </summary>
        public CompanyDTO GetCompany(int id)
        {
            return UnitOfWork.Companies.Where(c => c.Id == id).Select(c => new CompanyDTO
            {
                Id = c.Id,
                Name = c.Name,
                FirstName = c.PrimaryContactFirstName,
                LastName = c.PrimaryContactLastName,
                Email = c.PrimaryContactEmail,
                PhoneNumber = c.PrimaryContactPhoneNumber
            }).FirstOrDefault();
        }

        /// <summary>
        /// Insert-or-update for companies with the same null, duplicate-name and trimming rules as
        /// portals; returns the saved Id.
        /// </summary>
        public int CreateOrUpdateCompany(CompanyDTO company)
        {
            if(company == null)
            {
                return 0;
            }
            if(UnitOfWork.Companies.Any(c => c.Id != company.Id && c.Name.ToUpper() == company.Name.ToUpper()))
            {
                throw new ItemAlreadyExistsException();
            }
            var p = UnitOfWork.Companies.FirstOrDefault(x => x.Id == company.Id);
            if(p == null)
            {
                p = new Company();
                UnitOfWork.Companies.Add(p);
            }
            p.Name = company.Name?.Trim();
            p.PrimaryContactFirstName = company.FirstName;
            p.PrimaryContactLastName = company.LastName;
            p.PrimaryContactEmail = company.Email;
            p.PrimaryContactPhoneNumber = company.PhoneNumber;
            p.ModifiedDate = DateTime.UtcNow;
            UnitOfWork.SaveChanges();

            return p.Id;
        }

        /// <summary>
        /// Creates the company remotely and saves the returned external id when it has none yet,
        /// otherwise sends an update. The company must already be saved locally under companyId.
        /// </summary>
        public void CreateOrUpdateCommandCenterCompany(int companyId, CompanyDTO company)
        {
            var p = UnitOfWork.Companies.FirstOrDefault(comp => comp.Id == companyId);
            if(!p.ExternalId.HasValue)
            {
                p.ExternalId = PlatformSynchronizer.DoCreate(ClientId, PlatformSynchronizer.SyncAction.ReportingCompany, company);
                UnitOfWork.SaveChanges();
            }
            else
            {
                PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.ReportingCompany, p.ExternalId.Value, company);
            }
        }

        /// <summary>
        /// Stores an externally assigned id for a company; an unknown local id is ignored.
        /// </summary>
        public void UpdateCompanyExternalId(int id, int externalId)
        {
            var company = UnitOfWork.Companies.FirstOrDefault(p => p.Id == id);
            if(company != null)
            {
                company.ExternalId = externalId;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Sends a remote delete for each selected company that has an ExternalId, marks every
        /// selected company for removal, then commits once.
        /// </summary>
        public void DeleteCompanies(int userId, IEnumerable<int> ids)
        {
            var companies = UnitOfWork.Companies.Where(q => ids.Contains(q.Id));
            foreach (var a in companies)
            {
                if(a.ExternalId.HasValue)
                {
                    PlatformSynchronizer.DoDelete(ClientId, PlatformSynchronizer.SyncAction.ReportingCompany, a.ExternalId.Value);
                }
                UnitOfWork.Companies.Remove(a);
            }

            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Returns the stored image bytes, or null when no image has the given Id.
        /// </summary>
        public byte[] GetImageData(int id)
        {
            var img = UnitOfWork.PortalImages.FirstOrDefault(x => x.Id == id);
            if(img == null)
            {
                return null;
            }
            return img.Content;
        }
        /// <summary>
        /// Maps a local image id to its external id; null when the image is missing or has never
        /// been synced. Used by CreateOrUpdateCommandCenterPortal to translate theme image ids.
        /// </summary>
        public int? GetImageExternalId(int id)
        {
            var img = UnitOfWork.PortalImages.FirstOrDefault(x => x.Id == id);
            if (img == null)
            {
                return null;
            }
            return img.ExternalId;
        }

        /// <summary>
        /// Unlike the other entities, images are synced remotely inside the save itself. A new
        /// image is created remotely first and keeps the returned external id. An existing synced
        /// image is updated remotely under its external id. An existing image with no external id
        /// gets only a local update. Content and HashKey are written in every case, and the local
        /// Id is returned.
        /// </summary>
        public int CreateOrUpdateImage(PortalImageDTO portalImage)
        {
            int? _externalId = null;

            var img = UnitOfWork.PortalImages.FirstOrDefault(p => p.Id == portalImage.Id);
            if (img == null)
            {
                // The remote create runs before the local row is added, so a failed remote call
                // leaves no local row behind.
                _externalId = PlatformSynchronizer.DoCreate(ClientId, PlatformSynchronizer.SyncAction.ReportingPortalImage, portalImage);

                img = new PortalImage();
                UnitOfWork.PortalImages.Add(img);
            }
            else if (img.ExternalId != null)
            {
                _externalId = img.ExternalId;
                // The DTO's Id is overwritten with the external id before the update is sent, so
                // the caller's DTO no longer holds the local id afterwards.
                portalImage.Id = _externalId.Value;

                PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.ReportingPortalImage, _externalId.Value, portalImage);
            }

            img.Content = portalImage.Content;
            img.HashKey = portalImage.HashKey;

            // Written in every branch; for an existing image that was never synced, _externalId is
            // still null, so ExternalId stays null.
            img.ExternalId = _externalId;

            UnitOfWork.SaveChanges();

            return img.Id;
        }
        /// <summary>
        /// Deletes the image remotely first when it has an external id, then locally; an unknown id
        /// does nothing.
        /// </summary>
        public void DeleteImage(int id)
        {
            var img = UnitOfWork.PortalImages.FirstOrDefault(x => x.Id == id);
            if(img != null)
            {
                if(img.ExternalId != null)
                {
                    PlatformSynchronizer.DoDelete(ClientId, PlatformSynchronizer.SyncAction.ReportingPortalImage, img.ExternalId.Value);
                }
                UnitOfWork.PortalImages.Remove(img);
                UnitOfWork.SaveChanges();
            }
        }

        #region UserReports

        /// <summary>
        /// Fills a reports grid for one user in one portal by calling a stored procedure on the
        /// client's A4S database and reading the rows by hand. Sort and search from the grid are
        /// turned into text the procedure receives as parameters. The two totals needed by the grid
        /// come from two further calls to the count procedure.
        /// </summary>
        public DataTableResultDTO GetPortalUserReports(DataTableParamsDTO tableParams, int portalId, int portalUserId)
        {
            var records = new List<PortalUserReportDTO>();
            Logger.Trace("GetPortalUserReportsForGrid portalUserId={0} portalId='{1}'", portalUserId, portalId);
            // Only letters, digits and underscores are kept from the requested sort column.
            // Example: "Report Name;" becomes "ReportName".
            string sortColumn = new string((tableParams.SortColumn ?? string.Empty).Where(ch => char.IsLetterOrDigit(ch) || ch == '_').ToArray());
            // Without a sort request the order defaults to ReportName; otherwise it is the cleaned
            // column plus ASC or DESC, such as "ModifiedDate DESC".
            string sortOrder = tableParams.IsSort ? string.Format("{0} {1}", sortColumn, tableParams.SortAscending ? "ASC" : "DESC") : "ReportName";
            // Single quotes in the search text are doubled so they stay inside the string literal.
            // Example: O'Brien becomes [ReportName] LIKE '%O''Brien%'. Without a search the filter
            // is an empty string.
            string filters = tableParams.IsSearch ? $"[ReportName] LIKE '%{(tableParams.Search ?? string.Empty).Replace("'", "''")}%'" : string.Empty;
            using(var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using(var cmd = new SqlCommand("VRP_sp_GetPortalUserReportsForGrid", conn))
            {
                conn.Open();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iPortalId", SqlDbType.Int).Value = portalId;
                cmd.Parameters.Add("@iPortalUserId", SqlDbType.Int).Value = portalUserId;
                // The procedure takes a 1-based inclusive row range while PageStart is 0-based:
                // PageStart 20 and PageLength 10 give rows 21 to 30.
                cmd.Parameters.Add("@iStartIndex", SqlDbType.Int).Value = tableParams.PageStart + 1;
                cmd.Parameters.Add("@iEndIndex", SqlDbType.Int).Value = tableParams.PageStart + tableParams.PageLength;
                cmd.Parameters.Add("@nvcSortOrder", SqlDbType.NVarChar).Value = sortOrder;
                cmd.Parameters.Add("@nvcFilter", SqlDbType.NVarChar).Value = filters;

                using(var dr = cmd.ExecuteReader())
                {
                    // Column ordinals are resolved once before the loop, so a missing column fails
                    // here instead of on the first row.
                    int ordId = dr.GetOrdinal("Id");
                    int ordExternalId = dr.GetOrdinal("ExternalId");
                    int ordSourceApplication = dr.GetOrdinal("SourceApplication");
                    int ordIsPrivate = dr.GetOrdinal("IsPrivate");
                    int ordModifiedDate = dr.GetOrdinal("ModifiedDate");
                    int ordReportName = dr.GetOrdinal("ReportName");
                    int ordDescription = dr.GetOrdinal("Description");
                    int ordReportType = dr.GetOrdinal("ReportType");
                    while(dr.Read())
                    {
                        var record = new PortalUserReportDTO
                        {
                            Id = dr.SafeRead<int>(ordId),
                            ExternalId = dr.SafeRead<int>(ordExternalId),
                            SourceApplication = dr.SafeRead<string>(ordSourceApplication),
                            IsPrivate = dr.SafeRead<bool>(ordIsPrivate),
                            ModifiedOn = dr.SafeRead<DateTime>(ordModifiedDate),
                            ReportName = dr.SafeRead<string>(ordReportName),
                            Description = dr.SafeRead<string>(ordDescription),
                            ReportType = dr.SafeRead<string>(ordReportType)
                        };
                        // ReportType must be the name of an A4SReportType member; Enum.Parse
                        // throws on any other value and that exception ends the whole grid read.
                        record.ReportTypeEnum = (A4SReportType)Enum.Parse(typeof(A4SReportType), record.ReportType);

                        records.Add(record);
                    }
                }
            }
            // TotalRecords counts with an empty filter and TotalDisplayedRecords with the search
            // filter, so the grid can show "filtered from" totals; each count opens its own
            // connection.
            return new DataTableResultDTO
            {
                Echo = tableParams.Echo,
                Data = records,
                TotalRecords = GetPortalUserReportsCount(portalId, portalUserId),
                TotalDisplayedRecords = GetPortalUserReportsCount(portalId, portalUserId, filters)
            };
        }

        /// <summary>
        /// Runs the count procedure with the same portal, user and filter text as the grid query
        /// and returns its scalar result; the cast expects the procedure to return an int.
        /// </summary>
        private int GetPortalUserReportsCount(int portalId, int portalUserId, string search = "")
        {
            int count = 0;
            using(var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using(var cmd = new SqlCommand("VRP_sp_GetPortalUserReportCountForGrid", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@iPortalId", portalId);
                cmd.Parameters.AddWithValue("@iPortalUserId", portalUserId);
                cmd.Parameters.AddWithValue("@nvcFilter", search);

                conn.Open();
                count = (int)cmd.ExecuteScalar();
            }
            return count;
        }

        public void DeletePortalUserPrivateReport(int reportId)
        {
            Logger.Trace("DeletePortalUserPrivateReport _externalReportId={0}", reportId);
            using(var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            using(var cmd = new SqlCommand("VRP_sp_DeletePortalUserPrivateReport", conn))
            {
                conn.Open();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@iExternalId", SqlDbType.Int).Value = reportId;

                cmd.ExecuteNonQuery();
            }
        }


        public IEnumerable<int> GetUserAssignedProjectIdsInPortal(int portalUserId, int portalId)
        {
            return UnitOfWork.ExecuteStoreQuery<int>("EXEC VRP_sp_GetUserAssignedProjectsInPortal @iPortalUserId=@p0, @iPortalId=@p1", portalUserId, portalId).ToArray();
        }

        /// <summary>
        /// Same call shape as the project query, returning the ids of project folders assigned to
        /// the user in the portal.
        /// </summary>
        public IEnumerable<int> GetUserAssignedProjectFolderIdsInPortal(int portalUserId, int portalId)
        {
            return UnitOfWork.ExecuteStoreQuery<int>("EXEC VRP_sp_GetUserAssignedProjectFoldersInPortal @iPortalUserId=@p0, @iPortalId=@p1", portalUserId, portalId).ToArray();
        }

        /// <summary>
        /// Checks only whether the user holds a right named after the report type, such as a
        /// FeatureName equal to type.ToString(); the object and portal arguments play no part in
        /// the query.
        /// </summary>
        public bool HasPermission(A4SReportType type, int objectId, int portalId, int portalUserId)
        {
            string reportType = type.ToString();
            return UnitOfWork.PortalUserRights.Any(r => r.PortalUserId == portalUserId && r.FeatureName == reportType);
        }

        /// <summary>
        /// True when the user holds the right named after PortalPermissions.HasPII, the same right
        /// CreateOrUpdateUser adds when HasPIIAccess is set.
        /// </summary>
        public bool HasPIIAccess(int userId)
        {
            string piiPermission = PortalPermissions.HasPII.ToString();
            return UnitOfWork.PortalUserRights.Any(r => r.PortalUserId == userId && r.FeatureName == piiPermission);
        }

        #endregion UserReports
    }
}
