/*
 * Gives a short questionnaire record of id, name and containing folder, a slimmer shape than the
 * full Questionnaire contract.
 */
using System.Runtime.Serialization;
using System.Web;

namespace CommandCenter.API.Definition
{
    [DataContract]
    public class QuestionnaireListItem
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int FolderId { get; set; }
        [DataMember]
        public string FolderName { get; set; }
    }
}
