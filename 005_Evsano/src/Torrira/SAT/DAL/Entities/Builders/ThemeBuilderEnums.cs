using Evsano.API.Enums;

namespace Torrira.SAT.DAL.Entities.Builders
{
    /// <summary>
    /// The theme elements that ThemeBuilder styles, under the names it uses. Those that the theme
    /// model knows keep its ThemeElementType value; the others take the values after it, up to 255 (the stored type is a byte).
    /// </summary>
    public enum ThemeElementTypeEnum
    {
        BackButtonOn = 224,
        BackButtonDisplayPosition = 225,
        NextButtonOn = 226,
        NextButtonDisplayPosition = 227,
        QuitButtonOff = 228,
        ButtonBorder = 229,
        ButtonSpacing = 230,
        ButtonMarginVertical = 231,
        ButtonMarginHorizontal = 232,
        QuestionLabelNumber = 233,
        QuestionLabelText = 234,
        ProgressBar = ThemeElementType.ProgressBar,
        ProgressBarSection = 235,
        ProgressBarSectionLabel = 236,
        QuestionDisplay = 237,
        QuestionMinHeight = 238,
        QuestionArea = 239,
        QuestionBlock = ThemeElementType.QuestionBlock,
        QuestionBlockQuestionText = 240,
        QuestionBlockQuestionInstructionText = 241,
        QuestionNameDisplay = 242,
        PageHeader = ThemeElementType.PageHeader,
        PageTitle = ThemeElementType.PageTitle,
        PageTitleText = 243,
        Background = 244,
        ProgressBarLabel = 245,
        ProgressBarPercentage = 246,
        QuestionBlockBorder = 247,
        QuestionBlockQuestionBorder = 248,
        QuestionBlockQuestionBackground = 249,
        QuestionBlockAnswerBackground = 250,
        QuestionRightClickOption = 251,
        QuestionRightClickOptionHover = 252,
        QuestionRightClickCommentOption = 253,
        QuestionRightClickCommentTitle = 254,
        QuestionHighlightOption = 255
    }

    /// <summary>
    /// The default theme texts (button images, header) that ThemeBuilder fills, under the names it
    /// uses, as the theme model's ThemeDefaultTextItem. The two without one there match no default text.
    /// </summary>
    public enum ThemeDefaultTextQuestionEnum
    {
        BACKIMAGE = ThemeDefaultTextItem.BackButtonImage,
        BACKIMAGE_ON = ThemeDefaultTextItem.BackButtonHoverImage,
        NEXTIMAGE = ThemeDefaultTextItem.NextButtonImage,
        NEXTIMAGE_ON = ThemeDefaultTextItem.NextButtonHoverImage,
        QUITIMAGE = ThemeDefaultTextItem.QuitButtonImage,
        QUITIMAGE_ON = ThemeDefaultTextItem.QuitButtonHoverImage,
        EXITSURVEYIMAGE = ThemeDefaultTextItem.TerminateButtonImage,
        EXITSURVEYIMAGE_ON = ThemeDefaultTextItem.TerminateButtonHoverImage,
        RESETRESIDENTSIMAGE = ThemeDefaultTextItem.ClearButtonImage,
        RESETRESIDENTSIMAGE_ON = ThemeDefaultTextItem.ClearButtonHoverImage,
        RATINGIMAGE = ThemeDefaultTextItem.StarRatingImage,
        RATINGIMAGE_ON = ThemeDefaultTextItem.StarRatingSelectedImage,
        RATINGIMAGE_MOUSEOVER = ThemeDefaultTextItem.StarRatingHighlightedImage,
        PAGEHEADER_HTML = ThemeDefaultTextItem.PageHeader,
        PAGEHEADER_HTML_ON = 200,
        SELECTARROW_IMG = 201
    }
}
