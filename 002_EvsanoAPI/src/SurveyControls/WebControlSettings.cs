/*
 * Defines shared string constants, mostly setting names whose text follows their field names,
 * together with two int constants, two nested enums and one string extension method. Every field
 * is a compile-time const and the class holds no state, so no call order matters. Several
 * constants carry the same string, so code that stores or compares by value cannot tell them
 * apart. Because const values are copied into each referencing assembly at compile time, a changed
 * value reaches other assemblies only after they are rebuilt.
 */
using System;

namespace Evsano.API.SurveyControls {
    public static class WebControlSettings {
        /// <summary>
        /// Only declared here; the class applies it to nothing, so whatever bound it sets is
        /// enforced by callers.
        /// </summary>
        public const int DEFAULT_MAXIMUM_LENGTH = 32000;

		public const string AUTO_PAGE_BREAK = "AutoPageBreak";
        public const string AUTO_ADVANCE = "AutoAdvance";

		/// <summary>
		/// Same text as QUESTION_TYPE_DESCRIPTION further down, so a match on "Description" hits
		/// both and cannot separate a setting key from a question type name.
		/// </summary>
		public const string DESCRIPTION = "Description";
		public const string DISPLAY_SHORTCUTS = "DisplayShortcuts";
        public const string ENABLE_LOOPING = "EnableLooping";
		public const string USE_DEFAULT_THEME = "UseDefaultTheme";

		public const string MAX_LOOP_SIZE = "MaxLoopSize";
		public const string IS_SECTION = "IsSection";

		// Logic
        public const string SYSTEM_DISPOSITION = "$DISPOSITION";
        /// <summary>
        /// Values drop the ACTION_ prefix, so "Condition", "ExecutionCondition" and "Formula" are
        /// the texts that appear wherever these keys are stored.
        /// </summary>
        public const string ACTION_CONDITION = "Condition";
        public const string ACTION_EXECUTIONCONDITION = "ExecutionCondition";
        public const string ACTION_FORMULA = "Formula";

        public const string TYPE = "Type";
        public const string DEFAULT = "Default";
        public const string FIXED = "Fixed";
        public const string EXCLUSIVE = "Exclusive";

        public const string MAX_ANSWER_LENGTH = "MaxAnswerLength";
        public const string MIN_ANSWER_LENGTH = "MinAnswerLength";
        public const string CONTROL_WIDTH = "ControlWidth";
        /// <summary>
        /// GRID_COLUMN_WIDTH holds the same "Width" text, so both names address one key.
        /// </summary>
        public const string WIDTH = "Width";
        public const string HEIGHT = "Height";
        public const string CHOICE_WIDTH = "ChoiceWidth";
        public const string CHOICE_HEIGHT = "ChoiceHeight";

        
		public const string MAX_CODED_ANSWERS = "MaxCodedAnswers";
		public const string ANSWER_CODE = "AnswerCode";
		/// <summary>
		/// The values spell the words out ("NotApplicableCode", "DoNotKnowCode") while the field
		/// names shorten them, so search stored data by the value, not the name.
		/// </summary>
		public const string ANSWER_CODE_NA = "NotApplicableCode";
		public const string ANSWER_CODE_REFUSAL = "RefusalCode";
		public const string ANSWER_CODE_DONT_KNOW = "DoNotKnowCode";
		

		public const string ENFORCE_VALIDATION = "EnforceValidation";

        public const string MIN_VALUE = "MinValue";
        public const string MAX_VALUE = "MaxValue";
        public const string DEFAULT_VALUE = "DefaultValue";
        public const string LEFT_LABEL = "LeftLabel";
        public const string MIDDLE_LABEL = "MiddleLabel";
        public const string RIGHT_LABEL = "RightLabel";
        
        
		public const string IMAGE_URL = "ImageUrl";
        public const string COLOR = "Color";

        public const string ANSWER_REQUIRED = "AnswerRequired";

        public const string TITLE = "Title";
        public const string SHORT_TEXT = "ShortText";

        public const string ACTIVE = "Active";

		public const string GROUP_LABEL = "GroupLabel";

        public const string GROUP = "Group";
        public const string STATUS = "Status";

        public const string PANEL = "Panel";
        public const string VISIBLE = "Visible";

        public const string CONTENT = "Content";

        /// <summary>
        /// Extension on string, callable as value.IsFeedbackAnswerRequired(). The == operator
        /// compares ordinally and case-sensitively, so only the exact texts "Yes" and "Oui" return
        /// true: "yes", " Yes" or "OUI" give false, and a null value also gives false instead of
        /// throwing.
        /// </summary>
        public static bool IsFeedbackAnswerRequired(this string value){
            return value == "Yes" || value == "Oui";
        }

        public const string IMAGE_WIDTH = "ImageWidth";
        public const string IMAGE_HEIGHT = "ImageHeight";
		public const string USE_SAME_CHOICES_AS = "UseSameChoicesAs";

		public const string FILTER = "Filter";

		public const string COLUMN_FILTERS = "ColumnFilters";

