/*
 * Holds one response (question alias, matrix index, mention index, content and open-ended text)
 * and derives the key DTSRespondent uses to store and find it. DTSRespondent builds lookup keys by
 * constructing a throwaway DTSResponse. A stored response and a lookup for the same alias and
 * indexes therefore produce equal keys. Any constructor that does not set the matrix and mention
 * indexes leaves them at 1.
 */
namespace Torrira.DTS.Adaptor
{
    public class DTSResponse
    {

        #region Private Member Variables
        private string questionAlias = null;
        private string content = null;
        private string openend = null;

        private DTSResponseKey key = null;
        /// <summary>
        /// These default to 1 rather than 0, matching the indexes DTSRespondent.GetValue(alias)
        /// uses. A response built with only an alias and content is therefore found by that
        /// overload.
        /// </summary>
        private long matrixIndex = 1;
        private int mentionIndex = 1;
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DTSResponse"/> class.
        /// </summary>
        public DTSResponse()
        {}
        /// <summary>
        /// Leaves content and openend null. DTSRespondent.SetValue assigns both right after
        /// creating a response this way.
        /// </summary>
        public DTSResponse(string _questionAlias, long _matrixIndex, int _mentionIndex)
        {
            this.questionAlias = _questionAlias;
            this.matrixIndex = _matrixIndex;
            this.mentionIndex = _mentionIndex;
        }
        public DTSResponse(string _questionAlias, string _content)
        {
            this.questionAlias = _questionAlias;
            this.content = _content;
        }
        public DTSResponse(string _questionAlias, long _matrixIndex, string _content)
        {
            this.questionAlias = _questionAlias;
            this.matrixIndex = _matrixIndex;
            this.content = _content;
        }
        public DTSResponse(string _questionAlias, string _content, string _openend)
        {
            this.questionAlias = _questionAlias;
            this.openend = _openend;
            this.content = _content;
        }
        public DTSResponse(string _questionAlias, long _matrixIndex, int _mentionIndex, string _content, string _openend)
        {
            this.questionAlias = _questionAlias;
            this.matrixIndex = _matrixIndex;
            this.mentionIndex = _mentionIndex;
            this.openend = _openend;
            this.content = _content;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the question alias.
        /// </summary>
        /// <value>The question alias.</value>
        public string QuestionAlias
        {
            get
            {
                return this.questionAlias;
            }
            set
            {
                // Changing the alias here does not refresh a key that has already been read.
                this.questionAlias = value;
            }
        }
        /// <summary>
        /// Gets or sets the index of the matrix.
        /// </summary>
        /// <value>The index of the matrix.</value>
        public long MatrixIndex
        {
            get
            {
                return this.matrixIndex;
            }
            set
            {
                this.matrixIndex = value;
            }
        }
        /// <summary>
        /// Gets or sets the index of the mention.
        /// </summary>
        /// <value>The index of the mention.</value>
        public int MentionIndex
        {
            get
            {
                return this.mentionIndex;
            }
            set
            {
                this.mentionIndex = value;
            }
        }

        /// <summary>
        /// Gets the content.
        /// </summary>
        /// <value>The content.</value>
        public string Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.content = value;
            }
        }

        /// <summary>
        /// Gets the openend.
        /// </summary>
        /// <value>The openend.</value>
        public string Openend
        {
            get
            {
                return this.openend;
            }
            set
            {
                this.openend = value;
            }
        }
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        internal DTSResponseKey Key
        {
            get
            {
                // The key is created on first read and then cached. Later changes to
                // QuestionAlias, MatrixIndex or MentionIndex leave it unchanged, so set them
                // before the key is first used.
                if (this.key == null)
                {
                    this.key = new DTSResponseKey();
                    // For example, alias "Q1", matrix 1 and mention 2 give "Q1|1|2". A null alias
                    // concatenates as empty, giving "|1|1".
                    this.key.Key = this.questionAlias + "|" + this.matrixIndex.ToString() + "|" + this.mentionIndex.ToString();
                }
                return this.key;
            }
        }


        #endregion
    }
}
