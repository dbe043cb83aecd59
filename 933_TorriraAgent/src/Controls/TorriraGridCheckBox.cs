/*
 * Check box that adds or removes its RowId in its grid's selected-row list each time it is
 * toggled, through the TorriraGridHelper it builds at init. The helper acts only when
 * ColumUniqueName is "selected" in any letter case, and it finds the grid through TorriraGridId.
 */
using System;
using Telerik.Web.UI;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Torrira.Agent.Controls
{
    public class TorriraGridCheckBox : CheckBox
    {
        #region Private Variables

        private TorriraGridHelper torriraGridHelper;

        #endregion //End of Private Variables

        #region Public Methods

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TorriraGridHelper Helper
        {
            get { return torriraGridHelper; }
        }

        #endregion //End of Public Methods

        #region Public Properties

        [Bindable(false), DefaultValue("")]
        public string TorriraGridId
        {
            get { return (string)ViewState[this.ClientID + "_TorriraGridId"]; }
            set { ViewState[this.ClientID + "_TorriraGridId"] = value; }
        }

        /// <summary>
        /// FilterName and ColumUniqueName are plain fields, not view state, so they hold only what
        /// markup or code sets during the current request.
        /// </summary>
        string filterName = String.Empty;

        [Bindable(false), DefaultValue("")]
        public string FilterName
        {
            get { return filterName; }
            set { filterName = value; }
        }

        string columnUniqueName = String.Empty;

        [Bindable(false), DefaultValue("")]
        public string ColumUniqueName
        {
            get { return columnUniqueName; }
            set { columnUniqueName = value; }
        }

        [Bindable(true), DefaultValue("")]
        public int RowId
        {
            // Set this before reading it: with no view-state entry, the unboxing cast to int
            // throws.
            get { return (int)ViewState[this.ClientID + "_RowId"]; }
            set { ViewState[this.ClientID + "_RowId"] = value; }
        }

        #endregion //End of Public Properties

        #region Events

        protected override void OnInit(EventArgs e)
        {
            // Creating the helper here subscribes it to CheckedChanged, so change events raised
            // later in the page cycle reach it; Helper is null until this runs.
            torriraGridHelper = new TorriraGridHelper(this);
            base.OnInit(e);
        }

        #endregion //End of Events

    }
}