		public const string SEARCH_BAR_FOR_ALL_COLUMNS = "SearchBarForAllColumns";

		public const string HIDE_TABLE_PAGE_NAVIGATION = "HideTablePageNavigation";

		public const string HIDE_TABLE_HEADER = "HideTableHeader";

		public const string HIDE_TABLE_BY_DEFAULT = "HideTableByDefault";

		public const string DISPLAY_ALL_SELECTED_AND_UNSELECTED_TABS = "DisplayAllSelectedAndUnselectedTabs";

		/// <summary>
		/// This constant and LOOKUP_TABLE_INTERNALID use their own upper-case field names as
		/// values; "LOOKUP_TABLE_INTERNALID" is a different string from
		/// LOOKUP_TABLE_INTERNAL_COLUMN_NAME's "InternalId".
		/// </summary>
		public const string LOOKUP_TABLE_INTERNAL = "LOOKUP_TABLE_INTERNAL";

		public const string LOOKUP_TABLE_INTERNALID = "LOOKUP_TABLE_INTERNALID";

		public const string LOOKUP_TABLE_ALL = "LookupTableAll";

        public const string LOOKUP_TABLE_SELECTED = "LookupTableSelected";

        public const string LOOKUP_TABLE_UNSELECTED = "LookupTableUnselected";

        /// <summary>
        /// Key paired with LOOKUP_TABLE_VERSION_VALUE below, which is the text stored under it; as
        /// consts, a new value string reaches other assemblies only once they are recompiled.
        /// </summary>
        public const string LOOKUP_TABLE_VERSION = "Version";

        public const string LOOKUP_TABLE_VERSION_VALUE = "1.0.0";

        /// <summary>
        /// The only value in the class with a space in it, so it has to be compared with the space
        /// intact.
        /// </summary>
        public const string NOT_ALLOWED = "Not Allowed";

        public const string PRIVATE = "Private";
        public const string PUBLIC = "Public";
        
        public const string ALLOW_RESPONDENT_TO_ADD_CUSTOM_CHOICE = "AllowRespondentToAddCustomChoice";

        public const string LOOKUP_TABLE_ADD_CHOICE_BUTTON_LABEL = "LookupTableAddChoiceButtonLabel";

        public const string ANONYMOUS_RESPONDENT_INPUT = "AnonymousRespondentInput";
        public const string LOGGED_IN_RESPONDENT_INPUT = "LoggedInRespondentInput";
        public const string PHONE_AGENT_INPUT = "PhoneAgentInput";

        public const string COLUMN_NAME = "ColumnName";
        /// <summary>
        /// Same string as QUESTION_TYPE_LOOKUP_TABLE, so the setting key and the question type name
        /// are indistinguishable by value.
        /// </summary>
        public const string LOOKUP_TABLE = "LookupTable";
        public const string PAGE_SIZE = "PageSize";
        public const string SEARCHABLE = "Searchable";
        public const string SORT_COLUMN = "SortColumn";
        public const string SORT_DIRECTION = "SortDirection";

        /// <summary>
        /// All seven values begin with "Internal", though only this field name says so; match on
        /// the value when reading stored data.
        /// </summary>
        public const string LOOKUP_TABLE_INTERNAL_COLUMN_NAME = "InternalId";
        public const string LOOKUP_TABLE_SURVEY_ID = "InternalSurveyId";
        public const string LOOKUP_TABLE_SURVEY_NAME = "InternalSurveyName";
        public const string LOOKUP_TABLE_PRIVATE = "InternalPrivate";
        public const string LOOKUP_TABLE_VISIBLE = "InternalVisible";
        public const string LOOKUP_TABLE_RESPONDENT = "InternalRespondent";
        public const string LOOKUP_TABLE_SOURCE = "InternalSource";

        public const string OPENEND_ANSWER_CODE = "OpenEndAnswerCode";
        /// <summary>
        /// Several values reorder their field names' words, as OPENEND_ENFORCED is "EnforceOpenEnd"
        /// and OPENEND_MAXLENGTH is "MaxOpenEndLength", so a value cannot be rebuilt from its name.
        /// </summary>
        public const string OPENEND_ENFORCED = "EnforceOpenEnd";
        public const string OPENEND_DISPLAYWHENSELECTED = "DisplayOpenEndOnlyWhenSelected";
        public const string OPENEND_DISPLAYIFDISABLE = "DisplayIfDisableInstead";
        public const string OPENEND_HEIGHT = "OpenEndHeight";
        public const string OPENEND_MAXLENGTH = "MaxOpenEndLength";
        public const string OPENEND_MINLENGTH = "MinOpenEndLength";
        public const string OPENEND_TYPE = "OpenEndType";
        public const string OPENEND_VARIABLE = "OpenEndVariable";
        public const string OPENEND_WIDTH = "OpenEndWidth";
		/// <summary>
		/// Distinct strings from SIZE and LINES further down, so these never collide with them.
		/// </summary>
		public const string OPENEND_SIZE = "OpenEndSize";
		public const string OPENEND_LINES = "OpenEndLines";

		

