namespace MelviVio.Web.Controls
{
    /// <summary>
    /// This list of constants contains the names of all css classes supported by this library.
    /// </summary>
    public static class CssClasses
    {
        /// <summary>
        /// Textbox edit box css class name.
        /// </summary>
        public const string EDIT_BOX = "editBox";

        /// <summary>
        /// Textarea element css class name.
        /// </summary>
        public const string TEXT_AREA = "textArea";

        /// <summary>
        /// Css class to apply to the div holding a datetime question value.
        /// </summary>
        public const string DATE_VALUE = "dateValue";

        /// <summary>
        /// Css class to apply to a datetime question input with a drop-down list.
        /// </summary>
        public const string DATE_PART = "datePart";

        /// <summary>
        /// Css class to apply to a datetime question textbox or combobox value.
        /// </summary>
        public const string DATE_PART_INPUT = "datePartInput";

        /// <summary>
        /// Css class to apply to datetime question value separators.
        /// </summary>
        public const string DATE_SEPARATOR = "dateSeparator";

        /// <summary>
        /// Css class to apply to datetime question calendar element.
        /// </summary>
        public const string DATE_TIME_CONTENT = "dateTimeContent";

        /// <summary>
        /// Css class to apply to a choice question container.
        /// </summary>
        public const string CHOICE = "choice";

        /// <summary>
        /// Css class to apply to the div holding the choice text inside its label.
        /// </summary>
        public const string CHOICE_TEXT = "choiceText";

        /// <summary>
        /// Css class to apply to a non inline choice question.
        /// </summary>
        public const string CHOICE_LIST = "choiceList";

        /// <summary>
        /// Css class to apply to an image choice.
        /// </summary>
        public const string CHOICE_IMAGE = "choiceImage";

        /// <summary>
        /// Css class to apply to the div holding the trasparency filter on an image blended mode.
        /// </summary>
        public const string CHOICE_IMAGE_OVERLAY = "choiceImageOverlay";

        /// <summary>
        /// Css class to apply to the div holding an image choice's image.
        /// </summary>
        public const string CHOICE_CONTAINER = "choiceContainer";

        /// <summary>
        /// Css class to apply to the div holding an image choice's header.
        /// </summary>
        public const string CHOICE_HEADER = "choiceHeader";

        /// <summary>
        /// Css class to apply to the div holding an image choice grid row's header.
        /// </summary>
        public const string CHOICE_HEADER1 = "choiceHeader1";

        /// <summary>
        /// Css class to apply to selected image choice.
        /// </summary>
        public const string SELECTED_IMAGE_CHOICE = "selectedImageChoice";

        #region Choice types

        /// <summary>
        /// Css class to apply to a radio button.
        /// </summary>
        public const string RADIO_BUTTON = "radioButton";

        /// <summary>
        /// Css class to apply to a check box.
        /// </summary>
        public const string CHECKBOX = "checkBox";

        /// <summary>
        /// Css class to apply to a drop-down list.
        /// </summary>
        public const string DROP_DOWN = "dropDown";

        /// <summary>
        /// Css class to apply to an image choice question container.
        /// </summary>
        public const string IMAGE_CHOICE = "imageChoice";

        #endregion Choice types

        #region Checkbox radio button grids

        /// <summary>
        /// Css class to apply to checkbox or radio grid rows.
        /// </summary>
        public const string RADIO_CHECKBOX_ROW = "radioCheckboxRow";

        /// <summary>
        /// Css class to apply to the alternate rows of inputs in a checkbox or radio grid.
        /// </summary>
        public const string RADIO_CHECKBOX_ALTERNATE_ROW = "radioCheckboxAlternateRow";

        #endregion Checkbox radio button grids

        /// <summary>
        /// Css class to apply to the div holding a star rating question's value.
        /// </summary>
        public const string STAR_RATING_VALUE = "starRatingValue";

        #region Soft prompt grids

        /// <summary>
        /// Css class to apply to a soft prompt grid inline choice question container.
        /// </summary>
        public const string SOFTPROMPT_CHOICE = "softPromptChoice";

        /// <summary>
        /// Css class to apply to a list box inline soft prompt grid.
        /// </summary>
        public const string SOFTPROMPT_COLUMN = "softPromptColumn";

        /// <summary>
        /// Css class to apply to a checkbox slider soft prompt grid.
        /// </summary>
        public const string SOFTPROMPT_SLIDERCHECBOX = "softPromptSliderCheckbox";

