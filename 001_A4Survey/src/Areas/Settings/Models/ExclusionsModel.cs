/*
 * Feeds the exclusions page its custom fields, the user's page configuration and an edit flag. It
 * also holds an uploaded file for import.
 */
using System.Collections.Generic;
using System.Web;
using Evsano.API.Survey;
using Evsano.Model.ClientDatabase;
using Newtonsoft.Json;

namespace A4Survey.Areas.Settings.Models
{
    public class ExclusionsModel
    {
        public ExclusionsModel() { }

        public IEnumerable<ExclusionListCustomFieldDTO> CustomFields { get; set; }
        /// <summary>
        /// The JSON is rebuilt on every read, so it follows the current CustomFields. A null value
        /// serializes as "null".
        /// </summary>
        public string CustomFieldsJson => JsonConvert.SerializeObject(CustomFields);
        public UserPageConfiguration Configuration { get; set; }
        public bool CanModifyExclusions { get; set; }
    }

    public class ImportExclusionListEmailModel
    {
        public HttpPostedFileBase File { get; set; }

        public ImportExclusionListEmailModel()
        {
        }

    }
}
