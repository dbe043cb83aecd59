namespace Evsano.API.Enums
{
    public enum ThemeDefaultTextItem : byte
    {
        /// <summary>
        /// The values 0 to 60 are per-page elements, and each button groups text, tooltip and
        /// image.
        /// </summary>
        BackButton = 0,
        BackTooltip = 1,
        BackButtonImage = 2,
        NextButton = 3,
        NextTooltip = 4,
        NextButtonImage = 5,
        QuitButton = 6,
        QuitTooltip = 7,
        QuitButtonImage = 8,
        SubmitButton = 9,
        SubmitTooltip = 10,
        SubmitButtonImage = 11,
        Progress = 12,
        PageHeader = 13,
        PageFooter = 14,
        SurveyTitle = 15,
        DropdownEmptyAnswer = 16,
        ErrorMessageImage = 17,
        PageBackground = 18,
        QuestionBlock = 19,
        RadioButtonImage = 20,
        RadioButtonSelectedImage = 21,
        CheckBoxImage = 22,
        CheckBoxSelectedImage = 23,
        QuestionBackground = 24,
        StarRatingImage = 25,
        StarRatingSelectedImage = 26,
        StarRatingHighlightedImage = 27,
        StarRatingClearRating = 28,
        StarRatingClearRatingHoverImage = 29,
        /// <summary>
        /// The hover images come after the other items, not next to their own buttons.
        /// </summary>
        BackButtonHoverImage = 30,
        NextButtonHoverImage = 31,
        QuitButtonHoverImage = 32,
        SubmitButtonHoverImage = 33,
        QuestionTextBackgroundImage = 34,
        ProgressBackgroundImage = 35,
        SliderNoAnswer = 36,
        LanguageSelector = 37,
        AutoCompleteMaxResults = 38,
        FileUploadClear = 39,
        BodyImage = 40,
        ClearButton = 41,
        ClearTooltip = 42,
        ClearButtonImage = 43,
        ClearButtonHoverImage = 44,
        TerminateButton = 45,
        TerminateTooltip = 46,
        TerminateButtonImage = 47,
        TerminateButtonHoverImage = 48,
        QuestionClearButton = 49,
        QuestionClearTooltip = 50,
        QuestionClearButtonImage = 51,
        QuestionClearButtonHoverImage = 52,
        PageHeaderMobile = 53,
        PageFooterMobile = 54,
        PrintResponsesButton = 55,
        Logo = 56,
        BrowseFiles = 57,
        DragDropFiles = 58,
        AcknowledgementButton = 59,
        SkipLink = 60,

        /// <summary>
        /// Navigation bar items start at 200 so that per-page items can grow up to 199.
        /// </summary>
        NavigationBarTopBackButton = 200,
        NavigationBarTopBackTooltip = 201,
        NavigationBarTopBackButtonImage = 202,
        NavigationBarTopNextButton = 203,
        NavigationBarTopNextTooltip = 204,
        NavigationBarTopNextButtonImage = 205,
        NavigationBarTopQuitButton = 206,
        NavigationBarTopQuitTooltip = 207,
        NavigationBarTopQuitButtonImage = 208,
        NavigationBarTopClearButton = 209,
        NavigationBarTopClearTooltip = 210,
        NavigationBarTopClearButtonImage = 211,
        NavigationBarTopTerminateButton = 212,
        NavigationBarTopTerminateTooltip = 213,
        NavigationBarTopTerminateButtonImage = 214,
        /// <summary>
        /// The bottom bar repeats the top bar with an offset of 15 (200 becomes 215).
        /// </summary>
        NavigationBarBottomBackButton = 215,
        NavigationBarBottomBackTooltip = 216,
        NavigationBarBottomBackButtonImage = 217,
        NavigationBarBottomNextButton = 218,
        NavigationBarBottomNextTooltip = 219,
        NavigationBarBottomNextButtonImage = 220,
        NavigationBarBottomQuitButton = 221,
        NavigationBarBottomQuitTooltip = 222,
        NavigationBarBottomQuitButtonImage = 223,
        NavigationBarBottomClearButton = 224,
        NavigationBarBottomClearTooltip = 225,
        NavigationBarBottomClearButtonImage = 226,
        NavigationBarBottomTerminateButton = 227,
        NavigationBarBottomTerminateTooltip = 228,
        NavigationBarBottomTerminateButtonImage = 229,
        /// <summary>
        /// The byte type caps this enum at 255.
        /// </summary>
        SeparatorImage = 230,
        CustomInput = 231
    }
}
