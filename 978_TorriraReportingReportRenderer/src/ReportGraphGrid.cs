/*
 * Holds chart data for BuildExcelChart: a numeric matrix whose first dimension is read as series
 * rows and whose second holds each row's values, plus per-row names and label lists. Both lists
 * start empty and are never null unless a setter assigns null.
 */
using System;
using System.Collections.Generic;

namespace Torrira.Reporting.ReportRenderer
{
    [Serializable()]
    public class ReportGraphGrid
    {
        private double[,] matrix = null;
        private string name = string.Empty;
        private List<String> columnNames = new List<String>();
        private List<String> rowLegend = new List<String>();

        /// <summary>
        /// The first argument sizes dimension 0, which BuildExcelChart uses as the series count.
        /// Every cell starts at 0.
        /// </summary>
        public ReportGraphGrid(int _width, int height)
        {
            this.matrix = new double[_width, height];
            this.matrix.Initialize();
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public double[,] Matrix
        {
            get { return matrix; }
            set { matrix = value; }
        }

        public List<string> ColumnName
        {
            get { return columnNames; }
            set { columnNames = value; }
        }

        public List<string> RowLegend
        {
            get { return rowLegend; }
            set { rowLegend = value; }
        }

    }
}
