/*
 * Creates its TorriraGridHelper at init and exposes it through Helper, which stays null until
 * OnInit runs. For a combo box the helper subscribes to no events, so any filter or selection work
 * has to be driven by calling Helper.
 */
using System;
using Telerik.Web.UI;
using System.ComponentModel;
using System.Web.UI;

namespace Torrira.Agent.Controls
{
    /// <summary>
    /// Combo box carrying the grid id, filter name and row id for a TorriraGridHelper.
    /// </summary>
    public class TorriraGridComboBox : RadComboBox
    {
        #region Private Variables

        private TorriraGridHelper torriraGridHelper;

        #endregion //End of Private Variables

        #region Public Methods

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
            // Stored under a key that includes ClientID, so the value is found again only while
            // ClientID is unchanged.
            set { ViewState[this.ClientID + "_TorriraGridId"] = value; }
        }

        /// <summary>
        /// FilterName and ColumUniqueName are plain fields, not view state, so they reset on each
        /// request unless markup or code sets them.
        /// </summary>
        private string filterName = string.Empty;

        [Bindable(false), DefaultValue("")]
        public string FilterName
        {
            get { return filterName; }
            set { filterName = value; }
        }

        private string columnUniqueName = string.Empty;

        [Bindable(false), DefaultValue("")]
        public string ColumUniqueName
        {
            get { return columnUniqueName; }
            set { columnUniqueName = value; }
        }


        [Bindable(true), DefaultValue("")]
        public int RowId
        {
            // Reading this before any set throws, because a missing view-state entry cannot be
            // unboxed to int.
            get { return (int)ViewState[this.ClientID + "_RowId"]; }
            set { ViewState[this.ClientID + "_RowId"] = value; }
        }

        #endregion //End of Public Properties


        #region Events

        protected override void OnInit(EventArgs e)
        {
            torriraGridHelper = new TorriraGridHelper(this);
            base.OnInit(e);
        }

        #endregion //End of Events

    }
}
