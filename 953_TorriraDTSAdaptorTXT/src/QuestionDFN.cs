/*
 * Describes where a question's answers sit in a fixed-width record. The base class receives the
 * question alias, the export variable's column and record, and the question's code width; this
 * class adds answer count, matrix length and open-end flag. Positions assume answers of answerSize
 * columns laid back to back, with each matrix row repeating that block.
 */
namespace Torrira.DTS.Adaptor.TXT
{
    using Torrira.Data;

    public abstract class QuestionDFN : BaseDFN
    {
        private readonly string alias;
        private readonly bool hasOpenEnds;
        private readonly int maxAnswers;
        private readonly int matrixLength;

        protected QuestionDFN(DBQuestion _dbQuestion, DTSExportVariable _exportDFN) :
            base(_dbQuestion.Alias, _exportDFN.PositionColumn, _exportDFN.PositionRecord, _dbQuestion.CodeWidth)
        {
            maxAnswers = _dbQuestion.MaxAnswers;
            matrixLength = _dbQuestion.MatrixLength;
            hasOpenEnds = _dbQuestion.HasOpenEnds;
        }

        public bool IsMatrixLengthOverOne
        {
            get { return (MatrixLength > 0); }
        }

        /// <summary>
        /// With Position 10, three answers and answerSize 2 the block ends at 10 + 3 * 2 - 1 = 15.
        /// </summary>
        public override int EndPosition
        {
            get
            {
                if (maxAnswers > 1)
                {
                    return Position + maxAnswers * answerSize - 1;
                }

                return base.EndPosition;
            }
        }

        /// <summary>
        /// Row 1 starts at Position; with Position 10, three answers and answerSize 2, row 3 starts
        /// at 10 + 3 * 2 * 2 = 22.
        /// </summary>
        public int GetPositionForMatrixRowIndex(int _matrixRowIndex)
        {
            if (_matrixRowIndex == 1)
            {
                return Position;
            }

            return Position + maxAnswers * answerSize * (_matrixRowIndex - 1);
        }

        /// <summary>
        /// A single-answer question returns Position whatever the row.
        /// </summary>
        public int GetEndPositionForMatrixRowIndex(int _matrixRowIndex)
        {
            if (maxAnswers > 1)
            {
                return GetPositionForMatrixRowIndex(_matrixRowIndex) + (maxAnswers * answerSize) - 1;
            }

            return Position;
        }

        public bool CanHaveOnlyOneAnswer
        {
            get { return (MaxAnswers == 1); }
        }

        public int MaxAnswers
        {
            get { return maxAnswers; }
        }

        public override bool HasOpenEnds
        {
            get {
                return hasOpenEnds;
            }
        }

        public int MatrixLength
        {
            get { return matrixLength; }
        }
    }
}
