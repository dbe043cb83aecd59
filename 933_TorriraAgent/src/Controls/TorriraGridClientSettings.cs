/*
 * Holds two client-side settings as plain strings, supplied as an inner property of
 * TorriraGridSettings.
 */
using System.ComponentModel;

namespace Torrira.Agent.Controls
{
    public class TorriraGridClientSettings
    {
        #region Private Variables

        /// <summary>
        /// DefaultValue("") is designer metadata only; both fields start as null until markup or
        /// code sets them.
        /// </summary>
        private string onRowEdit;
        private string onRowExecute;

        #endregion //End of Private Variables

        #region Public Properties

        [Bindable(false), DefaultValue("")]
        public string OnRowEdit
        {
            get { return onRowEdit; }
            set { onRowEdit = value; }
        }

        [Bindable(false), DefaultValue("")]
        public string OnRowExecute
        {
            get { return onRowExecute; }
            set { onRowExecute = value; }
        }

        #endregion //End of Public Properties
    }
}
