/*
 * Collects the source project, the target folder and the new name for copying a project.
 */
using A4Survey.ValidationAttributes;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models;

public class CopyProjectModel
{
    public CopyProjectModel()
    {
    }

    public int Id { get; set; }
    public int SourceId { get; set; }
    public string FolderNodeKey { get; set; }
    public string SourceName { get; set; }

    /// <summary>
    /// The id is nullable, so a missing folder fails Required instead of binding as 0.
    /// </summary>
    [Required]
    public int? FolderId { get; set; }

    [Required, DirectoryServerName]
    public string Name { get; set; }
}
