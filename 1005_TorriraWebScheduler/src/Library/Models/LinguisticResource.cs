using System.Linq;

namespace Torrira.WebScheduler.Library.Models
{
    /// <summary>
    /// The model is used for loading all (from Multilanguage configuration) resources 
    /// of a parent, so client can get his localized info.
    /// </summary>
    public class LinguisticResource
    {
        public string LanguageID { get; set; }
        public string ResourceName { get; set; }
        public string ResourceValue { get; set; }
    }
}
