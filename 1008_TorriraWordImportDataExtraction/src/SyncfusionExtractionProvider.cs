/*
 * Reads a .docx file with Syncfusion DocIO and turns it into a sequence of questions.
 * ExtractWordDocument walks every section body in order and gathers entities into a group until an
 * empty paragraph ends it. Each non-empty group goes to GetQuestionData, which separates plain
 * paragraphs from list items and picks a question type. IsValidWordDocument loads a document from
 * an already open stream and checks only that some paragraph has text.
 */
using Syncfusion.DocIO.DLS;
using Torrira.WordImport.DataExtraction.Enums;

namespace Torrira.WordImport.DataExtraction;

public class SyncfusionExtractionProvider : IWordExtractionProvider
{
   
    public IEnumerable<HtmlData> ExtractWordDocument(String documentPath)
    {
        if (string.IsNullOrWhiteSpace(documentPath))
        {
            // Null, empty and whitespace-only paths are all reported as a null argument.
            throw new ArgumentNullException(nameof(documentPath));
        }

        WordDocument? document;

        // The stream is disposed once the document has been built, and the document is read after
        // that.
        using (FileStream fileStreamPath = new FileStream(documentPath, FileMode.Open, FileAccess.Read))
        {
            document = new WordDocument(fileStreamPath, Syncfusion.DocIO.FormatType.Docx);
        }

        var htmlDataList = new List<HtmlData>();
        
        if (document != null)
        {
            // Entities of the question being gathered; the list is cleared after each blank
            // separator.
            var questionEntities = new List<IEntity>();
            foreach (WSection section in document.Sections)
            {
                foreach (var entity in section.Body.ChildEntities)
                {
                    // An empty paragraph closes the current question. For paragraphs Q1, a, b,
                    // empty, Q2, the blank emits a group of three and the end emits a group of
                    // one. Repeated empty paragraphs add no empty question because the Any check
                    // skips them. Tables and other non-paragraph entities join the group.
                    if (entity is WParagraph paragraph && string.IsNullOrEmpty(paragraph.Text))
                    {
                        if (questionEntities.Any())
                        {
                            htmlDataList.Add(GetQuestionData(questionEntities));
                        }

                        questionEntities.Clear();
                    }
                    else
                    {
                        questionEntities.Add(entity);
                    }
                }
            }

            // Flushes the last question when the document does not end with an empty paragraph. A
            // group can run across a section boundary because the list is not reset per section.
            if (questionEntities.Any())
            {
                htmlDataList.Add(GetQuestionData(questionEntities));
            }
        }

        return htmlDataList;
    }

    /// <summary>
    /// Returns true as soon as any body paragraph in any section has text, and false for a document
    /// whose paragraphs are all empty.
    /// </summary>
    public bool IsValidWordDocument(FileStream fileStream)
    {
        var document = new WordDocument(fileStream, Syncfusion.DocIO.FormatType.Docx);
        foreach (WSection section in document.Sections)
        {
            foreach (WParagraph paragraph in section.Body.Paragraphs)
            {
                if (!string.IsNullOrEmpty(paragraph.Text))
                {
                    return true;
                }
            }
        }

        return false;
    }

    protected HtmlData GetQuestionData(IEnumerable<IEntity> questionEntities)
    {
        var textParagraphs = questionEntities.OfType<WParagraph>()
            .Where(p => p.ListFormat.ListType == ListType.NoList)
            .Select(p => p.Text)
            .ToList();
        var options = questionEntities.OfType<WParagraph>()
            .Where(p => p.ListFormat.ListType != ListType.NoList)
            .Select(p => new { OptionText = p.Text, OptionType = p.ListFormat.ListType })
            .ToList();
        QuestionType identifiedQuestionType;

        // A table or other non-paragraph entity makes the whole question Unidentified, even when
        // it also has list items.
        if (!questionEntities.All(p => p is WParagraph))
        {
            identifiedQuestionType = QuestionType.Unidentified;
        }
        else if (!options.Any())
        {
            identifiedQuestionType = QuestionType.TextAnswer;
        }
        else
        {
            // Only the first list item decides: bulleted gives RadioButton, and numbered or any
            // other list type gives CheckBox.
            identifiedQuestionType = options.First().OptionType == ListType.Bulleted
                ? QuestionType.RadioButton
                : QuestionType.CheckBox;
        }

        var reference = new HtmlData
        {
            TextParagraphs = textParagraphs,
            Options = options.Select(o => o.OptionText),
            Type = identifiedQuestionType
        };
        return reference;
    }
}