		/// <summary>
		/// The pattern, group count and group pattern triple matches by name the Pattern,
		/// GroupCount and GroupPattern properties of RandomizationOptions; this class does no
		/// conversion between the two.
		/// </summary>
		public const string VARIABLE_RANDOMIZATION_PATTERN = "VariableRandomizationPattern";
		public const string VARIABLE_RANDOMIZATION_GROUP_COUNT = "VariableRandomizationGroupCount";
		public const string VARIABLE_RANDOMIZATION_GROUP_PATTERN = "VariableRandomizationGroupPattern";

        /// <summary>
        /// Ends in "SyncQuestionId", like the row and column variants, whereas
        /// RANDOMIZATION_SYNCHRONIZED_QUESTION_ID spells out "RandomizationSynchronizedQuestionId".
        /// </summary>
        public const string VARIABLE_RANDOMIZATION_SYNCHRONIZED_QUESTION_ID = "VariableRandomizationSyncQuestionId";
		public const string CUSTOM_ERROR_MESSAGE = "CustomErrorMessage";

		// Text/AutoComplete
		public const string MULTI_LINE = "MultiLine";
		public const string SIZE = "Size";
		/// <summary>
		/// Four value strings declared next to SIZE; nothing in this class ties them to it or
		/// checks that only these are used.
		/// </summary>
		public const string SIZE_SMALL = "Small";
		public const string SIZE_MEDIUM = "Medium";
		public const string SIZE_LARGE = "Large";
		public const string SIZE_FULL = "Full";
		public const string LINES = "Lines";
		public const string HIDE_VARIABLE_BACK_ARROW = "HideVariableBackArrow";
		public const string LOOP_VARIABLE = "LoopVariable";
		public const string AUTO_ADVANCE_VARIABLE = "AutoAdvanceVariable";
		/// <summary>
		/// Different strings from ROW_ELIMINATION_IF_ANSWERED and its siblings in the grid block
		/// ("EliminateRows..." against "RowElimination..."), so the two families never address the
		/// same key.
		/// </summary>
		public const string ELIMINATE_ROWS_VARIABLES_IF_ANSWERED = "EliminateRowsIfVariablesAnswered";
		public const string ELIMINATE_ROWS_VARIABLES_IF_NOT_ANSWERED = "EliminateRowsIfVariablesNotAnswered";
		/// <summary>
		/// Its value starts with "RowElimination" while its two siblings start with
		/// "EliminateRows"; it still differs from ROW_ELIMINATION_EXCLUDED by the trailing
		/// "Fields".
		/// </summary>
		public const string ELIMINATE_ROWS_EXCLUDED_FIELDS = "RowEliminationExcludedFields";

		// ChoiceList
		public const string DISPLAY_ORDER = "DisplayOrder";
		public const string NUMBER_OF_COLUMNS = "NumberOfColumns";
        public const string DISPLAY_RESET_BUTTON = "DisplayResetButton";
        public const string RESET_BUTTON_TEXT = "ResetButtonText";

		public const string RANDOMIZATION_PATTERN = "RandomizationPattern";
        public const string RANDOMIZATION_SYNCHRONIZED_QUESTION_ID = "RandomizationSynchronizedQuestionId";
        public const string RANDOMIZATION_START = "RandomizationStart";
		public const string RANDOMIZATION_END = "RandomizationEnd";
		public const string RANDOMIZATION_GROUP_COUNT = "RandomizationGroupCount";
		public const string RANDOMIZATION_GROUP_PATTERN = "RandomizationGroupPattern";
		public const string ELIMINATE_CHOICES_VARIABLES_ANSWERED = "EliminateChoicesIfVariablesAnswered";
		public const string ELIMINATE_CHOICES_VARIABLES_NOT_ANSWERED = "EliminateChoicesIfVariablesNotAnswered";
		/// <summary>
		/// The value drops "Choices", unlike the two keys just above it.
		/// </summary>
		public const string ELIMINATE_CHOICES_EXCLUDED_FIELDS = "EliminationExcludedFields";
		public const string MAX_ALLOWED_ANSWERS = "MaxAllowedAnswers";
		public const string MIN_REQUIRED_ANSWERS = "MinRequiredAnswers";

		// HeatMapChoice
		public const string HEAT_MAP_OUTLINE_SIZE = "OutlineWeight";
        public const string HEAT_MAP_OUTLINE_COLOR = "OutlineColor";
		
		public const string HIDE_BACK_BUTTON = "HideBackButton";
		public const string ON_HOVER_ZOOM = "OnHoverZoom";
        public const string ON_HOVER_HIGHLIGHT_COLOR = "OnHoverHighlightColor";

		public const string SHOW_CHOICE_TEXT = "ShowChoiceText";
		/// <summary>
		/// "No", "Top" and "Bottom" equal SHOW_CURRENT_VALUE_NO, _TOP and _BOTTOM, so a bare value
		/// does not show which setting it came from.
		/// </summary>
		public const string SHOW_CHOICE_TEXT_NO = "No";
		public const string SHOW_CHOICE_TEXT_TOP = "Top";
		public const string SHOW_CHOICE_TEXT_BOTTOM = "Bottom";

