/*
 * Data contract for sorting a project's sample: a SortSampleTypeEnum choice and the selected
 * questions held as one string.
 */
using System.Runtime.Serialization;
using System.Web;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ImportationSortSampleDTO
    {
        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public SortSampleTypeEnum Sort { get; set; }

        [DataMember]
        public string SelectedQuestions { get; set; }
    }
}
