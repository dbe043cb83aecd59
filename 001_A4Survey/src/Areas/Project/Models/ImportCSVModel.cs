/*
 * The CSV version of the file import form, with quota and message fields added.
 */
using A4Survey.Models;
using Evsano.Data.Exceptions;
using Evsano.Resources;
using Evsano.Data;
using A4Survey.ValidationAttributes;

namespace A4Survey.Areas.Project.Models
{
    public class ImportCSVModel : ImportFileModel
    {
        public ImportCSVModel()
        {
            // The file type is fixed to csv, and tracking starts off until the form turns it on.
            FileType = "csv";
            this.IsTrackingEnabled = false;
        }

        public int GlobalQuotas { get; set; }
        public string Message { get; set; }

        public bool IsTrackingEnabled { get; set; }
    }
}
