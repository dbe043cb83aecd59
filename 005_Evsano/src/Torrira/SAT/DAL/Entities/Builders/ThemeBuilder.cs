/*
 * Fills a Theme handed to the OnEntityCreated hook with a fixed default look. It sets display
 * flags and layout codes, appends a long list of element-level style rows, and adds text entries
 * pointing at default button images and header markup. The constructor passes its unit of work to
 * the EntityBuilder base and keeps a language string in a field. The hook works in one pass:
 * scalar properties first, then ThemeElementProperty rows, then a single read of all
 * ThemeDefaultText rows followed by one ThemeText per default item. Every ThemeText the hook
 * creates carries the constructor's language, so one builder instance produces themes for that
 * language only.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using System.Linq;

namespace Torrira.SAT.DAL.Entities.Builders
{
    /// <summary>
    /// Typed against ITheme and the concrete Theme; the override below receives the concrete Theme
    /// and appends directly to its ThemeElementProperties and ThemeTexts collections.
    /// </summary>
    public class ThemeBuilder : EntityBuilder<ITheme, Theme>
    {
        /// <summary>
        /// Language stamped onto every ThemeText created in OnEntityCreated; it is assigned only in
        /// the constructor and not changed elsewhere in this class, so all themes built by one
        /// instance share it.
        /// </summary>
        private string Language;

        /// <summary>
        /// The unit of work is passed to the base class; OnEntityCreated later reads the inherited
        /// unitOfWork member to load the ThemeDefaultText rows it links each text to.
        /// </summary>
        public ThemeBuilder(IUnitOfWork _unitOfWork, string language)
            : base(_unitOfWork)
        {
            // Stored as given with no check, so a null value reaches each ThemeText.Language
            // unchanged.
            Language = language;
        }

        /// <summary>
        /// Mutates the given Theme in place and returns nothing. Collections are only appended to,
        /// never cleared or searched for existing entries, so running this twice on the same entity
        /// adds every style row and text a second time. Order inside is scalars, then style rows,
        /// then default-text lookups and text rows.
        /// </summary>
        public override void OnEntityCreated(Theme _entity)
        {
            // Set default values that match design
            _entity.PageTitleVisible = false;
            // Both the progress bar label and percentage are switched on; the matching
            // ProgressBarLabel and ProgressBarPercentage style rows are added further down and are
            // stored whatever these flags hold.
            _entity.ProgressBarShowLabel = true;
            _entity.ProgressBarShowPercentage = true;
            // These type fields take raw integers with no named constant here, so their meaning
            // cannot be read from this method; change them only together with the code that
            // interprets them.
            _entity.ProgressBarLocationType = 1;
            _entity.CenterQuestions = false;
            // Back, next and quit button type codes all take 2 here, while check box and radio
            // button codes take 1.
            _entity.BackButtonType = 2;
            _entity.NextButtonType = 2;
            _entity.QuitButtonType = 2;
            _entity.CheckBoxButtonType = 1;
            _entity.RadioButtonType = 1;
            _entity.BackButtonDisplayPositionType = 2;
            // Each ThemeElementProperty is an element type, name and value triple: the enum member
            // is cast to int for storage, Name is mostly a CSS property name and Value its text.
            // These three rows give the back button white, bold, 12pt text.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.BackButtonOn, Name = "color", Value = "#FFFFFF" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.BackButtonOn, Name = "font-size", Value = "12pt" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.BackButtonOn, Name = "font-weight", Value = "bold" });
            // The float none row sits beside the BackButtonDisplayPositionType code set just
            // above; both are stored and neither is derived from the other.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.BackButtonDisplayPosition, Name = "float", Value = "none" });
            _entity.NextButtonDisplayPositionType = 2;
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.NextButtonOn, Name = "color", Value = "#FFFFFF" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.NextButtonOn, Name = "font-size", Value = "12pt" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.NextButtonOn, Name = "font-weight", Value = "bold" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.NextButtonDisplayPosition, Name = "float", Value = "none" });
            // Quit button text rows are keyed to the QuitButtonOff element, and their values match
            // the back and next button rows above.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuitButtonOff, Name = "color", Value = "#FFFFFF" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuitButtonOff, Name = "font-size", Value = "12pt" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuitButtonOff, Name = "font-weight", Value = "bold" });
            // The quit button's position code is 0, where back and next both take 2.
            _entity.QuitButtonDisplayPositionType = 0;
            _entity.QuestionBgSameAsBlock = false;
            _entity.QuestionBlockBgSameAsPage = false;
            _entity.QuestionLabelVisible = true;
            _entity.QuestionNameVisible = false;
            _entity.SurveyShortcutVisible = false;
            _entity.TooltipsVisible = true;
            _entity.CustomInput = false;
            _entity.UsePageHeaderMobile = false;
            _entity.UsePageFooterMobile = false;
            _entity.PrintResponsesButtonVisible = false;
            _entity.EnableBacklink = true;

            // ButtonBorder gets both the CSS border-style and a separate borderStyleValue row
            // holding the same word. This pair recurs for every bordered element below. The two
            // are stored independently, so editing one leaves the other unchanged.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ButtonBorder, Name = "border-style", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ButtonBorder, Name = "borderStyleValue", Value = "solid" });
            // A zero border width means, under CSS, that no border is drawn even though style and
            // colour are set.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ButtonBorder, Name = "border-width", Value = "0px" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ButtonBorder, Name = "border-color", Value = "#FFFFFF" });
            // Font values keep the leading space exactly as written. The same string is repeated
            // for every Open Sans row in this method, so changing the font means editing each
            // occurrence.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ButtonSpacing, Name = "font-family", Value = " 'Open Sans', sans-serif" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ButtonSpacing, Name = "font-size", Value = "10pt" });
            // Margins are stored as bare numbers with no unit, unlike the pt font sizes and px
            // heights; every Value is kept as verbatim text.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ButtonMarginVertical, Name = "margin-top", Value = "10" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ButtonMarginHorizontal, Name = "margin-left", Value = "10" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionLabelNumber, Name = "font-family", Value = " 'Open Sans', sans-serif" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionLabelNumber, Name = "font-size", Value = "10pt" });
            // Question label text gets the colour #d9351a in bold 10pt Open Sans, the only bold
            // text row in this group.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionLabelText, Name = "color", Value = "#d9351a" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionLabelText, Name = "font-family", Value = " 'Open Sans', sans-serif" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionLabelText, Name = "font-size", Value = "10pt" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionLabelText, Name = "font-weight", Value = "bold" });
            // ProgressBar rows: border-spacing 5 is unitless, and height 22px matches the
            // ProgressBarSection height added just below.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBar, Name = "border-spacing", Value = "5" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBar, Name = "height", Value = "22px" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBar, Name = "border-collapse", Value = "collapse" });
            // The filled section uses #0E76C1 with white text; the same blue returns later for the
            // QuestionBlockBorder colour and the QuestionBlockQuestionBackground.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarSection, Name = "background-color", Value = "#0E76C1" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarSection, Name = "font-weight", Value = "normal" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarSection, Name = "font-family", Value = " 'Open Sans', sans-serif" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarSection, Name = "font-size", Value = "10pt" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarSection, Name = "height", Value = "22px" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarSection, Name = "color", Value = "#FFFFFF" });
            // Section label text is black 10pt normal-weight Open Sans, while the section itself
            // is given white text above.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarSectionLabel, Name = "font-family", Value = " 'Open Sans', sans-serif" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarSectionLabel, Name = "font-size", Value = "10pt" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarSectionLabel, Name = "font-weight", Value = "normal" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarSectionLabel, Name = "color", Value = "#000000" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionDisplay, Name = "background-color", Value = "#FFFFFF" });
            // min-height 20 and the QuestionArea width 800 are unitless. The page header HTML near
            // the end hardcodes 800px for its wrapper, so these are two separate values that
            // happen to agree.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionMinHeight, Name = "min-height", Value = "20" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionArea, Name = "width", Value = "800" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionArea, Name = "background-color", Value = "#f1f1f1" });
            // The three QuestionBlock padding rows hold one setting in two forms: paddingSize 10
            // applied to side value All yields the four-side string 10px 10px 10px 10px. Nothing
            // here keeps them in step, so change all three together.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlock, Name = "padding", Value = "10px 10px 10px 10px" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlock, Name = "paddingSize", Value = "10" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlock, Name = "paddingSideValue", Value = "All" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionText, Name = "font-family", Value = " 'Open Sans', sans-serif" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionText, Name = "font-size", Value = "10pt" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionText, Name = "color", Value = "#000000" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionInstructionText, Name = "font-family", Value = " 'Open Sans', sans-serif" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionInstructionText, Name = "font-size", Value = "10pt" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionInstructionText, Name = "color", Value = "#000000" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionInstructionText, Name = "font-weight", Value = "bold" });
            // Question names get a left text-align row even though QuestionNameVisible was set to
            // false above; style rows are added regardless of the flags.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionNameDisplay, Name = "text-align", Value = "left" });
            // Header minimum height 200, with its background anchored left bottom and repeated
            // only horizontally, per the CSS meaning of repeat-x.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageHeader, Name = "min-height", Value = "200" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageHeader, Name = "background-position", Value = "left bottom" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageHeader, Name = "background-repeat", Value = "repeat-x" });
            // PageTitle width 850 exceeds the 800 question area; the title is hidden by the
            // PageTitleVisible flag set earlier, yet its style rows are still stored.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageTitle, Name = "width", Value = "850" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageTitle, Name = "float", Value = "none" });
            // Same three-row padding pattern as QuestionBlock with size 1: 1px on All sides gives
            // 1px 1px 1px 1px.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageTitleText, Name = "padding", Value = "1px 1px 1px 1px" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageTitleText, Name = "paddingSize", Value = "1" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageTitleText, Name = "paddingSideValue", Value = "All" });
            // The title text box is 300 by 18, with the #f1f1f1 grey used for the QuestionArea
            // background and no border (width 0, style none, and borderStyleValue mirroring none).
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageTitleText, Name = "height", Value = "18" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageTitleText, Name = "width", Value = "300" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageTitleText, Name = "background-color", Value = "#f1f1f1" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageTitleText, Name = "border-width", Value = "0" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageTitleText, Name = "border-style", Value = "none" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.PageTitleText, Name = "borderStyleValue", Value = "none" });
            // Page background is #5eb663, positioned right center and repeated only vertically
            // (repeat-y).
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.Background, Name = "background-color", Value = "#5eb663" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.Background, Name = "background-position", Value = "right center" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.Background, Name = "background-repeat", Value = "repeat-y" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarLabel, Name = "font-family", Value = " 'Open Sans', sans-serif" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarLabel, Name = "font-size", Value = "10pt" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarLabel, Name = "font-weight", Value = "bold" });
            // Percentage text is right-aligned; the percentage display was enabled by
            // ProgressBarShowPercentage above.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.ProgressBarPercentage, Name = "text-align", Value = "right" });
            // The outer question block border (width 5, #0E76C1) is thicker than the inner
            // question border (width 3, #62A1C7) added next; both widths are unitless.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockBorder, Name = "border-width", Value = "5" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockBorder, Name = "border-style", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockBorder, Name = "borderStyleValue", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockBorder, Name = "border-color", Value = "#0E76C1" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionBorder, Name = "border-width", Value = "3" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionBorder, Name = "border-style", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionBorder, Name = "borderStyleValue", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionBorder, Name = "border-color", Value = "#62A1C7" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockQuestionBackground, Name = "background-color", Value = "#0E76C1" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionBlockAnswerBackground, Name = "background-color", Value = "#FFFFFF" });
            // #FFF is CSS shorthand for #FFFFFF. This right-click option block sets colour,
            // background, a 1 solid #D8D8D8 border and 10pt italic normal-weight Open Sans.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOption, Name = "color", Value = "#FFF" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOption, Name = "background-color", Value = "#FFFFFF" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOption, Name = "border-width", Value = "1" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOption, Name = "border-style", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOption, Name = "borderStyleValue", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOption, Name = "border-color", Value = "#D8D8D8" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOption, Name = "font-family", Value = " 'Open Sans', sans-serif" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOption, Name = "font-size", Value = "10pt" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOption, Name = "font-weight", Value = "normal" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOption, Name = "font-style", Value = "italic" });
            // The hover variant repeats the same border and font rows but switches background to
            // #168CB3 and font-style from italic to normal.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOptionHover, Name = "color", Value = "#FFF" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOptionHover, Name = "background-color", Value = "#168CB3" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOptionHover, Name = "border-width", Value = "1" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOptionHover, Name = "border-style", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOptionHover, Name = "borderStyleValue", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOptionHover, Name = "border-color", Value = "#D8D8D8" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOptionHover, Name = "font-family", Value = " 'Open Sans', sans-serif" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOptionHover, Name = "font-size", Value = "10pt" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOptionHover, Name = "font-weight", Value = "normal" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickOptionHover, Name = "font-style", Value = "normal" });
            // Comment option and comment title carry only border rows, each 1 solid #D8D8D8, the
            // same border as the right-click option rows.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickCommentOption, Name = "border-width", Value = "1" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickCommentOption, Name = "border-style", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickCommentOption, Name = "borderStyleValue", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickCommentOption, Name = "border-color", Value = "#D8D8D8" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickCommentTitle, Name = "border-width", Value = "1" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickCommentTitle, Name = "border-style", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickCommentTitle, Name = "borderStyleValue", Value = "solid" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionRightClickCommentTitle, Name = "border-color", Value = "#D8D8D8" });
            // Highlight uses the #168CB3 background also set for the right-click hover state, with
            // white text.
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionHighlightOption, Name = "background-color", Value = "#168CB3" });
            _entity.ThemeElementProperties.Add(new ThemeElementProperty() { ThemeElementType = (int)ThemeElementTypeEnum.QuestionHighlightOption, Name = "color", Value = "#FFF" });


            // All ThemeDefaultText rows are read once into an array: OfType keeps only elements of
            // that type, and ToArray materialises them, so each FirstOrDefault below scans this
            // array instead of enumerating unitOfWork.ThemeDefaultTexts again.
            ThemeDefaultText[] themeDefaultText = unitOfWork.ThemeDefaultTexts.OfType<ThemeDefaultText>().ToArray();
            // Back button images
            ThemeDefaultText themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.BACKIMAGE);
            // Each lookup takes the first array element whose Item equals the enum value cast to
            // int. If none matches, themeText is null and the ThemeText is still added with a null
            // ThemeDefaultText; if several match, array order decides. Theme points back to the
            // entity, and Language comes from the constructor.
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/back_OFF.png" });

            // themeText is reused for every lookup, and each assignment replaces it before the
            // next Add, so every ThemeText gets the default found just before it.
            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.BACKIMAGE_ON);
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/back_ON.png" });

            // Next button images
            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.NEXTIMAGE);
            // Next, quit, exit, reset and rating follow the same pattern of one lookup and one Add
            // per image, in OFF and ON pairs that differ only in filename suffix.
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/next_OFF.png" });

            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.NEXTIMAGE_ON);
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/next_ON.png" });

            // Quit button images
            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.QUITIMAGE);
            // The quit item is paired with the submit_OFF and submit_ON images.
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/submit_OFF.png" });

            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.QUITIMAGE_ON);
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/submit_ON.png" });

            // Exit interview images
            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.EXITSURVEYIMAGE);
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/exit_OFF.png" });

            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.EXITSURVEYIMAGE_ON);
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/exit_ON.png" });

            // Reset residents images
            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.RESETRESIDENTSIMAGE);
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/reset_OFF.png" });

            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.RESETRESIDENTSIMAGE_ON);
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/reset_ON.png" });

            // Rating images
            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.RATINGIMAGE);
            // Rating adds a third, mouse-over variant after OFF and ON, so this block contributes
            // three texts instead of two.
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/star_OFF.png" });

            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.RATINGIMAGE_ON);
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/star_ON.png" });

            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.RATINGIMAGE_MOUSEOVER);
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/star_MOUSE.png" });

            // Page header
            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.PAGEHEADER_HTML);
            // The header markup is stored as a raw HTML string with escaped quotes: an 800px
            // wrapper centred with margin 0 auto and 20px vertical padding, holding a left-aligned
            // logo image. It is saved as written; nothing in this method checks or encodes it.
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "<div style=\"width: 800px !important; margin: 0px auto !important; padding: 20px 0px;\"> <div style=\"text-align: left;\" > <img alt=\"logo\" src=\"/media/default/logoHere.png\"> </div></div>" });

            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.PAGEHEADER_HTML_ON);
            // The ON header variant is stored as string.Empty rather than null, so a ThemeText row
            // still exists for that default item.
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = string.Empty });

            // Dropdown arrow image
            themeText = themeDefaultText.FirstOrDefault(x => x.Item == (int)ThemeDefaultTextQuestionEnum.SELECTARROW_IMG);
            // Last of the text rows: this method adds sixteen ThemeTexts in all, one per lookup,
            // whether or not each lookup found a default.
            _entity.ThemeTexts.Add(new ThemeText { ThemeDefaultText = themeText, Theme = _entity, Language = Language, Text = "/media/default/X.png" });
        }
    }
}