        #endregion Soft prompt grids

        #region Sliders

        /// <summary>
        /// Css class to apply to the bar in which the slider marker is dragable.
        /// </summary>
        public const string SLIDER_BAR = "sliderBar";

        /// <summary>
        /// Css class to apply to the container of all elements associated with a slider.
        /// </summary>
        public const string SLIDER_CONTAINER = "sliderContainer";

        /// <summary>
        /// Css class to apply to the slider choices containing row.
        /// </summary>
        public const string SLIDER_CONTENTS_ROW = "sliderContentsRow";

        /// <summary>
        /// Css class to apply to the slider choices container div.
        /// </summary>
        public const string SLIDER_CONTENTS = "sliderContents";

        /// <summary>
        /// Css class to apply to the element holding the slider's current value.
        /// </summary>
        public const string SLIDER_CURRENT_VALUE = "sliderCurrentValue";

        /// <summary>
        /// Css class to apply to the slider's minimum and maximum value labels on the sides.
        /// </summary>
        public const string SLIDER_CURRENT_VALUE_ROW = "sliderCurrentValueRow";

        /// <summary>
        /// Css class to apply to the element holding the slider's current value on its side.
        /// </summary>
        public const string SLIDER_CURRENT_VALUE_SIDES = "sliderCurrentValueSides";

        /// <summary>
        /// Css class to apply to the element holding the slider's current value on the marker.
        /// </summary>
        public const string SLIDER_CURRENT_VALUE_FOLLOW = "sliderCurrentValueFollow";

        /// <summary>
        /// Css class to apply to the slider's left label.
        /// </summary>
        public const string SLIDER_LEFT = "sliderLeft";

        /// <summary>
        /// Css class to apply to the slider's right label.
        /// </summary>
        public const string SLIDER_RIGHT = "sliderRight";

        /// <summary>
        /// Css class to apply to the input holding the slider's value for submission.
        /// </summary>
        public const string SLIDER_VALUE = "sliderValue";

        /// <summary>
        /// Css class to apply to the cursor of a movable slider.
        /// </summary>
        public const string CURSOR_IMAGE = "cursorImage";

        #endregion Sliders

        #region Ranking & Card sort

        /// <summary>
        /// Css class to apply to the container of all elements holding a ranking or card sort question.
        /// </summary>
        public const string CARD_SORT = "cardSort";

        /// <summary>
        /// Css class to apply to the div holding a ranking or card sort's contents.
        /// </summary>
        public const string CARD_SORT_CONTENT = "cardSortContent";

        /// <summary>
        /// Css class to apply to the group of buckets in a ranking or card sort.
        /// </summary>
        public const string BUCKET_LIST = "bucketList";

        /// <summary>
        /// Css class to apply to a bucket in a ranking or card sort.
        /// </summary>
        public const string BUCKET = "bucket";

        /// <summary>
        /// Css class to apply to the title of a bucket in a ranking or card sort.
        /// </summary>
        public const string HEADER_TEXT = "headerText";

        /// <summary>
        /// Css class to apply to the group of cards in a ranking or card sort.
        /// </summary>
        public const string CARD_LIST = "cardList";

        /// <summary>
        /// Css class to apply to a card in a ranking or card sort.
        /// </summary>
        public const string CARD = "card";

        /// <summary>
        /// Css class to apply to the value of a card in a ranking or card sort.
        /// </summary>
        public const string CARD_VALUE = "cardValue";

        /// <summary>
        /// Css class to apply to a group of cards in a ranking or card sort question.
        /// </summary>
        public const string CARD_GROUP = "cardGroup";

        /// <summary>
        /// Css class to apply to the div holding all of a card's contents
        /// </summary>
        public const string IMAGE_DIV = "imageDiv";

        /// <summary>
        /// Css class to apply to the div holding all the text of a card's contents.
        /// </summary>
        public const string TEXT_DIV = "textDiv";

        /// <summary>
        /// Css class to apply to the container of all elements holding a ranking question.
        /// </summary>
        public const string RANKING_ITEM = "rankingItem";

        #endregion Ranking & Card sort

        /// <summary>
        /// Css class to apply to an average row header when ranking is active.
        /// </summary>
        public const string ANSWER_HEADER = "answerHeader";

