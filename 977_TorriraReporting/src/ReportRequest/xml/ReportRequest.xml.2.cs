/*
 * Schema constant and output-format enum for report request XML.
 */
using System.Xml.Serialization;

namespace Torrira.Reporting.ReportRequest.xml
{
    public struct Declarations
    {
        public const string SchemaVersion = "http://www.surveyvendor.example/ReportRequest.xsd";
    }

    [System.Serializable]
    public enum outputType
    {
        [XmlEnum("HTML")]
        HTML,
        [XmlEnum("PDF")]
        PDF,
        [XmlEnum("Excel")]
        Excel,
        /// <summary>
        /// "html" is a separate member, value 3, so a check against HTML (0) alone misses lowercase
        /// requests.
        /// </summary>
        [XmlEnum("html")]
        html
    }
}
