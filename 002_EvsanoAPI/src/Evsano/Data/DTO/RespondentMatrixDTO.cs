/*
 * Size figures for a respondent matrix: the highest mention, the matrix length and the choice
 * count.
 */
namespace Evsano.Data.DTO {
    public class RespondentMatrixDTO  {

        public RespondentMatrixDTO() {

        }

        public int MaxMention { get; set; }

        public int MatrixLength { get; set; }

        public int ChoiceCount { get; set; }

    }

}
