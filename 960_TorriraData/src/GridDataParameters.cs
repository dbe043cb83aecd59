/*
 * Carries the inputs of one grid query: the user, the context, the filter, the sort order, the row
 * range, the selected columns, and whether security applies. It is marked Serializable, so it can
 * be stored or passed as a whole. The context id and context name getters throw until a real value
 * has been set, so a grid call fails at once when either is missing. Selected columns are kept
 * bracketed, lowercase and without duplicates, and are read back as one comma-separated string.
 */
using System;
using System.Collections.Generic;

namespace Torrira.Data
{
    [Serializable()]
    public class GridDataParameters
    {
        #region --- Members ---

        // call parameters
        private int projectId;  // we need this to use permissions
        private int userId;

        /// <summary>
        /// -1 marks the id as unset. TorriraContextId throws for any negative value, and the
        /// parameterless constructor leaves the id at -1.
        /// </summary>
        private int torriraContextId = -1;
        private string torriraContext = string.Empty;
        private bool applySecurity = true;

        private string language = string.Empty;
        private string filter = string.Empty;
        private string sortOrder = string.Empty;
        /// <summary>
        /// Both indexes start at -1. PageSize gives 1 for that pair, the same as for 0 and 0.
        /// </summary>
        private int startIndex = -1;
        private int endIndex = -1;
        private string listName = string.Empty;
        private string displayName = string.Empty;
        private string viewName = string.Empty;
        /// <summary>
        /// Holds column names in the normalized form produced by AddSelectedColumn.
        /// </summary>
        private List<string> selectedColumns = new List<string>();

        #endregion --- Members ---

        #region --- Constructors ---

        public GridDataParameters()
        {
        }

        /// <summary>
        /// Sets the row range to 0..0 and the sort order to empty. ProjectId, ListName,
        /// DisplayName, ViewName and the selected columns keep their defaults.
        /// </summary>
        public GridDataParameters(int _userId, string _language, int _torriraContextId, string _torriraContext, string _filter, bool _applySecurity)
        {
            torriraContextId = _torriraContextId;
            torriraContext = _torriraContext;
            applySecurity = _applySecurity;
            userId = _userId;
            language = _language;
            filter = _filter;
            sortOrder = "";
            startIndex = 0;
            endIndex = 0;
        }

        public GridDataParameters(int _userId, string _language, int _torriraContextId, string _torriraContext, string _filter, string _sortOrder, int _startIndex, int _endIndex, bool _applySecurity)
        {
            torriraContextId = _torriraContextId;
            torriraContext = _torriraContext;
            applySecurity = _applySecurity;
            userId = _userId;
            language = _language;
            filter = _filter;
            sortOrder = _sortOrder;
            startIndex = _startIndex;
            endIndex = _endIndex;
        }

        #endregion --- Constructors ---

        #region --- Properties ---

        public int TorriraContextId
        {
            get
            {
                if (torriraContextId < 0)
                {
                    throw new Exception("The TorriraContextId must be set on GridDataParameters");
                }
                return torriraContextId;
            }
            set { torriraContextId = value; }
        }


        public string TorriraContext
        {
            get
            {
                if (string.IsNullOrEmpty(torriraContext))
                {
                    throw new Exception("The TorriraContext must be set on GridDataParameters");
                }
                return torriraContext;
            }
            set { torriraContext = value; }
        }

        public bool ApplySecurity
        {
            get { return applySecurity; }
            set { applySecurity = value; }
        }

        public int ProjectId
        {
            get { return projectId; }
            set { projectId = value; }
        }

        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }
        
        public string Language {
            get { return language; }
            set { language = value; } 
        }

        /// <summary>
        /// MyProperty reads and writes the same field as Language.
        /// </summary>
        public string MyProperty
        {
            get { return Language; }
            set { Language = value; }
        }
        
        public string Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        public string SortOrder
        {
            get { return sortOrder; }
            set { sortOrder = value; }
        }

        public int StartIndex
        {
            get { return startIndex; }
            set { startIndex = value; }
        }

        public int EndIndex
        {
            get { return endIndex; }
            set { endIndex = value; }
        }

        /// <summary>
        /// The range is inclusive: StartIndex 0 and EndIndex 9 give 10 rows. An end index below the
        /// start gives zero or a negative size, and that value is returned unchanged.
        /// </summary>
        public int PageSize
        {
            get { return endIndex - startIndex + 1; }
        }

        public string ListName
        {
            get { return listName; }
            set { listName = value; }
        }

        /// <summary>
        /// Returns ListName while no display name has been set, so an empty display name reads as
        /// the list name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(displayName))
                {
                    return ListName;
                }
                return displayName;
            }
            set { displayName = value; }
        }

        public string ViewName
        {
            get { return viewName; }
            set { viewName = value; }
        }

        /// <summary>
        /// Reading joins the stored names with commas, so setting "Id,[Name]" reads back as
        /// "[id],[name]".
        /// </summary>
        public string CSVSelectedColumns
        {
            get { return string.Join(",", selectedColumns.ToArray()); }
            set
            {
                // The setter replaces the whole selection. A null value throws on Split after the
                // old columns have already been cleared. Pieces are not trimmed, so "a, b" stores
                // "[a]" and "[ b]".
                selectedColumns.Clear();
                string[] arr = value.Split(',');
                foreach (string s in arr)
                {
                    AddSelectedColumn(s);
                }
            }
        }

        public int SelectedColumnCount
        {
            get { return selectedColumns.Count; }
        }
        #endregion --- Properties ---

        #region --- Methods ---

        /// <summary>
        /// Adds brackets only when the name contains no '[' anywhere, then lowercases it.
        /// "UserName" and "[username]" therefore both become "[username]", and the second add is
        /// ignored. An empty name becomes "[]", and a null name throws.
        /// </summary>
        public void AddSelectedColumn(string _columnName)
        {
            if (!_columnName.Contains("["))
            {
                _columnName = "[" + _columnName + "]";
            }
            _columnName = _columnName.ToLower();
            if (!selectedColumns.Contains(_columnName))
            {
                selectedColumns.Add(_columnName);
            }
        }
        #endregion --- Methods ---
    }
}
