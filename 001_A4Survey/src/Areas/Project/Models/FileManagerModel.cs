/*
 * Describes one entry of a file listing, with its type, name, extension, size text and optional
 * modification time, and can also carry an uploaded file.
 */
using System;
using System.Web;

namespace A4Survey.Areas.Project.Models
{
    public class FileManagerModel
    {

        public int FileType { get; set; }

        public string Name { get; set; }

        public string FileExtention { get; set; }

        public string Size { get; set; }

        public DateTime? Modified { get; set; }

        public HttpPostedFileBase FileUpload { get; set; }  
    }
}