		public const string SOFTPROMPT_CHOICE_CODE = "SoftPromptChoiceCode";
		public const string ENABLE_MOBILE_RENDERING = "EnableMobileRendering";
		public const string USE_MOBILE_RENDERING_FOR_DESKTOP = "UseMobileRenderingForDesktop";

		public const string CASE_MODE = "CaseMode";

		/// <summary>
		/// Members take 0 to 3 in order, and CamelCase = 3 restates the value it would get anyway;
		/// inserting or reordering members shifts these numbers and so the meaning of any number
		/// already saved or cast.
		/// </summary>
		public enum CasingConstraint {
			NoCase,
			AllCaps,
			FirstLetterCaps,
			CamelCase = 3
		}
		/// <summary>
		/// Vertical is 0, Horizontal 1 and TextAndImage pinned to 2; casting an int to this enum is
		/// not range-checked, so 5 converts without error to an unnamed value.
		/// </summary>
		public enum DisplayOrder {
			Vertical,
			Horizontal,
			TextAndImage = 2
		}
		public const string VALIDATION_MASK = "ValidationMask";
		public const string NUMBER_OF_DECIMALS = "NumberOfDecimals";

		// Calendar
		public const string AUTO_FORMATTING = "AutoFormatting";
		public const string TYPE_DATE_TIME = "DateTime";
		public const string TYPE_DATE = "Date";
		public const string TYPE_YEAR = "Year";
		public const string TYPE_MONTH = "Month";
		public const string TYPE_DAY = "Day";
		public const string TYPE_TIME = "Time";
		/// <summary>
		/// Hour and minute values are plural while year, month and day are singular, so callers
		/// must use these exact spellings.
		/// </summary>
		public const string TYPE_HOUR = "Hours";
		public const string TYPE_MINUTE = "Minutes"; // Keeping it plural for backward compatibility
		public const string DATE_FORMAT = "DateFormat";
		public const string TIME_FORMAT = "TimeFormat";
		public const string DISPLAY_OPTIONS = "DisplayOptions";
		public const string DISPLAY_TEXTBOX = "DisplayTextBox";
		public const string DISPLAY_CALENDAR = "DisplayCalendar";
		public const string DISPLAY_SEPARATE_PARTS = "DisplaySeparateParts";
		public const string SET_RESPONDENT_APPOINTMENT = "SetRespondentAppointment";
		public const string DISABLED_DATES = "DisabledDates";
        public const string DATE_TODAY = "TodayValue";

		// Slider
		public const string TYPE_DISCRETE = "Discrete";
		public const string TYPE_CONTINUOUS = "Continuous";
		public const string SHOW_CURRENT_VALUE = "ShowCurrentValue";
		public const string SHOW_CURRENT_VALUE_NO = "No";
		/// <summary>
		/// Nine values carry the SHOW_CURRENT_VALUE prefix: "No", four sides and four "Follow"
		/// variants.
		/// </summary>
		public const string SHOW_CURRENT_VALUE_LEFT = "Left";
		public const string SHOW_CURRENT_VALUE_RIGHT = "Right";
		public const string SHOW_CURRENT_VALUE_TOP = "Top";
		public const string SHOW_CURRENT_VALUE_BOTTOM = "Bottom";
		public const string SHOW_CURRENT_VALUE_FOLLOW_LEFT = "FollowLeft";
		public const string SHOW_CURRENT_VALUE_FOLLOW_RIGHT = "FollowRight";
		public const string SHOW_CURRENT_VALUE_FOLLOW_TOP = "FollowTop";
		public const string SHOW_CURRENT_VALUE_FOLLOW_BOTTOM = "FollowBottom";


		// DropDown Menu
		public const string STYLE_ID = "StyleId";
		public const string DISPLAY_NO_ANSWER = "DisplayNoAnswer";
        public const string NO_ANSWER_LABEL = "NoAnswerLabel";
        public const string NO_ANSWER_VALUE = "NoAnswerValue";
        public const string SELECT_VALUE_LABEL = "SelectValueLabel";

		// Slider

		public const string CURSOR_POSITION = "CursorPosition";
		/// <summary>
		/// "Left" and "Right" equal SHOW_CURRENT_VALUE_LEFT and _RIGHT, so the value alone does not
		/// tell the two settings apart.
		/// </summary>
		public const string CURSOR_POSITION_LEFT = "Left";
		public const string CURSOR_POSITION_MIDDLE = "Middle";
		public const string CURSOR_POSITION_RIGHT = "Right";
		public const string CURSOR_POSITION_HIDDEN = "Hidden";
		/// <summary>
		/// A key of its own, separate from the "Hidden" text held by CURSOR_POSITION_HIDDEN.
		/// </summary>
		public const string HIDE_CURSOR = "HideCursor";

		public const string STEP_VALUE = "StepValue";
		public const string DISPLAY_TICKS = "DisplayTicks";
		public const string TICKS_INTERVAL = "TicksInterval";

