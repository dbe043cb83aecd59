using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Torrira.Data
{
    /// <summary>
    /// A project's questionnaire as the DTS adaptors read it: its questions in questionnaire
    /// order, each with its choices and labels per language.
    /// </summary>
    [Serializable]
    public class DBQuestionnaire
    {
        private readonly List<DBQuestion> questions = new List<DBQuestion>();
        private readonly Dictionary<string, DBQuestion> byAlias = new Dictionary<string, DBQuestion>(StringComparer.InvariantCultureIgnoreCase);

        public DBQuestionnaire(int _id, string _primaryLanguage)
        {
            Id = _id;
            PrimaryLanguage = _primaryLanguage;
        }

        public int Id { get; private set; }

        /// <summary>
        /// The id as the adaptors that select by questionnaire (Note) name it.
        /// </summary>
        public uint ID
        {
            get { return (uint)Id; }
        }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Language code used when no language is chosen.
        /// </summary>
        public string PrimaryLanguage { get; private set; }

        /// <summary>
        /// Languages of the labels, the primary one first.
        /// </summary>
        public List<string> Languages { get; } = new List<string>();

        public IList<DBQuestion> Questions
        {
            get { return questions.AsReadOnly(); }
        }

        public void AddQuestion(DBQuestion _question)
        {
            _question.Questionnaire = this;
            questions.Add(_question);
            byAlias[_question.Alias] = _question;
        }

        /// <summary>
        /// The question with this alias (case ignored), or null.
        /// </summary>
        public DBQuestion GetQuestionByAlias(string _alias)
        {
            DBQuestion question;
            return _alias != null && byAlias.TryGetValue(_alias, out question) ? question : null;
        }

        /// <summary>
        /// 1-based rank of the language among the questionnaire's languages, 0 when unknown.
        /// </summary>
        public int GetLanguageIndex(string _language)
        {
            int index = Languages.FindIndex(language => string.Equals(language, _language, StringComparison.InvariantCultureIgnoreCase));
            return index + 1;
        }

        /// <summary>
        /// The languages in order: code (LangCode) and the label of that choice of the question LANG in
        /// the primary language (text, empty when it has none).
        /// </summary>
        public DataTable GetLanguageCodes()
        {
            DataTable table = new DataTable("Languages");
            table.Columns.Add("LangCode", typeof(string));
            table.Columns.Add("text", typeof(string));
            DBQuestion languageQuestion = GetQuestionByAlias("LANG");
            foreach (string language in Languages)
            {
                DBChoice choice = languageQuestion == null ? null : languageQuestion.GetChoices().FirstOrDefault(c => c.Code == language);
                string text;
                table.Rows.Add(language, choice != null && choice.Labels.TryGetValue(PrimaryLanguage, out text) ? text : string.Empty);
            }
            return table;
        }
    }

    /// <summary>
    /// One choice of a question: its code and its label per language.
    /// </summary>
    [Serializable]
    public class DBChoice
    {
        public DBChoice(string _code)
        {
            Code = _code;
        }

        public string Code { get; private set; }
        /// <summary>
        /// The choice asks for an open end (its "other, specify" text).
        /// </summary>
        public bool HasOpenEnd { get; set; }
        public Dictionary<string, string> Labels { get; } = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// A question: its answer layout (number of answers, code width, matrix levels) and labels.
    /// </summary>
    [Serializable]
    public class DBQuestionnaireVariable
    {
        public string Alias { get; protected set; }
    }

    /// <summary>
    /// A question: its answer layout (number of answers, code width, matrix levels) and labels.
    /// </summary>
    [Serializable]
    public class DBQuestion : DBQuestionnaireVariable
    {
        private readonly List<DBChoice> choices = new List<DBChoice>();

        public DBQuestion(string _alias)
        {
            Alias = _alias;
            MaxAnswers = 1;
        }

        public DBQuestionnaire Questionnaire { get; internal set; }
        public string Name { get { return Alias; } }
        public int Position { get; set; }
        /// <summary>
        /// Entry mask of the question; a mask of 9s (e.g. "999" or "99.9") is numeric.
        /// </summary>
        public string Mask { get; set; } = string.Empty;
        public int MinAnswers { get; set; }
        public int MaxAnswers { get; set; }
        public int CodeWidth { get; set; }
        public bool HasOpenEnds { get; set; }
        public bool HasOpenEnd { get { return HasOpenEnds; } }
        public int MatrixNo { get; set; }
        /// <summary>
        /// Rows of the first matrix level; 0 for a question that is no matrix.
        /// </summary>
        public int MatrixLength { get; set; }
        /// <summary>
        /// Rows of every matrix level (one to four levels).
        /// </summary>
        public int[] MatrixLengths { get; set; } = new int[0];
        public Dictionary<string, string> LongLabels { get; } = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        public Dictionary<string, string> ShortLabels { get; } = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Matrix levels of the question; a question that is no matrix has one level of one row.
        /// </summary>
        public int LevelCount
        {
            get { return Math.Max(1, MatrixLengths.Length); }
        }

        /// <summary>
        /// Rows of a 1-based matrix level, 0 beyond the levels.
        /// </summary>
        public int GetMatrixLength(int _level)
        {
            return _level >= 1 && _level <= MatrixLengths.Length ? MatrixLengths[_level - 1] : 0;
        }

        public int ChoiceCount
        {
            get { return choices.Count; }
        }

        public IList<DBChoice> GetChoices()
        {
            return choices.AsReadOnly();
        }

        /// <summary>
        /// The choices as rows of Code, Label (in the language given) and AttO (the choice has an open end).
        /// </summary>
        public DataTable GetChoices(string _language, bool _withOpenEnds = true)
        {
            DataTable table = new DataTable("Choices");
            table.Columns.Add("Code", typeof(string));
            table.Columns.Add("Label", typeof(string));
            table.Columns.Add("AttO", typeof(bool));
            foreach (DBChoice choice in choices)
            {
                string label;
                choice.Labels.TryGetValue(_language ?? string.Empty, out label);
                table.Rows.Add(choice.Code, label ?? string.Empty, choice.HasOpenEnd);
            }
            return table;
        }

        public void AddChoice(DBChoice _choice)
        {
            choices.Add(_choice);
        }

        /// <summary>
        /// Interviewer level of a choice: its 1-based place among the choices, 0 for a code that
        /// is no choice (the INT question lists the levels).
        /// </summary>
        public int GetChoiceIntLevel(string _code)
        {
            int index = choices.FindIndex(choice => string.Equals(choice.Code, (_code ?? string.Empty).Trim(), StringComparison.InvariantCultureIgnoreCase));
            return index + 1;
        }

        /// <summary>
        /// Code of the 0-based choice.
        /// </summary>
        public string GetChoiceCode(int _choiceIndex)
        {
            return choices[_choiceIndex].Code;
        }

        /// <summary>
        /// Label of the 0-based choice in the language, else in the primary language, else "".
        /// </summary>
        public string GetChoiceLabel(int _choiceIndex, string _language)
        {
            return GetLabel(choices[_choiceIndex].Labels, _language);
        }

        /// <summary>
        /// Label of the choice with this code, or null when the question has no such code.
        /// </summary>
        public string GetChoiceLabel(string _code, string _language)
        {
            DBChoice choice = choices.FirstOrDefault(c => c.Code == _code);
            return choice == null ? null : GetLabel(choice.Labels, _language);
        }

        public string GetLongLabel(string _language)
        {
            return GetLabel(LongLabels, _language);
        }

        public string GetShortLabel(string _language)
        {
            return GetLabel(ShortLabels, _language);
        }

        public bool IsNumeric
        {
            get { return Mask.Length > 0 && Mask.All(c => c == '9' || c == '.' || c == ','); }
        }

        public decimal MaskNumericLowerBound
        {
            get { return 0; }
        }

        /// <summary>
        /// Largest value the numeric mask can hold, e.g. 999 for "999" and 99.9 for "99.9".
        /// </summary>
        public decimal MaskNumericUpperBound
        {
            get { return IsNumeric ? decimal.Parse(Mask.Replace(',', '.'), CultureInfo.InvariantCulture) : 0; }
        }

        private string GetLabel(Dictionary<string, string> _labels, string _language)
        {
            string label;
            if (_language != null && _labels.TryGetValue(_language, out label))
            {
                return label;
            }
            if (Questionnaire != null && Questionnaire.PrimaryLanguage != null && _labels.TryGetValue(Questionnaire.PrimaryLanguage, out label))
            {
                return label;
            }
            return string.Empty;
        }
    }
}
