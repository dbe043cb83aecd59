/*
 * Keeps one respondent's survey session. The respondent, client, survey, version and sequence
 * position live in the RespondentSessionInfo passed to the constructor. Pages, tokens, ids, flags
 * and the block matrix are read and written through the IStateProvider under the key constants
 * below, several with defaults or lazy creation on first read. Changing the respondent, client,
 * survey or version calls Invalidate, which moves State to Initializing. The respondent object is
 * loaded lazily and cached in a field, and Clear or ForceRespondentReload drop that cache.
 */
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;
using Torrira.StateManagement;
using System;
using System.Collections.Generic;
using Torrira.SurveyEngine.API.SurveyEngine;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.BLL.TestMode;
using Torrira.SurveyEngine.DAL;

namespace Torrira.SurveyEngine.Web.SessionManagement {

    public class RespondentSession : IRespondentSession {


        #region Variables

        private IStateProvider provider;
        private ISurveyRespondent respondent;

        #endregion

        #region Constants

        private const String SESSION_DATA_VALIDATION_KEY = "RespondentsAnswersExpiration";
        private const String SESSIONCREATIONUNIQUEIDENTIFIER_KEY = "SessionCreationUniqueIdentifier";

        //Survey mode session info
        private const String SESSIONCATIREQUESTTOKEN_KEY = "SessionCATIRequestToken";

        //Respondent mode session info
        private const String RESPONDENT_DISPLAYEDPAGES_KEY = "DisplayedPages";
        private const String RESPONDENT_INVITATIONID_KEY = "InvitationID";
        private const string RESPONDENT_BLOCKCURRENTMATRIX_KEY = "BlockCurrentMatrix";
        private const string RESPONDENT_PANELID = "PanelId";
        private const string RespondentDateTimeOffsetKey = "RespondentDateTimeOffset";
        private const string RespondentNavigateToBlockWithQuestionIdKey = "NavigateToBlockWithQuestionId";
        private const String PAGE_ERRORS_KEY = "PageErrors";
        private const String ANTI_FORGERY_TOKEN_KEY = "AntiForgeryToken";
        private const string RESPONDENT_PANELIST_VERSION = "RespondentPanelistVersionCreated";

        const string ISCATIMODE_KEY = "IsCATIMode";

        #endregion

        #region Properties

        public Device Device { get; private set; }

        public RespondentSessionState State { get; set; }

