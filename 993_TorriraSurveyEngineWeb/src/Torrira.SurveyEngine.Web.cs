/*
 * Base class for survey web pages: it works out the client and survey ids, loads a live or test
 * project, and sets up the respondent across the ASP.NET page lifecycle. OnPreInit creates the
 * login provider and calls Initialize, which resolves the ids, loads the project when SessionState
 * reports a new project, and applies the project's session timeout. OnLoad restores or creates the
 * respondent before the base load runs. OnPreRender writes the current respondent page and session
 * information into view state so a later postback can restore them. The three view state keys
 * below are the state shared across requests, and OnInit ties view state to the session id.
 */
namespace Torrira.SurveyEngine.Web {
  public abstract class SurveyPage : LocalizablePage {
    /// <summary>
    /// View state keys; the page stored under the first key is only handed back while the
    /// respondent id stored under the third key matches the current session's respondent.
    /// </summary>
    public const string VIEWSTATE_CURRENTPAGE="__currentPage";

    public const string VIEWSTATE_CURRENTSESSIONINFO="__sessionInfo";

    public const string VIEWSTATE_CURRENTPAGERESPONDENT="__currentPageRespondent";

    /// <summary>
    /// Set by derived pages. Live turns on the cookie lookup, access validation and the
    /// authentication cookie; any other mode loads a test project instead.
    /// </summary>
    public abstract Evsano.API.Enums.ProjectMode PageSurveyMode { get; }

    public int ClientId { get; private set; }

    public int SurveyId { get; private set; }

    public SurveyCookieManager CookieManager { get; private set; }

    protected SessionStateValidator SessionState { get; private set; }

    /// <summary>
    /// When true, InitializeProject skips access validation, and the flag is passed on to every
    /// respondent initialization.
    /// </summary>
    public virtual bool ReportMode { get { return false; } }

    public string SocialMediaTitle { get { return SERequest.SocialMediaTitle; } }

    public virtual Evsano.API.SurveyEngine.ILoginProvider LoginProvider { get; private set; }

    /// <summary>
    /// Both helpers are built here, before any lifecycle event, so they are already available when
    /// OnPreInit calls Initialize.
    /// </summary>
    public SurveyPage() {
      CookieManager = new SurveyCookieManager(SERequest);
      SessionState = new SessionStateValidator(this);
    }

    internal System.Web.UI.StateBag GetRespondentViewState() {
      return ViewState;
    }

    /// <summary>
    /// The getter compares the current session's respondent id, as a string, with the id saved by
    /// the setter. If a page was stored for respondent 12 but the session now holds respondent 15,
    /// or nothing was stored, it returns null. The setter always writes both entries together.
    /// </summary>
    public Torrira.SurveyEngine.BLL.SessionManagement.RespondentPage CurrentRespondentPage {
      get {
        if (Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.RespondentId.ToString() == (string)ViewState[VIEWSTATE_CURRENTPAGERESPONDENT]) {
          return (Torrira.SurveyEngine.BLL.SessionManagement.RespondentPage)ViewState[VIEWSTATE_CURRENTPAGE];
        }
        return null;
      }
      set {
        ViewState[VIEWSTATE_CURRENTPAGERESPONDENT] = Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.RespondentId.ToString();
        ViewState[VIEWSTATE_CURRENTPAGE] = value;
      }
    }

    public Torrira.SurveyEngine.BLL.SessionManagement.RespondentSessionInfo CurrentRespondentSessionInformation {
      get { return (Torrira.SurveyEngine.BLL.SessionManagement.RespondentSessionInfo)ViewState[VIEWSTATE_CURRENTSESSIONINFO]; }
      set { ViewState[VIEWSTATE_CURRENTSESSIONINFO] = value; }
    }

