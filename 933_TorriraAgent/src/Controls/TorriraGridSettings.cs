/*
 * Holds grid configuration as plain properties filled from markup, with the client-side settings
 * nested as an inner property element.
 */
using System.ComponentModel;
using System.Web.UI;

namespace Torrira.Agent.Controls
{
    public class TorriraGridSettings
    {

        #region Private Variables

        private string defaultSortExpression;
        private string uniqueDataKey;
        private string uniqueParentKey;
        private string countDataSourceID;
        private TorriraGridClientSettings clientSettings;

        #endregion //End of Private Variables

        #region Public Properties

        /// <summary>
        /// DefaultValue("Id") only tells the designer what it may omit when serializing; the field
        /// itself starts as null, so an unset sort expression is null rather than "Id".
        /// </summary>
        [Bindable(false), DefaultValue("Id")]
        public string DefaultSortExpression
        {
            get { return defaultSortExpression; }
            set { defaultSortExpression = value; }
        }

        [Bindable(false), DefaultValue("Id")]
        public string UniqueDataKey
        {
            get { return uniqueDataKey; }
            set { uniqueDataKey = value; }
        }

        [Bindable(false), DefaultValue("")]
        public string UniqueParentKey
        {
            get { return uniqueParentKey; }
            set { uniqueParentKey = value; }
        }

        [Bindable(false), DefaultValue("Id")]
        public string CountDataSourceID
        {
            get { return countDataSourceID; }
            set { countDataSourceID = value; }
        }

        /// <summary>
        /// Null until markup supplies an inner element or code assigns it, so callers reading
        /// OnRowEdit or OnRowExecute through it must allow for null.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TorriraGridClientSettings ClientSettings
        {
            get { return clientSettings; }
            set { clientSettings = value; }
        }

        #endregion //End of Public Properties
    }
}
