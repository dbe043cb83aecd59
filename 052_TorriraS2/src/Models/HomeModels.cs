using Evsano.API.Enums;
using Evsano.API.SurveyEngine;

namespace Torrira.S2.Models
{
    /// <summary>
    /// The page that starts the survey application in the browser (Home/Survey, Home/ReloadSurvey).
    /// </summary>
    public class HomeModel
    {
        public bool AllowDebug { get; set; }
        public int PreviewQuestionId { get; set; }
        public string ApiUrl { get; set; }
        public string ContainerHost { get; set; }
        public ProjectMode Mode { get; set; }
        public bool DisplayInThemeEditor { get; set; }
        public string RumRayGunKey { get; set; }
        public bool IsRumRayGunEnabled { get; set; }
        public string Url { get; set; }
        public bool ViewResponses { get; set; }
        public bool IsLoading { get; set; }
        public bool HideAccessibilityPanel { get; set; }
        public string AntiForgeryToken { get; set; }
        public string SessionKey { get; set; }
    }

    /// <summary>
    /// The page that sends the browser on to the responses view with the survey's arguments.
    /// </summary>
    public class IndexRedirectionModel
    {
        public string Route { get; set; }
        public string Arguments { get; set; }
    }

    /// <summary>
    /// The answer of Home/InitializeProject: go on to the survey, wait for it to load, go to a URL,
    /// show a message, or end with a termination.
    /// </summary>
    public class InitializeProjectResultModel
    {
        public bool IsSuccessful { get; set; }
        public bool IsLoading { get; set; }
        public string RedirectUrl { get; set; }
        public string Message { get; set; }
        public MessageCodeType? MessageCode { get; set; }
        public Termination Termination { get; set; }

        public static InitializeProjectResultModel RedirectToUrl(string url)
        {
            return new InitializeProjectResultModel { RedirectUrl = url };
        }

        public static InitializeProjectResultModel DisplayMessage(string message, MessageCodeType messageCode)
        {
            return new InitializeProjectResultModel { Message = message, MessageCode = messageCode };
        }
    }

    public class ErrorModel
    {
        public MessageCodeType? Code { get; set; }
        public string Message { get; set; }
        public string AcuityHost { get; set; }
    }

    public class LoadingModel
    {
        public string Message { get; set; }
        public string AcuityHost { get; set; }
        public string SurveyUrl { get; set; }
    }

    /// <summary>
    /// The survey's login page: its password or invitation PIN, and the survey token it goes back with.
    /// </summary>
    public class LoginModel
    {
        public string Token { get; set; }
        public string Password { get; set; }
        public string PIN { get; set; }
        public bool IsPasswordProtected { get; set; }
        public bool IsInvitationOnly { get; set; }
        public bool AuthenticationFailed { get; set; }
    }
}
