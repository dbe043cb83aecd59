/*
 * Evaluates an XPath expression against an XML string. It returns the string value of the first
 * matching node, or null when nothing matches. The XML is read with DTD processing prohibited and
 * no resolver.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action.ParseTextVariable
{
    /// <summary>
    /// XPath text variable parser for XML values
    /// </summary>
    public class XpathTextVariableParser : ITextVariableParser
    {
        public string ParseTextValue(string searchExpression, string value)
        {
            using (var reader = new StringReader(value))
            {
                // With DtdProcessing.Prohibit, input that contains a DOCTYPE throws XmlException
                // instead of being parsed.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (var xmlReader = XmlReader.Create(reader, settings))
                {
                    var doc = new XPathDocument(xmlReader);
                    var elem = doc.CreateNavigator().SelectSingleNode(searchExpression);
                    // For an element, Value is the concatenated text of all its descendants. For
                    // example, /a/b on <a><b>x<c>y</c></b></a> gives "xy".
                    return elem?.Value;
                }
            }
        }
    }
}