        public IRespondentStrata Strata { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// State starts at NotInitialized, the strata string is wrapped in RespondentStrataData,
        /// and Inactive is fixed here because it has no setter.
        /// </summary>
        public RespondentSession(
            IStateProvider provider, 
            RespondentSessionInfo sessionInfo, 
            Device device, 
            string strata, 
            bool inactive) {
            this.provider = provider;
            Information = sessionInfo;
            State = RespondentSessionState.NotInitialized;
            Strata = new RespondentStrataData(strata);
            Device = device;
            Inactive = inactive;
        }

        #endregion

        #region Information

        /// <summary>
        /// Loaded on first read and cached. In live mode it is fetched from the current project
        /// only when Information exists, its RespondentId is above zero and a project is present;
        /// otherwise the result stays null and the load is retried on the next read. A lookup that
        /// returns null, or a respondent with another id, throws RespondentNotFoundException. In
        /// any other mode the test respondent from the state provider is used, and its id is copied
        /// into RespondentId, which invalidates the session if the id differs.
        /// </summary>
        public virtual ISurveyRespondent Respondent {
            get {
                if (respondent == null) {
                    if (RespondentContext.Current.ProjectMode == ProjectMode.Live) {

                        if (Information != null && Information.RespondentId > 0 && RespondentContext.Current.Project != null) {

                            respondent = RespondentContext.Current.Project.Respondents.GetRespondent(Information.RespondentId);

                            if (respondent == null || ((IRespondent)respondent).Id != Information.RespondentId) {

                                throw new RespondentNotFoundException(Information.RespondentId);
                            }
                        }
                    }

                    else {
                        respondent = TestRespondentProvider.GetCurrentTestRespondent(provider);

                        RespondentId = ((IRespondent)respondent).Id;
                    }

                }
                return respondent;
            }
            // Setting null stores RespondentId 0; in either case the RespondentId setter calls
            // Invalidate when the id changes.
            set {
                respondent = value;
                RespondentId = value != null ? ((IRespondent)value).Id : 0;
            }
        }

        public int RespondentId {
            get {
                return Information.RespondentId;
            }
            // The old value is compared before it is overwritten, so only a real change
            // invalidates: 5 to 7 sets State to Initializing, while 7 to 7 leaves State alone.
            // ClientId, SurveyId and Version follow the same rule.
            set {

                if (Information.RespondentId != value) {
                    Invalidate();
                }

                Information.RespondentId = value;
            }
        }

        public bool Inactive { get; }

        public int ClientId {
            get {
                return Information.ClientId;
            }
            set {

                if (Information.ClientId != value) {
                    Invalidate();
                }

                Information.ClientId = value;
            }
        }

        public int SurveyId {
            get {
                return Information.SurveyId;
            }
            set {
                if (Information.SurveyId != value) {
                    Invalidate();
                }

                Information.SurveyId = value;
            }
        }

        public int Version
        {
            get
            {
                return Information.Version;
            }
            set
            {
                if (Information.Version != value)
                {
                    Invalidate();
                }

                Information.Version = value;
            }
        }

        /// <summary>
        /// Unlike the ids above, changing the sequence position does not invalidate the session.
        /// </summary>
        public int SequenceProgressionPosition {
            get {
                return Information.SequenceProgressionPosition;
            }
            set {
                Information.SequenceProgressionPosition = value;
            }
        }

        /// <summary>
        /// When nothing is stored, a new empty RespondentPages is saved under its key before being
        /// returned, so a read never yields null; Clear stores null here to trigger that.
        /// </summary>
        public RespondentPages DisplayedPages {
            get {
                var value = provider.GetValue<RespondentPages>(RESPONDENT_DISPLAYEDPAGES_KEY, null);
                if (value == null) {
                    value = new RespondentPages();
                    DisplayedPages = value;
                }
                return value;
            }
            set {
                provider.SetValue(RESPONDENT_DISPLAYEDPAGES_KEY, value);
            }
        }

        public String SessionCreationUniqueIdentifier {
            get {
                return provider.GetValue<string>(SESSIONCREATIONUNIQUEIDENTIFIER_KEY, "");
            }
            set {
                provider.SetValue(SESSIONCREATIONUNIQUEIDENTIFIER_KEY, value);
            }
        }

        public String SessionCATIRequestToken {
            get {
                return provider.GetValue<string>(SESSIONCATIREQUESTTOKEN_KEY, "");
            }
            set {
                provider.SetValue(SESSIONCATIREQUESTTOKEN_KEY, value);
            }
        }

        public bool IsCATIMode {
            // True only when the CATI request token parses as a Guid; an unset token gives false.
            get {
                Guid catiRequestKey;
                return Guid.TryParse(SessionCATIRequestToken, out catiRequestKey);
            }
            set {
                provider.SetValue(ISCATIMODE_KEY, value);
            }
        }

        public int InvitationId {
            get {
                return provider.GetValue<int>(RESPONDENT_INVITATIONID_KEY, 0);
            }
            set {
                // Only positive ids are stored; setting 0 or a negative value keeps any earlier
                // invitation id.
                if (value > 0) {
                    provider.SetValue(RESPONDENT_INVITATIONID_KEY, value);
                }
            }
        }


        public bool PanelistVersionCreated {
            get {
                return provider.GetValue(RESPONDENT_PANELIST_VERSION, false);
            }
            set {
                provider.SetValue(RESPONDENT_PANELIST_VERSION, value);
            }
        }
        
        /// <summary>
        /// Reads DateTime.MinValue when no date has been stored.
        /// </summary>
        public DateTime DataValidationDate {
            get {
                return provider.GetValue<DateTime>(SESSION_DATA_VALIDATION_KEY, DateTime.MinValue);
            }
            set {
                provider.SetValue(SESSION_DATA_VALIDATION_KEY, value);
            }
        }

        /// <summary>
        /// Creates and stores an empty matrix when none is stored or after
        /// ClearRespondentBlockMatrix, so the public block matrix methods below always have one to
        /// delegate to.
        /// </summary>
        private RespondentBlocksMatrix GetRespondentBlockMatrix()
        {
            var value = provider.GetValue<RespondentBlocksMatrix>(RESPONDENT_BLOCKCURRENTMATRIX_KEY, null);
            if (value == null)
            {
                value = new RespondentBlocksMatrix();
                provider.SetValue(RESPONDENT_BLOCKCURRENTMATRIX_KEY, value);
            }
            return value;
        }

        /// <summary>
        /// Storing null makes the next GetRespondentBlockMatrix call start a fresh matrix.
        /// </summary>
        private void ClearRespondentBlockMatrix() {
            provider.SetValue(RESPONDENT_BLOCKCURRENTMATRIX_KEY, null);
        }

        public int GetBlockMatrix(int _blockId)
        {
            return GetRespondentBlockMatrix().GetMatrixRow(_blockId);
        }

        public void SetBlockMatrix(int _blockId, int _matrix)
        {
            GetRespondentBlockMatrix().SetMatrixRow(_blockId,_matrix);
        }

        public IEnumerable<int> GetModifiedBlockMatrix()
        {
          return  GetRespondentBlockMatrix().GetModifiedBlockMatrix();
        }

        public void SetBlockMatrixAsUnmodified(int _blockId)
        {
            GetRespondentBlockMatrix().SetBlockMatrixAsUnmodified(_blockId);
        }

        #endregion


        #region Methods

        /// <summary>
        /// Respondent-level data is always cleared: displayed pages, the cached respondent, the
        /// block matrix, the panelist flag, test respondent information and respondent info. Survey
        /// info is cleared only when respondentInformationOnly is false. PanelId, InvitationId, the
        /// tokens and the other stored values are left as they are. State ends at NotInitialized,
        /// unlike Invalidate, which uses Initializing.
        /// </summary>
        public void Clear(bool respondentInformationOnly) {
            DisplayedPages = null;
            respondent = null;
            ClearRespondentBlockMatrix();
            PanelistVersionCreated = false;
            TestRespondentProvider.ClearTestRespondentInformation(provider);
            if (!respondentInformationOnly) {
                Information.ClearSurveyInfo();
            }
            Information.ClearRespondentInfo();
            State = RespondentSessionState.NotInitialized;
        }

        public void SetDevice(Device device) {
            Device = device;
        }

        /// <summary>
        /// Moves State to Initializing; the RespondentId, ClientId, SurveyId and Version setters
        /// call it when their value changes.
        /// </summary>
        public void Invalidate() {
            State = RespondentSessionState.Initializing;
        }

        public int PanelId {
            get {
                // A stored -1 marks a panel id not yet worked out. On such a read the id is taken
                // from the project's panel when Respondent is an IPanelist, otherwise 0, and the
                // result is stored so later reads skip the lookup. Reading Respondent here can
                // load it or throw, as described on that property.
                var value = provider.GetValue<int>(RESPONDENT_PANELID, -1);
                if (value == -1) {
                    var panelist = Respondent as IPanelist;
                    value = panelist != null ? RespondentContext.Current.Project.Panel.GetPanelistPanelId(panelist) : 0;
                    provider.SetValue(RESPONDENT_PANELID, value);
                }

                return value;
            }

            set {
                provider.SetValue(RESPONDENT_PANELID, value);
            }
        }

        public int RespondentDateTimeOffset {
            get {
                // Reads 0 when no offset has been stored.
                return provider.GetValue(RespondentDateTimeOffsetKey, 0);
            }
            set {
                provider.SetValue(RespondentDateTimeOffsetKey, value);
            }
        }

        public int? NavigateToBlockWithQuestionId
        {
            get
            {
                // For int? the default is null, so an unset key reads as no target block.
                return provider.GetValue<int?>(RespondentNavigateToBlockWithQuestionIdKey, default);
            }
            set
            {
                provider.SetValue(RespondentNavigateToBlockWithQuestionIdKey, value);
            }
        }

        public String AntiForgeryToken {
            get
            {
                // Null when no token has been stored.
                return provider.GetValue<String>(ANTI_FORGERY_TOKEN_KEY, null);
            }
            set
            {
                provider.SetValue(ANTI_FORGERY_TOKEN_KEY, value);
            }
        }

        public VariableErrorMessageCollection PageErrors {
            get {
                return provider.GetValue<VariableErrorMessageCollection>(PAGE_ERRORS_KEY);
            }
            set {
                provider.SetValue(PAGE_ERRORS_KEY, value);
            }
        }

        /// <summary>
        /// Removes stored respondent data and loads it on next request of Respondent property
        /// </summary>
        public void ForceRespondentReload() {
            respondent = null;
            // Resetting PanelId to -1 makes its getter recompute the panel from the reloaded
            // respondent.
            provider.SetValue(RESPONDENT_PANELID, -1);
        }

        /// <summary>
        /// Set only by the constructor; every id property dereferences it directly, so it must not
        /// be null, though the Respondent getter checks it.
        /// </summary>
        public RespondentSessionInfo Information { get; }


        #endregion
    }
}
