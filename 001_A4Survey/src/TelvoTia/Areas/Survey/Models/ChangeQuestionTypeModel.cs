/*
 * Carries two license-driven flags and the UseS2 switch used when choosing a new question type.
 */
using Evsano.API.Enums.Client;
using Evsano.Data;

namespace TelvoTia.Areas.Survey.Models
{
    public class ChangeQuestionTypeModel
    {
        /// <summary>
        /// Both flags stay false unless the current data context's license has the matching
        /// feature, and each is checked on its own.
        /// </summary>
        public ChangeQuestionTypeModel(int questionnaireId, bool useS2)
        {
            //Has Lookup Table License
            if (DataContext.Current.License.HasFeature(FeatureType.LookupTables))
                HasLookupTable = true;

            //Has File Upload License
            if (DataContext.Current.License.HasFeature(FeatureType.FileUploadQuestion))
                HasFileUpload = true;

            UseS2 = useS2;
        }

        public bool HasLookupTable { get; set; }

        public bool HasFileUpload { get; set; }

        public bool UseS2 { get; set; }
    }
}
