/*
 * Carries an uploaded file as raw bytes with its name and Enums.FileTypes type; DtsType is
 * nullable, so it may be left null.
 */
using System.Runtime.Serialization;
using System.Web;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class UploadingFileDTO
    {
        [DataMember]
        public Enums.FileTypes FileType { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public byte[] FileContent { get; set; }

        [DataMember]
        public DtsTypes? DtsType { get; set; }
    }
}