		// Carrousel
		public const string CARD_SETTINGS = "CardSettings";
		public const string CARD_LABELS = "CardLabels";
		public const string CARD_GROUP_LABELS = "CardGroupLabels";
		public const string CHOICE_COLOR = "ChoiceColor";
		public const string CARD_COLOR = "CardColor";
		public const string STACK_CARDS = "StackCards";
		public const string CARROUSEL_CHOICE_LIST_ANSWER_TYPE = "CarrouselChoiceListAnswerType";

		// Drag Drop Ranking
		public const string AREA_SETTINGS = "AreaSettings";
		public const string HIGHLIGHT_COLOR = "HighlightColor";
		public const string HIGHLIGHT_OPACITY = "HighlightOpacity";
		
		// Choice Grid
		public const string REPEAT_HEADERS = "RepeatHeader";

		public const string COLUMN_ELIMINATION_IF_ANSWERED = "ColumnEliminationIfVariablesAnswered";
		public const string COLUMN_ELIMINATION_IF_NOT_ANSWERED = "ColumnEliminationIfVariablesNotAnswered";
		public const string COLUMN_ELIMINATION_EXCLUDED = "ColumnEliminationExcluded";

		public const string ROW_ELIMINATION_IF_ANSWERED = "RowEliminationIfVariablesAnswered";
		public const string ROW_ELIMINATION_IF_NOT_ANSWERED = "RowEliminationIfVariablesNotAnswered";
		public const string ROW_ELIMINATION_EXCLUDED = "RowEliminationExcluded";
		public const string COLUMN_SETTINGS = "ColumnSettings";
		public const string COLUMN_TRANSLATABLE_SETTINGS = "ColumnTranslatableSettings";
		public const string ROW_SETTINGS = "RowSettings";
		public const string ROW_TRANSLATABLE_SETTINGS = "RowTranslatableSettings";
		public const string CELL_SETTINGS = "CellSettings";
		/// <summary>
		/// The stored text is "NumberOfRowPerPage", so code reading data must use it verbatim.
		/// </summary>
		public const string ROWS_PER_PAGE = "NumberOfRowPerPage";

		/// <summary>
		/// A key separate from ROW_RANDOMIZATION_PATTERN; the two are different strings.
		/// </summary>
		public const string ROW_RANDOMIZATION = "RowRandomization";
		public const string ROW_RANDOMIZATION_PATTERN = "RowRandomizationPattern";
		public const string ROW_RANDOMIZATION_GROUP_COUNT = "RowRandomizationGroupCount";
		public const string ROW_RANDOMIZATION_GROUP_PATTERN = "RowRandomizationGroupPattern";
        public const string ROW_RANDOMIZATION_SYNCHRONIZED_QUESTION_ID = "RowRandomizationSyncQuestionId";

		public const string COLUMN_RANDOMIZATION_PATTERN = "ColumnRandomizationPattern";
		public const string COLUMN_RANDOMIZATION_GROUP_COUNT = "ColumnRandomizationGroupCount";
		public const string COLUMN_RANDOMIZATION_GROUP_PATTERN = "ColumnRandomizationGroupPattern";
        public const string COLUMN_RANDOMIZATION_SYNCHRONIZED_QUESTION_ID = "ColumnRandomizationSyncQuestionId";

		public const string INVERSE_RENDERING = "InverseRendering";
        public const string ENABLE_AXIS_HIGHLIGHTING = "EnableAxisHighlighting";
        public const string ENABLE_AXIS_SELECTION = "EnableAxisSelection";
		public const string GRID_DEFAULT_COLUMNS_WIDTH = "DefaultColumnsWidth";
		public const string GRID_FIRST_COLUMN_WIDTH = "FirstColumnWidth";
		/// <summary>
		/// Short, unprefixed values ("Position", "HideIf"); no other constant in the class uses the
		/// same text.
		/// </summary>
		public const string GRID_AXIS_POSITION = "Position";
		public const string GRID_AXIS_HIDEIF = "HideIf";
		/// <summary>
		/// GRID_ROW_OPENEND and GRID_CHOICE_OPENEND both hold "OpenEnd", so in one string-keyed
		/// collection they name the same key.
		/// </summary>
		public const string GRID_ROW_OPENEND = "OpenEnd";
        public const string GRID_CHOICE_OPENEND = "OpenEnd";
        public const string GRID_AXIS_TRANSLATABLE_SETTINGS = "AxisTranslatableSettings";
		public const string GRID_ROW_OPENEND_LABEL = "OpenEndRowLabel";
        /// <summary>
        /// The value is "WebColor", distinct from COLOR's "Color" and CHOICE_COLOR's "ChoiceColor".
        /// </summary>
        public const string GRID_CELL_BACKGROUND_COLOR = "WebColor";
        public const string GRID_ROW_TYPE = "RowType";
        public const string GRID_ROW_VARIABLE_IDS = "VariableIds";
        public const string GRID_ROW_VARIABLE_NAMES = "VariableNames";
        public const string GRID_ROW_VARIABLE_HIDEIFS = "VariableHideIfs";
        public const string GRID_ROW_LABELS = "Labels";
        public const string GRID_ROW_MERGE_CELLS = "MergeCells";
        public const string GRID_ROW_MERGE_LEFT_LABEL = "MergeLeftLabel";
		public const string GRID_ROW_MERGE_RIGHT_LABEL = "MergeRightLabel";
		public const string GRID_ROW_USE_CHOICE_TEXTS = "UseChoiceTexts";
        public const string GRID_COLUMN_OPENEND_LABEL = "OpenEndColumnLabel";
        public const string GRID_COLUMN_TYPE = "ColumnType";
        public const string GRID_COLUMN_WIDTH = "Width";
        public const string GRID_COLUMN_TYPE_SETTINGS = "TypeSettings";

