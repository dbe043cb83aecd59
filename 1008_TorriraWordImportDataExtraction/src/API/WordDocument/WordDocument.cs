/*
 * Plain model of a Word document as sections holding paragraphs of text, where both collections
 * start as empty sequences rather than null.
 */
namespace Torrira.WordImport.DataExtraction.API.WordDocument;

public class WordDocument
{
    public IEnumerable<WordDocumentSection> Sections = Enumerable.Empty<WordDocumentSection>();
}

public class WordDocumentSection
{
    public IEnumerable<WordDocumentParagraph> Paragraphs = Enumerable.Empty<WordDocumentParagraph>();
}

public class WordDocumentParagraph
{
    public string Text;
}
