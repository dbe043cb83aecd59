/*
 * Carries the question names to synchronize and the import mode, which defaults to
 * ProjectVariables when a caller leaves it unset.
 */
using System.Collections.Generic;
using Torrira.Business.Acuity.DTO;

namespace CommandCenter.API.Definition.Projects
{
    public class QuestionnaireSynchronizationParams
    {
        public IEnumerable<string> Questions { get; set; }
        public ImportQuestionnaireOptions ImportType { get; set; } = ImportQuestionnaireOptions.ProjectVariables;
    }
}
