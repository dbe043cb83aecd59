/*
 * Holds CAWI module settings on top of the inherited idle timeout and connection limit. Browser
 * window options and cookie options are grouped into their own objects.
 */
using Evsano.API.Settings;

namespace Evsano.API.Projects.DTO
{
    public class CAWISettingsDTO : ModuleSettingsDTO
    {
        public bool LaunchInAnotherWindow { get; set; }
        public BrowserSettingsDTO Browser { get; set; }
        public CookiesSettingsDTO Cookies { get; set; }
    }

    public class BrowserSettingsDTO
    {
        public bool ShowToolBar { get; set; }
        public bool ShowDirectoryBar { get; set; }
        public bool ShowMenuBar { get; set; }
        public bool ShowStatusBar { get; set; }
        public bool Resizeable { get; set; }
        public bool FullScreen { get; set; }
        /// <summary>
        /// Width, Height, Left and Top are nullable, so an unset value (null) is distinct from an
        /// explicit zero.
        /// </summary>
        public int? Width { get; set; }
        public int? Height { get; set; }
        public int? Left { get; set; }
        public int? Top { get; set; }
    }
    
    public class CookiesSettingsDTO
    {
        public AllowSaveNContinueOptions AllowSaveAndContinue { get; set; }
        public bool ImportationEnabled { get; set; }
        public bool CheckupEnabled { get; set; }
        /// <summary>
        /// Expiration is nullable, so an unset value is distinct from zero.
        /// </summary>
        public long? Expiration { get; set; }
        public string CheckupName { get; set; }
        public string ImportationName { get; set; }
        public string ImportationDomain { get; set; }
    }
}
