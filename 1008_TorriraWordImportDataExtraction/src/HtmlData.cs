/*
 * One extracted question: its non-list text paragraphs, its list items as answer options, and the
 * classified question type.
 */
using Torrira.WordImport.DataExtraction.Enums;

namespace Torrira.WordImport.DataExtraction;

public class HtmlData
{
    public IEnumerable<String> TextParagraphs { get; set; }

    public QuestionType Type { get; set; }

    public IEnumerable<String> Options { get; set; }

    /// <summary>
    /// Left out of Newtonsoft.Json serialization in both directions.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public bool Selected { get; set; }
}
