using Torrira.WordImport.Data.Facades;
using Torrira.WordImport.Data.Interfaces;
using Torrira.WordImport.Security.Configuration;

namespace Torrira.WordImport.Data;

/// <summary>
///     Vue way of dealing with database queries is to make them all static
///     just because we only have 1 database and we don't wanna pass around objects.
///     also removes the need to alocate memory
///     not so timid with memory and objects in C# as we are in C/Assembly
/// </summary>
public class DataContext
{
    public static string CentralConnectionString;
    public static string SessionsConnectionString;
    public static string DiagnosticConnectionString;

    // Properties
    public int? ClientId { get; private set; }
    public int? UserId { get; private set; }
    public int? SurveyId { get; private set; }

    #region [ Constructor ]

    /// <summary>
    /// The static connection strings are set only while still blank, so the first DataContext built
    /// fixes them for every later instance in the process and later arguments are ignored.
    /// </summary>
    public DataContext(string centralConnectionString)
    {
        if (string.IsNullOrWhiteSpace(CentralConnectionString))
        {
            CentralConnectionString = centralConnectionString;
        }

        // The central string has to be in place first, because the sessions and diagnostic strings
        // are read through ApplicationSettings, which queries the central database.
        if (string.IsNullOrWhiteSpace(SessionsConnectionString))
        {
            // defaultV value is not encoded wo no need to decode
            SessionsConnectionString = DbConfigService.DecryptConnectionString(ApplicationSettings.GetSetting("Sessions_DBConnectionString", ""));
        }

        if (string.IsNullOrWhiteSpace(DiagnosticConnectionString))
        {
            // defaultV value is not encoded wo no need to decode
            DiagnosticConnectionString = DbConfigService.DecryptConnectionString(ApplicationSettings.GetSetting("TorriraDiagnostic_DBConnectionString", ""));
        }
    }

    #endregion

    #region [ Methods ]

    /// <summary>
    /// Facades read these ids with .Value, so survey import and API-token lookup throw until this
    /// has been called.
    /// </summary>
    public void SetSessionInfo(int clientId, int userId, int surveyId)
    {
        ClientId = clientId;
        UserId = userId;
        SurveyId = surveyId;
    }

    #endregion


    private IAuthenticationSessionFacade _authenticationSessionFacade;
    private IApplicationSettingsFacade _applicationSettingsFacade;
    private ISurveyFacade _surveyFacade;
    private IUserLoginFacade _userLogin;
    private ILogsFacade _logsFacade;

    /// <summary>
    /// Each facade is created once per DataContext on first access. These getters are not
    /// synchronized.
    /// </summary>
    public IAuthenticationSessionFacade AuthenticationSession => _authenticationSessionFacade ?? (_authenticationSessionFacade = new AuthenticationSessionFacade(this));
    public IApplicationSettingsFacade ApplicationSettings => _applicationSettingsFacade ?? (_applicationSettingsFacade = new ApplicationSettingsFacade(this));
    public ISurveyFacade Survey => _surveyFacade ?? (_surveyFacade = new SurveyFacade(this));
    public IUserLoginFacade UserLogin => _userLogin ?? (_userLogin = new UserLoginFacade(this));
    /// <summary>
    /// Creating LogsFacade replaces the process-wide NLog configuration, so each new DataContext
    /// that touches Logs resets logging.
    /// </summary>
    public ILogsFacade Logs => _logsFacade ?? (_logsFacade = new LogsFacade(this));
}
