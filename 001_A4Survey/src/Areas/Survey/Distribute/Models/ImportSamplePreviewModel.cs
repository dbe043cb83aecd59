using System.Web;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    /// <summary>
    /// Empty model, so the preview view has a type to bind to.
    /// </summary>
    public class ImportSamplePreviewModel
    {
        public ImportSamplePreviewModel()
        { }
    }
}
