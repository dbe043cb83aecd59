/*
 * Contracts separating path handling and upload checks from the document-reading implementation
 * that WordService delegates to.
 */
namespace Torrira.WordImport.DataExtraction;

public interface IWordDocumentService
{
    IEnumerable<HtmlData> Extract(String path);
    bool UploadFile(MemoryStream ms, String path);
    bool VerifyUploadFileType(string fileName);
}

public interface IWordExtractionProvider
{
    IEnumerable<HtmlData> ExtractWordDocument(String path);

    bool IsValidWordDocument(FileStream fileStream);
}
