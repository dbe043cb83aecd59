/*
 * Declares the XML vocabulary for a print request: a schema-identifier constant and enums mapped
 * to XML text by XmlEnum. Each enum has a subset of the members of a same-named enum in the
 * GenericReportRequest namespace, with matching texts for the shared members, yet the types are
 * distinct and need explicit conversion between them.
 */
using System.Xml.Serialization;

namespace Torrira.Reporting.QPrintRequest.xml
{
    public struct Declarations
    {
        public const string SchemaVersion = "http://www.surveyvendor.example/QPrintRequest.xsd";
    }

    [System.Serializable]
    public enum QuestionsSelection
    {
        [XmlEnum("All")]
        All,
        [XmlEnum("List")]
        List,
        [XmlEnum("Logical")]
        Logical
    }
    [System.Serializable]
    public enum HTMLOption
    {
        [XmlEnum("KeepText")]
        KeepText,
        [XmlEnum("ConvertHTML")]
        ConvertHTML,
        [XmlEnum("RemoveHTML")]
        RemoveHTML
    }

    [System.Serializable]
    public enum Elements
    {
        [XmlEnum("CodesOnly")]
        CodesOnly,
        [XmlEnum("All")]
        All
    }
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
