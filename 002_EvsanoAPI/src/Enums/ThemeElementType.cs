/*
 * Theme element identifiers stored in one byte, so every value must stay within 0 to 255, and no
 * member is 0. The first run is a chain in which each member is the previous one plus one, from
 * PageHeader at 1 to PrintResponsesButton at 74. Later groups take explicit values: edit variants
 * between 116 and 168, a block from 201 to 255, and 75 to 89 continuing from the end of the chain.
 */
namespace Evsano.API.Enums
{
	public enum ThemeElementType : byte
	{
		PageHeader = 1,
		/// <summary>
		/// PageFooter = PageHeader + 1 gives 2. The chain keeps counting this way, so QuestionName
		/// is 6, QuestionBackground 23 and ChoiceList 68.
		/// </summary>
		PageFooter = PageHeader + 1,
		PageTitle = PageFooter + 1,
		ProgressBar = PageTitle + 1,
		ProgressBarBar = ProgressBar + 1,
		QuestionName = ProgressBarBar + 1,
		QuestionText = QuestionName + 1,
		BackButton = QuestionText + 1,
		NextButton = BackButton + 1,
		QuitButton = NextButton + 1,
		RadioButton = QuitButton + 1,
		CheckBox = RadioButton + 1,
		EditBox = CheckBox + 1,
		DropDown = EditBox + 1,
		TextArea = DropDown + 1,
		ErrorMessage = TextArea + 1,
		Grid = ErrorMessage + 1,
		GridColumnHeader = Grid + 1,
		GridRowHeader = GridColumnHeader + 1,
		GridRow = GridRowHeader + 1,
		GridAlternateRow = GridRow + 1,
		SurveyShortcuts = GridAlternateRow + 1,
		QuestionBackground = SurveyShortcuts + 1,
		QuestionBlock = QuestionBackground + 1,
		PageBackground = QuestionBlock + 1,
		PageSetup = PageBackground + 1,
		ChoiceText = PageSetup + 1,
		ProgressBarBackground = ChoiceText + 1,
		ProgressBarContainer = ProgressBarBackground + 1,
		NavigationBackButton = ProgressBarContainer + 1,
		NavigationQuitButton = NavigationBackButton + 1,
		NavigationNextButton = NavigationQuitButton + 1,
		GridHighlightedAxis = NavigationNextButton + 1,
		GridSelectedAxis = GridHighlightedAxis + 1,
		SelectedImageChoice = GridSelectedAxis + 1,
		HighlightedImageChoice = SelectedImageChoice + 1,
		SelectedImageArea = HighlightedImageChoice + 1,
		HighlightedImageArea = SelectedImageArea + 1,
		AdvancedSettings = HighlightedImageArea + 1,
		StarRating = AdvancedSettings + 1,
		QuestionTextContainer = StarRating + 1,
		QuestionNameContainer = QuestionTextContainer + 1,
		ErrorMessageContainer = QuestionNameContainer + 1,
		ChoiceTextHover = ErrorMessageContainer + 1,
		QuestionContent = ChoiceTextHover + 1,
		NavigationBar = QuestionContent + 1,
		NavigationBarContainer = NavigationBar + 1,
		ChoiceImage = NavigationBarContainer + 1,
		ImageMapImage = ChoiceImage + 1,
		PageContent = ImageMapImage + 1,
		PageContentContainer = PageContent + 1,
		LanguageSelector = PageContentContainer + 1,
		CardSort = LanguageSelector + 1,
		Bucket = CardSort + 1,
		Card = Bucket + 1,
		DragDropRanking = Card + 1,
		DragDropItem = DragDropRanking + 1,
		DragDropChoiceList = DragDropItem + 1,
		DragDropAnswerList = DragDropChoiceList + 1,
		LookupTable = DragDropAnswerList + 1,
		LookupTableColumnHeader = LookupTable + 1,
		LookupTableRow = LookupTableColumnHeader + 1,
		LookupTableAlternateRow = LookupTableRow + 1,
		LookupTableHighlightedAxis = LookupTableAlternateRow + 1,
		LookupTableSelectedAxis = LookupTableHighlightedAxis + 1,
		LookupTableItem = LookupTableSelectedAxis + 1,
		Body = LookupTableItem + 1,
		ChoiceList = Body + 1,
		ClearButton = ChoiceList + 1,
		TerminateButton = ClearButton + 1,
		QuestionClearButton = TerminateButton + 1,
		PageHeaderMobile = QuestionClearButton + 1,
		PageFooterMobile = PageHeaderMobile + 1,
		/// <summary>
		/// PrintResponsesButton ends the chain at 74. A member appended to the chain would get 75,
		/// which SocialsButton already holds, and C# accepts such a duplicate without error.
		/// </summary>
		PrintResponsesButton = PageFooterMobile + 1,