		// Data Response
		public const string COLUMN_NAMES = "ColumnNames";
		public const string ROW_LEFT_LABELS = "RowLeftLabels";
		public const string ROW_RIGHT_LABELS = "RowRightLabels";

		//hybrid
		public const string ROW_LEFT_LABELS_HEADER = "RowLeftLabelsHeader";
		public const string CHOICE_ROW_LEFT_LABELS_HEADER = "ChoiceRowLeftLabelsHeader";

        public const string GRID_RANDOMIZATION_DISABLED = "RandomizationDisabled";
        public const string DISABLE_AUTO_COLLAPSE = "DisableAutoCollapse";
        /// <summary>
        /// Values end in "NotFulfilledMessage", not the field names' "INVALID" wording.
        /// </summary>
        public const string MSG_INVALID_LOWER_BOUND = "LowerBoundNotFulfilledMessage";
        public const string MSG_INVALID_UPPER_BOUND = "UpperBoundNotFulfilledMessage";
        /// <summary>
        /// The value has no "Left", just "TotalRowLabel".
        /// </summary>
        public const string TOTAL_ROW_LEFT_LABEL = "TotalRowLabel"; 
		/// <summary>
		/// The second int constant; like DEFAULT_MAXIMUM_LENGTH it is only declared here, and
		/// applying it is left to callers.
		/// </summary>
		public const int DEFAULT_MAXIMUM_HIGHLIGHT_CHOICES = 200;


		// Text-Highlighter
		public const string EXCLUDE_STOPWORDS = "ExcludeStopWords";
		public const string MAKE_COMMENTS_MANDATORY = "MakeCommentsMandatory";
		public const string HIGHLIGHTS_REQUIRED = "HighlightsRequired";
		/// <summary>
		/// The value drops "Is" ("Highlightable"), whereas IS_GROUP keeps it ("IsGroup").
		/// </summary>
		public const string IS_HIGHLIGHTABLE = "Highlightable";
		public const string IS_GROUP = "IsGroup";
		public const string HIGHLIGHT_FORMAT = "HighlightFormat";
		public const string RESPONSE_POP_UP_TITLE = "ResponsePopUpTitle";
		public const string RESPONSE_POP_UP_TEXT = "ResponsePopUpText";
		public const string RESPONSE_POP_UP_DELETE = "ResponsePopUpDelete";

