/*
 * These queries select a questionnaire version's variables and give two ways to order them.
 * QuestionnaireVariablesQuery is the shared filter that the other three methods build on. One
 * ordering uses the stored Position. The other uses block position, then question position, then
 * Id. IsVariablePositionsDefined reports whether any variable has a Position above zero.
 */
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.SAT;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement {
    /// <summary>
    /// The variables of the questionnaire version, as InitalizeVariablesNames reads them: in their
    /// stored position when positions are set, else in block, question and creation order.
    /// </summary>
    public partial class QuestionnaireSequence {
        /// <summary>
        /// The filter matches both the block's questionnaire id and its version number; matching on
        /// the id alone would take in the variables of every version with that id.
        /// </summary>
        private IQueryable<IVariable> QuestionnaireVariablesQuery(IUnitOfWork unitOfWork, IQuestionnaireVersion questionnaireVersion) {
            return unitOfWork.Variables.GetQueryable()
                .Where(variable => variable.Question.Block.QuestionnaireId == questionnaireVersion.Id && variable.Question.Block.Version == questionnaireVersion.Version);
        }

        private bool IsVariablePositionsDefined(IUnitOfWork unitOfWork, IQuestionnaireVersion questionnaireVersion) {
            // A single positive Position makes this true; zero or negative values count as unset,
            // and a version with no variables gives false.
            return this.QuestionnaireVariablesQuery(unitOfWork, questionnaireVersion).Any(variable => variable.Position > 0);
        }

        private IQueryable<IVariable> VariablePositionsSimpleQuery(IUnitOfWork unitOfWork, IQuestionnaireVersion questionnaireVersion) {
            // Position is the only sort key, so variables with equal positions come back in
            // whatever order the data store returns.
            return this.QuestionnaireVariablesQuery(unitOfWork, questionnaireVersion).OrderBy(variable => variable.Position);
        }

        private IQueryable<IVariable> VariablePositionsOldQuery(IUnitOfWork unitOfWork, IQuestionnaireVersion questionnaireVersion) {
            // Id breaks ties between variables of the same question. For example, with block
            // positions 1 and 2, every variable in block 1 comes first, ordered by question
            // position and then by Id.
            return this.QuestionnaireVariablesQuery(unitOfWork, questionnaireVersion)
                .OrderBy(variable => variable.Question.Block.Position)
                .ThenBy(variable => variable.Question.Position)
                .ThenBy(variable => variable.Id);
        }
    }
}
