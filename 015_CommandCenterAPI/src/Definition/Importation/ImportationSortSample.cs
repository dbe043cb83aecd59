/*
 * Sort request for a project's sample, made of a SortSampleTypeEnum choice plus SelectedQuestions
 * held as a single string rather than a list.
 */
using System.Runtime.Serialization;
using CommandCenter.API.Enums;

namespace CommandCenter.API.Definition.Importation
{
    [DataContract]
    public class ImportationSortSample
    {
        [DataMember]
        public int ProjectId { get; set; }
        [DataMember]
        public SortSampleTypeEnum Sort { get; set; }
        [DataMember]
        public string SelectedQuestions { get; set; }
    }
}
