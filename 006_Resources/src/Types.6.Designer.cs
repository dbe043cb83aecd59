namespace Resources {
    using System;
    
    
    /// <summary>
    ///   Een sterk getypt resourcebestand voor het opzoeken van gelokaliseerde tekenreeksen, enzovoort.
    /// </summary>
    // Deze klasse is automatisch gegenereerd door de klasse StronglyTypedResourceBuilder.
    // door middel van een tool, zoals ResGen of Visual Studio.
    // Als u een lid wilt toevoegen of verwijderen, moet u het .ResX-bestand bewerken en de tool vervolgens opnieuw uitvoeren met de optie /str,
    // of u moet het VS-project opnieuw bouwen.
    public partial class Types {
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar NextButton.
        /// </summary>
        public static string TranslateTheme_NextButton {
            get {
                return ResourceManager.GetString("TranslateTheme_NextButton", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar NextButtonHoverImage.
        /// </summary>
        public static string TranslateTheme_NextButtonHoverImage {
            get {
                return ResourceManager.GetString("TranslateTheme_NextButtonHoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar NextButtonImage.
        /// </summary>
        public static string TranslateTheme_NextButtonImage {
            get {
                return ResourceManager.GetString("TranslateTheme_NextButtonImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar NextButtonText.
        /// </summary>
        public static string TranslateTheme_NextButtonText {
            get {
                return ResourceManager.GetString("TranslateTheme_NextButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar NextTooltip.
        /// </summary>
        public static string TranslateTheme_NextTooltip {
            get {
                return ResourceManager.GetString("TranslateTheme_NextTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar NextTooltipText.
        /// </summary>
        public static string TranslateTheme_NextTooltipText {
            get {
                return ResourceManager.GetString("TranslateTheme_NextTooltipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar PageBackground.
        /// </summary>
        public static string TranslateTheme_PageBackground {
            get {
                return ResourceManager.GetString("TranslateTheme_PageBackground", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar PageFooter.
        /// </summary>
        public static string TranslateTheme_PageFooter {
            get {
                return ResourceManager.GetString("TranslateTheme_PageFooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar PageFooterMobile.
        /// </summary>
        public static string TranslateTheme_PageFooterMobile {
            get {
                return ResourceManager.GetString("TranslateTheme_PageFooterMobile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar PageFooterText.
        /// </summary>
        public static string TranslateTheme_PageFooterText {
            get {
                return ResourceManager.GetString("TranslateTheme_PageFooterText", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar PageHeader.
        /// </summary>
        public static string TranslateTheme_PageHeader {
            get {
                return ResourceManager.GetString("TranslateTheme_PageHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar PageHeaderMobile.
        /// </summary>
        public static string TranslateTheme_PageHeaderMobile {
            get {
                return ResourceManager.GetString("TranslateTheme_PageHeaderMobile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar PageHeaderText.
        /// </summary>
        public static string TranslateTheme_PageHeaderText {
            get {
                return ResourceManager.GetString("TranslateTheme_PageHeaderText", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar PageTitle.
        /// </summary>
        public static string TranslateTheme_PageTitle {
            get {
                return ResourceManager.GetString("TranslateTheme_PageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar PageTitleText.
        /// </summary>
        public static string TranslateTheme_PageTitleText {
            get {
                return ResourceManager.GetString("TranslateTheme_PageTitleText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar PrintResponsesButton.
        /// </summary>
        public static string TranslateTheme_PrintResponsesButton {
            get {
                return ResourceManager.GetString("TranslateTheme_PrintResponsesButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar PrintResponsesButtonText.
        /// </summary>
        public static string TranslateTheme_PrintResponsesButtonText {
            get {
                return ResourceManager.GetString("TranslateTheme_PrintResponsesButtonText", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Progress.
        /// </summary>
        public static string TranslateTheme_Progress {
            get {
                return ResourceManager.GetString("TranslateTheme_Progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar ProgressBackgroundImage.
        /// </summary>
        public static string TranslateTheme_ProgressBackgroundImage {
            get {
                return ResourceManager.GetString("TranslateTheme_ProgressBackgroundImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar ProgressText.
        /// </summary>
        public static string TranslateTheme_ProgressText {
            get {
                return ResourceManager.GetString("TranslateTheme_ProgressText", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuestionBackground.
        /// </summary>
        public static string TranslateTheme_QuestionBackground {
            get {
                return ResourceManager.GetString("TranslateTheme_QuestionBackground", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuestionBlock.
        /// </summary>
        public static string TranslateTheme_QuestionBlock {
            get {
                return ResourceManager.GetString("TranslateTheme_QuestionBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuestionClearButton.
        /// </summary>
        public static string TranslateTheme_QuestionClearButton {
            get {
                return ResourceManager.GetString("TranslateTheme_QuestionClearButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuestionClearButtonHoverImage.
        /// </summary>
        public static string TranslateTheme_QuestionClearButtonHoverImage {
            get {
                return ResourceManager.GetString("TranslateTheme_QuestionClearButtonHoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuestionClearButtonImage.
        /// </summary>
        public static string TranslateTheme_QuestionClearButtonImage {
            get {
                return ResourceManager.GetString("TranslateTheme_QuestionClearButtonImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuestionClearTooltip.
        /// </summary>
        public static string TranslateTheme_QuestionClearTooltip {
            get {
                return ResourceManager.GetString("TranslateTheme_QuestionClearTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuestionTextBackgroundImage.
        /// </summary>
        public static string TranslateTheme_QuestionTextBackgroundImage {
            get {
                return ResourceManager.GetString("TranslateTheme_QuestionTextBackgroundImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuitButton.
        /// </summary>
        public static string TranslateTheme_QuitButton {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuitButtonHoverImage.
        /// </summary>
        public static string TranslateTheme_QuitButtonHoverImage {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitButtonHoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuitButtonImage.
        /// </summary>
        public static string TranslateTheme_QuitButtonImage {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitButtonImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuitButtonText.
        /// </summary>
        public static string TranslateTheme_QuitButtonText {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitButtonText", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuitTooltip.
        /// </summary>
        public static string TranslateTheme_QuitTooltip {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar QuitTooltipText.
        /// </summary>
        public static string TranslateTheme_QuitTooltipText {
            get {
                return ResourceManager.GetString("TranslateTheme_QuitTooltipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar RadioButtonImage.
        /// </summary>
        public static string TranslateTheme_RadioButtonImage {
            get {
                return ResourceManager.GetString("TranslateTheme_RadioButtonImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar RadioButtonSelectedImage.
        /// </summary>
        public static string TranslateTheme_RadioButtonSelectedImage {
            get {
                return ResourceManager.GetString("TranslateTheme_RadioButtonSelectedImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar ShortcutLabel.
        /// </summary>
        public static string TranslateTheme_ShortcutLabel {
            get {
                return ResourceManager.GetString("TranslateTheme_ShortcutLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar SkipLink.
        /// </summary>
        public static string TranslateTheme_SkipLink {
            get {
                return ResourceManager.GetString("TranslateTheme_SkipLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar SkipLinkText.
        /// </summary>
        public static string TranslateTheme_SkipLinkText {
            get {
                return ResourceManager.GetString("TranslateTheme_SkipLinkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar SliderNoAnswer.
        /// </summary>
        public static string TranslateTheme_SliderNoAnswer {
            get {
                return ResourceManager.GetString("TranslateTheme_SliderNoAnswer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar SliderNoAnswerText.
        /// </summary>
        public static string TranslateTheme_SliderNoAnswerText {
            get {
                return ResourceManager.GetString("TranslateTheme_SliderNoAnswerText", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar StarRatingClearRating.
        /// </summary>
        public static string TranslateTheme_StarRatingClearRating {
            get {
                return ResourceManager.GetString("TranslateTheme_StarRatingClearRating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar StarRatingClearRatingHoverImage.
        /// </summary>
        public static string TranslateTheme_StarRatingClearRatingHoverImage {
            get {
                return ResourceManager.GetString("TranslateTheme_StarRatingClearRatingHoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar StarRatingHighlightedImage.
        /// </summary>
        public static string TranslateTheme_StarRatingHighlightedImage {
            get {
                return ResourceManager.GetString("TranslateTheme_StarRatingHighlightedImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar StarRatingImage.
        /// </summary>
        public static string TranslateTheme_StarRatingImage {
            get {
                return ResourceManager.GetString("TranslateTheme_StarRatingImage", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar StarRatingSelectedImage.
        /// </summary>
        public static string TranslateTheme_StarRatingSelectedImage {
            get {
                return ResourceManager.GetString("TranslateTheme_StarRatingSelectedImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar SubmitButton.
        /// </summary>
        public static string TranslateTheme_SubmitButton {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar SubmitButtonHoverImage.
        /// </summary>
        public static string TranslateTheme_SubmitButtonHoverImage {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitButtonHoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar SubmitButtonImage.
        /// </summary>
        public static string TranslateTheme_SubmitButtonImage {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitButtonImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar SubmitButtonText.
        /// </summary>
        public static string TranslateTheme_SubmitButtonText {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitButtonText", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar SubmitTooltip.
        /// </summary>
        public static string TranslateTheme_SubmitTooltip {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar SubmitTooltipText.
        /// </summary>
        public static string TranslateTheme_SubmitTooltipText {
            get {
                return ResourceManager.GetString("TranslateTheme_SubmitTooltipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar SurveyTitle.
        /// </summary>
        public static string TranslateTheme_SurveyTitle {
            get {
                return ResourceManager.GetString("TranslateTheme_SurveyTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar TerminateButton.
        /// </summary>
        public static string TranslateTheme_TerminateButton {
            get {
                return ResourceManager.GetString("TranslateTheme_TerminateButton", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar TerminateButtonHoverImage.
        /// </summary>
        public static string TranslateTheme_TerminateButtonHoverImage {
            get {
                return ResourceManager.GetString("TranslateTheme_TerminateButtonHoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar TerminateButtonImage.
        /// </summary>
        public static string TranslateTheme_TerminateButtonImage {
            get {
                return ResourceManager.GetString("TranslateTheme_TerminateButtonImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar TerminateButtonText.
        /// </summary>
        public static string TranslateTheme_TerminateButtonText {
            get {
                return ResourceManager.GetString("TranslateTheme_TerminateButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar TerminateTooltip.
        /// </summary>
        public static string TranslateTheme_TerminateTooltip {
            get {
                return ResourceManager.GetString("TranslateTheme_TerminateTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar TerminateTooltipText.
        /// </summary>
        public static string TranslateTheme_TerminateTooltipText {
            get {
                return ResourceManager.GetString("TranslateTheme_TerminateTooltipText", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Tuesday.
        /// </summary>
        public static string Tuesday {
            get {
                return ResourceManager.GetString("Tuesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar TuesdayAbbr.
        /// </summary>
        public static string TuesdayAbbr {
            get {
                return ResourceManager.GetString("TuesdayAbbr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Tuesdays.
        /// </summary>
        public static string Tuesdays {
            get {
                return ResourceManager.GetString("Tuesdays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar TuesdayShort.
        /// </summary>
        public static string TuesdayShort {
            get {
                return ResourceManager.GetString("TuesdayShort", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar TXT.
        /// </summary>
        public static string TXT {
            get {
                return ResourceManager.GetString("TXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar TxtIncludeOpenEndInTheRecord.
        /// </summary>
        public static string TxtIncludeOpenEndInTheRecord {
            get {
                return ResourceManager.GetString("TxtIncludeOpenEndInTheRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar TxtIncludeOpenEndOnSeparateLine.
        /// </summary>
        public static string TxtIncludeOpenEndOnSeparateLine {
            get {
                return ResourceManager.GetString("TxtIncludeOpenEndOnSeparateLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Unknown.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Unsupported.
        /// </summary>
        public static string Unsupported {
            get {
                return ResourceManager.GetString("Unsupported", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Update.
        /// </summary>
        public static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar UseVariable.
        /// </summary>
        public static string UseVariable {
            get {
                return ResourceManager.GetString("UseVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Validated.
        /// </summary>
        public static string Validated {
            get {
                return ResourceManager.GetString("Validated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Month.
        /// </summary>
        public static string ValidityPeriodTypesMonth {
            get {
                return ResourceManager.GetString("ValidityPeriodTypesMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar None.
        /// </summary>
        public static string ValidityPeriodTypesNone {
            get {
                return ResourceManager.GetString("ValidityPeriodTypesNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Quarter.
        /// </summary>
        public static string ValidityPeriodTypesQuarter {
            get {
                return ResourceManager.GetString("ValidityPeriodTypesQuarter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Year.
        /// </summary>
        public static string ValidityPeriodTypesYear {
            get {
                return ResourceManager.GetString("ValidityPeriodTypesYear", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Variable.
        /// </summary>
        public static string Variable {
            get {
                return ResourceManager.GetString("Variable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Variable Name.
        /// </summary>
        public static string VariableName {
            get {
                return ResourceManager.GetString("VariableName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Video.
        /// </summary>
        public static string Video {
            get {
                return ResourceManager.GetString("Video", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar WebOS.
        /// </summary>
        public static string WebOS {
            get {
                return ResourceManager.GetString("WebOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Wednesday.
        /// </summary>
        public static string Wednesday {
            get {
                return ResourceManager.GetString("Wednesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar WednesdayAbbr.
        /// </summary>
        public static string WednesdayAbbr {
            get {
                return ResourceManager.GetString("WednesdayAbbr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Wednesdays.
        /// </summary>
        public static string Wednesdays {
            get {
                return ResourceManager.GetString("Wednesdays", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar WednesdayShort.
        /// </summary>
        public static string WednesdayShort {
            get {
                return ResourceManager.GetString("WednesdayShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Windows.
        /// </summary>
        public static string Windows {
            get {
                return ResourceManager.GetString("Windows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Windows_Mobile.
        /// </summary>
        public static string Windows_Mobile {
            get {
                return ResourceManager.GetString("Windows_Mobile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar  Windows Phone.
        /// </summary>
        public static string Windows_Phone {
            get {
                return ResourceManager.GetString("Windows_Phone", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar XML.
        /// </summary>
        public static string XML {
            get {
                return ResourceManager.GetString("XML", resourceCulture);
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks naar Ja.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
