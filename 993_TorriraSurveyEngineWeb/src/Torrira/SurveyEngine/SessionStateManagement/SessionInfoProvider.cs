/*
 * Links the respondent context to a SQL-backed session state store. On write it adds SqlCommand
 * parameters describing the project, the respondent, the progression and the device. The create
 * path adds project and respondent values only when IsSurveySession holds, and the update path
 * adds only progression values. On read, Import rebuilds a RespondentSession from a data reader
 * row, marks it Imported and stores it in the HTTP context items under "RespondentSession".
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Evsano.API;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.SessionStateManagement.DeviceDetection;
using Torrira.SurveyEngine.Web.SessionManagement;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.SessionStateManagement {
    public class SessionInfoProvider : ISessionInfoProvider {
        private IDeviceDetectionService detectionService;

        #region constructors
        public SessionInfoProvider(IDeviceDetectionService deviceDetectionService) {
            this.detectionService = deviceDetectionService;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The new session has empty info, an empty strata string and is not inactive; only its
        /// device is taken from the current request.
        /// </summary>
        public void CreateNewEmptyRespondentSession(HttpContext context) {
            RespondentContext.Current.Session = new RespondentSession(
                new RespondentSessionStateProvider(),
                RespondentSessionInfo.CreateEmpty(),
                DetectDevice(new HttpRequestWrapper(context.Request)), string.Empty, false);
        }

        public Device DetectDevice(HttpRequestBase request) {
            return detectionService.GetDevice(request);
        }

        /// <summary>
        /// Requires non-zero client and survey ids plus either a respondent id or a project whose
        /// access mode admits anonymous respondents: open access, or SAML with an attribute name
        /// set. For example, RespondentId 0 in an open-access survey with client 3 and survey 7
        /// still counts; with no project loaded, only a non-zero respondent id qualifies.
        /// </summary>
        public Boolean IsSurveySession {
            get {
                if ((RespondentContext.Current != null) && (RespondentContext.Current.Session != null)) {
                    bool sessionSupportUnauthentifiedMode = false;
                    if (RespondentContext.Current.Project != null) {
                        ISurveySettingsAndOptions settings = RespondentContext.Current.Project.Settings;

                        sessionSupportUnauthentifiedMode = (settings.SurveyAccessMode == Evsano.API.Settings.SurveyAccessModes.OpenAccess) ||
                                                            ((!string.IsNullOrEmpty(settings.SAMLAttributeName)) && (settings.SurveyAccessMode == Evsano.API.Settings.SurveyAccessModes.SAML));
                    }

                    return (((RespondentContext.Current.Session.RespondentId != 0) || (sessionSupportUnauthentifiedMode)) &&
                                              (RespondentContext.Current.Session.ClientId != 0) &&
                                              (RespondentContext.Current.Session.SurveyId != 0));
                }
                return false;
            }
        }
        /// <summary>
        /// A page request is one where the context holds the current page definition kept for the
        /// session store.
        /// </summary>
        public Boolean IsPageRequest {
            get { return (RespondentContext.Current != null) && (RespondentContext.Current.SessionInfoProviderCurrentPageDefinition != null); }
        }
        /// <summary>
        /// True only when the current session's state is ToBeClosed; false when there is no context
        /// or no session.
        /// </summary>
        public Boolean InvalidateCurrentSession {
            get { return (RespondentContext.Current != null) && (RespondentContext.Current.Session != null) && (RespondentContext.Current.Session.State == RespondentSessionState.ToBeClosed); }
        }
        #endregion

        #region Extract params
        /// <summary>
        /// For non-survey sessions this method adds no parameters at all to the command.
        /// </summary>
        public void ExtractItemsForCreateSession(HttpContext context, ISessionStateItemCollection sessionItems, SqlCommand command) {
            if (this.IsSurveySession) {
                ExtractProjectParameters(sessionItems, command);
                ExtractRespondentParameters(sessionItems, command);
                ExtractRespondentProgressionParameters(sessionItems, command);
            }
        }

        /// <summary>
        /// Updates carry only the progression values; project and respondent values are not added
        /// again here.
        /// </summary>
        public void ExtractItemsForUpdateSession(ISessionStateItemCollection _sessionItems, SqlCommand _command) {
            this.ExtractRespondentProgressionParameters(_sessionItems, _command);
        }

        private void ExtractProjectParameters(ISessionStateItemCollection _sessionItems, SqlCommand _command) {
            ISurveySettingsAndOptions projectSettings = RespondentContext.Current.Project.Settings;
            _command.Parameters.Add(new SqlParameter("@ClientId", projectSettings.ClientId));
            _command.Parameters.Add(new SqlParameter("@SurveyId", projectSettings.Id));
            _command.Parameters.Add(new SqlParameter("@QuestionnaireVersionId", projectSettings.Version));
            _command.Parameters.Add(new SqlParameter("@ProjectName", projectSettings.Name));
            _command.Parameters.Add(new SqlParameter("@ProjectMode", projectSettings.Mode));
            // Monitoring is always written as inactive.
            _command.Parameters.Add(new SqlParameter("@MonitoringActive", false));
            // The projected question count is set through a parameter typed Int rather than one
            // inferred from the value.
            _command.Parameters.Add("@SurveyProjectedQuestionCount", System.Data.SqlDbType.Int).Value = RespondentContext.Current.Project.QuestionnaireFlow.QuestionnaireSequence.ProjectedQuestionCount;
        }

        private void ExtractRespondentParameters(ISessionStateItemCollection _sessionItems, SqlCommand _command) {
            IRespondentSession session = RespondentContext.Current.Session;
            _command.Parameters.Add(new SqlParameter("@RespondentId", session.RespondentId));
            _command.Parameters.Add(new SqlParameter("@IpAddress", SurveyHttpContext.Current.CurrentHttpContext.Request.UserHostAddress));
        }

        private void ExtractRespondentProgressionParameters(ISessionStateItemCollection _sessionItems, SqlCommand _command) {
            IRespondentSession session = RespondentContext.Current.Session;
            BLL.QuestionnaireManagement.PageDefinition page = RespondentContext.Current.SessionInfoProviderCurrentPageDefinition;
            BLL.QuestionnaireManagement.PageQuestion pageQuestion = null;

            // The page's first question gives the current position; with no page or no questions,
            // -1, an empty alias and position 0 are written instead.
            if ((page != null) && ((pageQuestion = page.Questions.FirstOrDefault()) != null)) {
                _command.Parameters.Add("@CurrentQuestionNo", System.Data.SqlDbType.Int).Value = pageQuestion.Question.Id;
                _command.Parameters.Add("@CurrentQuestionAlias", System.Data.SqlDbType.NVarChar, 255).Value = pageQuestion.Question.Name;
                _command.Parameters.Add("@InterviewProgressPosition", System.Data.SqlDbType.Int).Value = session.SequenceProgressionPosition;
            } else {
                _command.Parameters.Add("@CurrentQuestionNo", System.Data.SqlDbType.Int).Value = -1;
                _command.Parameters.Add("@CurrentQuestionAlias", System.Data.SqlDbType.NVarChar, 255).Value = "";
                _command.Parameters.Add("@InterviewProgressPosition", System.Data.SqlDbType.TinyInt).Value = 0;
            }
            // Strata is converted with ToString, so the session's Strata must not be null here.
            _command.Parameters.Add("@Strata", System.Data.SqlDbType.VarChar).Value = session.Strata.ToString();
        }

        /// <summary>
        /// Without a session or device, Device.EmptyDevice supplies the values; null version
        /// strings become DBNull so the columns receive SQL NULL.
        /// </summary>
        public void ExtractDeviceItems(HttpContext context, SqlCommand command) {
            Device device = null;
            if (RespondentContext.Current.Session != null) {
                device = RespondentContext.Current.Session.Device;
            }
            if (device == null) {
                device = Device.EmptyDevice;
            }
            command.Parameters.Add("@DeviceType", System.Data.SqlDbType.TinyInt).Value = device.Type;
            command.Parameters.Add("@DeviceOs", System.Data.SqlDbType.TinyInt).Value = device.OS;
            command.Parameters.Add("@DeviceOsVersion", System.Data.SqlDbType.NVarChar, 20).Value = device.OSVersion ?? (object)DBNull.Value;
            command.Parameters.Add("@DeviceBrowser", System.Data.SqlDbType.TinyInt).Value = device.Browser;
            command.Parameters.Add("@DeviceBrowserVersion", System.Data.SqlDbType.NVarChar, 20).Value = device.BrowserVersion ?? (object)DBNull.Value;
        }
        #endregion

        /// <summary>
        /// Every column goes through Read, so DBNull or a value of another type yields the default:
        /// 0 for ids, false for Inactive, null for strings.
        /// </summary>
        public void Import(HttpContext _context, SqlDataReader _reader) {
            RespondentSession respondentSession = new RespondentSession(new RespondentSessionStateProvider(),
                                                                        new RespondentSessionInfo(
                                                                            Read<Int32>(_reader["ClientId"]),
                                                                            Read<Int32>(_reader["SurveyId"]),
                                                                            Read<Int32>(_reader["QuestionnaireVersionId"]),
                                                                            Read<Int32>(_reader["RespondentId"]),
                                                                            Read<Int32>(_reader["InterviewProgressPosition"])),
                                                                        new Device(Read<Byte>(_reader["DeviceType"]),
                                                                                    Read<Byte>(_reader["DeviceOs"]),
                                                                                    Read<String>(_reader["DeviceOsVersion"]),
                                                                                    Read<byte>(_reader["DeviceBrowser"]),
                                                                                    Read<String>(_reader["DeviceBrowserVersion"])),
                                                                        Read<String>(_reader["Strata"]),
                                                                        Read<Boolean>(_reader["Inactive"]));

            // The state records that this session was loaded from the store rather than created
            // fresh.
            respondentSession.State = RespondentSessionState.Imported;

            // An existing item is replaced, so importing twice in one request keeps only the
            // latest session.
            if (_context.Items.Contains("RespondentSession")) {
                _context.Items["RespondentSession"] = respondentSession;
            } else {
                _context.Items.Add("RespondentSession", respondentSession);
            }
        }

        /// <summary>
        /// A type test, not a conversion: a boxed Int16 passed to Read&lt;Int32&gt; returns 0, not
        /// its number.
        /// </summary>
        private T Read<T>(Object _value) {
            if (_value is T) {
                return (T)_value;
            }
            return default(T);
        }

    }
}
