/*
 * Flattens project CAWI settings into one form model. The DTO constructor copies the top-level
 * values, then spreads the nested Browser window options and Cookies options into separately bound
 * properties. Only idle timeout and simultaneous connections carry range checks, and Validate adds
 * no further rules. AllowSaveAndContinueOptionsSelectList supplies the dropdown for the
 * save-and-continue choice, with labels from the Labels resources.
 */
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.API.Settings;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using Label = Resources.Labels;

namespace A4Survey.Areas.Project.Models;

public class CAWISettingsModel : IValidatableObject
{
    public CAWISettingsModel()
    {
    }

    public CAWISettingsModel(CAWISettingsDTO settings)
    {
        IdleTimeOut = settings.IdleTimeout;
        SimultaneousConnections = settings.SimultaneousConnections;
        LaunchInAnotherWindow = settings.LaunchInAnotherWindow;
        // The constructor reads settings.Browser and settings.Cookies directly, so any DTO passed
        // here must have both groups set.
        ShowToolBar = settings.Browser.ShowToolBar;
        ShowDirectoryBar = settings.Browser.ShowDirectoryBar;
        ShowMenuBar = settings.Browser.ShowMenuBar;
        ShowStatusBar = settings.Browser.ShowStatusBar;
        Resizeable = settings.Browser.Resizeable;
        FullScreen = settings.Browser.FullScreen;
        Width = settings.Browser.Width;
        Height = settings.Browser.Height;
        Left = settings.Browser.Left;
        Top = settings.Browser.Top;
        AllowSaveAndContinue = settings.Cookies.AllowSaveAndContinue;
        CookieImportationEnabled = settings.Cookies.ImportationEnabled;
        CookieCheckupEnabled = settings.Cookies.CheckupEnabled;
        CookieExpiration = settings.Cookies.Expiration;
        CheckupCookieName = settings.Cookies.CheckupName;
        ImportationCookieName = settings.Cookies.ImportationName;
        ImportationCookieDomain = settings.Cookies.ImportationDomain;
    }

    public int ProjectId { get; set; }

    [Required, Range(0, int.MaxValue)]
    public int IdleTimeOut { get; set; }

    [Required, Range(0, int.MaxValue)]
    public int SimultaneousConnections { get; set; }
    public bool LaunchInAnotherWindow { get; set; }
    public bool ShowToolBar { get; set; }
    public bool ShowDirectoryBar { get; set; }
    public bool ShowMenuBar { get; set; }
    public bool ShowStatusBar { get; set; }
    public bool Resizeable { get; set; }
    public bool FullScreen { get; set; }
    /// <summary>
    /// Window size and position are nullable, so an unset value stays null instead of becoming 0.
    /// </summary>
    public int? Width { get; set; }
    public int? Height { get; set; }
    public int? Left { get; set; }
    public int? Top { get; set; }
    public AllowSaveNContinueOptions AllowSaveAndContinue { get; set; }
    public bool CookieImportationEnabled { get; set; }
    public bool CookieCheckupEnabled { get; set; }
    /// <summary>
    /// The expiration stays null when the DTO has none; no range attribute limits it.
    /// </summary>
    public long? CookieExpiration { get; set; }
    public string CheckupCookieName { get; set; }
    public string ImportationCookieName { get; set; }
    public string ImportationCookieDomain { get; set; }
    public SelectList AllowSaveAndContinueOptionsSelectList
    {
        // Each read builds a new SelectList from three anonymous items. "Value" and "Label" name
        // the properties used as each option's value and text, and no item is preselected here.
        get => new SelectList(new[]
        {
            new { Value = AllowSaveNContinueOptions.Always, Label = Label.Always },
            new { Value = AllowSaveNContinueOptions.NotCompleted, Label = Label.IfNotCompleted },
            new { Value = AllowSaveNContinueOptions.Never, Label = Label.Never }
        }, "Value", "Label");
    }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        return Enumerable.Empty<ValidationResult>();
    }

    public ModuleEnabled PageModuleEnabled { get; set; }
}
