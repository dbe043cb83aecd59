/*
 * Wraps the "alias|matrix|mention" string so it can serve as a dictionary key, handing equality
 * and hashing to that string.
 */
namespace Torrira.DTS.Adaptor
{
    public class DTSResponseKey
    {
        #region Private Member Variables

        private string key = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }

        #endregion
        public override string ToString()
        {
            return key;
        }

        public string QuestionAlias
        {
            get
            {
                // Returns the text before the first '|', so "Q1|1|2" gives "Q1". A key with no '|'
                // makes Substring throw ArgumentOutOfRangeException.
                return key.Substring(0, key.IndexOf('|'));
            }
        }
        public override int GetHashCode()
        {
            // A null Key throws NullReferenceException here, so a key must be set before it goes
            // into a dictionary.
            return Key.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // Requires an exact type match, so a subclass instance never equals a DTSResponseKey.
            if (GetType() != obj.GetType()) return false;
            DTSResponseKey objKey = (DTSResponseKey)obj;
            return key == objKey.key;
        }
    }
}
