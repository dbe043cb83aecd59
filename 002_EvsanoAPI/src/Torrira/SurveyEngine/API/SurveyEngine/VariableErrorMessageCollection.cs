/*
 * Groups answer errors by key in a dictionary. A key is either a question name alone or a question
 * name, then '$', then a variable name, so the same pair always maps to the same list. Adding to a
 * new key first creates a linked list for it. Soft-prompt errors are stored as incomplete-answer
 * errors and later looked up by the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evsano.API;
using Evsano.API.Enums;

namespace Torrira.SurveyEngine.API.SurveyEngine
{
    [Serializable]
    public class VariableErrorMessageCollection : Dictionary<string, ICollection<AnswerError>>
    {
        public VariableErrorMessageCollection()
        {

        }

        /// <summary>
        /// Needed because the Dictionary base implements ISerializable; without it a [Serializable]
        /// subclass cannot be deserialized.
        /// </summary>
        protected VariableErrorMessageCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        public void AddErrorMessage(string question, AnswerError error)
        {
            if (!ContainsKey(question))
            {
                Add(question, new LinkedList<AnswerError>());
            }

            this[question].Add(error);
        }

        public void AddErrorMessage(string question, string variable, AnswerError error)
        {
            string key = GetErrorKey(question, variable);
            AddErrorMessage(key, error);
        }

        public void AddErrorMessages(string question, IEnumerable<AnswerError> errors)
        {
            // Checks for at least one item before touching the dictionary, so a null or empty
            // sequence adds no empty list for the key.
            if (errors != null && errors.GetEnumerator().MoveNext())
            {
                if (!TryGetValue(question, out ICollection<AnswerError> errorList))
                {
                    errorList = new LinkedList<AnswerError>();
                    Add(question, errorList);
                }

                foreach (AnswerError e in errors)
                {
                    errorList.Add(e);
                }
            }
        }

        public void AddErrorMessages(string question, string variable, IEnumerable<AnswerError> errors)
        {
            string key = GetErrorKey(question, variable);
            AddErrorMessages(key, errors);
        }

        public void AddSoftPromptError(string questionName, bool isNew)
        {
            AnswerError error = new AnswerError(MessageCodeType.IncompleteAnswer, questionName, true, isNew);
            AddErrorMessage(questionName, error);
        }

        public void AddSoftPromptError(string questionName, string variableName, bool isNew)
        {
            AnswerError error = new AnswerError(MessageCodeType.IncompleteAnswer, questionName, true, isNew);
            AddErrorMessage(GetErrorKey(questionName, variableName), error);
        }

        public bool HasSoftPromptError(string questionName, string variableName = null)
        {
            // A null variableName means the question key alone, matching the single-name
            // AddSoftPromptError.
            string key = variableName != null ? GetErrorKey(questionName, variableName) : questionName;

            if (TryGetValue(key, out var errors))
            {
                return errors.Any(e => e.IsSoftPrompt);
            }

            return false;
        }

        private string GetErrorKey(string question, string variable)
        {
            return question + GetErrorPartialKey(variable);
        }

        private string GetErrorPartialKey(string variable)
        {
            return "$" + variable;
        }

        public string GetVariableFromKey(string key)
        {
            // Splits at the last '$', so "Q1$v2" gives "v2" and "Q$a$b" gives "b". A key without
            // '$' gives null, and a null key throws.
            int i = key.LastIndexOf('$');
            if (i != -1)
            {
                return key.Substring(i + 1);
            }

            return null;
        }
    }
}