		QuestionNameEdit = 116,
		QuestionTextEdit = 117,
		/// <summary>
		/// QuestionBackgroundEdit, QuestionBlockEdit and ChoiceListEdit are their base members plus
		/// 100: 23 becomes 123, 24 becomes 124 and 68 becomes 168.
		/// </summary>
		QuestionBackgroundEdit = 123,
		QuestionBlockEdit = 124,
		ChoiceListEdit = 168,

		/// <summary>
		/// The block from ShortLabel at 201 counts up one by one to Selection at 255, the byte
		/// maximum, so a value above it would not compile.
		/// </summary>
		ShortLabel = 201,
		RecallText = 202,
		ScreenText = 203,
		MessageText = 204,
		NavigationBarTop = 205,
		NavigationBarTopContainer = 206,
		NavigationBarBottom = 207,
		NavigationBarBottomContainer = 208,
		Separator = 209,
		FrameLeft = 210,
		FrameTop = 211,
		FrameRight = 212,
		FrameBottom = 213,
		FrameSet = 214,

		ChoiceContainer = 215,
		ChoiceHeader = 216,
		CustomInput = 217,
		RadioCheckboxRow = 218,
		RadioCheckboxAlternateRow = 219,
		ProgressBarSideContainer = 220,
		NavigationTopButton = 221,
		NavigationBottomButton = 222,
		DefaultQuestionText = 223,
		CheckBoxSelected = 224,
		DataTablesFooter = 225,
		DataTablesHeader = 226,
		DataTablesReadOnly = 227,
		DataTablesRequired = 228,
		DataTablesTitle = 229,
		DataTablesValidationError = 230,
		DateTime = 231,
		DragAndDrop = 232,
		DragAndDropListBackSide = 233,
		DragAndDropOptionBucket = 234,
		HighlightedOption = 235,
		ListBox = 236,
		ListDivider = 237,
		MultiRowOption = 238,
		NotTableCaption = 239,
		NotTableColumnHeading = 240,
		NotTableFooter = 241,
		NotTableHeader = 242,
		NotTableRowHeading = 243,
		Numeric = 244,
		OptionHighlight = 245,
		PageLoadSelectLanguageConfirmOkButton = 246,
		PageMessageDisplay = 247,
		PageText = 248,
		PageTextPopup = 249,
		QuestionBlockBackground = 250,
		QuestionErrorMessage = 251,
		QuestionTextContainerBackground = 252,
		RadioButtonSelected = 253,
		RadioButtonUnselected = 254,
		Selection = 255,
		/// <summary>
		/// SocialsButton resumes at 75, right after the last value of the chain, and the members
		/// that follow count up to 89.
		/// </summary>
		SocialsButton = 75,
		StandardListBorder = 76,
		StarRatingTextInputBackground = 77,
		StarRatingTextInputLarge = 78,
		StarSliderTextAreaScrollBar = 79,
		SummaryGridScroller = 80,
		TableBorder = 81,
		TextInput = 82,
		TopTexts = 83,
		// Elements the portal's theme converter names for settings and texts that no element of this version holds (new
		// values): the start text, the page logo, the custom head, theme-wide settings (Default) and other texts (SURVEY).
		Start = 84,
		PageLogo = 85,
		Head = 86,
		Default = 87,
		SURVEY = 88,

		/// <summary>
		/// The space of the print responses button, whose editor (PrintResponsesButtonEditorModel) the look and feel
		/// editor opens for it; no other member of this version names it.
		/// </summary>
		PrintResponsesButton_Space = 89,
	}
}
