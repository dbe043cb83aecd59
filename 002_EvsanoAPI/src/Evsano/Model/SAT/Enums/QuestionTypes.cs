namespace Evsano.Model.SAT.Enums
{
    /// <summary>
    /// When adding a new Question Type, make sure that
    /// you also add it to the QuestionType table
    /// DO NOT REMOVE QUESTION TYPES, hide them instead
    /// </summary>
    public enum QuestionTypes : byte
    {
        /// <summary>
        /// The Question Type is undefined/Not Available.
        /// </summary>
        None = 0,

        /// <summary>
        /// A question rendered as a radio button.
        /// </summary>
        RadioButton = 1,

        /// <summary>
        /// A question rendered as a list.
        /// </summary>
        DropDownList = 2,

        /// <summary>
        /// A question rendered as a set of check boxes.
        /// </summary>
        CheckBox = 3,

        /// <summary>
        /// A question rendered as a slider rule.
        /// </summary>
        Slider = 4,

        /// <summary>
        /// A question rendered as an selectiable image. Uses 
        /// standard graphics rules from A105r7.
        /// </summary>
        ImageSelector = 5,

        /// <summary>
        /// A question rendered as a simple text entry. Used to capture
        /// any text value.
        /// </summary>
        TextAnswer = 6,

        /// <summary>
        /// A question rendered as a simple numeric entry. Used to capture
        /// any float input.
        /// </summary>
        NumericAnswer = 7,

        /// <summary>
        /// A question rendered as a simple text entry. Used to capture
        /// input of a particular email address format.
        /// </summary>
        EmailAddressAnswer = 8,

        /// <summary>
        /// A question rendered as a simple date time entry. Used to capture
        /// input of a particular time format.
        /// </summary>
        DateTimeAnswer = 9,

        /// <summary>
        /// A question rendered as a simple text entry area. Used to capture
        /// input of an open end.
        /// </summary>
        OpenEndAnswer = 10,

        /// <summary>
        /// A question rendered as a sortable move item entry. Displayed a number
        /// of items, user can drag them to the "agree", "disagree" and "neutral"
        /// boxes.
        /// </summary>
        CardSort = 11,

        /// <summary>
        /// A question rendered as draggable cells into a ranking board. User can
        /// reorder the cells using drag and drop.
        /// </summary>
        DragDropRanking = 12,

        /// <summary>
        /// A question where the rendering type is custom defined. This type is only
        /// available in Xpress questionnaires. There is no standard A105r7 rendering of
        /// this question.
        /// </summary>
        CustomQuestion = 13,

        /// <summary>
        /// A question renders as a grid in which the cells can contain a mix of numeric,
        /// open, radio and checkbox cells.
        /// </summary>
        HybridGrid = 14,

        /// <summary>
        /// A question renders as a running total graph.
        /// </summary>
        RunningTotal = 15,

        /// <summary>
        /// A question renders as a choice grid of radio or checkbuttons.
        ///</summary>
        ChoiceGrid = 16,

        /// <summary>
        /// A question renders as has an image to the left of the question.
        /// When the image is clicked a grid of choices (rows) is revealed.
        /// The image stays and indicates what the selected answers is. 
        /// User can click the image to make changes which will once again reveal
        /// the grid.
        /// </summary>
        ImageChoiceGrid = 17,

        /// <summary>
        /// A question renders a choice list of available languages that have been 
        /// set up for the questionnaire.
        /// </summary>
        RespondentLanguage = 18,

        /// <summary>
        /// A question rendered as a way for the respondent to select the time zone
        /// in which they are in.
        /// </summary>
        RespondentTimeZone = 19,

        /// <summary>
        /// A question renders as an data entry field where the respondent can enter
        /// their email.  This type is distinct from the EmailAddressAnswer in that
        /// when specified, the respondent's record is updated with this value as well
        /// subsequently used for emailing purposes.
        /// </summary>
        RespondentEmail = 20,

        /// <summary>
        /// A question renders as text only with no data entry.  Used to provide 
        /// information without placing an answer.
        /// </summary>
        Description = 21,

        /// <summary>
        /// A question renders as draggable X/Y axis cut of the top corner of an image.
        /// User can resize the area.
        /// When the module is submitted not required priority or required responses goal not met,
        /// it will trigger an error and will highlighted the title and the answers/results area.
        /// </summary>
        ImageAreaEvaluator = 22,

        /// <summary>
        /// A question is a drill down (Choose a country - choose a state/Province within that country)
        /// This question category is only available in Xpress.
        /// </summary>        
        DrillDown = 23,

        /// <summary>
        /// A question renders as a data entry field where the respondent can select
        /// which Metadata variable is being evaluated.
        /// </summary>
        RespondentMetaData = 24,

        /// <summary>
        /// A question renders as an rectangle overlay with an X/Y axis cut in an image.
        /// </summary>
        ImageAreaSelector = 25,

        /// <summary>
        /// A question renders a grid of choices with star ratings.
        /// </summary>
        StarRatingGrid = 26,

        /// <summary>
        /// AutoComplete has no description; its number is fixed like every other member.
        /// </summary>
        AutoComplete = 27,

        /// <summary>
        /// A question renders as a lookup table where a respondent can enter a value
        /// and the application can figure out the answer based on a lookup table.
        /// </summary>
        LookupTable = 28,

        /// <summary>
        /// A question renders as an HTML file upload. 
        /// </summary>
        FileUpload = 29,

        /// <summary>
        /// A question renders like a rating grid where a scale is displayed 0-10 for how
        /// likely is a respondent to recommend a product/service to a friend. There are three
        /// categories of responses: promoters, passives and detractors.
        /// </summary>
        NetPromoter = 30,

        /// <summary>
        /// A question renders as a data entry field where the respondent can enter
        /// their phone number.
        /// </summary>
        RespondentPhone = 31,

        /// <summary>
        /// A question renders as a timer of how long the respondent spends a in web page.
        /// </summary>
        Timer = 32,

        /// <summary>
        /// A question rendered as draggable item numerical into a ranking board.
        /// </summary>
        NumericRanking = 33,

        /// <summary>
        /// A question rendered as signature.
        /// </summary>
        Signature = 34,

        /// <summary>
        /// A question rendered as Text from list that can be highlighted by respondents.
        /// </summary>
        TextHighlighter = 35,

        /// <summary>
        /// A question renders variable data entered in the respondent submitting the survey.
        /// </summary>
        SecuredTemporaryVariable = 36,

        /// <summary>
        /// A question renders as a desktop image heatmap, the question stores the clickable area
        /// by the respondent in the survey and build an heatmap on the desktop image.
        /// </summary>
        HeatMap = 37,

        /// <summary>
        /// A question rendered as a Carrousel (image selector with Flicking function)
        /// </summary>
        Carrousel = 38,
        Numeric = 39,
        SingleChoice = 40,
        Text = 41,
        TextArea = 42,
        ForeachGrid = 43,
        TableController = 44,
        STxtGrd = 45,
        PageNo = 46,

        /// <summary>
        /// Types that the portal question editor lists as switchable to another type (new values); no other member
        /// means any of them, so a question of this version never matches them.
        /// </summary>
        ChoiceList = 47,
        IntegerList = 48,
        YesNo = 49,
        LabelScaleGrid = 50,
        Scale = 51,
        /// <summary>
        /// The question type the portal's advanced analytics question list leaves out (new value); no question of this
        /// version has it.
        /// </summary>
        Navigation = 52
    }
}
