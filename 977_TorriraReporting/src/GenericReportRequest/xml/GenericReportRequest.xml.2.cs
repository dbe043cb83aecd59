/*
 * Defines the XML vocabulary for a generic report request: a schema-identifier constant plus enums
 * whose members XmlSerializer writes and reads as the exact text in each XmlEnum attribute.
 * Several enums carry the same word in two spellings or casings, so a request can use either form,
 * and each form reads back into its own member.
 */
using System.Xml.Serialization;

namespace Torrira.Reporting.GenericReportRequest.xml
{
    /// <summary>
    /// The constant is compiled into every caller, so callers must be rebuilt when it changes; the
    /// ReportRequest namespace declares the same string in its own Declarations.
    /// </summary>
    public struct Declarations
    {
        public const string SchemaVersion = "http://www.surveyvendor.example/ReportRequest.xsd";
    }

    /// <summary>
    /// Members take implicit values 0 to 13 in declaration order, so inserting or reordering
    /// members changes any stored integer, while the XML text stays tied to the XmlEnum names.
    /// </summary>
    [System.Serializable]
    public enum dateFilterType
    {
        [XmlEnum("Dates")]
        Dates,
        [XmlEnum("CurrentDay")]
        CurrentDay,
        [XmlEnum("CurrentWeek")]
        CurrentWeek,
        [XmlEnum("CurrentMonth")]
        CurrentMonth,
        [XmlEnum("All")]
        All,
        [XmlEnum("Custom")]
        Custom,
        [XmlEnum("AllTime")]
        AllTime,
        [XmlEnum("FilterDone")]
        FilterDone,
        /// <summary>
        /// The lowercase members from here on are values separate from the capitalized ones above;
        /// XmlSerializer matches enum text case-sensitively, so "day" reads into day and never into
        /// CurrentDay.
        /// </summary>
        [XmlEnum("day")]
        day,
        [XmlEnum("month")]
        month,
        [XmlEnum("none")]
        none,
        [XmlEnum("period")]
        period,
        [XmlEnum("sample")]
        sample,
        [XmlEnum("week")]
        week
    }
    [System.Serializable]
    public enum caseFilterStatus
    {
        [XmlEnum("All")]
        All,
        [XmlEnum("Completed")]
        Completed,
        [XmlEnum("NotCompleted")]
        NotCompleted,
        [XmlEnum("Used")]
        Used,
        [XmlEnum("NotUsed")]
        NotUsed,
        [XmlEnum("Undefined")]
        Undefined,
        /// <summary>
        /// Separate from All above: the text "all" reads into this member, value 6, so a check
        /// against All alone does not match it.
        /// </summary>
        [XmlEnum("all")]
        all
    }
    [System.Serializable]
    public enum QuestionsSelection
    {
        [XmlEnum("All")]
        All,
        [XmlEnum("List")]
        List,
        [XmlEnum("Logical")]
        Logical,
        [XmlEnum("ExcludeAllTypeOther")]
        ExcludeAllTypeOther,
        /// <summary>
        /// _All, all, list and logical repeat earlier choices under other spellings, and each is
        /// its own value, so All (0) and all (5) compare unequal.
        /// </summary>
        [XmlEnum("_All")]
        _All,
        [XmlEnum("all")]
        all,
        [XmlEnum("list")]
        list,
        [XmlEnum("logical")]
        logical
    }
    [System.Serializable]
    public enum variableLabelOption
    {
        [System.Xml.Serialization.XmlEnum("None")]
        None,
        [System.Xml.Serialization.XmlEnum("LongLabel")]
        LongLabel,
        [System.Xml.Serialization.XmlEnum("ShortLabel")]
        ShortLabel,
        [System.Xml.Serialization.XmlEnum("Both")]
        Both
    }
    [System.Serializable]
    public enum HTMLOption
    {
        [XmlEnum("KeepText")]
        KeepText,
        [XmlEnum("ConvertHTML")]
        ConvertHTML,
        [XmlEnum("RemoveHTML")]
        RemoveHTML,
        [XmlEnum("None")]
        None,
        [XmlEnum("ConvertToText")]
        ConvertToText,
        [XmlEnum("PreviewLabel")]
        PreviewLabel
    }
    [System.Serializable]
    public enum orientation
    {
        [XmlEnum("Vertical")]
        Vertical,
        [XmlEnum("Horizontal")]
        Horizontal
    }
    [System.Serializable]
    public enum groupBy
    {
        [XmlEnum("Respondent")]
        Respondent,
        [XmlEnum("Question")]
        Question
    }
    [System.Serializable]
    public enum dataCalculationOption
    {
        [System.Xml.Serialization.XmlEnum("Respondent")]
        Respondent,
        [System.Xml.Serialization.XmlEnum("Response")]
        Response,
        [System.Xml.Serialization.XmlEnum("fromActualRespondent")]
        fromActualRespondent,
        [System.Xml.Serialization.XmlEnum("fromActualResponses")]
        fromActualResponses
    }
    [System.Serializable]
    public enum Elements
    {
        [XmlEnum("CodesOnly")]
        CodesOnly,
        [XmlEnum("All")]
        All,
        [XmlEnum("None")]
        None,
        [XmlEnum("PageStatistic")]
        PageStatistic
    }
    /// <summary>
    /// Plural and singular units are separate members: Days is 0 and Day is 2.
    /// </summary>
    [System.Serializable]
    public enum tendencyUnit
    {
        [System.Xml.Serialization.XmlEnum("Days")]
        Days,
        [System.Xml.Serialization.XmlEnum("Months")]
        Months,
        [System.Xml.Serialization.XmlEnum("Day")]
        Day,
        [System.Xml.Serialization.XmlEnum("Month")]
        Month
    }
    [System.Serializable]
    public enum displayStatus
    {
        [System.Xml.Serialization.XmlEnum("None")]
        None,
        [System.Xml.Serialization.XmlEnum("InHeader")]
        InHeader,
        [System.Xml.Serialization.XmlEnum("InFooter")]
        InFooter,
        [System.Xml.Serialization.XmlEnum("NoDisplay")]
        NoDisplay
    }
    [System.Serializable]
    public enum outputType
    {
        [XmlEnum("HTML")]
        HTML,
        [XmlEnum("PDF")]
        PDF,
        [XmlEnum("Excel")]
        Excel
    }

    /// <summary>
    /// Serialized as Completed, Touched or Sample; the QPrintRequest namespace declares an enum
    /// with the same name and texts, but the two are different types.
    /// </summary>
    [System.Serializable]
    public enum Respondents
    {
        [XmlEnum("Completed")]
        Completed,
        [XmlEnum("Touched")]
        Touched,
        [XmlEnum("Sample")]
        Sample
    }

}