    /// <summary>
    /// Setting ViewStateUserKey to the session id binds posted view state to that session; the step
    /// is skipped when there is no session.
    /// </summary>
    protected override void OnInit(global::System.EventArgs e) {
      base.OnInit(e);
      if (Session != null) {
        ViewStateUserKey = Session.SessionID;
      }
    }

    /// <summary>
    /// The login provider is created before Initialize so that it exists for access validation
    /// there and for OnLoad later.
    /// </summary>
    protected override void OnPreInit(global::System.EventArgs e) {
      base.OnPreInit(e);
      LoginProvider = new SELoginProvider();
      Initialize();
    }

    /// <summary>
    /// The respondent is set up before base.OnLoad, so Load handlers in derived pages already see a
    /// respondent context. Caching is then disabled for the response.
    /// </summary>
    protected override void OnLoad(global::System.EventArgs e) {
      InitializeRespondent(LoginProvider);
      base.OnLoad(e);
      Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
    }

    /// <summary>
    /// This runs after the postback event handlers, so the page the respondent reached during this
    /// request is what gets persisted.
    /// </summary>
    protected override void OnPreRender(global::System.EventArgs e) {
      base.OnPreRender(e);
      CurrentRespondentPage = Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.CurrentPage;
      CurrentRespondentSessionInformation = Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.Information;
    }

    /// <summary>
    /// Order matters: the ids must be resolved before the project is loaded, and the timeout is
    /// read from the project that InitializeProject may just have set.
    /// </summary>
    public void Initialize() {
      RetrieveClientAndSurveyIds();
      InitializeProject();
      Session.Timeout = SurveyHttpContext.Current.Project.Settings.SessionTimeout;
    }

    /// <summary>
    /// Precedence is request, then view state, then cookie. If either id is 0, both are replaced,
    /// so a request with ClientId 5 and SurveyId 0 takes both values from view state.
    /// </summary>
    private void RetrieveClientAndSurveyIds() {
      ClientId = SERequest.ClientId;
      SurveyId = SERequest.SurveyId;
      if (CurrentRespondentSessionInformation != null && !CurrentRespondentSessionInformation.IsEmpty) {
        if (ClientId == 0 || SurveyId == 0) {
          ClientId = CurrentRespondentSessionInformation.ClientId;
          SurveyId = CurrentRespondentSessionInformation.SurveyId;
          Torrira.Diagnostic.Logger.Trace("Retrieve client from viewstate");
        }
      }
      // The cookie is a fallback only on the first GET of a Live page, and only when the
      // respondent session has no survey yet.
      if (!IsPostBack && PageSurveyMode == Evsano.API.Enums.ProjectMode.Live && CookieManager.Exists && Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.SurveyId == 0) {
        if (ClientId == 0 || SurveyId == 0) {
          ClientId = CookieManager.ClientIdValue;
          SurveyId = CookieManager.SurveyIdValue;
          Torrira.Diagnostic.Logger.Trace("Retrieve client id {0} & survey id {1} from cookie", ClientId, SurveyId);
        }
      }
    }

