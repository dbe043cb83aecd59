/*
 * Turns a ReportGrid into an HTML table string, optionally wrapped in a full html document with
 * the base class's Css in a style block. BuildReport hands off to BuildHtmlReport, which wraps the
 * output of BuildHtmlTable. That method emits the header lines, one tr per matrix row and the
 * footer lines, and sends every td through the virtual BuildHtmlCell so derived renderers can
 * rewrite cell text. Cell text is HTML-encoded in BuildHtmlTable before markup such as chart
 * icons, percent signs or graph images is added, and BuildHtmlCell inserts it with no further
 * encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Torrira.Data.Reporting;

namespace Torrira.Reporting.ReportRenderer
{
    [Serializable()]
    public class HTMLRenderer : Reporting.ReportRenderer.ReportRenderer
    {
        /// <summary>
        /// When true, cells tagged EmptyCell get a chart icon whose click calls DisplayGraph with
        /// the running _index; when false they render as a non-breaking space. The PDF renderers
        /// clear it before building.
        /// </summary>
        protected bool displayGrapthLink = true;

        private bool includeHTMLBodyTags = true;
        private bool includeCssTags = true;

        /// <summary>
        /// This counter is only ever incremented, once per chart icon emitted, and nothing in this
        /// class resets it. A second build on the same renderer therefore continues numbering where
        /// the first stopped.
        /// </summary>
        private int _index = 0;

        /// <summary>
        /// These two setters are write-only switches, and both default to true. Turning body tags
        /// off leaves only the optional style block and the table wrapped in br tags.
        /// </summary>
        public bool IncludeHTMLBodyTags { set { includeHTMLBodyTags = value; } }
        public bool IncludeCssTags { set { includeCssTags = value; } }

        protected override object BuildReport(ReportGrid _report)
        {
            return BuildHtmlReport(_report);
        }

        private string BuildHtmlReport(ReportGrid _report)
        {
            StringBuilder sb = new StringBuilder();

            if (includeHTMLBodyTags)
            {
                sb.Append("<html><head><title></title>");
            }

            // The style block needs both the switch on and a non-empty Css, and it is still
            // emitted when the surrounding head tags are off.
            if (includeCssTags && Css.Length > 0)
            {
                sb.AppendFormat(
                    "<style type=\"text/css\">{0}</style>",
                    Css);
            }

            if (includeHTMLBodyTags)
            {
                sb.Append("</head><body>");
            }

            sb.AppendFormat("<br>{0}<br>", BuildHtmlTable(_report));

            if (includeHTMLBodyTags)
            {
                sb.AppendFormat("</body></html>");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Matrix is indexed [column, row]: the outer loop walks MatrixHeight rows and the inner
        /// loop walks MatrixWidth columns. A null position emits no td at all.
        /// </summary>
        private string BuildHtmlTable(ReportGrid _report)
        {
            StringBuilder sb = new StringBuilder("<table border=\"2\" CELLPADDING=\"5\">");

            int width = _report.MatrixWidth;
            int height = _report.MatrixHeight;

            // Each header line takes a full-width row. A single line is tagged MergedCellTop only,
            // because position 0 is tested first; three lines get Top, Middle and Bottom. A spacer
            // row tagged EmptyLine follows the last header line.
            if (_report.IncludeTitleAndDesc && _report.HeaderText.Count > 0)
            {
                int _pos = 0;
                foreach (string _title in _report.HeaderText)
                {
                    ReportGrid.GridElement _titleCell = new ReportGrid.GridElement();
                    _titleCell.Height = 1;
                    _titleCell.Width = width;
                    _titleCell.Text = HttpUtility.HtmlEncode(_title);
                    _titleCell.ElementTypes.Add(ReportGrid.GridElement.ElementType.ReportHeader);

                    if (_report.HeaderText.Count > 0)
                    {
                        if (_pos == 0)
                        {
                            _titleCell.ElementTypes.Add(ReportGrid.GridElement.ElementType.MergedCellTop);
                        }
                        else if (_pos == _report.HeaderText.Count - 1)
                        {
                            _titleCell.ElementTypes.Add(ReportGrid.GridElement.ElementType.MergedCellBottom);
                        }
                        else
                        {
                            _titleCell.ElementTypes.Add(ReportGrid.GridElement.ElementType.MergedCellMiddle);
                        }
                    }

                    _pos++;
                    sb.AppendFormat("<tr>{0}</tr>", BuildHtmlCell(_titleCell.Text, _titleCell.Height, _titleCell.Width, _titleCell.ElementTypes));
                }

                List<ReportGrid.GridElement.ElementType> _types = new List<ReportGrid.GridElement.ElementType>();
                _types.Add(ReportGrid.GridElement.ElementType.EmptyLine);
                sb.AppendFormat("<tr>{0}</tr>", BuildHtmlCell("&nbsp;", 1, width, _types));
            }

            for (int i = 0; i < height; i++)
            {
                StringBuilder sbRow = new StringBuilder();
                for (int j = 0; j < width; j++)
                {
                    // The indices are swapped here: j is the column and i is the row.
                    ReportGrid.GridElement cell = _report.Matrix[j, i];
                    if (cell != null)
                    {
                        // Text is encoded here, and the branches below may replace it with markup
                        // that must stay unencoded. Branch order sets precedence: EmptyRow beats
                        // EmptyCell, then the percent suffix, then Graph. A Percent cell with
                        // non-empty text that lacks "%" therefore gets the suffix even if it is
                        // also tagged Graph.
                        string cellContent = HttpUtility.HtmlEncode(cell.Text);

                        if (cell.ElementTypes.Contains(ReportGrid.GridElement.ElementType.EmptyRow))
                        {
                            cellContent = "&nbsp;";
                        }
                        else if (cell.ElementTypes.Contains(ReportGrid.GridElement.ElementType.EmptyCell))
                        {
                            if (displayGrapthLink)
                            {
                                if (string.IsNullOrEmpty(cellContent))
                                {
                                    // An empty cell gets only the icon, while a cell with text
                                    // gets a two-column inner table with the icon on the left and
                                    // the text on the right. Each icon takes the next _index
                                    // value, so on a fresh renderer the third icon calls
                                    // DisplayGraph('2').
                                    cellContent = string.Format("&nbsp;<img src=\"../icons/Bar-Chart.png\" alt=\"{1}\" Class=\"Graph\" onclick=\"DisplayGraph('{0}');\" />",
                                        _index++,
                                        Manager.Translate("GenerateChart"));
                                }
                                else
                                {
                                    cellContent = string.Format("<table><tr><td class=\"EmptyCell MergedCellCenter\"><img src=\"../icons/Bar-Chart.png\" alt=\"{2}\" Class=\"Graph\" onclick=\"DisplayGraph('{0}');\" /></td><td class=\"EmptyCell MergedCellCenter\">&nbsp;{1}</td></tr></table>",
                                        _index++,
                                        cellContent,
                                        Manager.Translate("GenerateChart"));
                                }
                            }
                            else
                            {
                                cellContent = "&nbsp;";
                            }
                        }
                        else if (cell.ContentType == ReportGrid.GridElement.DataType.Percent
                            && !cellContent.Trim().EndsWith("%")
                            && cellContent.Trim().Length > 0)
                        {
                            // Example: "12.5" becomes "12.5%", "12.5%" is left as it is, and blank
                            // text stays blank.
                            cellContent += "%";
                        }
                        else if (cell.ElementTypes.Contains(ReportGrid.GridElement.ElementType.Graph))
                        {
                            // The raw cell text is URL-encoded for the query string and then
                            // attribute-encoded for the src value.
                            cellContent =
                                string.Format(
                                "<img src=\"./EmbeddedReportGraph.aspx?TrackingType={0}\" />",
                                HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(cell.Text)));
                        }

                        sbRow.Append(BuildHtmlCell(
                            cellContent,
                            cell.Height,
                            cell.Width,
                            cell.ElementTypes));
                    }
                }

                // A tr is emitted for every row, so a row whose cells are all null still gives an
                // empty row element.
                sb.AppendFormat("<tr>{0}</tr>", sbRow);
            }

            // The footer mirrors the header, except that the spacer row comes before the footer
            // lines.
            if (_report.IncludeTitleAndDesc && _report.FooterText.Count > 0)
            {
                List<ReportGrid.GridElement.ElementType> _types = new List<ReportGrid.GridElement.ElementType>();
                _types.Add(ReportGrid.GridElement.ElementType.EmptyLine);
                sb.AppendFormat("<tr>{0}</tr>", BuildHtmlCell("&nbsp;", 1, width, _types));

                int _pos = 0;
                foreach (string _footer in _report.FooterText)
                {
                    ReportGrid.GridElement _footerCell = new ReportGrid.GridElement();
                    _footerCell.Height = 1;
                    _footerCell.Width = width;
                    _footerCell.Text = HttpUtility.HtmlEncode(_footer);
                    _footerCell.ElementTypes.Add(ReportGrid.GridElement.ElementType.ReportFooter);

                    if (_report.FooterText.Count > 0)
                    {
                        if (_pos == 0)
                        {
                            _footerCell.ElementTypes.Add(ReportGrid.GridElement.ElementType.MergedCellTop);
                        }
                        else if (_pos == _report.FooterText.Count - 1)
                        {
                            _footerCell.ElementTypes.Add(ReportGrid.GridElement.ElementType.MergedCellBottom);
                        }
                        else
                        {
                            _footerCell.ElementTypes.Add(ReportGrid.GridElement.ElementType.MergedCellMiddle);
                        }
                    }

                    _pos++;
                    sb.AppendFormat("<tr>{0}</tr>", BuildHtmlCell(_footerCell.Text, _footerCell.Height, _footerCell.Width, _footerCell.ElementTypes));
                }
            }

            sb.Append("</table>");
            return sb.ToString();
        }

        /// <summary>
        /// Adds ROWSPAN and COLSPAN only for positive values, so 0 leaves them out. The class
        /// attribute lists the element types in list order separated by spaces: ReportHeader and
        /// MergedCellTop give class="ReportHeader MergedCellTop", and an empty list gives class="".
        /// _cellText is inserted as it is.
        /// </summary>
        protected virtual string BuildHtmlCell(string _cellText, int _rowSpan, int _colSpan, List<ReportGrid.GridElement.ElementType> _types)
        {
            StringBuilder sb = new StringBuilder("<td");

            if (_rowSpan > 0)
            {
                sb.AppendFormat(" ROWSPAN={0}", _rowSpan);
            }

            if (_colSpan > 0)
            {
                sb.AppendFormat(" COLSPAN={0}", _colSpan);
            }

            string _elementType = string.Empty;
            foreach (var _type in _types)
            {
                if (!string.IsNullOrEmpty(_elementType))
                {
                    _elementType += " ";
                }
                _elementType += _type.ToString();
            }

            sb.AppendFormat(" class=\"{0}\">{1}</td>", _elementType, _cellText);

            return sb.ToString();
        }

        /// <summary>
        /// This overload tags the cell with ResultCode alone, then delegates to the virtual
        /// overload.
        /// </summary>
        private string BuildHtmlCell(string _cellText, int _rowSpan, int _colSpan)
        {
            List<ReportGrid.GridElement.ElementType> _types = new List<ReportGrid.GridElement.ElementType>();
            _types.Add(ReportGrid.GridElement.ElementType.ResultCode);
            return BuildHtmlCell(_cellText, _rowSpan, _colSpan, _types);
        }

    }
}
