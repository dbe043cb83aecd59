using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.Panel;
using Evsano.Framework.Utilities;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Services
{
    /// <summary>
    /// The groups of a panel. The repository records its own user as the creator and modifier of what it writes.
    /// </summary>
    public class PanelGroupService : IPanelGroupService
    {
        private IPanelGroupRepository panelGroupRepository;

        public PanelGroupService(IPanelGroupRepository repository)
        {
            this.panelGroupRepository = repository;
        }

        public int CreateGroup(string name, string description, int panelId, int userId)
        {
            return this.panelGroupRepository.CreateGroup(panelId, name, description);
        }

        public void DeleteGroups(int panelId, int[] ids)
        {
            this.panelGroupRepository.DeleteGroups(panelId, ids);
        }

        public PanelGroupDTO GetGroupById(int id)
        {
            return this.panelGroupRepository.GetGroupById(id);
        }

        public PanelGroupDTO GetGroupByName(int panelId, string name)
        {
            return this.panelGroupRepository.GetGroupByName(panelId, name);
        }

        /// <summary>
        /// The panel's groups by name, as the value/label pairs of a drop-down list.
        /// </summary>
        public IEnumerable GetGroupsForDropDown(int panelId)
        {
            return this.panelGroupRepository.GetGroups(panelId).OrderBy(g => g.Name).Select(g => new ValueLabelDTO<int>(g.Id, g.Name)).ToArray();
        }

        public PanelGroupDTO[] GetPanelGroups(int panelId)
        {
            return this.panelGroupRepository.GetGroups(panelId);
        }

        public DataTableResultDTO GetPanelGroups(int panelId, DataTableParamsDTO tableParams)
        {
            return this.panelGroupRepository.GetGroups(panelId, tableParams);
        }

        /// <summary>
        /// Creates a group for each line of the file: its name, then optionally its description, split by the
        /// separator. A line without a name, or naming a group the panel already has, is not imported and is
        /// reported in the errors with its line number.
        /// </summary>
        public PanelImportResult ImportPanelGroups(int panelId, int userId, Stream file, char separator)
        {
            var result = new PanelImportResult();
            using (var reader = new StreamReader(file))
            {
                string line;
                int lineNumber = 0;
                while ((line = reader.ReadLine()) != null)
                {
                    lineNumber++;
                    if (string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }
                    string[] fields = line.Split(new[] { separator }, 2).Select(f => CsvHelper.UnescapeCSVField(f.Trim())).ToArray();
                    string name = fields[0];
                    string description = fields.Length > 1 ? fields[1] : string.Empty;
                    if (string.IsNullOrWhiteSpace(name))
                    {
                        result.Errors.Add(string.Format("Line {0}: the group has no name.", lineNumber));
                    }
                    else if (GetGroupByName(panelId, name) != null)
                    {
                        result.Errors.Add(string.Format("Line {0}: the group '{1}' already exists.", lineNumber, name));
                    }
                    else
                    {
                        CreateGroup(name, description, panelId, userId);
                        result.ImportedCount++;
                    }
                }
            }
            return result;
        }

        public void UpdateGroup(int groupId, string name, string description, int panelId, int userId)
        {
            this.panelGroupRepository.UpdateGroup(panelId, groupId, name, description);
        }
    }
}
