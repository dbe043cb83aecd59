/*
 * Holds a respondent's answer to one variable at one matrix position as mentions keyed by integer
 * number, each mention carrying a value and optional open-end text. Constructors fix the variable
 * identity and may seed mentions, AddMention and SetMention add or overwrite entries, and the Get
 * methods look mentions up by key or by value. Under opt-in serialization only members marked
 * JsonProperty are written, under short names, so SumMentions, IsSecuredTemporaryVariable,
 * MaxMention and QuestionType stay out of JSON. Equality treats mentions without a value as if
 * they were absent.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API {

    [System.Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class Answer {

        /// <summary>
        /// Initialized here so every constructor, including the parameterless one, starts with an
        /// empty collection rather than null.
        /// </summary>
        private AnswerMentionCollection mentions = new AnswerMentionCollection();

        public Answer() {
            // Default constructor
        }

        /// <summary>
        /// The value-taking constructors chain here with the secured flag false and then add their
        /// mentions.
        /// </summary>
        public Answer(int _variableId, string _variableName, int _matrix, bool variableIsSecuredTemporaryVariable = false) {
            this.Matrix = _matrix;
            this.VariableId = _variableId;
            this.VariableName = _variableName;
            this.IsSecuredTemporaryVariable = variableIsSecuredTemporaryVariable;
        }

        public Answer(int _variableId, string _variableName, int _matrix, string _value)
            : this(_variableId, _variableName, _matrix, false) {
            // The collection is still empty here, so the mention is stored under key 1.
            AddMention(_value, null);
        }

        public Answer(int _variableId, string _variableName, int _matrix, string _value, string openEnd)
            : this(_variableId, _variableName, _matrix, false) {
            AddMention(_value, openEnd);
        }

        /// <summary>
        /// The parameter shadows the field, so the field has to be reached through this.mentions.
        /// </summary>
        public Answer(int _variableId, string _variableName, int _matrix, IEnumerable<Mention> mentions)
            : this(_variableId, _variableName, _matrix, false) {
                foreach (Mention mention in mentions) {
                    // Keys follow enumeration order starting at 1, so three mentions get keys 1, 2
                    // and 3.
                    this.mentions.Add(this.mentions.Count + 1, mention);
                }
        }

        [JsonProperty(PropertyName = "ma")]
        public int Matrix { get; private set; }

        [JsonProperty(PropertyName = "vid")]
        public int VariableId { get; private set; }

        [JsonProperty(PropertyName = "vn")]
        public string VariableName { get; private set; }

        /// <summary>
        /// Changed only by the numbered AddMention overload, which adds each number it receives.
        /// </summary>
        public int SumMentions { get; private set; }

        [JsonProperty(PropertyName = "ms")]
        public AnswerMentionCollection Mentions {
            get {
                return mentions;
            }
            // Protected so that a derived answer can take over another answer's collection.
            protected set {
                mentions = value;
            }
        }

        [JsonProperty(PropertyName = "c")]
        public bool? HasValueChanged { get; set; }

        public bool IsEmpty {
            get {
                // All is true on an empty collection, so an answer with no mentions counts as
                // empty.
                return mentions.All(mention => string.IsNullOrWhiteSpace(mention.Value.Value));
            }
        }
        
        public bool IsSecuredTemporaryVariable { get; set; }

        /// <summary>
        /// The new key is Count + 1, so numbering stays contiguous only while the existing keys run
        /// from 1 to Count. With keys 1 and 2, the new mention gets 3.
        /// </summary>
        public void AddMention(string _value, string _openEnd = null) {
            mentions.Add(mentions.Count + 1, new Mention(_value, _openEnd));
        }

        public void AddMention(int _mention, string _value, string _openEnd = null) {
            Mention mention = null;

            // An existing mention is updated in place, so the same object is kept.
            if (!mentions.TryGetValue(_mention, out mention)) {
                mention = new Mention();
                mentions.Add(_mention, mention);
            }

            mention.Value = _value;
            mention.OpenEnd = _openEnd;

            // The number is added even when the key already existed. Adding mentions 1 and 3 gives
            // 4, and setting 3 again gives 7.
            SumMentions += _mention;
        }

        /// <summary>
        /// Does the same insert-or-update as the numbered AddMention but leaves SumMentions
        /// untouched.
        /// </summary>
        public void SetMention(int _mention, string _value, string _openEnd) {
            if (!mentions.ContainsKey(_mention)) {
                mentions.Add(_mention, new Mention(_value, _openEnd));
            } else {
                mentions[_mention].Value = _value;
                mentions[_mention].OpenEnd = _openEnd;
            }
        }

        /// <summary>
        /// Returns null when no mention has that number.
        /// </summary>
        public Mention GetMention(int _mention) {
            if (mentions.ContainsKey(_mention)) {
                return mentions[_mention];
            }

            return null;
        }

        public Mention GetFirstMention() {
            // Returns null when there are no mentions.
            return mentions.Values.FirstOrDefault();
        }

        public IEnumerable<Mention> GetMentions() {
            return mentions.Values;
        }

        public Mention GetFirstMentionWithValue(string choiceValue) {
            // Compares using current-culture case-insensitive rules and skips mentions whose value
            // is null.
            return mentions.Values.FirstOrDefault(mention => mention.Value != null && mention.Value.Equals(choiceValue, System.StringComparison.CurrentCultureIgnoreCase));
        }

        public IEnumerable<Mention> GetMentionsWithValues(IEnumerable<string> choiceValues) {
            // Compares using invariant-culture case-insensitive rules. The query is deferred, so
            // it reflects the mentions as they are when it is enumerated.
            return mentions.Values.Where(mention => choiceValues.Any(value => value.Equals(mention.Value, System.StringComparison.InvariantCultureIgnoreCase)));
        }

        public virtual void ClearMentions() {
            mentions.Clear();
        }

        public void AddSimulatedMention(IChoice choice) {
            // Open-end text is attached only when the choice allows an open end.
            AddMention(choice.Value, (choice.OpenEnd == OpenEndType.None) ? null : "Comment generated by Simulation Engine");
        }

        #region Equality

        public override bool Equals(object obj) {
            return base.Equals(obj as Answer);
        }

        public bool Equals(Answer answer) {

            if (answer == null) return false;
            if (System.Object.ReferenceEquals(this, answer)) return true;

            // An empty answer equals an answer of the same variable whose mentions hold no value
            bool isMentionListEmpty = this.Mentions.Count == 0 && 
                                      answer.mentions.Where(x => !string.IsNullOrEmpty(x.Value.Value)).Count() == 0;

            if (this.VariableName == answer.VariableName && this.Matrix == answer.Matrix && isMentionListEmpty) return true;

            // Otherwise both sides need the same non-zero count, and the result rests on the
            // mentions alone, not on the variable name or matrix.
            if (this.Mentions.Count > 0 && this.Mentions.Count == answer.mentions.Count) {
                return this.Mentions.All(mention => {
                    Mention other = null;
                    answer.Mentions.TryGetValue(mention.Key, out other);

                    // Value and open end are compared ordinally, with null treated as empty, so
                    // "Yes" and "yes" differ. A key missing on the other side still passes if this
                    // mention has neither value nor open end, so {1: empty} equals {2: "x"}.
                    if (other == null && string.IsNullOrEmpty(mention.Value.Value) && string.IsNullOrEmpty(mention.Value.OpenEnd))
                        return true;
                    else if (other != null && (other.Value ?? string.Empty) == (mention.Value.Value ?? string.Empty) && (other.OpenEnd ?? string.Empty) == (mention.Value.OpenEnd ?? string.Empty)) {
                        return true;
                    } else {
                        return false;
                    }
                });
            }
            return false;
        }

        #endregion

        public int? MaxMention { get; set; }

        public int? QuestionType { get; set; }
    }
}
