// Stand-in for Syncfusion.DocIO (not served): a read-only Word document model with the members the
// Word import calls. Loading hands the work on to DocumentFormat.OpenXml.
using DocumentFormat.OpenXml.Packaging;
using OpenXmlWord = DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocIO
{
    public enum FormatType
    {
        Docx
    }
}

namespace Syncfusion.DocIO.DLS
{
    public enum ListType
    {
        NoList,
        Bulleted,
        Numbered
    }

    public interface IEntity
    {
    }

    /// <summary>
    /// Body element that is not a paragraph (a table and the like).
    /// </summary>
    public class WEntity : IEntity
    {
    }

    public class WListFormat
    {
        public ListType ListType { get; internal set; }
    }

    public class WParagraph : IEntity
    {
        public string Text { get; internal set; }

        public WListFormat ListFormat { get; } = new WListFormat();
    }

    public class WTextBody
    {
        public List<IEntity> ChildEntities { get; } = new List<IEntity>();

        public IEnumerable<WParagraph> Paragraphs => ChildEntities.OfType<WParagraph>();
    }

    public class WSection
    {
        public WTextBody Body { get; } = new WTextBody();
    }

    public class WordDocument
    {
        public List<WSection> Sections { get; } = new List<WSection>();

        /// <summary>
        /// Reads the whole document from the stream; a paragraph that carries section properties
        /// ends its section.
        /// </summary>
        public WordDocument(Stream stream, FormatType type)
        {
            using var document = WordprocessingDocument.Open(stream, false);
            var numbering = document.MainDocumentPart.NumberingDefinitionsPart?.Numbering;
            var section = new WSection();
            Sections.Add(section);
            foreach (var element in document.MainDocumentPart.Document.Body.ChildElements)
            {
                if (element is OpenXmlWord.Paragraph paragraph)
                {
                    var item = new WParagraph { Text = string.Concat(paragraph.Descendants<OpenXmlWord.Text>().Select(t => t.Text)) };
                    item.ListFormat.ListType = GetListType(paragraph, numbering);
                    section.Body.ChildEntities.Add(item);
                    if (paragraph.ParagraphProperties?.SectionProperties != null)
                    {
                        section = new WSection();
                        Sections.Add(section);
                    }
                }
                else if (!(element is OpenXmlWord.SectionProperties))
                {
                    section.Body.ChildEntities.Add(new WEntity());
                }
            }
        }

        /// <summary>
        /// A paragraph with numbering properties is a list item; its level's number format tells a
        /// bullet from a number.
        /// </summary>
        private static ListType GetListType(OpenXmlWord.Paragraph paragraph, OpenXmlWord.Numbering numbering)
        {
            var numberingProperties = paragraph.ParagraphProperties?.NumberingProperties;
            var numberId = numberingProperties?.NumberingId?.Val?.Value;
            if (numberId == null || numberId == 0)
            {
                return ListType.NoList;
            }

            var level = numberingProperties.NumberingLevelReference?.Val?.Value ?? 0;
            var abstractId = numbering?.Elements<OpenXmlWord.NumberingInstance>()
                .FirstOrDefault(n => n.NumberID?.Value == numberId)?.AbstractNumId?.Val?.Value;
            var format = numbering?.Elements<OpenXmlWord.AbstractNum>()
                .FirstOrDefault(a => a.AbstractNumberId?.Value == abstractId)?
                .Elements<OpenXmlWord.Level>().FirstOrDefault(l => l.LevelIndex?.Value == level)?
                .NumberingFormat?.Val?.Value;
            return format == OpenXmlWord.NumberFormatValues.Bullet ? ListType.Bulleted : ListType.Numbered;
        }
    }
}
