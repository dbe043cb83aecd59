/*
 * Browse request inputs: the current matrix as an int, a variables string and a case filter.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
	public class BrowseParamsDTO
	{
		[DataMember]
		public int CurrentMatrix { get; set; }

        [DataMember]
        public string Variables { get; set; }

		[DataMember]
		public CaseFilterDTO CaseFilter { get; set; }
	}
}