        /// <summary>
        /// Css class to apply to the div holding the image, audio etc... of an announcement.
        /// </summary>
        public const string CARROUSEL_CONTENT = "carrouselContent";

        /// <summary>
        /// Css class to apply to the div holding an announcement's body.
        /// </summary>
        public const string CHOICE_BOX = "choiceBox";

        /// <summary>
        /// Css class to apply to the list of statements in a statement banner.
        /// </summary>
        public const string STATEMENT_LIST = "statementList";

        /// <summary>
        /// Css class to apply to a statement container in a statement banner.
        /// </summary>
        public const string STATEMENT = "statement";

        /// <summary>
        /// Css class to apply to the current statement in a statement banner.
        /// </summary>
        public const string STATEMENT_ACTIVE = "statementActive";

        /// <summary>
        /// Css class to apply to the statement and arrows in a vertical statement banner.
        /// </summary>
        public const string VERTICAL = "vertical";

        /// <summary>
        /// Css class to apply to the icon in the statement banner's left arrow.
        /// </summary>
        public const string LEFT_ARROW = "fa fa-lg fa-angle-left";

        /// <summary>
        /// Css class to apply to the icon in the statement banner's right arrow.
        /// </summary>
        public const string RIGHT_ARROW = "fa fa-lg fa-angle-right";

        /// <summary>
        /// Css class to apply to the outer container of an image map question.
        /// </summary>
        public const string IMAGE_MAP = "imageMap";

        /// <summary>
        /// Css class to apply to the image itself inside the image map container.
        /// </summary>
        public const string IMAGE_MAP_IMAGE = "imageMapImage";

        /// <summary>
        /// Css class to apply to the label containing list of variables control.
        /// </summary>
        public const string LOOKUP_VARIABLES = "lookup-variables";

        #region Question structure

        /// <summary>
        /// Css class to apply to the container of questions with default layout.
        /// </summary>
        public const string ALL_QUESTION = "allQuestion";

        /// <summary>
        /// Css class to apply to the container of questions with simple layout.
        /// </summary>
        public const string SIMPLE_QUESTION = "simpleQuestion";

        /// <summary>
        /// Css class to apply to the container of the main contents of a question.
        /// </summary>
        public const string QUESTION_CONTAINER = "questionContainer";

        /// <summary>
        /// Css class to apply to the container of the background question content (text and labels and axis info)
        /// </summary>
        public const string QUESTION_BACKGROUND = "questionBackground";

        /// <summary>
        /// Css class to apply to the container of the answers of a question.
        /// </summary>
        public const string QUESTION_CONTENT = "questionContent";

        /// <summary>
        /// Css class to apply to the div containing the question name.
        /// </summary>
        public const string QUESTION_NAME = "questionName";

        /// <summary>
        /// Css class to apply to the div containing the question name and text.
        /// </summary>
        public const string QUESTION_NAME_CONTAINER = "questionNameContainer";

        /// <summary>
        /// Css class to apply to the text of a question.
        /// </summary>
        public const string QUESTION_TEXT = "questionText";

        /// <summary>
        /// Css class to apply to the the label containing the question name and text.
        /// </summary>
        public const string QUESTION_TEXT_CONTAINER = "questionTextContainer";

        /// <summary>
        /// Css class to apply to the the label containing the question name and text, scales left and right and middle answer containers.
        /// </summary>
        public const string QUESTION_LABEL_CONTAINER = "questionLabelContainer";

        /// <summary>
        /// Css class to apply to the container of a question's left label.
        /// </summary>
        public const string LEFT_LABEL = "leftLabel";

        /// <summary>
        /// Css class to apply to the container of a question's right label.
        /// </summary>
        public const string RIGHT_LABEL = "rightLabel";

        #endregion Question structure

        #region Open end

        /// <summary>
        /// Css class to apply to the container of a question's open end.
        /// </summary>
        public const string OPEN_END = "openEnd";

        /// <summary>
        /// Css class to apply to the container of a question's open end to the right.
        /// </summary>
        public const string OPEN_END_RIGHT = "openEndRight";

        /// <summary>
        /// Css class to apply to the container of a question's open end below the row of items.
        /// </summary>
        public const string OPEN_END_BELOW = "openEndBelow";

        /// <summary>
        /// Css class to apply to the row holding a question's open end.
        /// </summary>
        public const string OPEN_END_ROW = "openEndRow";

