/*
 * Reads and maintains the groups of a panel, stamping each create and update with the user id
 * given at construction. Group lists come from GetPanelGroupsQuery and are returned as a
 * data-table result, a full array or an Id-ordered page, while single lookups go through
 * GetGroupByPredicate. Update and delete act only on groups whose PanelId matches the given panel.
 * Changes commit through SaveChanges on the one PanelContext the instance holds, and deletion
 * unlinks a group's panelist imports before removing the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Evsano.API.Panel;
using Torrira.A4Panel.Core.Interfaces;
using Torrira.A4Panel.Core.Entities;
using Evsano.API.DTO;
using Evsano.Data.DataGrid;


namespace Torrira.A4Panel.Data.Repository
{
    public partial class PanelGroupRepository : IPanelGroupRepository
    {
        /// <summary>
        /// Written to CreatedBy and ModifiedBy on create, and to ModifiedBy on update.
        /// </summary>
        int userId;
        PanelContext context;

        public PanelGroupRepository(string connectionString, int userId)
        {
            this.userId = userId;
            this.context = new PanelContext(connectionString);
        }

        public DataTableResultDTO GetGroups(int panelId, DataTableParamsDTO tableParams)
        {
            var query = GetPanelGroupsQuery(panelId);

            var result = DataTableHelper.GetDataTableResult(tableParams, query, false, nameof(PanelGroupDTO.Id), true);

            return result;
        }

        public PanelGroupDTO[] GetGroups(int panelId)
        {
            var query = GetPanelGroupsQuery(panelId);

            return query.ToArray();
        }

        public PanelGroupDTO[] GetGroups(int panelId, int pageStart, int pageLength)
        {
            var query = GetPanelGroupsQuery(panelId);

            // Ordering by Id keeps pages stable between calls. pageStart is a row offset, so 20
            // and 10 return the 21st to 30th groups.
            return query.OrderBy(group => group.Id).Skip(pageStart).Take(pageLength).ToArray();
        }

        private Group GetGroupByPredicate(Func<Group, bool> predicate)
        {
            // The predicate is a Func, not an Expression, so FirstOrDefault binds to the
            // Enumerable overload and rows are tested in process. That is what lets callers use
            // string.Equals with OrdinalIgnoreCase.
            var group = context.Groups.FirstOrDefault(predicate);

            return group;
        }

        public PanelGroupDTO GetGroupById(int id)
        {
            Func<Group, bool> predicate = (g) => g.Id == id;
            var group = GetGroupByPredicate(predicate);

            // Null when no group has this id.
            return group?.ToDTO();
        }

        public PanelGroupDTO GetGroupByName(int panelId, string name)
        {
            // The name match ignores case, so "Sales" and "SALES" in the same panel find the same
            // group.
            Func<Group, bool> predicate = (g) => g.PanelId == panelId && g.Name.Equals(name, StringComparison.OrdinalIgnoreCase);
            var group = GetGroupByPredicate(predicate);

            return group?.ToDTO();
        }

        public int CreateGroup(int panelId, string name, string description)
        {
            var group = new Group
            {
                Name = name,
                Description = description ?? string.Empty,
                PanelId = panelId,
                CreatedBy = userId,
                CreatedOn = DateTime.UtcNow,
                ModifiedBy = userId,
                ModifiedOn = DateTime.UtcNow
            };

            context.Groups.Add(group);
            context.SaveChanges();

            return group.Id;
        }

        public void UpdateGroup(int panelId, int groupId, string name, string description)
        {
            Func<Group, bool> predicate = (g) => g.Id == groupId;
            var group = GetGroupByPredicate(predicate);

            // A group from another panel is left unchanged, and the method returns without error
            // and without saving.
            if (group.PanelId == panelId)
            {
                group.Name = name;
                group.Description = description ?? string.Empty;
                group.ModifiedBy = userId;
                group.ModifiedOn = DateTime.UtcNow;

                context.SaveChanges();
            }
        }

        public void DeleteGroups(int panelId, int[] ids)
        {
            // An Expression here, unlike GetGroupByPredicate, so the panel and id filter can be
            // translated into the database query. Ids that belong to other panels are ignored.
            Expression<Func<Group, bool>> predicate = (g) => g.PanelId == panelId && ids.Contains(g.Id);
            var groups = context.Groups.Where(predicate).ToArray();

            foreach (var group in groups)
            {
                // Copied to an array first because clearing import.Group can change the
                // PanelistImports collection while it is being walked.
                var imports = group.PanelistImports.ToArray();

                foreach (var import in imports)
                {
                    import.Group = null;
                }

                context.Groups.Remove(group);
            }

            context.SaveChanges();
        }
    }
}
