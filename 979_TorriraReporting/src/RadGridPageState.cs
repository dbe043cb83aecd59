/*
 * Keeps a serializable key-to-label map of selected grid rows that outlives paging.
 * SavePageSelection merges the visible page into the map, LoadPageSelection reapplies it to the
 * page shown, and ToggleSelectAllItems switches between every table row and none. Cells are found
 * by the order index of columns named by the constructor.
 */
using System;
using System.Collections.Generic;
using Telerik.Web.UI;
using System.Data;

namespace Torrira.Reporting
{
    /// <summary>
    /// Stores the current selection and handles selection toggling and postback behaviors in the Grid. 
    /// </summary>
    [Serializable]
    public class RadGridPageState
    {
        private Dictionary<string, string> selectedItems = new Dictionary<string, string>();
        private string keyColumnName = "";
        private string labelColumnName = "";

        public RadGridPageState(string _keyColumnName, string _labelColumnName)
        {
            this.keyColumnName = _keyColumnName;
            this.labelColumnName = _labelColumnName;
        }

        public Dictionary<string, string> SelectedItems
        {
            get { return selectedItems; }
        }

        /// <summary>
        /// Decides by count alone: with 3 of 10 rows selected every row becomes selected, and with
        /// 10 of 10 the map ends empty. A repeated key in the table makes Add throw, leaving a
        /// partial map.
        /// </summary>
        public void ToggleSelectAllItems(DataTable _dt)
        {
            int count = this.selectedItems.Count;
            this.selectedItems.Clear();
            if (count != _dt.Rows.Count)
                foreach (DataRow dr in _dt.Rows)
                    selectedItems.Add(dr[keyColumnName].ToString(), dr[labelColumnName].ToString());
        }

        public void SavePageSelection(RadGrid _grid)
        {
            int keyColumn = _grid.Columns.FindByUniqueName(keyColumnName).OrderIndex;
            int labelColumn = _grid.Columns.FindByUniqueName(labelColumnName).OrderIndex;

            foreach (GridItem item in _grid.Items)
            {
                // The key is the cell's rendered text, which LoadPageSelection matches on too.
                string key = item.Cells[keyColumn].Text;    //get key of item on the grid for the item
                // Only rows on the visible page change; entries from other pages are kept.
                if (item.Selected && !this.selectedItems.ContainsKey(key))
                    this.selectedItems.Add(key, item.Cells[labelColumn].Text);
                else if (!item.Selected && this.selectedItems.ContainsKey(key))
                    this.selectedItems.Remove(key);
            }
        }

        /// <summary>
        /// Loads in selection based on what is already in the internal variables.
        /// </summary>
        /// <param name="_grid"></param>
        public void LoadPageSelection(RadGrid _grid)
        {
            int keyColumn = _grid.Columns.FindByUniqueName(keyColumnName).OrderIndex;
            foreach (GridItem item in _grid.Items)
            {
                 item.Selected= this.selectedItems.ContainsKey(item.Cells[keyColumn].Text);
            }
        }
    }
}
