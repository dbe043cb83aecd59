/*
 * Service layer over the extraction provider that confines every file path to the application's
 * base directory before reading or writing. Extract resolves the path and passes it to the
 * provider. UploadFile writes the uploaded bytes to the resolved path, creating directories as
 * needed, and then asks the provider whether the written file holds text. VerifyUploadFileType
 * inspects only the extension of a file name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Torrira.WordImport.DataExtraction;

public class WordService : IWordDocumentService
{
    private readonly IWordExtractionProvider wordExtractionProvider;

    #region Constructor

    public WordService(IWordExtractionProvider wordExtractionProvider)
    {
        this.wordExtractionProvider = wordExtractionProvider;
    }

    #endregion

    #region Public Methods

    public IEnumerable<HtmlData> Extract(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentOutOfRangeException(nameof(path));
        }
        var actualPath = ResolvePath(path);
        return wordExtractionProvider.ExtractWordDocument(actualPath);
    }

    /// <summary>
    /// Returns false instead of throwing when validation fails; the written file stays on disk in
    /// either case.
    /// </summary>
    public bool UploadFile(MemoryStream ms, String path)
    {
        bool isValidFile = false;
        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentOutOfRangeException(nameof(path));
        }

        var actualPath = ResolvePath(path);
        var directoryPath = Path.GetDirectoryName(actualPath);
        if (!Directory.Exists(directoryPath))
        {
            Directory.CreateDirectory(directoryPath);
        }

        var newFs = new FileStream(actualPath, FileMode.Create, FileAccess.ReadWrite);
        // MemoryStream.WriteTo copies the whole buffer whatever the memory stream's current
        // position is.
        ms.WriteTo(newFs);
        try
        {
            // Checking Valid Doc 
            isValidFile = wordExtractionProvider.IsValidWordDocument(newFs);
            newFs.Close();
        }
        catch (Exception)
        {
            newFs.Close();
        }
        return isValidFile;
    }

    public bool VerifyUploadFileType(string fileName)
    {
        var allowedExtensions = new[]
        {
            ".doc", ".docx"
        };
        var fileInfo = new FileInfo(fileName);
        // Lower-casing makes the check case-insensitive, so Report.DOCX is accepted; a name with
        // no extension gives an empty string and is rejected.
        var isValid = allowedExtensions.Contains(fileInfo.Extension.ToLower());
        return isValid;
    }
    #endregion

    /// <summary>
    /// Combines a relative path with the base directory and rejects any result outside it. With
    /// base /app, uploads/a.docx becomes /app/uploads/a.docx, while ../etc/x gives a relative path
    /// that starts with .. and throws. An absolute input replaces the base in Path.Combine, so it
    /// is accepted only if it lies under the base.
    /// </summary>
    private static string ResolvePath(string path)
    {
        var basePath = Path.GetFullPath(AppContext.BaseDirectory);
        var fullPath = Path.GetFullPath(Path.Combine(basePath, path));
        var relativePath = Path.GetRelativePath(basePath, fullPath);
        if (relativePath == ".."
            || relativePath.StartsWith(".." + Path.DirectorySeparatorChar)
            || relativePath.StartsWith(".." + Path.AltDirectorySeparatorChar)
            || Path.IsPathRooted(relativePath))
        {
            throw new ArgumentOutOfRangeException(nameof(path));
        }
        return fullPath;
    }
}
