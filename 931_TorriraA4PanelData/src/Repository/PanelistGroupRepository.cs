/*
 * Reads and changes which groups a panelist belongs to through an Entity Framework PanelContext.
 * The context is created in the constructor and shared by every method, so entities loaded in one
 * call stay tracked for later calls on the same instance. Add, remove and update each load the
 * panelist and the matching groups, change the panelist's Groups collection, and persist with a
 * single SaveChanges.
 */
using Evsano.API.Panel;
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.A4Panel.Core.Entities;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Data.Repository
{

    public class PanelistGroupRepository : IPanelistGroupRepository
    {

        PanelContext context;
        string connectionString;
        int userId;

        public PanelistGroupRepository(string connectionString, int userId)
        {
            this.connectionString = connectionString;
            this.userId = userId;
            context = new PanelContext(connectionString);
        }

        public IEnumerable<PanelGroupDTO> GetPanelistGroups(int panelistId)
        {
            // Selects the Groups navigation of the matching panelist. FirstOrDefault yields null
            // when no panelist has that id, and the check below turns that into an empty sequence.
            ICollection<Group> groups = context.Panelists.Where(p => p.Id == panelistId).Select(p => p.Groups).FirstOrDefault();

            if (groups == null)
            {
                return Enumerable.Empty<PanelGroupDTO>();
            }

            return groups.Select(g => new PanelGroupDTO
            {
                Id = g.Id,
                Name = g.Name,
                Description = g.Description
            });


        }

        private IEnumerable<Group> GetGroupEntities(IEnumerable<int> groupIds)
        {
            // Contains is translated into an IN filter. Ids with no matching group are skipped,
            // and duplicate ids still return each group once. ToArray runs the query immediately.
            return context.Groups.Where(o => groupIds.Contains(o.Id)).ToArray();
        }

        public void AddPanelistGroups(int panelistId, IEnumerable<int> groupIds)
        {
            // Expects the panelist to exist. FirstOrDefault returns null otherwise, and the loop
            // throws on panelist.Groups as soon as one group matches.
            var panelist = context.Panelists.FirstOrDefault(p => p.Id == panelistId);
            var groups = GetGroupEntities(groupIds);
            
            foreach (var group in groups)
            {
                panelist.Groups.Add(group);
            }
            
            context.SaveChanges();
        }

        public void RemovePanelistGroups(int panelistId, IEnumerable<int> groupIds)
        {
            var panelist = context.Panelists.FirstOrDefault(p => p.Id == panelistId);
            var groups = GetGroupEntities(groupIds);
            foreach (var group in groups)
            {
                panelist.Groups.Remove(group);
            }
            context.SaveChanges();
        }

        public void UpdatePanelistGroups(int panelistId, IEnumerable<int> groupIds)
        {

            var panelist = context.Panelists.FirstOrDefault(p => p.Id == panelistId);
            var groups = context.Groups.Where(g => groupIds.Contains(g.Id));
            // Clearing first marks the existing links as removed. The collection is then replaced
            // with the groups found, so SaveChanges leaves the panelist in exactly those groups,
            // or in none if no id matches.
            panelist.Groups.Clear();
            panelist.Groups = groups.ToList();
            context.SaveChanges();
        }

    }
}
