/*
 * Caches which variables, choices, blocks and questions are randomized and, per respondent, the
 * positions recorded for them. Five HashSets answer the Contains queries, and two dictionaries
 * keyed by respondent id hold holder objects whose inner dictionaries start null. An Init call
 * creates the inner dictionary of one kind for the given respondents, the matching IsLoaded method
 * reports whether that has happened, and only afterwards may Add and Get of that kind be used for
 * the respondent. Holders are created lazily by the two private lookup helpers and are never
 * removed.
 */
using System.Collections.Generic;

namespace Torrira.Business.DataProcessing.Respondent
{
    public class ExportRandomizationDataCache
    {
        /// <summary>
        /// Names or ids marked as randomized; duplicates are ignored, and string names compare
        /// case-sensitively with the default comparer.
        /// </summary>
        private HashSet<string> randomizedVariables = new HashSet<string>();
        private HashSet<string> randomizedChoices = new HashSet<string>();
        private HashSet<int> blockRandomizations = new HashSet<int>();
        private HashSet<int> questionRandomizations = new HashSet<int>();
        private HashSet<string> variableRandomizations = new HashSet<string>();

        /// <summary>
        /// Per respondent, the relative positions of variables and choices.
        /// </summary>
        private Dictionary<int, RespondentRelativePositions> respondentPositions = new Dictionary<int, RespondentRelativePositions>();
        /// <summary>
        /// Per respondent, the randomization positions of blocks, questions and variables.
        /// </summary>
        private Dictionary<int, RespondentRandomizationPositions> respondentRandomizationPositions = new Dictionary<int, RespondentRandomizationPositions>();

