using System;
using System.Web;

namespace A4Survey.Helpers
{
    /// <summary>
    /// Uploads to the multimedia library (written from the rich text editor's upload, Home SharedController): the
    /// content type of an uploaded file, and the location under which a file given by its address is stored. The
    /// library (MultimediaFacade) reads only "Local" (the file's content is stored); any other location keeps the
    /// address as the file.
    /// </summary>
    public static class MultimediaFilesHelper
    {
        /// <summary>The location of a file given by its address (not "Local").</summary>
        public static readonly Tuple<string> UrlUploadTypes = Tuple.Create("Url");
    }

    /// <summary>Content types of uploaded files, by their file name's extension (as the library checks file types).</summary>
    public static class MimeTypesHelper
    {
        public static string GetContentType(HttpPostedFileBase file)
        {
            return MimeMapping.GetMimeMapping(file.FileName);
        }
    }
}
