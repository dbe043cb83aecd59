/*
 * Question kinds an imported block can be classified as, each with a fixed numeric value; zero
 * marks a block whose kind was not recognized.
 */
namespace Torrira.WordImport.DataExtraction.Enums;

public enum QuestionType
{
    /// <summary>
    /// Also the default for an unassigned QuestionType field.
    /// </summary>
    Unidentified = 0,

    /// <summary>
    /// Of these values, the Syncfusion extractor assigns only Unidentified, TextAnswer, RadioButton
    /// and CheckBox.
    /// </summary>
    RadioButton = 1,
    DropDownList = 2,
    CheckBox = 3,
    Slider = 4,
    ImageSelector = 5,
    TextAnswer = 6,
    NumericAnswer = 7,
    EmailAddressAnswer = 8,
    DateTimeAnswer = 9,
    OpenEndAnswer = 10,
    CardSort = 11,
    DragDropRanking = 12,
    CustomQuestion = 13,
    HybridGrid = 14,
    RunningTotal = 15,
    ChoiceGrid = 16,
    ImageChoiceGrid = 17,
    RespondentLanguage = 18,
    RespondentTimeZone = 19,
    RespondentEmail = 20,
    Description = 21,
    ImageAreaEvaluator = 22,
    DrillDown = 23,
    RespondentMetaData = 24,
    ImageAreaSelector = 25,
    StarRatingGrid = 26,
    AutoComplete = 27,
    LookupTable = 28,
    FileUpload = 29,
    NetPromoter = 30,
    RespondentPhone = 31,
    Timer = 32,
    NumericRanking = 33,
    Signature = 34,
}
