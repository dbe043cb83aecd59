/*
 * Holds the settings for printing or exporting grid data by adding print columns, group-by names,
 * a time zone, an output format, a file name and a top folder id to the base grid parameters.
 * Every constructor leads to the nine-argument one, which passes the shared values to the base and
 * then sets this class's defaults.
 */
namespace Torrira.Data
{
    using System.Collections.Generic;

    [System.Serializable]
    public class PrintGridDataParameters : GridDataParameters
    {
        /// <summary>
        /// A new instance holds Html, the first member, until Format is set.
        /// </summary>
        public enum OutputFormat
        {
            Html,
            Excel
        }

        private List<string[]> columnsToPrint;
        private PrintGridDataParameters.OutputFormat format;
        private string fileName;
        private int topFolderId;

        public List<string> GroupByColNames { get => groupByColNames; set => groupByColNames = value; }

        public List<string[]> ColumnsToPrint { get => columnsToPrint; set => columnsToPrint = value; }

        public string UserTimeZone { get => userTimeZone; set => userTimeZone = value; }

        public string FileName
        {
            get => fileName;
            set => fileName = value;
        }

        public OutputFormat Format
        {
            get => format;
            set => format = value;
        }

        public int TopFolderId
        {
            get => topFolderId;
            set => topFolderId = value;
        }

        public PrintGridDataParameters()
            : this(0, "", 0, "", "", "", 0, 0, false)
        {
        }

        /// <summary>
        /// Passes an empty sort order and zero indexes on to the nine-argument constructor.
        /// </summary>
        public PrintGridDataParameters(int _userId, string _language, int _torriraContextId, string _torriraContext, string _filter, bool _applySecurity)
            : this(_userId, _language, _torriraContextId, _torriraContext, _filter, "", 0, 0, _applySecurity)
        {
            StartIndex = -1;
            EndIndex = -1;
            TopFolderId = 0;
        }

        /// <summary>
        /// Field initializers run before the base constructor, so these start as an empty string
        /// and an empty list.
        /// </summary>
        private string userTimeZone = "";

        private List<string> groupByColNames = new List<string>();
        public PrintGridDataParameters(int _userId, string _language, int _torriraContextId, string _torriraContext,
            string _filter, string _sortOrder, int _startIndex, int _endIndex, bool _applySecurity)
            : base(_userId, _language, _torriraContextId, _torriraContext, _filter, _sortOrder, _startIndex, _endIndex, _applySecurity)
        {
            // Whatever start and end index the caller gave, both end up as -1 here.
            StartIndex = -1;
            EndIndex = -1;
            TopFolderId = 0;
            // Creates an empty list so that ColumnsToPrint is not null after construction.
            this.columnsToPrint = new List<string[]>();
        }
    }
}
