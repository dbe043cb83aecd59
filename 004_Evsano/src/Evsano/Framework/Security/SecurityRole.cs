namespace Evsano.Framework.Security
{
    /// <summary>
    /// The roles an authorization ticket carries. Anonymous comes first, so the default is Anonymous.
    /// </summary>
    public enum SecurityRole
    {
        Anonymous,
        Client,
        ClientUser,
        Panelist,
        Interviewer,
        SurveyAuthor,
        Viewer,
        SuperUser,
        System
    }
}
