/*
 * Carries flags and the license expiry message for the projects list page. MarketSightEnabled can
 * be set only from within its own assembly.
 */
namespace A4Survey.Areas.Project.Models;

public class ProjectsModel
{
    public bool DisplayFoldersTree { get; set; }
    public bool CanCreateProjects { get; set; }
    public bool HasPIIReadPermission { get; set; }
    public bool MarketSightEnabled { get; internal set; }
    public bool CanAccessMarketSight { get; set; }
    public string ExpiringLicenseMessage { get; set; }
    public bool HasExpirationNotification { get; set; }
}
