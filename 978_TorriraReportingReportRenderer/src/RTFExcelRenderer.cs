/*
 * Converts a ReportGrid into an Excel workbook with Syncfusion XlsIO. Each grid element is written
 * into a cell, merged over its width and height, number-formatted by its data type and styled from
 * CSS rules in the renderer's Css text. BuildReport runs the whole path and returns the saved
 * workbook as bytes, and GetWorkbook returns the open workbook. PopulateWorkBook together with
 * AddNewSheet stacks several reports on one or more sheets by moving the shared startLine. The
 * engine, workbook and current worksheet live in fields, so initialization must run before any
 * matrix is built, and the palette is set before CSS colours are looked up in it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using Syncfusion.XlsIO;
using Telerik.Web.UI;
using Torrira.Data.Reporting;

namespace Torrira.Reporting.ReportRenderer
{
    /// <summary>
    /// Every public entry point ends in BuildMatrix or BuildMatrixWithoutInsert. The two differ in
    /// the rows they insert above the matrix, in how CSS borders are handled and in whether charts
    /// are placed. A graph cell gets a chart picture only if dataGraphics holds a non-null entry
    /// for the cell's text.
    /// </summary>
    [Serializable]
    public class RTFExcelRenderer : ReportRenderer
    {
        /// <summary>
        /// Created in InitializeRenderer and disposed only by DisposeRessources, which BuildReport
        /// calls but the GetWorkbook and PopulateWorkBook paths do not.
        /// </summary>
        private ExcelEngine excelEngine;
        /// <summary>
        /// Application object of the engine, used here only to create the workbook.
        /// </summary>
        private IApplication excelApp;
        /// <summary>
        /// Workbook every build writes into; its palette is changed by CreateDefaultColorPalette
        /// and by the colour setters when CSS names a hex colour not yet present.
        /// </summary>
        private IWorkbook workbook;
        /// <summary>
        /// Sheet that all cell writes target; it starts as the first sheet and is replaced by
        /// AddNewSheet.
        /// </summary>
        private IWorksheet worksheet;
        /// <summary>
        /// Chart data keyed by the text of a graph cell. It is set only by the GetWorkbook overload
        /// that takes it, and BuildExcelChart dereferences it whenever the matrix holds a graph
        /// element.
        /// </summary>
        private Dictionary<string, ReportGraphGrid> dataGraphics;
        /// <summary>
        /// Zero-based row offset at which PopulateWorkBook writes the next report on the current
        /// sheet; AddNewSheet resets it to 0.
        /// </summary>
        private int startLine;

        /// <summary>
        /// Builds the report in a fresh workbook and returns the saved file as a byte array. The
        /// palette must exist before LoadStylesFromCSS looks up colours in it, and the bytes are
        /// copied out before DisposeRessources closes the workbook and clears the fields.
        /// </summary>
        protected override object BuildReport(ReportGrid _report)
        {
            InitializeRenderer();
            CreateDefaultColorPalette();
            LoadStylesFromCSS();
            BuildMatrix(_report, 0);
            MemoryStream resultStream = new MemoryStream();
            workbook.SaveAs(resultStream);
            // ToArray copies the whole stream buffer regardless of the position SaveAs left it at.
            byte[] result = resultStream.ToArray();
            // After this the fields are null, so a later PopulateWorkBook call starts a new
            // engine.
            DisposeRessources();
            resultStream.Close();
            resultStream.Dispose();
            resultStream = null;
            return result;
        }
        /// <summary>
        /// Same build as BuildReport, but the open workbook is returned and nothing is disposed, so
        /// the engine stays referenced by the fields until the caller saves and closes the
        /// workbook.
        /// </summary>
        public IWorkbook GetWorkbook(ReportGrid _report)
        {
            InitializeRenderer();
            CreateDefaultColorPalette();
            LoadStylesFromCSS();
            BuildMatrix(_report, 0);
            return workbook;
        }
        /// <summary>
        /// Adds a sheet named _sheetName and makes it the write target. A workbook from an earlier
        /// GetWorkbook or PopulateWorkBook call must exist, since workbook is dereferenced.
        /// Resetting startLine makes the next PopulateWorkBook start at the top of the new sheet.
        /// </summary>
        public void AddNewSheet(string _sheetName)
        {
            worksheet = workbook.Worksheets.Create(_sheetName);
            startLine = 0;
        }
        /// <summary>
        /// Appends one report below what earlier calls wrote on the current sheet. The engine is
        /// created only when excelEngine is null (on the first call, or after BuildReport disposed
        /// it), so repeated calls keep adding to the same workbook.
        /// </summary>
        public IWorkbook PopulateWorkBook(ReportGrid _report)
        {
            if (excelEngine == null)
            {
                InitializeRenderer();
                CreateDefaultColorPalette();
                LoadStylesFromCSS();
            }
            BuildMatrixWithoutInsert(_report, startLine);
            // Advances by the matrix rows plus the header rows BuildMatrixWithoutInsert inserts; a
            // 5-row matrix with 2 header lines moves startLine from 0 to 7.
            startLine = startLine + _report.MatrixHeight + _report.HeaderText.Count;
            return workbook;
        }
        /// <summary>
        /// Stores the chart data before building so BuildExcelChart can draw graph cells; the
        /// dictionary stays set for later builds on this instance.
        /// </summary>
        public IWorkbook GetWorkbook(ReportGrid _report, Dictionary<string, ReportGraphGrid> _dataGraphics)
        {
            dataGraphics = _dataGraphics;
            return GetWorkbook(_report);
        }

        /// <summary>
        /// Creates a workbook with exactly one sheet and points worksheet at it.
        /// </summary>
        private void InitializeRenderer()
        {
            excelEngine = new ExcelEngine();
            excelApp = excelEngine.Excel;
            workbook = excelApp.Workbooks.Create(1);
            worksheet = workbook.Worksheets[0];
        }
        /// <summary>
        /// Closes the workbook, disposes the engine and clears all four references; none of them
        /// may be used after this.
        /// </summary>
        private void DisposeRessources()
        {
            workbook.Close();
            excelEngine.Dispose();
            worksheet = null;
            workbook = null;
            excelApp = null;
            excelEngine = null;
        }
        /// <summary>
        /// Writes _report.Matrix starting at row _startLine + 1, then inserts rows above it for a
        /// blank line, the header lines and another blank line. It then writes the footers below
        /// and places the charts. Sheet coordinates are 1-based, so grid slot (x, y) goes to row y
        /// + 1 + _startLine, column x + 1.
        /// </summary>
        private void BuildMatrix(ReportGrid _report, int _startLine)
        {
            int width = _report.MatrixWidth;
            int height = _report.MatrixHeight;
            // Graph cells are recorded here as text mapped to (row, column), and charts are placed
            // only after all rows are inserted. Add throws on a second graph cell with the same
            // text, which ends in the catch below.
            Dictionary<string, KeyValuePair<int, int>> graphs = new Dictionary<string, KeyValuePair<int, int>>();

            try
            {
                for (int y = 0; y < height; y++)
                {
                    // x advances by the element's width, so the columns a merged element covers
                    // are skipped; an empty slot advances by one. An element Width below 1 would
                    // keep x from moving.
                    for (int x = 0; x < width;)
                    {
                        ReportGrid.GridElement element = _report.Matrix[x, y];
                        int cellWidth = 1;

                        if (element != null)
                        {
                            // Top-left cell of the element; the value and row height are set here,
                            // before the range is merged.
                            IRange cell = worksheet[y + 1 + _startLine, x + 1];
                            cell.CellStyle.WrapText = true;
                            // Needs HttpContext.Current to be set, as it is during a web request.
                            // The text is HTML-decoded in place, which changes the element itself.
                            if (HttpContext.Current.Server != null)
                            {
                                element.Text = HttpContext.Current.Server.HtmlDecode(element.Text);
                            }

                            // Graph cells get no value; their text is the key into dataGraphics.
                            if (element.ElementTypes.Contains(ReportGrid.GridElement.ElementType.Graph))
                            {
                                graphs.Add(element.Text, new KeyValuePair<int, int>(y + 1, x + 1));
                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Integer)
                            {
                                // A missing integer becomes 0; other text is handed to Value
                                // unchanged under the "0" format.
                                if (element.Text == null)
                                {
                                    element.Text = "0";
                                }
                                cell.NumberFormat = "0";
                                cell.Value = element.Text;
                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Decimal)
                            {
                                // Null becomes "0"; any other text is handed to Value unchanged
                                // and shown with two decimals.
                                if (element.Text == null || element.Text == "0")
                                {
                                    element.Text = "0";
                                }
                                cell.NumberFormat = "0.00";
                                cell.Value = element.Text;
                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Percent)
                            {
                                // An empty string leaves the cell blank but percent-formatted,
                                // while null falls through to the else branch and shows 0.00%.
                                if (element.Text != null && element.Text == "")
                                {
                                    cell.NumberFormat = "0.00%";
                                    cell.Value = "";
                                }
                                else
                                {
                                    // The text is reduced to a plain number and scaled. For
                                    // example, "12.5%" has its sign removed to give "12.5", parses
                                    // to 12.5, becomes 0.125 and is written as "0.1250", which the
                                    // 0.00% format shows as 12.50%. Text that does not parse
                                    // leaves percent at 0, and only values above zero are divided
                                    // by 100.
                                    if (string.IsNullOrEmpty(element.Text) || element.Text == "0" || element.Text == "0%")
                                    {
                                        element.Text = "0.00";
                                    }
                                    else if (element.Text.Trim().EndsWith("%"))
                                    {
                                        element.Text = element.Text.Replace("%", "");
                                    }
                                    double percent = 0;
                                    double.TryParse(element.Text, out percent);
                                    if (percent > 0)
                                    {
                                        percent = percent / 100;
                                    }
                                    cell.NumberFormat = "0.00%";
                                    cell.Value = percent.ToString("0.0000");
                                }
                            }
                            else
                            {
                                // Every other type is written as text; null becomes empty so the
                                // Length test below always has a string.
                                if (element.Text == null)
                                {
                                    element.Text = string.Empty;
                                }
                                cell.Text = element.Text;

                                // Row height is scaled by whole multiples of 60 characters. For
                                // example, 150 characters give 150 / 60 = 2 and double the height,
                                // while 61 to 119 characters give a factor of 1 and no change.
                                if (element.Text.Length > 60)
                                {
                                    cell.RowHeight = cell.RowHeight * (element.Text.Length / 60);
                                }
                            }

                            // The range covers Height rows and Width columns from the top-left
                            // cell. At x = 2, y = 0, Width 3, Height 2 and _startLine 0 it spans
                            // rows 1 to 2 and columns 3 to 5.
                            cell = worksheet.Range[y + 1 + _startLine, x + 1, y + element.Height + _startLine, x + element.Width];
                            cell.Merge();

                            // Defaults go first so the element's alignment and then its CSS types
                            // override them; this also turns off the WrapText set on the top-left
                            // cell above.
                            SetStyleDefaultValues(cell.CellStyle);
                            if (element.Alignment == ReportGrid.GridElement.TextAlignment.Left)
                            {
                                cell.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            }
                            else if (element.Alignment == ReportGrid.GridElement.TextAlignment.Right)
                            {
                                cell.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignRight;
                            }
                            else if (element.Alignment == ReportGrid.GridElement.TextAlignment.Center)
                            {
                                cell.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            }

                            // Each element type applies its CSS rule in list order, so later rules
                            // override earlier ones. Borders here take the single top-edge form
                            // from SetBorderStyleRTF.
                            foreach (ReportGrid.GridElement.ElementType type in element.ElementTypes)
                            {
                                SetStylesFromCSSRTF(cell.CellStyle, type);
                            }
                            cellWidth = element.Width;
                        }
                        x = x + cellWidth;
                    }
                }
                // Second pass over every grid slot. Wrapping is turned off for each cell, and the
                // element's own alignment is written again with IncludeAlignment set, so it wins
                // over any text-align or white-space applied from CSS in the first pass.
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        worksheet[y + 1 + _startLine, x + 1].WrapText = false;
                        ReportGrid.GridElement element = _report.Matrix[x, y];
                        if (element != null)
                        {
                            //setting alignment forcefully
                            worksheet[y + 1 + _startLine, x + 1].CellStyle.IncludeAlignment = true;
                            worksheet[y + 1 + _startLine, x + 1].CellStyle.HorizontalAlignment = GetSyncfusionExcelAlignment(element.Alignment);
                        }
                    }
                }
                // rowsCount ends as the sheet row of the last matrix row once the rows above are
                // inserted.
                int rowsCount = height;
                for (int x = 0; x < width; x++)
                {
                    // Columns are autofitted before the header rows exist, so widths follow the
                    // matrix content and not the merged header text.
                    worksheet.AutofitColumn(x + 1);
                }
                // Inserting at row 1 pushes the matrix down by HeaderText.Count + 2 rows: a blank
                // row, one row per header line, and another blank row. With _startLine 0, as both
                // callers pass, the blank rows are row 1 and row HeaderText.Count + 2.
                worksheet.InsertRow(1);
                rowsCount = rowsCount + 1;
                for (int i = 0; i < _report.HeaderText.Count; i++)
                {
                    worksheet.InsertRow(1);
                    rowsCount++;
                }
                worksheet.InsertRow(1);
                rowsCount = rowsCount + 1;
                // Each header line is written in column 1 and merged across the matrix width. With
                // two lines they occupy rows 2 and 3, and the matrix starts at row 5.
                for (int index = 0; index < _report.HeaderText.Count; index++)
                {
                    IRange reportHeader = worksheet[index + 2 + _startLine, 1];
                    reportHeader.Text = _report.HeaderText[index];
                    reportHeader = worksheet[index + 2 + _startLine, 1, index + 2 + _startLine, _report.MatrixWidth];
                    reportHeader.Merge();
                    SetStylesFromCSS(reportHeader.CellStyle, ReportGrid.GridElement.ElementType.ReportHeader);
                    reportHeader.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                }
                // Footers start two rows after the last matrix row. A 5-row matrix with 2 header
                // lines gives rowsCount 5 + 1 + 2 + 1 = 9, so the matrix ends at row 9 and the
                // first footer goes to row 11.
                for (int index = 0; index < _report.FooterText.Count; index++)
                {
                    IRange footer = worksheet[index + rowsCount + 2 + _startLine, 1];
                    footer.Text = _report.FooterText[index];
                    footer = worksheet[index + rowsCount + 2 + _startLine, 1, index + rowsCount + 2 + _startLine, _report.MatrixWidth];
                    footer.Merge();
                    SetStylesFromCSS(footer.CellStyle, ReportGrid.GridElement.ElementType.ReportFooter);
                    footer.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                }

                // Charts go in after all row insertion, using the row and column recorded before
                // the rows were inserted.
                foreach (string key in graphs.Keys)
                {
                    BuildExcelChart(key, graphs[key].Key, graphs[key].Value);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged as a warning and passed on to the caller.
                ReportLog.Logger.Warn("Exception in RTFExcelRenderer::BuildMatrix" + ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Runs the same cell pass as BuildMatrix, for stacking reports on one sheet. Only one row
        /// per header line is inserted, with no blank rows. Graph cells get no chart, and CSS types
        /// are applied through SetStylesFromCSS. The top-left cell's WrapText is not turned on
        /// first.
        /// </summary>
        private void BuildMatrixWithoutInsert(ReportGrid _report, int _startLine)
        {
            int width = _report.MatrixWidth;
            int height = _report.MatrixHeight;
            Dictionary<string, KeyValuePair<int, int>> graphs = new Dictionary<string, KeyValuePair<int, int>>();

            try
            {
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width;)
                    {
                        ReportGrid.GridElement element = _report.Matrix[x, y];
                        int cellWidth = 1;

                        if (element != null)
                        {
                            IRange cell = worksheet[y + 1 + _startLine, x + 1];
                            if (HttpContext.Current.Server != null)
                            {
                                element.Text = HttpContext.Current.Server.HtmlDecode(element.Text);
                            }

                            if (element.ElementTypes.Contains(ReportGrid.GridElement.ElementType.Graph))
                            {
                                graphs.Add(element.Text, new KeyValuePair<int, int>(y + 1, x + 1));
                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Integer)
                            {
                                if (element.Text == null)
                                {
                                    element.Text = "0";
                                }
                                cell.NumberFormat = "0";
                                cell.Value = element.Text;
                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Decimal)
                            {
                                if (element.Text == null || element.Text == "0")
                                {
                                    element.Text = "0";
                                }
                                cell.NumberFormat = "0.00";
                                cell.Value = element.Text;
                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Percent)
                            {
                                if (element.Text != null && element.Text == "")
                                {
                                    cell.NumberFormat = "0.00%";
                                    cell.Value = "";
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(element.Text) || element.Text == "0" || element.Text == "0%")
                                    {
                                        element.Text = "0.00";
                                    }
                                    else if (element.Text.Trim().EndsWith("%"))
                                    {
                                        element.Text = element.Text.Replace("%", "");
                                    }
                                    double percent = 0;
                                    double.TryParse(element.Text, out percent);
                                    if (percent > 0)
                                    {
                                        percent = percent / 100;
                                    }
                                    cell.NumberFormat = "0.00%";
                                    cell.Value = percent.ToString("0.0000");
                                }
                            }
                            else
                            {
                                if (element.Text == null)
                                {
                                    element.Text = string.Empty;
                                }
                                cell.Text = element.Text;

                                if (element.Text.Length > 60)
                                {
                                    cell.RowHeight = cell.RowHeight * (element.Text.Length / 60);
                                }
                            }

                            cell = worksheet.Range[y + 1 + _startLine, x + 1, y + element.Height + _startLine, x + element.Width];
                            cell.Merge();

                            SetStyleDefaultValues(cell.CellStyle);
                            if (element.Alignment == ReportGrid.GridElement.TextAlignment.Left)
                            {
                                cell.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            }
                            else if (element.Alignment == ReportGrid.GridElement.TextAlignment.Right)
                            {
                                cell.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignRight;
                            }
                            else if (element.Alignment == ReportGrid.GridElement.TextAlignment.Center)
                            {
                                cell.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            }

                            foreach (ReportGrid.GridElement.ElementType type in element.ElementTypes)
                            {
                                // CSS border declarations are dropped here because
                                // SetStylesFromCSS has no border branch.
                                SetStylesFromCSS(cell.CellStyle, type);
                            }
                            cellWidth = element.Width;
                        }
                        x = x + cellWidth;
                    }
                }
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        // Wrapping is turned off and the element's own alignment is forced, as in
                        // BuildMatrix.
                        worksheet[y + 1 + _startLine, x + 1].WrapText = false;
                        ReportGrid.GridElement element = _report.Matrix[x, y];
                        if (element != null)
                        {
                            //setting alignment forcefully
                            worksheet[y + 1 + _startLine, x + 1].CellStyle.IncludeAlignment = true;
                            worksheet[y + 1 + _startLine, x + 1].CellStyle.HorizontalAlignment = GetSyncfusionExcelAlignment(element.Alignment);
                        }
                    }
                }
                // rowsCount becomes the matrix height plus the inserted header rows; no blank rows
                // are counted.
                int rowsCount = height;

                for (int x = 0; x < width; x++)
                {
                    worksheet.AutofitColumn(x + 1);
                }

                // Insertion is at row 1 whatever _startLine is, so every row already on the sheet,
                // earlier stacked reports included, moves down by HeaderText.Count.
                for (int i = 0; i < _report.HeaderText.Count; i++)
                {
                    worksheet.InsertRow(1);
                    rowsCount++;
                }

                // Header line index goes to row _startLine + index + 1. With _startLine 0 and two
                // lines that is rows 1 and 2, and the matrix then starts at row 3.
                for (int index = 0; index < _report.HeaderText.Count; index++)
                {
                    IRange reportHeader = worksheet[index + 1 + _startLine, 1];
                    reportHeader.Text = _report.HeaderText[index];
                    reportHeader = worksheet[index + 1 + _startLine, 1, index + 1 + _startLine, _report.MatrixWidth];
                    reportHeader.Merge();
                    SetStylesFromCSS(reportHeader.CellStyle, ReportGrid.GridElement.ElementType.ReportHeader);
                    reportHeader.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                }
                // Footer row is index + rowsCount + 2 + _startLine. A 5-row matrix with 2 header
                // lines at _startLine 0 puts the first footer at 7 + 2 = 9, after a blank row 8.
                for (int index = 0; index < _report.FooterText.Count; index++)
                {
                    IRange footer = worksheet[index + rowsCount + 2 + _startLine, 1];
                    footer.Text = _report.FooterText[index];
                    footer = worksheet[index + rowsCount + 2 + _startLine, 1, index + rowsCount + 2 + _startLine, _report.MatrixWidth];
                    footer.Merge();
                    SetStylesFromCSS(footer.CellStyle, ReportGrid.GridElement.ElementType.ReportFooter);
                    footer.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Warn("Exception in RTFExcelRenderer::BuildMatrix" + ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Looks up chart data by the graph cell's text and renders it into a Telerik RadChart
        /// through GraphRenderer. The chart is saved as a bitmap in memory and inserted as a
        /// picture at row _posY + 4, column _posX. A missing key or a null entry adds nothing, but
        /// dataGraphics itself must be non-null.
        /// </summary>
        private void BuildExcelChart(string _trackingType, int _posY, int _posX)
        {
            if (!dataGraphics.ContainsKey(_trackingType))
            {
                return;
            }
            ReportGraphGrid graphData = dataGraphics[_trackingType];
            if (graphData != null)
            {
                RadChart radChart = new RadChart();
                GraphRenderer.BuildExcelChart(radChart, _trackingType, graphData);
                MemoryStream ms = new MemoryStream();
                radChart.Save(ms, ImageFormat.Bmp);
                worksheet.Pictures.AddPicture(_posY + 4, _posX, ms);
            }
        }
        /// <summary>
        /// Writes fixed colours into palette slots 8 to 13, after which the loop whitens slot 10 to
        /// the end. Those slots are where SetBackColors and SetFontColors store hex colours they
        /// cannot find in the palette.
        /// </summary>
        private void CreateDefaultColorPalette()
        {
            workbook.SetPaletteColor(8, Color.FromArgb(255, 110, 158, 202));//Light Blue
            workbook.SetPaletteColor(9, Color.FromArgb(255, 165, 165, 165));//Medium Gray
            workbook.SetPaletteColor(10, Color.FromArgb(255, 33, 127, 119));//Dark Greenblue
            workbook.SetPaletteColor(11, Color.FromArgb(255, 240, 53, 60));//Bright red
            workbook.SetPaletteColor(12, Color.FromArgb(255, 245, 245, 245));//White
            workbook.SetPaletteColor(13, Color.FromArgb(255, 251, 249, 114));//Bright Yellow

            //White used for new colors - application assumes that user has not changed the default palette index colors
            for (int index = 10; index < workbook.Palette.Length; index++)
            {
                workbook.SetPaletteColor(index, Color.FromArgb(255, 255, 255));
            }
        }
        /// <summary>
        /// Adds one named workbook style for each ElementType name that has a rule in Css, filled
        /// from that rule's declarations. nextColorIndex is shared by every rule in this pass, so
        /// each hex colour missing from the palette gets its own slot from 10 upward.
        /// </summary>
        private void LoadStylesFromCSS()
        {
            // First slot for hex colours not in the palette; CreateDefaultColorPalette has set
            // this slot onward to white.
            int nextColorIndex = 10;
            foreach (string state in Enum.GetNames(typeof(ReportGrid.GridElement.ElementType)))
            {
                if (Css.Contains("." + state))
                {
                    int startIndex = Css.IndexOf("." + state);
                    int endIndex = Css.IndexOf("}", startIndex);
                    // The rule runs from the first ".Name" to the next "}". Everything up to "{"
                    // is then removed, then the last "}" with the character before it. ".Header {
                    // color: red; }" leaves " color: red;", which splits into " color: red" and an
                    // empty token that matches no branch.
                    string text = Css.Substring(startIndex, endIndex - startIndex + 1);
                    text = text.Remove(0, text.IndexOf("{") + 1);
                    text = text.Remove(text.LastIndexOf("}") - 1);
                    IStyle style = workbook.Styles.Add(state);
                    SetStyleDefaultValues(style);
                    // Declarations are lower-cased before dispatch, so the setters compare against
                    // lower-case values.
                    string[] tokens = text.ToLower().Split(new char[] { ';' });
                    for (int i = 0; i < tokens.Length; i++)
                    {
                        string tmpStyleText = tokens[i].Trim();
                        // background-color must be tested before color, because "background-color"
                        // also contains "color".
                        if (tmpStyleText.Contains("background-color"))
                        {
                            SetBackColors(style, tmpStyleText, ref nextColorIndex);
                        }
                        else if (tmpStyleText.Contains("color"))
                        {
                            SetFontColors(style, tmpStyleText, ref nextColorIndex);
                        }
                        else if (tmpStyleText.Contains("font-style"))
                        {
                            SetFontStyle(style, tmpStyleText);
                        }
                        else if (tmpStyleText.Contains("font-weight"))
                        {
                            SetFontWeight(style, tmpStyleText);
                        }
                        else if (tmpStyleText.Contains("white-space"))
                        {
                            SetWordWrapStyle(style, tmpStyleText);
                        }
                        else if (tmpStyleText.Contains("font-size"))
                        {
                            SetFontSize(style, tmpStyleText);
                        }
                        else if (tmpStyleText.Contains("border"))
                        {
                            // SetBorderStyle sets the edge named by a border-top, border-bottom,
                            // border-left or border-right declaration.
                            SetBorderStyle(style, tmpStyleText);
                        }
                        else if (tmpStyleText.Contains("text-align"))
                        {
                            SetTextAlignStyle(style, tmpStyleText);
                        }
                        else if (tmpStyleText.Contains("vertical-align"))
                        {
                            SetVerticalAlignStyle(style, tmpStyleText);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies the CSS rule for one element type directly to a cell's style, using the same
        /// rule extraction and dispatch as LoadStylesFromCSS but with no border branch.
        /// nextColorIndex starts at 10 on every call, so each call begins placing missing hex
        /// colours at slot 10 again.
        /// </summary>
        private void SetStylesFromCSS(IStyle _style, ReportGrid.GridElement.ElementType _type)
        {
            int nextColorIndex = 10;
            if (Css.Contains("." + _type.ToString()))
            {
                int startIndex = Css.IndexOf("." + _type.ToString());
                int endIndex = Css.IndexOf("}", startIndex);
                string text = Css.Substring(startIndex, endIndex - startIndex + 1);
                text = text.Remove(0, text.IndexOf("{") + 1);
                text = text.Remove(text.LastIndexOf("}") - 1);
                string[] tokens = text.ToLower().Split(new char[] { ';' });
                for (int i = 0; i < tokens.Length; i++)
                {
                    string tmpStyleText = tokens[i].Trim();
                    if (tmpStyleText.Contains("background-color"))
                    {
                        SetBackColors(_style, tmpStyleText, ref nextColorIndex);
                    }
                    else if (tmpStyleText.Contains("color"))
                    {
                        SetFontColors(_style, tmpStyleText, ref nextColorIndex);
                    }
                    else if (tmpStyleText.Contains("font-style"))
                    {
                        SetFontStyle(_style, tmpStyleText);
                    }
                    else if (tmpStyleText.Contains("font-weight"))
                    {
                        SetFontWeight(_style, tmpStyleText);
                    }
                    else if (tmpStyleText.Contains("white-space"))
                    {
                        SetWordWrapStyle(_style, tmpStyleText);
                    }
                    else if (tmpStyleText.Contains("font-size"))
                    {
                        SetFontSize(_style, tmpStyleText);
                    }
                    else if (tmpStyleText.Contains("text-align"))
                    {
                        SetTextAlignStyle(_style, tmpStyleText);
                    }
                    else if (tmpStyleText.Contains("vertical-align"))
                    {
                        SetVerticalAlignStyle(_style, tmpStyleText);
                    }
                }
            }
        }
        /// <summary>
        /// Same as SetStylesFromCSS, except that a declaration reaching the border branch goes to
        /// SetBorderStyleRTF; BuildMatrix uses this for grid cells.
        /// </summary>
        private void SetStylesFromCSSRTF(IStyle _style, ReportGrid.GridElement.ElementType _type)
        {
            int nextColorIndex = 10;
            if (Css.Contains("." + _type.ToString()))
            {
                int startIndex = Css.IndexOf("." + _type.ToString());
                int endIndex = Css.IndexOf("}", startIndex);
                string text = Css.Substring(startIndex, endIndex - startIndex + 1);
                text = text.Remove(0, text.IndexOf("{") + 1);
                text = text.Remove(text.LastIndexOf("}") - 1);
                string[] tokens = text.ToLower().Split(new char[] { ';' });
                for (int i = 0; i < tokens.Length; i++)
                {
                    string tmpStyleText = tokens[i].Trim();
                    if (tmpStyleText.Contains("background-color"))
                    {
                        SetBackColors(_style, tmpStyleText, ref nextColorIndex);
                    }
                    else if (tmpStyleText.Contains("color"))
                    {
                        SetFontColors(_style, tmpStyleText, ref nextColorIndex);
                    }
                    else if (tmpStyleText.Contains("font-style"))
                    {
                        SetFontStyle(_style, tmpStyleText);
                    }
                    else if (tmpStyleText.Contains("font-weight"))
                    {
                        SetFontWeight(_style, tmpStyleText);
                    }
                    else if (tmpStyleText.Contains("white-space"))
                    {
                        SetWordWrapStyle(_style, tmpStyleText);
                    }
                    else if (tmpStyleText.Contains("font-size"))
                    {
                        SetFontSize(_style, tmpStyleText);
                    }
                    else if (tmpStyleText.Contains("border"))
                    {
                        SetBorderStyleRTF(_style, tmpStyleText);
                    }
                    else if (tmpStyleText.Contains("text-align"))
                    {
                        SetTextAlignStyle(_style, tmpStyleText);
                    }
                    else if (tmpStyleText.Contains("vertical-align"))
                    {
                        SetVerticalAlignStyle(_style, tmpStyleText);
                    }
                }
            }
        }

        //Util Methods
        private int PaletteHasColor(int _color)
        {
            for (int i = 0; i < workbook.Palette.Length; i++)
            {
                if (workbook.Palette[i].ToArgb() == _color)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Base style for every element range and CSS style: Verdana, black text, right and top
        /// alignment, no wrap and no shrink. Callers apply alignment and CSS after this.
        /// </summary>
        private void SetStyleDefaultValues(IStyle _style)
        {
            _style.Font.FontName = "Verdana";
            _style.Font.Color = ExcelKnownColors.Black;
            _style.HorizontalAlignment = ExcelHAlign.HAlignRight;
            _style.VerticalAlignment = ExcelVAlign.VAlignTop;
            _style.WrapText = false;
            _style.ShrinkToFit = false;
        }
        /// <summary>
        /// Matches left, right or center without regard to case; any other value leaves the
        /// alignment as it was.
        /// </summary>
        private void SetTextAlign(IStyle _style, string _token)
        {
            if (string.Compare(_token, "left", true) == 0)
            {
                _style.HorizontalAlignment = ExcelHAlign.HAlignLeft;
            }
            else if (string.Compare(_token, "right", true) == 0)
            {
                _style.HorizontalAlignment = ExcelHAlign.HAlignRight;
            }
            else if (string.Compare(_token, "center", true) == 0)
            {
                _style.HorizontalAlignment = ExcelHAlign.HAlignCenter;
            }
        }
        /// <summary>
        /// Sets the fill colour from the text between the first and second ':'. A hex value such as
        /// "#6e9eca" is read as "0xff6e9eca" in base 16, and Convert.ToInt32 keeps the full 32-bit
        /// pattern, matching the negative int Color.ToArgb gives for an opaque colour. A colour
        /// already in the palette reuses its slot; otherwise it goes to slot _customColorIndex,
        /// which is advanced for the caller. Seven names are mapped, and any other name gives
        /// white.
        /// </summary>
        private void SetBackColors(IStyle _style, string _token, ref int _customColorIndex)
        {
            string token = _token.Split(new char[] { ':' })[1].Trim();
            if (token.Contains("#"))
            {
                int color = Convert.ToInt32("0xff" + token.Substring(1), 16);
                int index = PaletteHasColor(color);
                if (index < 0)
                {
                    workbook.SetPaletteColor(_customColorIndex, Color.FromArgb(color));
                    _style.ColorIndex = (ExcelKnownColors)_customColorIndex;
                    _customColorIndex++;
                }
                else
                {
                    _style.ColorIndex = (ExcelKnownColors)index;
                }
            }
            else if (token.ToLower() == "white")
            {
                _style.ColorIndex = ExcelKnownColors.White;
            }
            else if (token.ToLower() == "black")
            {
                _style.ColorIndex = ExcelKnownColors.Black;
            }
            else if (token.ToLower() == "red")
            {
                _style.ColorIndex = ExcelKnownColors.Red;
            }
            else if (token.ToLower() == "blue")
            {
                _style.ColorIndex = ExcelKnownColors.Blue;
            }
            else if (token.ToLower() == "yellow")
            {
                _style.ColorIndex = ExcelKnownColors.Yellow;
            }
            else if (token.ToLower() == "green")
            {
                _style.ColorIndex = ExcelKnownColors.Green;
            }
            else if (token.ToLower() == "orange")
            {
                _style.ColorIndex = ExcelKnownColors.Orange;
            }
            else
            {
                _style.ColorIndex = ExcelKnownColors.White;
            }
        }
        /// <summary>
        /// Same lookup as SetBackColors for the font colour, sharing the caller's slot counter;
        /// unknown names give black instead of white.
        /// </summary>
        private void SetFontColors(IStyle _style, string _token, ref int _customColorIndex)
        {
            string token = _token.Split(new char[] { ':' })[1].Trim();
            if (token.Contains("#"))
            {
                int color = Convert.ToInt32("0xff" + token.Substring(1), 16);
                int index = PaletteHasColor(color);
                if (index < 0)
                {
                    workbook.SetPaletteColor(_customColorIndex, Color.FromArgb(color));
                    _style.Font.Color = (ExcelKnownColors)_customColorIndex;
                    _customColorIndex++;
                }
                else
                {
                    _style.Font.Color = (ExcelKnownColors)index;
                }
            }
            else if (token.ToLower() == "white")
            {
                _style.Font.Color = ExcelKnownColors.White;
            }
            else if (token.ToLower() == "black")
            {
                _style.Font.Color = ExcelKnownColors.Black;
            }
            else if (token.ToLower() == "red")
            {
                _style.Font.Color = ExcelKnownColors.Red;
            }
            else if (token.ToLower() == "blue")
            {
                _style.Font.Color = ExcelKnownColors.Blue;
            }
            else if (token.ToLower() == "yellow")
            {
                _style.Font.Color = ExcelKnownColors.Yellow;
            }
            else if (token.ToLower() == "green")
            {
                _style.Font.Color = ExcelKnownColors.Green;
            }
            else if (token.ToLower() == "orange")
            {
                _style.Font.Color = ExcelKnownColors.Orange;
            }
            else
            {
                _style.Font.Color = ExcelKnownColors.Black;
            }
        }
        /// <summary>
        /// Bold only for the exact value bold, so numeric weights such as 700 clear it. A
        /// declaration that does not split into exactly two parts on ':' is ignored.
        /// </summary>
        private void SetFontWeight(IStyle _style, string _token)
        {
            string[] valueArray = _token.Split(new char[] { ':' });
            if (valueArray.Length == 2)
            {
                _style.Font.Bold = (valueArray[1].ToLower().Trim() == "bold");
            }
        }
        /// <summary>
        /// Italic only for the value italic; any other value, oblique included, clears it.
        /// </summary>
        private void SetFontStyle(IStyle _style, string _token)
        {
            string[] valueArray = _token.Split(new char[] { ':' });
            if (valueArray.Length == 2)
            {
                _style.Font.Italic = (valueArray[1].ToLower().Trim() == "italic");
            }
        }
        /// <summary>
        /// The value with "pt" removed must parse to a positive number. "9pt" gives size 9, while
        /// "12px" fails to parse and leaves the size unchanged.
        /// </summary>
        private void SetFontSize(IStyle _style, string _token)
        {
            string[] valueArray = _token.Split(new char[] { ':' });
            if (valueArray.Length == 2)
            {
                double number = 0;
                if (double.TryParse(valueArray[1].ToLower().Trim().Replace("pt", ""), out number) && number > 0)
                {
                    _style.Font.Size = number;
                }
            }
        }
        /// <summary>
        /// Any value other than nowrap turns wrapping on. Both alignments become distributed,
        /// replacing a text-align or vertical-align earlier in the same rule, and one later in the
        /// rule replaces these.
        /// </summary>
        private void SetWordWrapStyle(IStyle _style, string _token)
        {
            string[] valueArray = _token.Split(new char[] { ':' });
            if (valueArray.Length == 2)
            {
                _style.WrapText = (valueArray[1].ToLower().Trim() != "nowrap");
                _style.HorizontalAlignment = ExcelHAlign.HAlignDistributed;
                _style.VerticalAlignment = ExcelVAlign.VAlignDistributed;
            }
        }
        /// <summary>
        /// Only left, right and center change the alignment; other values such as justify leave it.
        /// </summary>
        private void SetTextAlignStyle(IStyle _style, string _token)
        {
            string[] valueArray = _token.Split(new char[] { ':' });
            if (valueArray.Length == 2)
            {
                if (valueArray[1].ToLower().Trim() == "left")
                {
                    _style.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                }
                else if (valueArray[1].ToLower().Trim() == "right")
                {
                    _style.HorizontalAlignment = ExcelHAlign.HAlignRight;
                }
                else if (valueArray[1].ToLower().Trim() == "center")
                {
                    _style.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                }
            }
        }
        /// <summary>
        /// top, bottom and middle are mapped, middle to vertical centring; other values leave it.
        /// </summary>
        private void SetVerticalAlignStyle(IStyle _style, string _token)
        {
            string[] valueArray = _token.Split(new char[] { ':' });
            if (valueArray.Length == 2)
            {
                if (valueArray[1].ToLower().Trim() == "top")
                {
                    _style.VerticalAlignment = ExcelVAlign.VAlignTop;
                }
                else if (valueArray[1].ToLower().Trim() == "bottom")
                {
                    _style.VerticalAlignment = ExcelVAlign.VAlignBottom;
                }
                else if (valueArray[1].ToLower().Trim() == "middle")
                {
                    _style.VerticalAlignment = ExcelVAlign.VAlignCenter;
                }
            }
        }
        /// <summary>
        /// Splits the value on spaces and applies each non-empty word in turn to the edge named by
        /// the property, so the last word decides. In "border-bottom: 1px solid #000" the words
        /// 1px, solid and #000 are applied in that order, and #000 leaves Medium. A property that
        /// is not one of the four edge names only sets IncludeBorder.
        /// </summary>
        private void SetBorderStyle(IStyle _style, string _token)
        {
            string[] valueArray = _token.Split(new char[] { ':' });
            if (valueArray.Length == 2)
            {
                foreach (string item in valueArray[1].Trim().Split(new char[] { ' ' }))
                {
                    if (item.Trim().Length > 0)
                    {
                        _style.IncludeBorder = true;
                        SetBorderStyle(_style.Borders, valueArray[0].Trim(), item.Trim());
                    }
                }
            }
        }
        /// <summary>
        /// _token is not read. All borders are set to Medium, then the diagonals and the left,
        /// right and bottom edges are cleared, leaving one medium line on the top edge.
        /// </summary>
        private void SetBorderStyleRTF(IStyle _style, string _token)
        {
            _style.Borders.Value = ExcelLineStyle.Medium;
            _style.Borders[ExcelBordersIndex.DiagonalDown].LineStyle = ExcelLineStyle.None;
            _style.Borders[ExcelBordersIndex.DiagonalUp].LineStyle = ExcelLineStyle.None;
            _style.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.None;
            _style.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.None;

            _style.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
            _style.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
        }
        /// <summary>
        /// border-top first sets the line style of all borders together and then of the top edge;
        /// the other three names set only their own edge.
        /// </summary>
        private void SetBorderStyle(IBorders _borderStyle, string _style, string _value)
        {
            if (_style.ToLower().Trim() == "border-top")
            {
                _borderStyle.LineStyle = GetBorderStyle(_value);
            }
            if (_style.ToLower().Trim() == "border-top")
            {
                _borderStyle[ExcelBordersIndex.EdgeTop].LineStyle = GetBorderStyle(_value);
            }
            else if (_style.ToLower().Trim() == "border-bottom")
            {
                _borderStyle[ExcelBordersIndex.EdgeBottom].LineStyle = GetBorderStyle(_value);
            }
            else if (_style.ToLower().Trim() == "border-left")
            {
                _borderStyle[ExcelBordersIndex.EdgeLeft].LineStyle = GetBorderStyle(_value);
            }
            else if (_style.ToLower().Trim() == "border-right")
            {
                _borderStyle[ExcelBordersIndex.EdgeRight].LineStyle = GetBorderStyle(_value);
            }
        }
        /// <summary>
        /// none and dotted map to their own styles; solid and every other word, such as a width or
        /// a colour, give Medium.
        /// </summary>
        private ExcelLineStyle GetBorderStyle(string _style)
        {
            if (_style.ToLower().Trim() == "none")
            {
                return ExcelLineStyle.None;
            }
            else if (_style.ToLower().Trim() == "solid")
            {
                return ExcelLineStyle.Medium;
            }
            else if (_style.ToLower().Trim() == "dotted")
            {
                return ExcelLineStyle.Dotted;
            }
            return ExcelLineStyle.Medium;
        }

        /// <summary>
        /// Center and Left map directly; Right and any other value give right alignment, the same
        /// as the default in SetStyleDefaultValues.
        /// </summary>
        private static ExcelHAlign GetSyncfusionExcelAlignment(ReportGrid.GridElement.TextAlignment _alignment)
        {
            if (_alignment == ReportGrid.GridElement.TextAlignment.Center)
            {
                return Syncfusion.XlsIO.ExcelHAlign.HAlignCenter;
            }
            if (_alignment == ReportGrid.GridElement.TextAlignment.Left)
            {
                return Syncfusion.XlsIO.ExcelHAlign.HAlignLeft;
            }
            return Syncfusion.XlsIO.ExcelHAlign.HAlignRight;
        }
    }
}
