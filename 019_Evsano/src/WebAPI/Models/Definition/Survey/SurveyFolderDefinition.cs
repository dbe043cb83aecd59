using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.WebAPI.Models.Definition.Survey
{
    /// <summary>
    /// Represents the data used to create or update a SurveyFolder
    /// </summary>
    [DataContract]
    public class SurveyFolderDefinition
    {
        /// <summary>
        /// Represents the name of the SurveyFolder
        /// </summary>
        [Required]
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Represents the default theme
        /// </summary>
        [DataMember(IsRequired = false)]
        [DefaultValue(null)]
        public int? DefaultThemeId { get; set; }

        /// <summary>
        /// Represents if the default theme is public
        /// </summary>
        [DataMember(IsRequired = false)]
        [DefaultValue(false)]
        public bool PublicDefaultTheme { get; set; }
    }
}