        /// <summary>
        /// Gives each listed respondent a new, empty variable-position dictionary, creating the
        /// holder if needed; positions already stored for that respondent are discarded. An empty
        /// array does nothing.
        /// </summary>
        public void InitRespondentsVariables(int[] ids)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                GetRespondentRelativePositons(ids[i]).Variables = new Dictionary<VariableMatrixKey, int>();
            }
        }

        /// <summary>
        /// Same pattern, for the choice relative positions.
        /// </summary>
        public void InitRespondentsChoices(int[] ids)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                GetRespondentRelativePositons(ids[i]).Choices = new Dictionary<ChoiceMatrixKey, int>();
            }
        }

        /// <summary>
        /// Same pattern, for the block randomization positions.
        /// </summary>
        public void InitRespondentsBlockRandomization(int[] ids)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                GetRespondentRandomizationPositons(ids[i]).Blocks = new Dictionary<BlockMatrixKey, int>();
            }
        }

        /// <summary>
        /// Same pattern, for the question randomization positions.
        /// </summary>
        public void InitRespondentsQuestionRandomization(int[] ids)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                GetRespondentRandomizationPositons(ids[i]).Questions = new Dictionary<QuestionMatrixKey, int>();
            }
        }

        /// <summary>
        /// Same pattern, for the variable randomization positions.
        /// </summary>
        public void InitRespondentsVariableRandomization(int[] ids)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                GetRespondentRandomizationPositons(ids[i]).Variables = new Dictionary<VariableMatrixKey, int>();
            }
        }

        /// <summary>
        /// True only once InitRespondentsVariables has run for the respondent, even if no position
        /// was added; it reads the dictionary directly, so unlike the helpers it never creates a
        /// holder.
        /// </summary>
        public bool IsVariablePositionsLoaded(int respondentId)
        {
            RespondentRelativePositions r;
            return respondentPositions.TryGetValue(respondentId, out r) && r.Variables != null;
        }

        /// <summary>
        /// Same check for the choices dictionary.
        /// </summary>
        public bool IsChoicePositionsLoaded(int respondentId)
        {
            RespondentRelativePositions r;
            return respondentPositions.TryGetValue(respondentId, out r) && r.Choices != null;
        }

        /// <summary>
        /// Same check for the blocks dictionary.
        /// </summary>
        public bool IsBlockRandomizationPositionsLoaded(int respondentId)
        {
            RespondentRandomizationPositions r;
            return respondentRandomizationPositions.TryGetValue(respondentId, out r) && r.Blocks != null;
        }

        /// <summary>
        /// Same check for the questions dictionary.
        /// </summary>
        public bool IsQuestionRandomizationPositionsLoaded(int respondentId)
        {
            RespondentRandomizationPositions r;
            return respondentRandomizationPositions.TryGetValue(respondentId, out r) && r.Questions != null;
        }

        /// <summary>
        /// Same check for the variable randomization dictionary.
        /// </summary>
        public bool IsVariableRandomizationPositionsLoaded(int respondentId)
        {
            RespondentRandomizationPositions r;
            return respondentRandomizationPositions.TryGetValue(respondentId, out r) && r.Variables != null;
        }

        /// <summary>
        /// Returns the respondent's holder, adding one with null dictionaries on first request;
        /// every Add and Get of relative positions goes through here, so the matching Init call
        /// must come first or they reach a null dictionary.
        /// </summary>
        private RespondentRelativePositions GetRespondentRelativePositons(int respondentId)
        {
            RespondentRelativePositions res;
            if (!respondentPositions.TryGetValue(respondentId, out res))
            {
                res = new RespondentRelativePositions();
                respondentPositions.Add(respondentId, res);
            }

            return res;
        }

        /// <summary>
        /// Same lookup-or-create, for the randomization holder.
        /// </summary>
        private RespondentRandomizationPositions GetRespondentRandomizationPositons(int respondentId)
        {
            RespondentRandomizationPositions res;
            if (!respondentRandomizationPositions.TryGetValue(respondentId, out res))
            {
                res = new RespondentRandomizationPositions();
                respondentRandomizationPositions.Add(respondentId, res);
            }

            return res;
        }

        /// <summary>
        /// Stores relativePosition under the (variable name, matrix) key; Dictionary.Add throws
        /// ArgumentException if that key is already present for the respondent.
        /// </summary>
        public void AddRespondentVariablePosition(int respondentId, string variableName, int matrix, int position, int relativePosition)
        {
            GetRespondentRelativePositons(respondentId).Variables.Add(
                new VariableMatrixKey
                {
                    VariableName = variableName,
                    Matrix = matrix
                },
                relativePosition);
        }

        /// <summary>
        /// Looks up with a newly built key, so the key must match the stored one by value; a
        /// missing key yields 0, e.g. an unrecorded variable in matrix 2 returns 0.
        /// </summary>
        public int GetRespondentVariableRelativePosition(int respondentId, string variableName, int matrix)
        {
            int res = 0;
            GetRespondentRelativePositons(respondentId).Variables.TryGetValue(
                new VariableMatrixKey
                {
                    VariableName = variableName,
                    Matrix = matrix
                },
                out res);

            return res;
        }

        /// <summary>
        /// The key combines variable name, choice code and matrix, so the same code under two
        /// matrices gives two entries; adding a repeated triple throws.
        /// </summary>
        public void AddRespondentChoicePosition(int respondentId, string variableName, string choiceCode, int matrix, int position, int relativePosition)
        {
            GetRespondentRelativePositons(respondentId).Choices.Add(
                new ChoiceMatrixKey
                {
                    VariableName = variableName,
                    Code = choiceCode,
                    Matrix = matrix
                },
                relativePosition);
        }

        /// <summary>
        /// Returns 0 when the triple was never added.
        /// </summary>
        public int GetRespondentChoiceRelativePosition(int respondentId, string variableName, string choiceCode, int matrix)
        {
            int res = 0;
            GetRespondentRelativePositons(respondentId).Choices.TryGetValue(
                new ChoiceMatrixKey
                {
                    VariableName = variableName,
                    Code = choiceCode,
                    Matrix = matrix
                },
                out res);

            return res;
        }

        /// <summary>
        /// Stores the block's position for one matrix; a repeated (block, matrix) pair throws.
        /// </summary>
        public void AddRespondentBlockRandomizationPosition(int respondentId, int blockId, int matrix, int position)
        {
            GetRespondentRandomizationPositons(respondentId).Blocks.Add(
                new BlockMatrixKey
                {
                    BlockId = blockId,
                    Matrix = matrix
                },
                position);
        }

        /// <summary>
        /// TryGetValue sets res, to 0 when the block was not recorded for that matrix.
        /// </summary>
        public int GetRespondentBlockRandomizationPosition(int respondentId, int blockId, int matrix)
        {
            int res;
            GetRespondentRandomizationPositons(respondentId).Blocks.TryGetValue(
                new BlockMatrixKey
                {
                    BlockId = blockId,
                    Matrix = matrix
                },
                out res);

            return res;
        }

        /// <summary>
        /// Same as block positions, keyed by question id and matrix.
        /// </summary>
        public void AddRespondentQuestionRandomizationPosition(int respondentId, int questionId, int matrix, int position)
        {
            GetRespondentRandomizationPositons(respondentId).Questions.Add(
                new QuestionMatrixKey
                {
                    QuestionId = questionId,
                    Matrix = matrix
                },
                position);
        }

        /// <summary>
        /// Returns 0 when no position was recorded.
        /// </summary>
        public int GetRespondentQuestionRandomizationPosition(int respondentId, int questionId, int matrix)
        {
            int res;
            GetRespondentRandomizationPositons(respondentId).Questions.TryGetValue(
                new QuestionMatrixKey
                {
                    QuestionId = questionId,
                    Matrix = matrix
                },
                out res);

            return res;
        }

        /// <summary>
        /// These positions live in the randomization holder, apart from those stored by
        /// AddRespondentVariablePosition, though both use VariableMatrixKey.
        /// </summary>
        public void AddRespondentVariableRandomizationPosition(int respondentId, string variableName, int matrix, int position)
        {
            GetRespondentRandomizationPositons(respondentId).Variables.Add(
                new VariableMatrixKey
                {
                    VariableName = variableName,
                    Matrix = matrix
                },
                position);
        }

        /// <summary>
        /// Returns 0 for an unrecorded variable and matrix.
        /// </summary>
        public int GetRespondentVariableRandomizationPosition(int respondentId, string variableName, int matrix)
        {
            int res;
            GetRespondentRandomizationPositons(respondentId).Variables.TryGetValue(
                new VariableMatrixKey
                {
                    VariableName = variableName,
                    Matrix = matrix
                },
                out res);

            return res;
        }

        /// <summary>
        /// Adding a name already present changes nothing.
        /// </summary>
        public void AddRandomizedVariable(string variableName)
        {
            randomizedVariables.Add(variableName);
        }

        /// <summary>
        /// Takes a variable name but stores it in the choices set, apart from randomizedVariables.
        /// </summary>
        public void AddRandomizedChoice(string variableName)
        {
            randomizedChoices.Add(variableName);
        }

        public void AddBlockRandomization(int blockId)
        {
            blockRandomizations.Add(blockId);
        }

        public void AddQuestionRandomization(int questionId)
        {
            questionRandomizations.Add(questionId);
        }

        public void AddVariableRandomization(string variableName)
        {
            variableRandomizations.Add(variableName);
        }

        /// <summary>
        /// Lookups are exact and case-sensitive.
        /// </summary>
        public bool ContainsRandomizedVariable(string variableName)
        {
            return randomizedVariables.Contains(variableName);
        }

        public bool ContainsRandomizedChoice(string variableName)
        {
            return randomizedChoices.Contains(variableName);
        }

        public bool ContainsBlockRandomization(int blockId)
        {
            return blockRandomizations.Contains(blockId);
        }

        public bool ContainsQuestionRandomization(int questionId)
        {
            return questionRandomizations.Contains(questionId);
        }

        public bool ContainsVariableRandomization(string variableName)
        {
            return variableRandomizations.Contains(variableName);
        }

        /// <summary>
        /// Both dictionaries stay null until the matching Init call.
        /// </summary>
        private class RespondentRelativePositions
        {
            public Dictionary<VariableMatrixKey, int> Variables { get; set; }
            public Dictionary<ChoiceMatrixKey, int> Choices { get; set; }
        }

        /// <summary>
        /// The same null-until-Init rule holds for its three dictionaries.
        /// </summary>
        private class RespondentRandomizationPositions
        {
            public Dictionary<BlockMatrixKey, int> Blocks { get; set; }
            public Dictionary<QuestionMatrixKey, int> Questions { get; set; }
            public Dictionary<VariableMatrixKey, int> Variables { get; set; }
        }
    }
}