		// Question Types
		public const string QUESTION_TYPE_GROUP_TEXT = "TextTypes";
		public const string QUESTION_TYPE_GROUP_CHOICE = "ChoiceTypes";
		public const string QUESTION_TYPE_GROUP_GRID = "GridTypes";
		public const string QUESTION_TYPE_GROUP_ADVANCED = "AdvancedTypes";
		public const string QUESTION_TYPE_GROUP_SYSTEM = "SystemTypes";
		public const string QUESTION_TYPE_AUTO_COMPLETE = "AutoComplete";
		public const string QUESTION_TYPE_CHECK_BOX = "CheckBox";
		public const string QUESTION_TYPE_DROP_DOWN = "DropDownList";
		public const string QUESTION_TYPE_IMAGE_SELECTOR = "ImageSelector";
		public const string QUESTION_TYPE_IMAGE_AREA_SELECTOR = "ImageAreaSelector";
		public const string QUESTION_TYPE_RADIO_BUTTON = "RadioButton";
		public const string QUESTION_TYPE_SLIDER = "Slider";
		/// <summary>
		/// These five values add "Answer" ("DateTimeAnswer", "EmailAddressAnswer" and so on), which
		/// the field names leave out.
		/// </summary>
		public const string QUESTION_TYPE_DATE_TIME = "DateTimeAnswer";
		public const string QUESTION_TYPE_EMAIL = "EmailAddressAnswer";
		public const string QUESTION_TYPE_NUMERIC = "NumericAnswer";
		public const string QUESTION_TYPE_OPEN_END = "OpenEndAnswer";
		public const string QUESTION_TYPE_TEXT = "TextAnswer";
		public const string QUESTION_TYPE_TEXTHIGHLIGHTER = "TextHighlighter";
		public const string QUESTION_TYPE_HEATMAP = "HeatMap";
		public const string QUESTION_TYPE_SECUREDTEMPORARYVARIABLE = "SecuredTemporaryVariable";
		public const string QUESTION_TYPE_CARROUSEL = "Carrousel";
	 	public const string QUESTION_TYPE_CARD_SORT = "CardSort";		
		public const string QUESTION_TYPE_CUSTOM = "CustomQuestion";
		public const string QUESTION_TYPE_DRAG_DROP_RANKING = "DragDropRanking";
		public const string QUESTION_TYPE_DRILLDOWN = "DrillDown";
		public const string QUESTION_TYPE_IMAGE_AREA_EVALUATOR = "ImageAreaEvaluator";
		public const string QUESTION_TYPE_LOOKUP_TABLE = "LookupTable";
		public const string QUESTION_TYPE_FILE_UPLOAD = "FileUpload";
		public const string QUESTION_TYPE_SIGNATURE = "Signature";
		public const string QUESTION_TYPE_CHOICE_GRID = "ChoiceGrid";
		public const string QUESTION_TYPE_HYBRID_GRID = "HybridGrid";
		public const string QUESTION_TYPE_IMAGE_CHOICE_GRID = "ImageChoiceGrid";
		public const string QUESTION_TYPE_NET_PROMOTER = "NetPromoter";
		public const string QUESTION_TYPE_NUMERIC_RANKING = "NumericRanking";
		public const string QUESTION_TYPE_STAR_RATING_GRID = "StarRatingGrid";
		/// <summary>
		/// The value "RunningTotal" shares no word with the field name.
		/// </summary>
		public const string QUESTION_TYPE_TOTAL_GRID = "RunningTotal";
		public const string QUESTION_TYPE_DESCRIPTION = "Description";
		public const string QUESTION_TYPE_RESPONDENT_EMAIL = "RespondentEmail";
		public const string QUESTION_TYPE_RESPONDENT_LANGUAGE = "RespondentLanguage";
		public const string QUESTION_TYPE_RESPONDENT_METADATA = "RespondentMetaData";
		public const string QUESTION_TYPE_RESPONDENT_PHONE = "RespondentPhone";
		public const string QUESTION_TYPE_RESPONDENT_TIMEZONE = "RespondentTimeZone";
		public const string QUESTION_TYPE_TIMER = "Timer";

		public const string DISABLE_COLUMNS = "DisableColumns";

		// ImageSelector
		public const string SELECTED_IMAGE_URL = "SelectedImageUrl";
		public const string HIGHLIGHTED_IMAGE_URL = "HighlightedImageUrl";

		// StarRatingGrid
		public const string STAR_CLEAR_RATING_IMAGE_URL = "ClearRatingUrl";
        public const string STAR_CLEAR_RATING_HOVER_IMAGE_URL = "ClearRatingHoverImageUrl";
        public const string STAR_SPLIT_PARTS = "SplitStarIn";

		// AutoComplete
		public const string CONTROL_TYPE = "ControlType";
		/// <summary>
		/// Both control type values equal QUESTION_TYPE_RADIO_BUTTON and QUESTION_TYPE_DROP_DOWN,
		/// so a value match cannot tell a control type from a question type.
		/// </summary>
		public const string CONTROL_TYPE_RADIO_BUTTON = "RadioButton";
		public const string CONTROL_TYPE_DROP_DOWN = "DropDownList";
		public const string INVALID_AS_OPENEND = "InvalidAsOpenEnd";
		public const string SEARCH_OPTION = "SearchOption";
		public const string SHOW_DROP_DOWN = "ShowDropDown";
		public const string MIN_SEARCH_LENGTH = "MinSearchLength";
		public const string MAX_RESULTS = "MaxResults";

		// Logic
		public const string BLOCK = "Block";
		public const string BLOCK_ID = "BlockId";
		public const string DATA_NAME = "DataName";
		public const string JSON_DEFINITION = "JSONDefinition";
		public const string JSON_RESULTMAPPING = "ResultMapping";
		public const string QUESTION = "Question";
		public const string VALUE = "Value";
		public const string VALUE_TYPE = "ValueType";
		/// <summary>
		/// From here to TARGETVARIABLE_ID each key is paired with one whose value adds "Id", as
		/// "InputVariable" and "InputVariableId".
		/// </summary>
		public const string VARIABLE = "Variable";
		public const string VARIABLE_ID = "VariableId";
		public const string ACTIONRESULTVARIABLE = "ActionResultVariable";
		public const string ACTIONRESULTVARIABLE_ID = "ActionResultVariableId";
		public const string REQUESTSTATUSCODEVARIABLE = "RequestStatusCodeVariable";
		public const string REQUESTSTATUSCODEVARIABLE_ID = "RequestStatusCodeVariableId";
		public const string REQUESTRESPONSEVARIABLE = "RequestResponseVariable";
		public const string REQUESTRESPONSEVARIABLE_ID = "RequestResponseVariableId";
		public const string REQUESTDURATIONVARIABLE = "RequestDurationVariable";
		public const string REQUESTDURATIONVARIABLE_ID = "RequestDurationVariableId";
		public const string INPUTVARIABLE = "InputVariable";
		public const string INPUTVARIABLE_ID = "InputVariableId";
		public const string TARGETVARIABLE = "TargetVariable";
		public const string TARGETVARIABLE_ID = "TargetVariableId";
		public const string DATAFIELDNAME = "DataFieldName";

