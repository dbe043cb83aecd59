using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Resources;

namespace A4Survey.Areas.Panel.Models
{
    /// <summary>
    /// The import dialog of a panel's attributes or groups (written from the panel home controller, as the lookup
    /// table import model is): the file and its separator, and after the import the count of items imported and the
    /// messages of the lines refused.
    /// </summary>
    public class ImportPanelItemsModel
    {
        public ImportPanelItemsModel()
        {
            Separator = ',';
        }

        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public HttpPostedFileBase File { get; set; }
        public char Separator { get; set; }
        public bool IsImported { get; set; }
        public int ImportedItemsCount { get; set; }
        public IEnumerable<string> ImportMessages { get; set; }
    }
}
