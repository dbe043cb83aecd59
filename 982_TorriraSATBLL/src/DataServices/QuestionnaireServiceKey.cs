/*
 * Gives each kind of questionnaire element, logic item and survey-wide setting its own byte-sized
 * key. The values are explicit and grouped into separate numeric ranges: structural items start at
 * 0, display elements at 20, grid parts at 40, logic entries at 60 and questionnaire-level options
 * at 90.
 */
namespace Torrira.SAT.BLL.DataServices {
    /// <summary>
    /// The enum is backed by byte, so every member must stay within 0 to 255, and the largest value
    /// used is 182. An unchecked cast from a larger int wraps around: 300 becomes 44, which names
    /// no member.
    /// </summary>
    public enum QuestionnaireServiceKey : byte {
        /// <summary>
        /// EMPTY is zero, so it is the default value of this enum, and an uninitialized field or a
        /// fresh array element reads as EMPTY.
        /// </summary>
        EMPTY = 0,
        BLOCK = 1,
        QUESTION = 2,
        PAGEBREAK = 3,
        ANSWER = 4,
        ANSWER_PARENT = 5,
        SETTING = 6,
        MORE = 7,
        RANDOMIZATION = 8,
        SLIDER_STYLE = 9,
        SURVEY_PROPERTY = 10,
        CAPI_RESPONDENT_COLUMN = 11,
        /// <summary>
        /// Values 12 to 19 are unused, so this range starts at 20. A key added before AREA must
        /// pick a free number, or it will share a value with another name.
        /// </summary>
        AREA = 20,
        CARD = 21,
        DROPDOWN = 22,
        LOOKUP_COLUMN = 23,
        VARIABLE = 24,
        TIMER = 25,
        TOKEN = 26,
        /// <summary>
        /// The row, column and variables keys occupy 40 to 42, which leaves 27 to 39 free.
        /// </summary>
        ROW = 40,
        COLUMN = 41,
        VARIABLES = 42,
        /// <summary>
        /// Logic-related keys run without gaps from 60 to 75.
        /// </summary>
        ASKLOGIC = 60,
        SKIPLOGIC = 61,
        CONDITION = 62,
        EXECUTIONCONDITION = 63,
        PRELOADACTION = 64,
        POSTANSWERACTION = 65,
        PROPERTY = 66,
        SELECTION = 67,
        SELECTIONVARIABLE = 68,
        PANELDATA = 69,
        OPENENDDISPLAYIF = 70,
        COMPILED_LOGIC = 71,
        EXECUTESQLVARIABLE = 72,
        VARIABLELOGIC = 73,
        COMPILED_LOGIC_SQL = 74,
        DISPLAYLOGIC = 75,
        /// <summary>
        /// From 90 onward every number up to 182 is used once, with no gaps. Because the values are
        /// explicit, reordering the lines keeps them, but renumbering a member changes what a byte
        /// converts to.
        /// </summary>
        QUESTIONNAIRE = 90,
        LANGUAGE = 91,
        SHORTCUT = 92,
        PROGRESSBARSTARTQUESTION = 93,
        PROGRESSBARENDQUESTION = 94,
        COMPLETION_QUESTION = 95,
        RESUME_COMPLETED_QUESTION = 96,
        RESUME_NOT_COMPLETED_QUESTION = 97,
        START_QUESTION = 98,
        DISABLE_SMART_PHONE_MOBILE_SUPPORT = 99,
        DISABLE_SMART_PHONE_GRID_MOBILE_RENDERING = 100,
        DISABLE_TABLET_MOBILE_SUPPORT = 101,
        DISABLE_TABLET_GRID_MOBILE_RENDERING = 102,
        UNKNOWN_DEVICE_HANDLING_TYPE = 103,
        UNKNOWN_DEVICE_REDIRECT_URL = 104,
        UNKNOWN_DEVICE_ERROR_MESSAGE = 105,
        UNSUPPORTED_DEVICE_HANDLING_TYPE = 106,
        UNSUPPORTED_DEVICE_REDIRECT_URL = 107,
        UNSUPPORTED_DEVICE_ERROR_MESSAGE = 108,
        MOBILE_DEVICE_HANDLING_TYPE = 109,
        MOBILE_DEVICE_REDIRECT_URL = 110,
        MOBILE_DEVICE_ERROR_MESSAGE = 111,
        TABLET_DEVICE_HANDLING_TYPE = 112,
        TABLET_DEVICE_REDIRECT_URL = 113,
        TABLET_DEVICE_ERROR_MESSAGE = 114,
        COLLECT_RESPONDENT_GEO_LOCATION = 115,
        EXECUTE_ADVANCED_ACTIONS_ON_RESUME = 116,
        SURVEY_POINTS = 117,
        INPUT_REQUIRED = 118,
        ALLOW_BACKWARD_JUMPS = 119,
        AUTO_DATA_CLEANING = 120,
        ALLOW_OPEN_END_LOWER_CASE = 121,
        PREVENT_SURVEY_INDEXING = 122,
        CUSTOM_DOMAIN = 123,
        TERMINATION_ACTION = 124,
        TERMINATION_ACTION_MESSAGE = 125,
        TERMINATION_ACTION_REDIRECT_URL = 126,
        QUOTA_ACTION = 127,
        QUOTA_ACTION_MESSAGE = 128,
        QUOTA_ACTION_REDIRECT_URL = 129,
        INACTIVE_SURVEY_ACTION = 130,
        INACTIVE_SURVEY_ACTION_MESSAGE = 131,
        INACTIVE_SURVEY_ACTION_REDIRECT_URL = 132,
        SURVEY_REACCESS_ACTION = 133,
        SURVEY_REACCESS_ACTION_MESSAGE = 134,
        SURVEY_REACCESS_ACTION_REDIRECT_URL = 135,
        SURVEY_ACCESS_MODE = 136,
        AUTO_GENERATE_PIN = 137,
        PIN_GENERATION_MASK = 138,
        ALLOW_SAVE_AND_CONTINUE = 139,
        SURVEY_PASSWORD = 140,
        SURVEY_LOGIN_PAGE_URL = 141,
        SURVEY_START_DATE = 142,
        SURVEY_END_DATE = 143,
        SESSION_TIMEOUT = 144,
        MAX_ACTIVE_SESSIONS = 145,
        QUOTAS_ACTIVE = 146,
        QUOTAS_IN_PERCENT = 147,
        SURVEY_OBJECTIVE = 148,
        SURVEY_TITLE = 149,
        QUIT_BUTTON_ACTION = 150,
        QUIT_BUTTON_BRANCH_TO_QUESTION = 151,
        AUTOSYNCHRONIZEPANELDATA = 152,
        AUTOSYNCHRONIZEPANELDATAEXCLUSIONFILTER = 153,
        RESPONSE_TRACKING_MODE = 154,
        RESPONSE_TRACKING_VARIABLES = 155,
        ALLOW_CASE_CREATION_ON_MOBILE_DEVICES = 156,
        CLOSED_STRATA_RULE = 157,
        OFFLINE_CONTACTS = 158,
        LOOKUP_FILTER = 159,
        SAML_ATTRIBUTE = 160,
        COMPLETED_ACTION = 161,
        COMPLETED_ACTION_MESSAGE = 162,
        COMPLETED_ACTION_REDIRECT_URL = 163,
        INTERRUPTED_ACTION = 164,
        INTERRUPTED_ACTION_MESSAGE = 165,
        INTERRUPTED_ACTION_REDIRECT_URL = 166,
        SCREENEDOUT_ACTION = 167,
        SCREENEDOUT_ACTION_MESSAGE = 168,
        SCREENEDOUT_ACTION_REDIRECT_URL = 169,
        IS_OFFLINE = 170,
        OFFLINE_GROUPS = 171,
        CLEAN_QUESTION_PRELOAD = 172,
        SURVEY_PROVIDER_VARIABLE_NAME = 173,
        SAVE_RESPONDENT_QUESTIONS_DISPLAY_ORDER = 174,
        PII_VARIABLES = 175,
        AUTO_ADVANCE_MODE = 176,
        QUOTAS_SYNCHRONIZE = 177,
        VIEW_RESPONSES_EXCLUDED_VARIABLES = 178,
        ENABLE_LEGACY_BROWSER_WARNING = 179,
        CUSTOM_IDENTIFIER = 180,
        DEFAULT_VIEWED_BUT_UNASWERED = 181,
        /// <summary>
        /// This is the highest value in use. The next free number is 183, and 255 is the last one a
        /// byte allows.
        /// </summary>
        SAVE_RESPONDENT_RANDOMIZATION_POSITION = 182
    }
}
