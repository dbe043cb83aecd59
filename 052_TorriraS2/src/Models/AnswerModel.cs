/*
 * Incoming answer payload: each answer names a variable and a question type and holds indexed
 * matrices, and each matrix holds indexed mentions with a value and open-end text.
 */
using System.Collections.Generic;

namespace Torrira.S2.Models
{
    public class AnswerModel
    {
        public string VariableName { get; set; }
        public int QuestionType { get; set; }
        public IEnumerable<MatrixModel> Matrices { get; set; }
    }
        public class MatrixModel
    {
        public int Index { get; set; }
        public IEnumerable<MentionModel> Mentions { get; set; }
    }

    public class MentionModel
    {
        public int Index { get; set; }
        public string Value { get; set; }
        public string OpenEnd { get; set; }
    }
}
