using System.Collections.Generic;
using Evsano.API.Enums;

namespace Evsano.API
{
    /// <summary>
    /// A respondent's answers, keyed by variable name and then by matrix.
    /// </summary>
    [System.Serializable]
    public class AnswerCollection : Dictionary<string, MatrixAnswers>
    {
        /// <summary>The object the survey engine locks while it reads and writes these answers.</summary>
        public object SyncRoot
        {
            get { return ((System.Collections.ICollection)this).SyncRoot; }
        }

        /// <summary>
        /// Adds the answer under its variable name and matrix; an answer already there for the same
        /// variable and matrix is replaced.
        /// </summary>
        public void Add(Answer answer)
        {
            MatrixAnswers byMatrix;
            if (!TryGetValue(answer.VariableName, out byMatrix))
            {
                byMatrix = new MatrixAnswers();
                Add(answer.VariableName, byMatrix);
            }
            byMatrix.CreateOrUpdateAnswer(answer);
        }

        /// <summary>
        /// The survey engine's name for Add: the answer replaces the one of the same variable and
        /// matrix, or is added.
        /// </summary>
        public void AddOrUpdate(Answer answer)
        {
            Add(answer);
        }

        /// <summary>
        /// AddOrUpdate for an answer the respondent data providers store: an answer of a secured
        /// temporary variable is marked so.
        /// </summary>
        public void AddOrUpdate(Answer answer, bool isSecuredTemporaryVariable)
        {
            if (isSecuredTemporaryVariable)
                answer.IsSecuredTemporaryVariable = true;
            Add(answer);
        }

        /// <summary>The answer of the variable at this matrix, or null.</summary>
        public Answer GetAnswer(string variableName, int matrix)
        {
            MatrixAnswers byMatrix;
            return TryGetValue(variableName, out byMatrix) ? byMatrix.GetAnswer(matrix) : null;
        }

        /// <summary>Removes the answer of the variable at this matrix, when there is one.</summary>
        public void Clear(string variableName, int matrix)
        {
            MatrixAnswers byMatrix;
            if (TryGetValue(variableName, out byMatrix))
                byMatrix.Remove(matrix);
        }

        /// <summary>
        /// Sets one mention of the answer of the variable and matrix, creating the answer when it is not
        /// there yet (as the answers are read back one stored mention a row).
        /// </summary>
        public void AddAnswer(int variableId, string variableName, int matrix, int mention, string value, string openEnd = null)
        {
            MatrixAnswers byMatrix;
            Answer answer = TryGetValue(variableName, out byMatrix) ? byMatrix.GetAnswer(matrix) : null;
            if (answer == null)
            {
                answer = new Answer(variableId, variableName, matrix);
                Add(answer);
            }
            answer.AddMention(mention, value, openEnd);
        }
    }

    /// <summary>
    /// The answers of one variable, keyed and ordered by matrix (the loop iteration of its block).
    /// </summary>
    [System.Serializable]
    public class MatrixAnswers : SortedList<int, Answer>
    {
        /// <summary>The answer of this matrix, or null.</summary>
        public Answer GetAnswer(int matrix)
        {
            Answer answer;
            return TryGetValue(matrix, out answer) ? answer : null;
        }

        /// <summary>The answer replaces the one of its matrix, or is added.</summary>
        public void CreateOrUpdateAnswer(Answer answer)
        {
            this[answer.Matrix] = answer;
        }
    }

    /// <summary>
    /// The mentions of an answer, keyed by mention number starting at 1.
    /// </summary>
    [System.Serializable]
    public class AnswerMentionCollection : SortedDictionary<int, Mention>
    {
        /// <summary>True when one of the mentions holds this value (a choice code).</summary>
        public bool HasMentionValue(string value)
        {
            foreach (Mention mention in Values)
            {
                if (mention != null && mention.Value == value)
                    return true;
            }
            return false;
        }

        /// <summary>The number of the mention that holds this value (a choice code), or null.</summary>
        public int? GetMentionIndex(string value)
        {
            foreach (KeyValuePair<int, Mention> mention in this)
            {
                if (mention.Value != null && mention.Value.Value == value)
                    return mention.Key;
            }
            return null;
        }
    }

    public static class AnswerFactory
    {
        /// <summary>An answer of the variable, in the given matrix, with no mention yet.</summary>
        public static Answer CreateEmptyAnswer(Entities.IVariable variable, int matrix = 0)
        {
            return new Answer(variable.Id, variable.Name, matrix, variable.IsSecuredTemporaryVariable);
        }

        /// <summary>The same answer (matrix and mentions) as a system answer of the variable.</summary>
        public static SystemAnswer CreateSystemAnswer(Entities.IVariable variable, Answer answer)
        {
            var systemAnswer = new SystemAnswer(variable.Id, variable.Name, answer.Matrix);
            foreach (KeyValuePair<int, Mention> mention in answer.Mentions)
            {
                systemAnswer.AddMention(mention.Key, mention.Value.Value, mention.Value.OpenEnd);
            }
            return systemAnswer;
        }
    }

    /// <summary>
    /// An answer that the survey engine fills itself (language, time zone, email, phone, appointment).
    /// </summary>
    [System.Serializable]
    public class SystemAnswer : Answer
    {
        public SystemAnswer(int variableId, string variableName, int matrix)
            : base(variableId, variableName, matrix)
        {
        }

        public SystemAnswer(int variableId, string variableName, int matrix, SystemAnswerType type)
            : base(variableId, variableName, matrix)
        {
            Type = type;
        }

        public SystemAnswer(int variableId, string variableName, SystemAnswerType type, int matrix, string value)
            : this(variableId, variableName, matrix, type)
        {
            AddMention(value);
        }

        public SystemAnswerType Type { get; set; }
    }

    /// <summary>
    /// An error found when an answer is validated: its message code, the message and the values
    /// the message is formatted with. A soft prompt asks the respondent to confirm an incomplete answer.
    /// </summary>
    [System.Serializable]
    public class AnswerError
    {
        public AnswerError(Enums.MessageCodeType code)
            : this(code, null, null)
        {
        }

        public AnswerError(Enums.MessageCodeType code, string message, IDictionary<string, object> parameters)
        {
            Code = code;
            Message = message;
            Parameters = parameters ?? new Dictionary<string, object>();
        }

        public AnswerError(Enums.MessageCodeType code, string questionName, bool isSoftPrompt, bool isNew)
            : this(code, null, null)
        {
            QuestionName = questionName;
            IsSoftPrompt = isSoftPrompt;
            IsNew = isNew;
        }

        public Enums.MessageCodeType Code { get; set; }

        public string Message { get; set; }

        public bool HasMessage
        {
            get { return !string.IsNullOrEmpty(Message); }
        }

        public IDictionary<string, object> Parameters { get; private set; }

        public string QuestionName { get; set; }

        public bool IsSoftPrompt { get; set; }

        public bool IsNew { get; set; }
    }
}
