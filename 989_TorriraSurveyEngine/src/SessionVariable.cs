namespace Torrira.SurveyEngine
{
    /// <summary>
    /// Names of the session entries that the survey access error pages (Error, ProjectError) read:
    /// the message of a failed login, the message of a project set-up error, and whether the login
    /// message is shown as the title.
    /// </summary>
    public static class SessionVariable
    {
        public const string LangProfile = "LangProfile";
        public const string LoginErrorMessage = "LoginErrorMessage";
        public const string ProjectErrorMessage = "ProjectErrorMessage";
    }
}
