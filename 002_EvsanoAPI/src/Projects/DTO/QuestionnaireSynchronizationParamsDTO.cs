/*
 * Names the questions to synchronize and an import mode, which is AppendNew unless it is set.
 */
using Evsano.API.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class QuestionnaireSynchronizationParamsDTO
    {
        [DataMember]
        public IEnumerable<string> Questions { get; set; }
        [DataMember]
        public ImportQuestionnaireOptions ImportType { get; set; } = ImportQuestionnaireOptions.AppendNew;
    }
}
