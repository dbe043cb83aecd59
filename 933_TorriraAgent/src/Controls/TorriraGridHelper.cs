/*
 * Links a grid-bound control to a TorriraGrid found by id on a BasePage. Each control builds a
 * helper in OnInit, and the constructor wires CheckedChanged for check boxes only.
 * Data_ValueChanged then takes the grid id and page from the box and adds or removes its RowId in
 * the grid's selected rows. The TorriraGrid property finds the grid lazily and caches it, and the
 * filter and selection methods all go through it.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Torrira.Agent.Controls
{
    public enum TorriraGridButtonType
    {
        None,
        /// <summary>
        /// By position, FilterButtonType is 1 and ClearFilterButtonType is 2; DeleteButtonType is
        /// set explicitly to 2, so it has the same value and compares equal to
        /// ClearFilterButtonType.
        /// </summary>
        FilterButtonType,
        ClearFilterButtonType,
        DeleteButtonType = 2
    }

    /// <summary>
    /// Connects a grid control to its TorriraGrid by id, forwarding filter values and selected row
    /// ids.
    /// </summary>
    public class TorriraGridHelper
    {
        #region Private Variables

        /// <summary>
        /// Page is assigned only in Data_ValueChanged, and torriraGridId there or through the
        /// TorriraGridId setter; until both are set, the grid cannot be looked up.
        /// </summary>
        private Page page;
        private string torriraGridId;
        private TorriraGrid torriraGrid;

        #endregion //End of Private Variables

        #region Private Properties

        private Page Page
        {
            get { return page; }
            set { page = value; }
        }

        #endregion //End of Private Properties

        #region Public Properties

        public string TorriraGridId
        {
            get { return torriraGridId; }
            set { torriraGridId = value; }
        }

        #endregion //End of Public Properties

        #region Methods

        public TorriraGridHelper(WebControl _control)
        {
            // Only a TorriraGridCheckBox gets an event subscription here.
            this.SetGridControlEvents(_control);
        }

        #region Public Methods

        public TorriraGrid TorriraGrid
        {
            get
            {
                // Once found, the grid is cached, so later changes to torriraGridId do not cause a
                // new lookup.
                if (torriraGrid == null)
                {
                    if (string.IsNullOrEmpty(torriraGridId))
                    {
                        throw new Exception("The torriraGridId parameters cannot be null or empty.");
                    }

                    // If Page is not a BasePage (null included), no lookup happens and null is
                    // returned without caching, so a later call tries again.
                    if (Page is BasePage page)
                    {
                        torriraGrid = page.FindPageControlRecursive(torriraGridId) as TorriraGrid;

                        if (torriraGrid == null)
                        {
                            throw new Exception(string.Format("Cannot find the TorriraGrid with the ID property equal to '{0}'.", torriraGridId));
                        }
                    }
                }

                return torriraGrid;
            }
        }

        #endregion //End of Public Methods

        #region Private Methdos

        private void SetGridControlEvents(WebControl sender)
        {
            if (sender is TorriraGridCheckBox c)
            {
                c.CheckedChanged += Data_ValueChanged;
            }
        }

        #endregion //End of Private Methods
        #endregion //End of Methods

        #region Methods

        #region Public Methods

        public void SetFilterValue(string _filterName, string _filterValue)
        {
            this.TorriraGrid.SetFilterValue(_filterName, _filterValue);
        }

        public string GetFilterValue(string _filterName)
        {
            return this.TorriraGrid.GetFilterValue(_filterName);
        }

        public void AddSelectedRowId(int _id)
        {
            this.TorriraGrid.AddSelectedRowId(_id);
        }

        public void RemoveSelectedRowId(int _id)
        {
            this.TorriraGrid.RemoveSelectedRowId(_id);
        }

        #endregion //End of Public Methods

        #region Events

        public void Data_ValueChanged(object sender, EventArgs e)
        {
            if (sender is TorriraGridCheckBox c)
            {
                if (c.ColumUniqueName != null)
                {
                    // The match ignores case, so "Selected" or "SELECTED" also qualifies; any
                    // other column name leaves the grid untouched.
                    if (c.ColumUniqueName.ToLower() == "selected")
                    {
                        this.torriraGridId = c.TorriraGridId;
                        this.Page = c.Page;

                        if (c.Checked)
                        {
                            this.AddSelectedRowId(c.RowId);
                        }
                        else
                        {
                            this.RemoveSelectedRowId(c.RowId);
                        }
                    }
                }
            }
        }

        #endregion //End of Events

        #endregion //End of Methods
    }
}
