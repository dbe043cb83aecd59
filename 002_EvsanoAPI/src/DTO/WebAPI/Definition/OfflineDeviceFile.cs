using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.DTO.WebAPI.Definition
{
    /// <summary>
    /// A synched file (upload or screen recording)
    /// </summary>
    [DataContract, Description("Describes a file residing on an offline device")]
    public class OfflineDeviceFile
    {
        /// <summary>
        /// File Id on the device
        /// </summary>
        [DataMember, Description("Id of the file on the device")]
        public string Id { get; set; }

        /// <summary>
        /// Survey Id on the server
        /// </summary>
        [DataMember, Description("Id of the survey")]
        public int SurveyId { get; set; }
 
        /// <summary>
        /// Respondet Id on the server
        /// </summary>
        [DataMember, Description("Id of the respondent on the server")]
        public int? RespondentId { get; set; }
    
        /// <summary>
        /// Filename on the device
        /// </summary>
        [DataMember, Description("Filename on the device")]
        public string Filename { get; set; }

        /// <summary>
        /// Media type (mime type)
        /// </summary>
        [DataMember, Description("Media type of the file")]
        public string MediaType { get; set; }

        /// <summary>
        /// Whether the file was uploaded successfully
        /// </summary>
        [DataMember, Description("True if the file was uploaded successfully")]
        public bool Uploaded { get; set; }

        /// <summary>
        /// Size in bytes of the file
        /// </summary>
        [DataMember, Description("Size of the file in bytes")]
        public int Size { get; set; }

        /// <summary>
        /// Duration of an audio/video file in milliseconds
        /// </summary>
        [DataMember, Description("Length of a playable file in milliseconds")]
        public int? Length { get; set; }

        /// <summary>
        /// Origin question
        /// </summary>
        [DataMember, Description("Variable name of the originating question")]
        public string VariableName { get; set; }

        /// <summary>
        /// Matrix position at the time of the upload
        /// </summary>
        [DataMember, Description("Matrix index when the file was uploaded")]
        public int Matrix { get; set; }
    }
}
