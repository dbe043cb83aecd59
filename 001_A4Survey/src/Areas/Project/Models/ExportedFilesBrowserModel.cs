/*
 * Holds a project id plus the id and title of one task, for browsing that task's exported files.
 */
using System;

namespace A4Survey.Areas.Project.Models
{
    public class ExportedFilesBrowserModel
    {
        public ExportedFilesBrowserModel()
        {
        }
        public int ProjectId { get; set; }
        public Guid TaskId { get; set; }
        public string TaskTitle { get; set; }

    }
}
