/*
 * Streams an Aspose.Cells workbook into the response using the given save options, content type
 * and download file name.
 */
using Aspose.Cells;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Results
{
    public class WorkbookFileResult : FileResult
    {
        private readonly Workbook workbook;
        private readonly SaveOptions saveOptions;

        public WorkbookFileResult(Workbook workbook, SaveOptions saveOptions, string contentType, string fileName)
            : base(contentType)
        {
            this.workbook = workbook;
            this.saveOptions = saveOptions;
            this.FileDownloadName = fileName;
        }

        protected override void WriteFile(HttpResponseBase response)
        {
            // The using block disposes the workbook after saving, so the result owns it and can
            // write it only once.
            using (workbook)
            {
                workbook.Save(response.OutputStream, saveOptions);
            }
        }
    }
}
