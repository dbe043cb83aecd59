/*
 * Builds folder lists for monitoring screens and holds the project and workstation that a
 * monitoring page shows. The static helpers turn API project DTOs into FolderDTO entries: a flat
 * sorted list of projects, or a two-level list where module entries point to their project entry
 * through ParentId.
 */
using Evsano.API.DTO;
using Evsano.API.Projects.DTO;
using System.Collections.Generic;
using System.Linq;

namespace A4Survey.Areas.Project.Models
{
    public class MonitoringModel
    {
        public ProjectsModel Project { get; set; }
        public string WorkstationId { get; set; }

        /// <summary>
        /// WorkstationId defaults to the string "0" when the caller gives none.
        /// </summary>
        public MonitoringModel(ProjectsModel project, string workstationId = "0")
        {
            this.Project = project;
            this.WorkstationId = workstationId;
        }

        /// <summary>
        /// Each project becomes one folder entry of type 1 that keeps its id and name, and the
        /// result is ordered by name.
        /// </summary>
        public static IEnumerable<FolderDTO> GetMonitoringProjects(List<ProjectDTO> dtos)
        {
            var folders = new List<FolderDTO>();
            foreach (var dto in dtos)
                folders.Add(new FolderDTO { FolderType = 1, Name = dto.Name, Id = dto.Id });

            return folders.OrderBy(f => f.Name);
        }

        /// <summary>
        /// The result is flat and keeps input order, so each project entry comes just before its
        /// first module. For example, (P1, "a\\Survey", M10) and (P1, "a\\Survey", M11) give
        /// "Survey"(P1), M10 and M11, both with parent P1.
        /// </summary>
        public static List<FolderDTO> GetModuleFoldersStructure(List<ProjectProntoModuleDTO> projectDTOs)
        {
            var folders = new List<FolderDTO>();
            var tmpFolders = new List<int>();

            foreach (var item in projectDTOs)
            {
                // tmpFolders records the project ids already added, so a project with many modules
                // gets only one entry.
                if (!tmpFolders.Contains(item.ProjectId))
                {
                    // The display name is the text after the last backslash in ProjectName; a name
                    // with no backslash is used whole.
                    folders.Add(new FolderDTO
                    {
                        FolderType = 1,
                        Name = item.ProjectName.Split('\\').Last(),
                        Id = item.ProjectId
                    });

                    tmpFolders.Add(item.ProjectId);
                }

                folders.Add(new FolderDTO
                {
                    FolderType = 1,
                    Name = item.ModuleName,
                    Id = item.ModuleId,
                    ParentId = item.ProjectId

                });
            }

            return folders;
        }
    }
}
