/*
 * Builds the project edit model from a ProjectDTO by combining the project's own values with
 * system-wide settings and the current user's permissions. The DTO constructor fetches system
 * settings once, copies the project fields, then derives the permission and module-creation flags
 * from those settings, the security service and the session mode. The parameterless constructor
 * sets only CanModify to true. Validate requires at least one mode to be enabled.
 */
using A4Survey.ValidationAttributes;
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Framework;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models;

public class ProjectModel : IValidatableObject
{
    public ProjectModel()
    {
        CanModify = true;
    }

    public ProjectModel(ProjectDTO project)
    {
        // Read once and used for the CAPI, Pronto and Manual creation flags and for
        // NisFilteringActive.
        SystemSettingsDTO settings = MultiModeContext.System.GetSystemSettings();

        Id = project.Id;
        FolderId = project.FolderId;
        Name = project.Name;
        Description = project.Description;
        Status = project.StatusEnum;
        DefaultQuestionnaireId = project.DefaultQuestionnaireId;
        DefaultQuestionnaireName = project.DefaultQuestionnaireName;
        SqlServerId = project.SqlServerId;
        SqlServerName = project.SqlServerName;
        DatabaseId = project.DatabaseId;
        EnableCATI = project.EnableCATI;
        EnableCAPI = project.EnableCAPI;
        EnableCAWI = project.EnableCAWI;
        EnableA4S = project.EnableA4S;
        EnablePronto = project.EnablePronto;
        EnableManual = project.EnableManual;
        // Modify is checked against the project id. Create below is checked against the containing
        // folder's id, still with ObjectType.Project.
        CanModify = MultiModeContext.Current.Security.HasPermission(project.Id, ObjectType.Project, ObjectPermission.Modify);
        CanCreateModule = MultiModeContext.Current.Security.HasPermission(project.FolderId, ObjectType.Project, ObjectPermission.Create);
        // All three conditions must hold: A4S is enabled, WebSurveyId equals 0, and the session
        // has the ApplicationMode.Training flag. A nonzero WebSurveyId alone makes this false.
        CanCreateA4SModule = project.EnableA4S && project.WebSurveyId == 0 && StateManagement.Context.Current.Session.HasFlag(ApplicationMode.Training);
        // These flags read the Enable properties assigned above, so they must come after them. A
        // mode can be created only when both the system settings and the project enable it.
        CanCreateCAPIModule = settings.CAPIEnabled && EnableCAPI;
        CanCreateProntoModule = settings.ProntoEnabled && EnablePronto;
        CanCreateManualModule = settings.ManualEnabled && EnableManual;
        NisFilteringActive = settings.NisFilteringActive;
        IsInterviewerActive = project.IsInterviewerActive;
        ModulesCount = project.ModulesCount;
        PageModuleEnabled = ModuleEnabled.Page;
        PublishInMarketSight = project.PublishInMarketSight;
        MarketSightDatasetId = project.MarketSightDatasetId;
        SampleAssignmentMode = project.SampleAssignmentMode;
    }

    public int Id { get; set; }
    public int FolderId { get; set; }

    [Required(ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "RequiredField"), DirectoryServerName]
    public string Name { get; set; }

    public string Description { get; set; }
    public SurveyStatus Status { get; set; }

    public bool CanModify { get; set; }
    public bool CanCreateModule { get; set; }
    public bool CanCreateA4SModule { get; set; }
    public bool CanCreateCAPIModule { get; set; }
    public bool CanCreateProntoModule { get; set; }
    public bool CanCreateManualModule { get; set; }

    public string StatusName
    {
        // Looks up the resource named "SurveyStatus" plus the enum member name, so a member X
        // gives the key "SurveyStatusX". A missing key yields null.
        get => Resources.Types.ResourceManager.GetString($"SurveyStatus{Status}");
    }

    public int DefaultQuestionnaireId { get; set; }

    [Required]
    public string DefaultQuestionnaireName { get; set; }

    public int SqlServerId { get; set; }
    public string SqlServerName { get; set; }
    public int DatabaseId { get; set; }
    public bool EnableCATI { get; set; }
    public bool EnableCAPI { get; set; }
    public bool EnableCAWI { get; set; }
    public bool EnableA4S { get; set; }
    public bool EnablePronto { get; set; }
    public bool EnableManual { get; set; }
    public bool NisFilteringActive { get; set; }
    public bool IsInterviewerActive { get; set; }
    /// <summary>
    /// The DTO constructor does not assign this property or HaveOnlyA4SModule, IsNewProject and
    /// CanPublishInMarketSight below, so they keep defaults until the caller sets them.
    /// </summary>
    public string StatusOptions { get; set; }
    public string TelephonyServerOptions { get; set; }

    public int ModulesCount { get; set; }

    public ModuleEnabled PageModuleEnabled { get; set; }

    public bool HaveOnlyA4SModule { get; set; }

    public bool IsNewProject { get; set; }

    public bool CanPublishInMarketSight { get; set; }

    public bool PublishInMarketSight { get; set; }

    public string MarketSightDatasetId { get; set; }

    public SampleAssignmentModeType SampleAssignmentMode { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // Fails only when all six mode flags are false, so enabling any single one passes. The
        // error is keyed to "Modules".
        if (!EnableA4S && !EnableCAPI && !EnableCATI && !EnableCAWI && !EnableManual && !EnablePronto)
        {
            yield return new ValidationResult(Resources.ErrorMessages.ModuleIsRequired, new List<string> { "Modules" });
        }
    }
}
