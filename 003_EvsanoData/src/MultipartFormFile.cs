/*
 * Describes a file on disk for a multipart upload, with an optional part file name.
 */
namespace Evsano.Data
{
    public class MultipartFormFile
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
    }
}