    /// <summary>
    /// Does work only for a new project. It clears the previous session data, records the client id
    /// and mode, and then loads the project. Missing ids throw: on a postback this is reported as
    /// an expired session, otherwise as invalid arguments.
    /// </summary>
    private void InitializeProject() {
      if (SessionState.IsNewProject) {
        SessionUtility.CleanPrevious(User, false);
        InitializeSurveyModeAndClientId();
        if (ClientId > 0 && SurveyId > 0) {
          if (PageSurveyMode == Evsano.API.Enums.ProjectMode.Live) {
            Torrira.Diagnostic.Logger.Debug("Attempt to retrieve project for ClientID:{0} SurveyId:{1}", ClientId, SurveyId);
            SurveyHttpContext.Current.Project = Torrira.SurveyEngine.BLL.Context.SurveyProvider.GetLatestProject(ClientId, SurveyId);
            Torrira.Diagnostic.Logger.Debug("Project retreived successfully for ClientID:{0} SurveyId:{1}", ClientId, SurveyId);
            if (!ReportMode) {
              bool hasSessionInformation = CurrentRespondentSessionInformation != null && !CurrentRespondentSessionInformation.IsEmpty;
              // The fifth argument is true when the requested survey differs from the survey
              // already held in the respondent session.
              SurveyHttpContext.Current.Project.ValidateSurveyAccess(LoginProvider, SERequest.RespondentPin, SERequest.SurveyPassword, SERequest.SessionCreationUniqueIdentifier, SurveyId != Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.SurveyId, hasSessionInformation, SERequest.SurveyToken);
            }
          } else {
            // Non-live modes load a test project and reset its respondents' answers on every new
            // project.
            SurveyHttpContext.Current.Project = Torrira.SurveyEngine.BLL.Context.SurveyProvider.GetTestProject(ClientId, SurveyId, SERequest.SessionCreationUniqueIdentifier, 0);
            SurveyHttpContext.Current.Project.Respondents.ResetAnswers();
          }
        } else {
          Torrira.Diagnostic.Logger.Trace("Module id <= 0");
          if (IsPostBack) {
            throw new Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException(Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException.ExceptionReason.SurveySessionExpired, null);
          }
          throw new Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException(Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException.ExceptionReason.InvalidArguments, null);
        }
      }
    }

    /// <summary>
    /// First restores the page saved in view state. A new session is then rebuilt from the request,
    /// and an AuthentificationException sends the user to login. An inactive session is rejected
    /// unless the client allows it. In every other case only a requested language is applied.
    /// </summary>
    private void InitializeRespondent(Evsano.API.SurveyEngine.ILoginProvider loginProvider) {
      if (CurrentRespondentPage != null) {
        Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.CurrentPage = CurrentRespondentPage;
      }
      if (SessionState.IsNewSession) {
        Torrira.Diagnostic.Logger.Trace("InitializeProjectAndRespondent RequestSurveyId={0}, ClientId={1}", SurveyId, ClientId);
        SessionUtility.CleanPrevious(User, true);
        Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.CurrentPage = null;
        Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.SessionCreationUniqueIdentifier = SERequest.SessionCreationUniqueIdentifier;
        Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.NavigateToBlockWithQuestionId = SERequest.NavigateToBlockWithQuestionId;
        try {
          if (SERequest.UrlImport) {
            Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.UrlImportValues = SurveyUrlHelper.GetAnswers(SERequest, SurveyHttpContext.Current.Project, new System.Web.HttpServerUtilityWrapper(Server));
          }
          InitializeRespondent(SurveyHttpContext.Current.Project);
        } catch (Evsano.API.Exceptions.SurveyEngine.AuthentificationException ex) {
          Torrira.Diagnostic.Logger.Debug("AuthentificationException. Redirecting to Login page. Ex: {0}", ex.ToString());
          loginProvider.RedirectToLogin(SERequest.SurveyToken, true);
        }
      } else if (Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.Inactive) {
        Torrira.Diagnostic.Logger.Warning("Session inactive");
        // Both conditions must hold: the data context has a non-zero client id, and the client
        // setting is true; the setting defaults to false.
        bool allowInactiveSession = Evsano.Data.DataContext.Current.ClientId != 0 && Evsano.Data.DataContext.Current.Configuration.GetClientSetting<bool>("AllowInactiveSession", false);
        if (!allowInactiveSession) {
          throw new Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException(Evsano.API.Exceptions.SurveyEngine.InvalidSurveyAccessException.ExceptionReason.SurveySessionExpired, null);
        }
      } else if (!string.IsNullOrEmpty(SERequest.Language) && Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.Respondent != null) {
        // The language is stored lower-cased, so "FR" in the request becomes "fr".
        Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.Respondent.Language = SERequest.Language.ToLowerInvariant();
      }
    }