	 	public const string SELECTION_COUNT = "SelectionCount";
        /// <summary>
        /// Same "Value" text as VALUE above, so both names address one key.
        /// </summary>
        public const string SELECTION_VALUE = "Value";
        public const string SELECTION_INCLUSION_FORMULA = "InclusionFormula";
        public const string SELECTION_PRIORITY = "Priority";
        public const string SELECTION_SCORE_FORMULA = "ScoreFormula";
        public const string SELECTION_VARIABLE_NAME = "VariableName";
        public const string SELECTION_MENTION = "Mention";

		/// <summary>
		/// Same "VariableName" text as SELECTION_VARIABLE_NAME.
		/// </summary>
		public const string EXECUTESQL_VARIABLE = "VariableName";
		public const string PEN_COLOR = "PenColor";

		// Signature  
		public const string NAME = "Name";
		public const string TEXT = "Text";

		public const string CHOICE_LIST_COLOR = "ChoiceListColor";
		public const string ANSWER_LIST_COLOR = "AnswerListColor";
		public const string LABELS_HEADER = "LabelsHeader";
		public const string ANSWERS_HEADER = "AnswersHeader";
		public const string LABELS_POSITION = "LabelsPosition";

		public const string MAX_FILE_SIZE = "MaxFileSize";
		public const string ACCEPTED_FILE_TYPES = "AcceptedFileTypes";


		//Net Promoter
		public const string PROMOTERS = "Promoters";
		public const string DETRACTORS = "Detractors";
		/// <summary>
		/// From here through DetractorsVariable the field names are written in the same PascalCase
		/// as their values, unlike the upper-case names elsewhere.
		/// </summary>
		public const string HasFeedbackQuestion = "HasFeedbackQuestion";

		public const string HasTextAndSentimentAnalysis = "HasTextAndSentimentAnalysis";
        public const string HasMSA = "HasMSA";
		public const string HasSentimentAnalysis = "HasSentimentAnalysis";
		public const string HasTopicAnalysis = "HasTopicAnalysis";

		/// <summary>
		/// Nothing in this class reads this key; IsFeedbackAnswerRequired tests a string value and
		/// takes no key.
		/// </summary>
		public const string FeedbackAnswerRequired = "FeedbackAnswerRequired";
        public const string HasDefaultFollowUpQuestion = "HasDefaultFollowUpQuestion";
		public const string HasCustomUpQuestion = "HasCustomUpQuestion";
        public const string DefaultFeedbackQuestion = "DefaultFeedbackQuestion";
		public const string PromotersFeedbackQuestion = "PromotersFeedbackQuestion";
		public const string PassivesFeedbackQuestion = "PassivesFeedbackQuestion";
        public const string DetractorsFeedbackQuestion = "DetractorsFeedbackQuestion";

		public const string AnswerRequiredPromoters = "AnswerRequiredPromoters";
		public const string AnswerRequiredPassives = "AnswerRequiredPassives";
		public const string AnswerRequiredDetractors = "AnswerRequiredDetractors";

		public const string FeedbackVariable = "FeedbackVariable";
        public const string PromotersVariable = "PromotersVariable";
		public const string PassivesVariable = "PassivesVariable";
		public const string DetractorsVariable = "DetractorsVariable";

		// Timer
		public const string SHOW = "Show";
		public const string LOCATION = "Location";
		public const string LABEL = "Label";
		public const string FIRST_CLICK_VARIABLE_NAME = "FirstClickVariableName";
		public const string LAST_CLICK_VARIABLE_NAME = "LastClickVariableName";
		public const string CLICK_COUNT_VARIABLE_NAME = "ClickCountVariableName";
		public const string TOTAL_TIME_VARIABLE_NAME = "TotalTimeVariableName";
		public const string SECOND_TO_ACTION = "SecondToAction";
		public const string ACTION = "Action";
		public const string ACTION_MESSAGE = "ActionMessage";
		public const string TERMINATE_SURVEY_ACTION = "TerminateSurveyAction";
		public const string TERMINATE_SURVEY_ACTION_DISPOSITION ="TerminateSurveyActionDisposition";
		public const string TERMINATE_SURVEY_ACTION_MESSAGE ="TerminateSurveyActionMessage";
        /// <summary>
        /// The value ends in upper-case "URL", unlike "ImageUrl"; that casing is part of the value.
        /// </summary>
        public const string TERMINATE_SURVEY_ACTION_URL = "TerminateSurveyActionURL";

		public const string THEME_TEXT_FILE_UPLOAD_CLEAR = "FileUploadClear";
		/// <summary>
		/// Values drop the THEME_TEXT prefix; "AutoCompleteMaxResults" differs from MAX_RESULTS
		/// only by its "AutoComplete" part.
		/// </summary>
		public const string THEME_TEXT_AUTO_COMPLETE_MAX_RESULTS = "AutoCompleteMaxResults";
	}
}