        /// <summary>
        /// Css class to apply to the container of a question's open end holding hidden inputs (html only)
        /// </summary>
        public const string OPEN_END_HIDDEN = "openEndHidden";

        #endregion Open end

        /// <summary>
        /// Css class to apply to the container of a question's grid.
        /// </summary>
        public const string GRID = "grid";

        #region Grid behavior

        /// <summary>
        /// Css class to apply to a grid's main table class to enable axis highlighting
        /// </summary>
        public const string GRID_ENABLE_AXIS_HIGHLIGHTING = "enableAxisHighlighting";

        /// <summary>
        /// Css class to apply to a grid's main table class to enable axis selection
        /// </summary>
        public const string GRID_ENABLE_AXIS_SELECTION = "enableAxisSelection";

        #endregion Grid behavior

        #region Column grids

        /// <summary>
        /// Css class to apply to grid columns holding the open end of a countable row in transposed mode.
        /// </summary>
        public const string GRID_COLUMN_OPEN_END = "gridColumnOpenEnd";

        /// <summary>
        /// Css class to apply to grid column header columns.
        /// </summary>
        public const string GRID_COLUMN_HEADER = "gridColumnHeader";

        /// <summary>
        /// Css class to apply to grid column footer columns.
        /// </summary>
        public const string GRID_COLUMN_FOOTER = "gridColumnFooter";

        /// <summary>
        /// Css class to apply to column header columns (text inside is the same on every item.
        /// </summary>
        public const string COLUMN_LABEL = "columnLabel";

        /// <summary>
        /// Css class to apply to grid row header columns.
        /// </summary>
        public const string GRID_ROW_HEADER = "gridRowHeader";

        #endregion Column grids

        /// <summary>
        /// Css class to apply to rows holding choice headers in a grid.
        /// </summary>
        public const string GRID_CHOICE_HEADER_ROW = "gridChoiceHeaderRow";

        /// <summary>
        /// Css class to apply to the rows of inputs in a grid.
        /// </summary>
        public const string GRID_ROW = "gridRow";

        /// <summary>
        /// Css class to apply to header rows in a grid.
        /// </summary>
        public const string GRID_HEADER_ROW = "gridHeaderRow";

        /// <summary>
        /// Css class to apply to alternate grid rows.
        /// </summary>
        public const string GRID_ALTERNATE_ROW = "gridAlternateRow";

        /// <summary>
        /// Css class to apply to error rows.
        /// </summary>
        public const string GRID_ERROR_ROW = "gridErrorRow";

        /// <summary>
        /// Css class to apply to error rows that are hidden (javascript handles visibility)
        /// </summary>
        public const string GRID_ERROR_ROW_HIDDEN = "gridErrorRowHidden";

        /// <summary>
        /// Css class to apply to text grid rows in an image choice grid.
        /// </summary>
        public const string GRID_ROW_USECHOICETEXTS = "gridRowUseChoiceTexts";

        /// <summary>
        /// Css class to apply to the container of inputs in an image choice grid.
        /// </summary>
        public const string GRID_ITEM = "gridItem";

        /// <summary>
        /// Css class to apply to the container of accordion rows in an image choice grid.
        /// </summary>
        public const string GRID_ACCORDION_ROW = "accordionRow";

        /// <summary>
        /// Css class to apply to the contents of accordion rows in an image choice grid.
        /// </summary>
        public const string GRID_ACCORDION_ROW_CONTENT = "accordionRowContent";

        /// <summary>
        /// Css class to apply to image choice grid input groups.
        /// </summary>
        public const string GRID_CONTROL = "control";

        /// <summary>
        /// Css class to apply to the container of grid controls on the left.
        /// </summary>
        public const string GRID_LEFT_CONTROLS = "leftControls";

        /// <summary>
        /// Css class to apply to the container of grid control contents.
        /// </summary>
        public const string GRID_CONTROL_CONTENT = "contents";

        /// <summary>
        /// Css class to apply to the container of grid controls on the right.
        /// </summary>
        public const string GRID_RIGHT_CONTROLS = "rightControls";

        /// <summary>
        /// Css class to apply to skipped rows.
        /// </summary>
        public const string NO_ANSWER = "noAnswer";

        /// <summary>
        /// Css class to apply to the container of error messages.
        /// </summary>
        public const string ERROR_MESSAGE = "errorMessage";