    private void InitializeSurveyModeAndClientId() {
      Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.ClientId = ClientId;
      Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.ProjectMode = PageSurveyMode;
    }

    /// <summary>
    /// Resolves the respondent in a fixed order. The cookie is tried first, but only on the first
    /// GET of a Live page, when the cookie's client and survey match the project and any respondent
    /// id and pin in the request agree with it. Next comes SAML for Live projects that use it.
    /// Otherwise the view state session info is used, if view state is valid, then the request
    /// respondent id, and finally the pin-based overload.
    /// </summary>
    private void InitializeRespondent(Torrira.SurveyEngine.BLL.IProject project) {
      Torrira.Diagnostic.Logger.Trace("InitializeNewRespondent clientId={0} surveyId={1}", project.Settings.ClientId, project.Settings.Id);
      Evsano.API.SurveyEngine.IRespondent respondent = null;
      if (!IsPostBack && PageSurveyMode == Evsano.API.Enums.ProjectMode.Live && CookieManager.Exists && CookieManager.ClientIdValue == project.Settings.ClientId && CookieManager.SurveyIdValue == project.Settings.Id) {
        if (SERequest.RespondentId <= 0 || CookieManager.RespondentIdValue == SERequest.RespondentId) {
          if (string.IsNullOrEmpty(SERequest.RespondentPin) || CookieManager.RespondentPinValue == SERequest.RespondentPin) {
            respondent = project.Respondents.InitializeRespondent(CookieManager.RespondentIdValue, SERequest.Language, SERequest.InvitationIdentifier, SERequest.DistributionId, ReportMode);
          }
        }
      }
      if (PageSurveyMode == Evsano.API.Enums.ProjectMode.Live && respondent == null && project.Settings.IsSAMLAuthentication) {
        respondent = Torrira.SurveyEngine.BLL.Helper.SAMLHelper.InitializeSAMLRespondent(project, null);
      } else {
        // The saved page is restored only on the view state path, so the respondent resumes where
        // they were.
        if (respondent == null && CurrentRespondentSessionInformation != null && !CurrentRespondentSessionInformation.IsEmpty && SessionState.IsViewStateValid) {
          respondent = project.Respondents.InitializeRespondent(CurrentRespondentSessionInformation.RespondentId, SERequest.Language, SERequest.InvitationIdentifier, SERequest.DistributionId, ReportMode);
          Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.CurrentPage = CurrentRespondentPage;
        }
        if (respondent == null && SERequest.RespondentId > 0) {
          respondent = project.Respondents.InitializeRespondent(SERequest.RespondentId, SERequest.Language, SERequest.InvitationIdentifier, SERequest.DistributionId, ReportMode);
        }
        if (respondent == null) {
          respondent = project.Respondents.InitializeRespondent(SERequest.RespondentPin, SERequest.Language, SERequest.InvitationIdentifier, SERequest.DistributionId, ReportMode, null);
        }
      }
      // Writes the id and pin that the cookie check above reads on a later visit.
      if (PageSurveyMode == Evsano.API.Enums.ProjectMode.Live) {
        CookieManager.CreateRespondentAuthentificationCookie(project.Settings.ClientId, project.Settings.Id, respondent.Id, respondent.Pin);
      }
      // Device detection is recorded for Live and Test modes only.
      if (PageSurveyMode == Evsano.API.Enums.ProjectMode.Live || PageSurveyMode == Evsano.API.Enums.ProjectMode.Test) {
        Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Session.SetDevice(Torrira.SurveyEngine.SessionStateManagement.SessionStateStoreProvider.SessionInformationProvider.DetectDevice(new System.Web.HttpRequestWrapper(Page.Request)));
      }
      project.MarkSurveyAsCompleted();
      Torrira.Diagnostic.Logger.Debug("Respondent Initialized successfully for clientId={0} surveyId={1}, RespondentId:{2}", project.Settings.ClientId, project.Settings.Id, respondent.Id);
    }
  }
}
