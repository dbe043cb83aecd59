/*
 * Inputs for listing open-ended answers: the current matrix, an int language, a NotRecoded flag, a
 * variables string and a case filter; OpenEndRecodeDTO embeds one of these as OpenEndParams.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class OpenEndParamsDTO
    {
        #region Constructors

        public OpenEndParamsDTO() { }

        #endregion

        #region Properties

        [DataMember]
        public int CurrentMatrix { get; set; }

        [DataMember]
        public int Language { get; set; }

        [DataMember]
        public bool NotRecoded { get; set; }

        [DataMember]
        public string Variables { get; set; }

        [DataMember]
        public CaseFilterDTO CaseFilter { get; set; }

        #endregion
    }
}