        /// <summary>
        /// Css class to apply to the container of a question's error messages.
        /// </summary>
        public const string ERROR_MESSAGE_CONTAINER = "errorMessageContainer";

        /// <summary>
        /// Css class to apply to the container of soft prompt error messages.
        /// </summary>
        public const string ERROR_MESSAGE_SOFTPROMPT = "errorMessageSoftPrompt";

        /// <summary>
        /// Css class to apply to clearing elements.
        /// </summary>
        public const string CLEAR = "clear";

        /// <summary>
        /// Css class to apply to disabled fields.
        /// </summary>
        public const string DISABLED = "disabled";

        /// <summary>
        /// Css class to apply to disable if headers.
        /// </summary>
        public const string DISABLE_IF = "disableIf";

        /// <summary>
        /// Css class to apply to the container of the expression from a drilldown item.
        /// </summary>
        public const string DRILL_DOWN_TEXT = "drilldownText";

        #region Summaries

        /// <summary>
        /// Css class to apply to the containers of a summary question's titles and values.
        /// </summary>
        public const string SUMMARY = "summary";

        /// <summary>
        /// Css class to apply to the container of a summary question's title.
        /// </summary>
        public const string SUMMARY_TITLE = "summaryTitle";

        /// <summary>
        /// Css class to apply to the container of a summary question's value.
        /// </summary>
        public const string SUMMARY_VALUE = "summaryValue";

        /// <summary>
        /// Css class to apply to container divs for answer option inputs in choice rows.
        /// </summary>
        public const string INPUT_DIV = "inputDiv";

        /// <summary>
        /// Css class to apply to autocomplete inputs.
        /// </summary>
        public const string AUTO_COMPLETE = "autoComplete";

        /// <summary>
        /// Css class to apply to autocomplete buttons.
        /// </summary>
        public const string AUTO_COMPLETE_BUTTON = "autoCompleteButton";

        /// <summary>
        /// Css class to apply to autocomplete button images.
        /// </summary>
        public const string AUTO_COMPLETE_BUTTON_IMAGE = "autoCompleteButtonImage";

        /// <summary>
        /// Css class to apply to autocomplete value input textboxes.
        /// </summary>
        public const string AUTO_COMPLETE_VALUE = "autoCompleteValue";

        #endregion Summaries

        /// <summary>
        /// Css class to apply to clearfix divs.
        /// </summary>
        public const string CLEARFIX = "clearfix";

        /// <summary>
        /// Css class to apply to skip variable headers.
        /// </summary>
        public const string VARIABLEIF = "variableif";

        /// <summary>
        /// Css class to apply to dummy controls for server side skipped questions.
        /// </summary>
        public const string SERVERSIDE_SKIPPED = "serverSideSkipped";

        /// <summary>
        /// Css class to apply to display_if headers
        /// </summary>
        public const string DISPLAY_IF = "displayif";

        /// <summary>
        /// Css class to apply to hide if headers
        /// </summary>
        public const string HIDE_IF = "hideif";

        /// <summary>
        /// Css class to apply to the button to clear a single question.
        /// </summary>
        public const string QUESTION_CLEAR_BUTTON = "questionClearButton";

        /// <summary>
        /// Css class to apply to the div surrounding the labels, timespan and time.
        /// </summary>
        public const string TIMER_DISPLAY = "timerDisplay";

        /// <summary>
        /// Css class to apply to the div surrounding the labels before the timespan.
        /// </summary>
        public const string TIMER_LABEL = "timerLabel";

        /// <summary>
        /// Css class to apply to the div surrounding the label after the timespan.
        /// </summary>
        public const string TIMER_TIME = "timerTime";

        /// <summary>
        /// Css class to apply to the div surrounding the timer's system variable input and span count.
        /// </summary>
        public const string TIMER_MESSAGE = "timerMessage";

        /// <summary>
        /// Css class to apply to the timer's definition element.
        /// </summary>
        public const string TIMER_DEFINITION = "timerDefinition";

        /// <summary>
        /// Css class to apply to a calendar icon on date time controls.
        /// </summary>
        public const string CALENDAR_ICON = "calendarIcon";

        /// <summary>
        /// Css class to apply to an icon.
        /// </summary>
        public const string FA = "fa";

        /// <summary>
        /// Css class to apply to a calendar icon.
        /// </summary>
        public const string FA_CALENDAR = "fa-calendar";

    }
}
