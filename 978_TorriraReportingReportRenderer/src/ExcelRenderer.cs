/*
 * Turns a ReportGrid (a matrix of cells, header lines and footer lines) into a Syncfusion XlsIO
 * Excel workbook. Cell formats and styles come from the Css text, parsed with plain string
 * searches. BuildReport returns the saved workbook as bytes and releases the engine. GetWorkbook
 * returns a live workbook. PopulateWorkBook stacks several sub-reports on one sheet, or on sheets
 * opened with AddNewSheet. Every entry point first calls InitializeRenderer, so the engine,
 * workbook and worksheet fields are set before any cell is written. BuildMatrix also places chart
 * images for graph cells, using the dataGraphics map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using Syncfusion.XlsIO;
using Telerik.Web.UI;
using Enum = System.Enum;
using Torrira.Data.Reporting;

namespace Torrira.Reporting.ReportRenderer
{
    /// <summary>
    /// Renderer that keeps its Excel engine, workbook and current sheet in fields between calls, so
    /// one instance builds one workbook at a time.
    /// </summary>
    [Serializable]
    public class ExcelRenderer : ReportRenderer
    {
        #region Private Members
        /// <summary>
        /// Null until InitializeRenderer runs and again after DisposeRessources; PopulateWorkBook
        /// uses a null value to detect its first call.
        /// </summary>
        private ExcelEngine excelEngine;
        private IApplication excelApp;
        private IWorkbook workbook;
        /// <summary>
        /// Sheet that all cell writes go to; AddNewSheet replaces it and later writes go to the new
        /// sheet.
        /// </summary>
        private IWorksheet worksheet;
        /// <summary>
        /// Maps a graph cell's text to the data for its chart; only the two-argument GetWorkbook
        /// overload sets it, and BuildExcelChart reads it.
        /// </summary>
        private Dictionary<string, ReportGraphGrid> dataGraphics;
        /// <summary>
        /// Zero-based row offset where PopulateWorkBook writes the next sub-report; it grows by
        /// each report's matrix height plus its header count.
        /// </summary>
        private int startLine;
        #endregion
        
        /// <summary>
        /// Creates a report that can be embedded in the results.
        /// </summary>
        /// <returns>A report definition that is ready to execute</returns>
        protected override object BuildReport(ReportGrid _report)
        {
            // Styles are parsed after the palette is set, and both need the workbook that
            // InitializeRenderer creates.
            InitializeRenderer();
            CreateDefaultColorPalette();
            LoadStylesFromCSS();
            

            BuildMatrix(_report, 0);

            // Saves in the engine's default format (Excel 2007) into memory; the bytes are copied
            // out before the engine is disposed.
            MemoryStream ms = new MemoryStream();
            workbook.SaveAs(ms);
            byte[] output = ms.ToArray();

            // Closes the workbook and disposes the engine, so the fields are null afterwards and
            // the next call starts from a fresh engine.
            DisposeRessources();

            ms.Close();
            ms.Dispose();
            ms = null;

            return output;
        }

        /// <summary>
        /// Creates a report that can be embedded in the results.
        /// </summary>
        /// <returns>A report definition that is ready to execute</returns>
        public IWorkbook GetWorkbook(ReportGrid _report)
        {
            // Unlike BuildReport, the engine is left alive, because the returned workbook still
            // depends on it.
            InitializeRenderer();
            CreateDefaultColorPalette();
            LoadStylesFromCSS();

            BuildMatrix(_report, 0);

            return workbook;
        }

        /// <summary>
        /// Requires a workbook created by an earlier PopulateWorkBook or GetWorkbook call;
        /// resetting startLine makes the next sub-report start at the top of the new sheet.
        /// </summary>
        public void AddNewSheet(string _sheetName)
        {
            worksheet =  workbook.Worksheets.Create(_sheetName);
            startLine = 0;
        }

        /// <summary>
        /// Successive calls append reports one below another. For example, a first report with 5
        /// matrix rows and 2 header lines moves startLine from 0 to 7 for the next report.
        /// </summary>
        public IWorkbook PopulateWorkBook(ReportGrid _report)
        {
            if (excelEngine == null)// This is called for the first Subreport
            {
                InitializeRenderer();
                CreateDefaultColorPalette();
                LoadStylesFromCSS();
            }
            BuildMatrixWithoutInsert(_report, startLine);
            startLine += _report.MatrixHeight + _report.HeaderText.Count;
            return workbook;
        }

        /// <summary>
        /// Creates a report that can be embedded in the results.
        /// </summary>
        /// <returns>A report definition that is ready to execute</returns>
        public IWorkbook GetWorkbook(ReportGrid _report, Dictionary<string, ReportGraphGrid> _dataGraphics)
        {
            // Must be set before the build, because BuildMatrix creates the charts at its end from
            // this map.
            dataGraphics = _dataGraphics;
            return GetWorkbook(_report);
        }

        /// <summary>
        /// Initializes the renderer.
        /// </summary>
        private void InitializeRenderer()
        {
            // Each call builds a new engine and a one-sheet workbook, replacing any earlier ones
            // held in the fields.
            excelEngine = new ExcelEngine();
            excelApp = excelEngine.Excel;
            excelApp.DefaultVersion = ExcelVersion.Excel2007;

            workbook = excelApp.Workbooks.Create(1);
            worksheet = workbook.Worksheets[0];
        }

        /// <summary>
        /// Diposes all renderer related ressources.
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
        /// Writes the matrix in three passes: values and merged styles, then per-cell wrap and
        /// alignment, then column autofit. It then inserts header rows above the matrix, writes the
        /// footers and draws the charts. Any exception is logged as a warning and thrown again.
        /// </summary>
        private void BuildMatrix(ReportGrid _report, int _startLine)
        {
            int width = _report.MatrixWidth;
            int height = _report.MatrixHeight;
            // Remembers, for each graph cell, its 1-based row and column as written before header
            // rows are inserted; the charts are drawn only after the loops finish.
            Dictionary<string, KeyValuePair<int, int>> dataGraphicType = new Dictionary<string, KeyValuePair<int, int>>();
            try
            {
                // Matrix is indexed column first ([w, h]), while worksheet cells are indexed row
                // first and from 1.
                for (int h = 0; h < height; ++h)
                {
                    int w = 0;
                    while (w < width)
                    {
                        ReportGrid.GridElement element = _report.Matrix[w, h];
                        int step = 1;
                        
                        if (element != null)
                        {
                            
                            IRange range = worksheet[h + 1 + _startLine, w + 1];

                            // Reads HttpContext.Current without a null check, so this code runs
                            // only inside a web request; the cell text is HTML-decoded in place on
                            // the element.
                            if (HttpContext.Current.Server != null)
                            {
                                element.Text = HttpContext.Current.Server.HtmlDecode(element.Text);
                            }

                            if (element.ElementTypes.Contains(ReportGrid.GridElement.ElementType.Graph))
                            {
                                // Graph cells get no value here, only their position. A second
                                // graph cell with the same text makes Dictionary.Add throw, which
                                // the catch block logs and throws again.
                                dataGraphicType.Add(element.Text, new KeyValuePair<int, int>(h + 1, w + 1));

                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Integer)
                            {
                                // A null integer is written as 0. The value is handed over as
                                // text, with number format "0".
                                if (element.Text == null)
                                    element.Text = "0";
                                range.NumberFormat = "0";
                                range.Value = element.Text;
                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Decimal)
                            {
                                if (element.Text == null || element.Text == "0")
                                    element.Text = "0";
                                range.NumberFormat = "0.00";
                                range.Value = element.Text;
                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Percent)
                            {
                                // An empty (not null) percent cell stays empty but keeps the
                                // percent format.
                                if (element.Text != null && element.Text == "")
                                {
                                    range.NumberFormat = "0.00%";
                                    range.Value = "";
                                }
                                else
                                {
                                    // Null or zero-like text becomes "0.00", and a trailing % is
                                    // removed. For example, "45%" becomes "45", which parses to
                                    // 45, is divided to 0.45 and is stored as "0.4500", shown as
                                    // 45.00%.
                                    if ((string.IsNullOrEmpty(element.Text)) || (element.Text == "0") || (element.Text == "0%"))
                                        element.Text = "0.00";
                                    else if (element.Text.Trim().EndsWith("%"))
                                        element.Text = element.Text.Replace("%", "");

                                    double toSet = 0;
                                    // Text that does not parse leaves toSet at 0. Only values
                                    // above zero are divided by 100.
                                    double.TryParse(element.Text, out toSet);
                                    if (toSet > 0)
                                        toSet = toSet / 100;
                                    range.NumberFormat = "0.00%";
                                    range.Value = toSet.ToString("0.0000");
                                }
                            }
                            else
                            {
                                if (element.Text == null)
                                    element.Text = string.Empty;
                                range.Text = element.Text;

                                // Text longer than 60 characters grows the row in proportion to
                                // its length. For example, 120 characters on a 12.75-point row
                                // give 25.5 points. The result is capped at 409 points, Excel's
                                // row height limit.
                                if (element.Text.Length > 60)
                                {
                                    double newheight = range.RowHeight * (element.Text.Length / 60.0);//this is a hard coded value, which depends on the  font size, font etc.
                                    if (newheight > 409)
                                        newheight = 409;
                                    range.RowHeight = newheight;
                                }
                            }

                            // Merges the element's footprint. An element of width 3 and height 2
                            // at the origin covers rows 1–2 and columns 1–3, offset by _startLine.
                            range = worksheet.Range[h + 1 + _startLine, w + 1, h + element.Height + _startLine, w + element.Width];
                            range.Merge();

                            // Defaults go on first, so the element's alignment and then each CSS
                            // class can override them, in that order.
                            SetStyleDefaultValues(range.CellStyle);

                            if (element.Alignment == ReportGrid.GridElement.TextAlignment.Left)
                                range.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            else if (element.Alignment == ReportGrid.GridElement.TextAlignment.Right)
                                range.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignRight;
                            else if (element.Alignment == ReportGrid.GridElement.TextAlignment.Center)
                                range.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            foreach (ReportGrid.GridElement.ElementType type in element.ElementTypes)
                            {
                                SetStylesFromCSS(range.CellStyle, type);
                            }
                            // Copies the final horizontal alignment, after CSS, back into the
                            // element, so the per-cell pass below applies the CSS text-align and
                            // not the element's original value.
                            SetCellStyleInElement(element, range);
                            // Moves past the columns that this merged element covers in the
                            // current row.
                            step = element.Width;
                        }
                        w += step;
                    }
                }

                // Each cell in the matrix area gets wrap turned off. Non-null elements also get
                // their alignment set on their own cell.
                for (int hh = 0; hh < height; ++hh)
                {
                    for (int ww = 0; ww < width; ++ww)
                    {
                        worksheet[hh + 1 + _startLine, ww + 1].WrapText = false;
                        ReportGrid.GridElement _element = _report.Matrix[ww, hh];
                        if (_element != null)
                        {
                            worksheet[hh + 1 + _startLine, ww + 1].CellStyle.IncludeAlignment = true;
                            worksheet[hh + 1 + _startLine, ww + 1].CellStyle.HorizontalAlignment = GetSyncfusionExcelAlignment(_element.Alignment);
                        }
                    }
                }

                int addRow = height;
                for (int ww = 0; ww < width; ++ww)
                {
                    worksheet.AutofitColumn(ww + 1);
                }


                // Inserts one blank row, one row per header line and one more blank row at the
                // top, pushing the matrix down. With 5 matrix rows and 2 headers, addRow becomes
                // 9: headers land on rows 2–3 and the matrix on rows 5–9.
                worksheet.InsertRow(1);
                addRow++;
                for (int i = 0; i < _report.HeaderText.Count; ++i)
                {
                    worksheet.InsertRow(1);
                    addRow++;
                }
                worksheet.InsertRow(1);
                addRow++;

                for (int i = 0; i < _report.HeaderText.Count; ++i)
                {
                    IRange range = worksheet[i + 2 + _startLine, 1];
                    range.Text = _report.HeaderText[i];

                    range = worksheet[i + 2 + _startLine, 1, i + 2 + _startLine, _report.MatrixWidth];
                    range.Merge();
                    SetStylesFromCSS(range.CellStyle, ReportGrid.GridElement.ElementType.ReportHeader);
                    range.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                }

                for (int i = 0; i < _report.FooterText.Count; ++i)
                {
                    // Footers start two rows after addRow. In the example above the first footer
                    // lands on row 11, leaving row 10 blank.
                    IRange range = worksheet[i + addRow + 2 + _startLine, 1];
                    range.Text = _report.FooterText[i];

                    range = worksheet[i + addRow + 2 + _startLine, 1,
                        i + addRow + 2 + _startLine, _report.MatrixWidth];
                    range.Merge();
                    SetStylesFromCSS(range.CellStyle, ReportGrid.GridElement.ElementType.ReportFooter);

                    range.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                }


                foreach (string type in dataGraphicType.Keys)
                {
                    // The stored row and column are passed as Y and X; BuildExcelChart skips any
                    // key with no entry in dataGraphics.
                    BuildExcelChart(type, dataGraphicType[type].Key, dataGraphicType[type].Value);
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Warn("Exception in ExcelRenderer::BuildMatrix" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Maps only left, right and center back into the element; any other alignment, such as
        /// distributed, leaves the element's alignment unchanged.
        /// </summary>
        private static void SetCellStyleInElement(ReportGrid.GridElement _element, IRange _range)
        {
            if (_range.CellStyle.HorizontalAlignment == ExcelHAlign.HAlignLeft)
            {
                _element.Alignment = ReportGrid.GridElement.TextAlignment.Left;
                return;
            }
            if (_range.CellStyle.HorizontalAlignment == ExcelHAlign.HAlignRight)
            {
                _element.Alignment = ReportGrid.GridElement.TextAlignment.Right;
                return;
            }
            if (_range.CellStyle.HorizontalAlignment == ExcelHAlign.HAlignCenter)
            {
                _element.Alignment = ReportGrid.GridElement.TextAlignment.Center;
                return;
            }
        }

        /// <summary>
        /// Same cell passes as BuildMatrix, for stacked sub-reports. Differences: it inserts no
        /// blank spacer rows, does not copy CSS alignment back into the elements, and draws no
        /// charts, although graph cells are still collected.
        /// </summary>
        private void BuildMatrixWithoutInsert(ReportGrid _report, int _startLine)
        {
            int width = _report.MatrixWidth;
            int height = _report.MatrixHeight;
            Dictionary<string, KeyValuePair<int, int>> dataGraphicType = new Dictionary<string, KeyValuePair<int, int>>();
            try
            {
                for (int h = 0; h < height; ++h)
                {
                    int w = 0;
                    while (w < width)
                    {
                        ReportGrid.GridElement element = _report.Matrix[w, h];
                        int step = 1;
                        if (element != null)
                        {
                            IRange range = worksheet[h + 1 + _startLine, w + 1];

                            if (HttpContext.Current.Server != null)
                            {
                                element.Text = HttpContext.Current.Server.HtmlDecode(element.Text);
                            }
                            if (element.ElementTypes.Contains(ReportGrid.GridElement.ElementType.Graph))
                            {
                                dataGraphicType.Add(element.Text, new KeyValuePair<int, int>(h + 1, w + 1));

                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Integer)
                            {
                                if (element.Text == null)
                                    element.Text = "0";
                                range.NumberFormat = "0";
                                range.Value = element.Text;
                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Decimal)
                            {
                                if (element.Text == null || element.Text == "0")
                                    element.Text = "0";
                                range.NumberFormat = "0.00";
                                range.Value = element.Text;
                            }
                            else if (element.ContentType == ReportGrid.GridElement.DataType.Percent)
                            {
                                if (element.Text != null && element.Text == "")
                                {
                                    range.NumberFormat = "0.00%";
                                    range.Value = "";
                                }
                                else
                                {
                                    if ((string.IsNullOrEmpty(element.Text)) || (element.Text == "0") || (element.Text == "0%"))
                                        element.Text = "0.00";
                                    else if (element.Text.Trim().EndsWith("%"))
                                        element.Text = element.Text.Replace("%", "");

                                    double toSet = 0;
                                    double.TryParse(element.Text, out toSet);
                                    if (toSet > 0)
                                        toSet = toSet / 100;
                                    range.NumberFormat = "0.00%";
                                    range.Value = toSet.ToString("0.0000");
                                }
                            }
                            else
                            {
                                if (element.Text == null)
                                    element.Text = string.Empty;
                                range.Text = element.Text;

                                if (element.Text.Length > 60)
                                {
                                    double newheight = range.RowHeight * (element.Text.Length / 60.0);//this is a hard coded value, which depends on the  font size, font etc.
                                    if (newheight > 409)
                                        newheight = 409;
                                    range.RowHeight = newheight;
                                }
                            }

                            range = worksheet.Range[h + 1 + _startLine, w + 1, h + element.Height + _startLine, w + element.Width];
                            range.Merge();

                            SetStyleDefaultValues(range.CellStyle);

                            if (element.Alignment == ReportGrid.GridElement.TextAlignment.Left)
                                range.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            else if (element.Alignment == ReportGrid.GridElement.TextAlignment.Right)
                                range.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignRight;
                            else if (element.Alignment == ReportGrid.GridElement.TextAlignment.Center)
                                range.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            foreach (ReportGrid.GridElement.ElementType type in element.ElementTypes)
                            {
                                SetStylesFromCSS(range.CellStyle, type);
                            }
                            step = element.Width;
                        }
                        w += step;
                    }
                }

                for (int hh = 0; hh < height; ++hh)
                {
                    for (int ww = 0; ww < width; ++ww)
                    {
                        worksheet[hh + 1 + _startLine, ww + 1].WrapText = false;
                        ReportGrid.GridElement _element = _report.Matrix[ww, hh];
                        if (_element != null)
                        {
                            worksheet[hh + 1 + _startLine, ww + 1].CellStyle.IncludeAlignment = true;
                            worksheet[hh + 1 + _startLine, ww + 1].CellStyle.HorizontalAlignment = GetSyncfusionExcelAlignment(_element.Alignment);
                        }
                    }
                }

                int addRow = height;
                for (int ww = 0; ww < width; ++ww)
                {
                    worksheet.AutofitColumn(ww + 1);
                }

                // Each InsertRow(1) shifts every row of the sheet down by one, including rows
                // written by earlier sub-reports.
                for (int i = 0; i < _report.HeaderText.Count; ++i)
                {
                    worksheet.InsertRow(1);
                    addRow++;
                }

                for (int i = 0; i < _report.HeaderText.Count; ++i)
                {
                    // Header lines are written from row 1 + _startLine, right above where the
                    // matrix started before the insert.
                    IRange range = worksheet[i + 1 + _startLine, 1];
                    range.Text = _report.HeaderText[i];

                    range = worksheet[i + 1 + _startLine, 1, i + 1 + _startLine, _report.MatrixWidth];
                    range.Merge();
                    SetStylesFromCSS(range.CellStyle, ReportGrid.GridElement.ElementType.ReportHeader);
                    range.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                }

                for (int i = 0; i < _report.FooterText.Count; ++i)
                {
                    // addRow is the matrix height plus the number of headers, so the footer starts
                    // two rows past the header-and-matrix block.
                    IRange range = worksheet[i + addRow + 2 + _startLine, 1];
                    range.Text = _report.FooterText[i];

                    range = worksheet[i + addRow + 2 + _startLine, 1,
                        i + addRow + 2 + _startLine, _report.MatrixWidth];
                    range.Merge();
                    SetStylesFromCSS(range.CellStyle, ReportGrid.GridElement.ElementType.ReportFooter);

                    range.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Warn("Exception in ExcelRenderer::BuildMatrix" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Renders the chart to a bitmap in memory and adds it as a picture; the image is placed
        /// four rows below the recorded row, in the recorded column.
        /// </summary>
        private void BuildExcelChart(string _trackingType, int _posY, int _posX)
        {
            if (!dataGraphics.ContainsKey(_trackingType)) return;

            ReportGraphGrid grid = dataGraphics[_trackingType];
            // A key that is present but maps to null adds nothing.
            if (grid != null)
            {
                var chart = new RadChart();
                GraphRenderer.BuildExcelChart(chart, _trackingType, grid);

                MemoryStream ms = new MemoryStream();
                chart.Save(ms, ImageFormat.Bmp);
                worksheet.Pictures.AddPicture(_posY + 4, _posX, ms);
            }
        }

        /// <summary>
        /// Sets the default colors for the workbook color palette.
        /// </summary>
        private void CreateDefaultColorPalette()
        {
            // Sets fixed RGB colors on palette slots 8 to 13, then the loop writes white into
            // every slot from 10 to the end of the palette.
            workbook.SetPaletteColor(8, Color.FromArgb(110, 158, 202));
            workbook.SetPaletteColor(9, Color.FromArgb(165, 165, 165));
            workbook.SetPaletteColor(10, Color.FromArgb(33, 127, 119));
            workbook.SetPaletteColor(11, Color.FromArgb(240, 53, 60));
            workbook.SetPaletteColor(12, Color.FromArgb(245, 245, 245));
            workbook.SetPaletteColor(13, Color.FromArgb(251, 249, 114));
            for (int i = 10; i < workbook.Palette.Length; ++i)
                workbook.SetPaletteColor(i, Color.FromArgb(255, 255, 255));

        }

        /// <summary>
        /// Loads the CSS sytle informations from the master css. Styles are then
        /// stored as <see cref="IStyle"/> objects in the workbook
        /// </summary>
        private void LoadStylesFromCSS()
        {
            // Unlike SetStylesFromCSS, this loop stores the parsed rules as named workbook styles,
            // one per element type name found in the CSS.
            int _customColorIndex = 10;
            foreach (string info in Enum.GetNames(typeof(ReportGrid.GridElement.ElementType)))
            {

                // Matches the first occurrence of ".Name" anywhere in Css, so the rule taken is
                // the block that follows that first match, up to the next closing brace.
                if (Css.Contains("." + info))
                {
                    int indexOfClass = Css.IndexOf("." + info);
                    int indexOfCloseAccolade = Css.IndexOf("}", indexOfClass);
                    string styleString = Css.Substring(indexOfClass, indexOfCloseAccolade - indexOfClass + 1);

                    // Keeps only the text between the braces; the declarations are then lowercased
                    // and split on semicolons.
                    styleString = styleString.Remove(0, styleString.IndexOf("{") + 1);
                    styleString = styleString.Remove(styleString.LastIndexOf("}") - 1);
                    IStyle style = workbook.Styles.Add(info);

                    SetStyleDefaultValues(style);

                    foreach (string token in styleString.ToLower().Split(';'))
                    {
                        string refinedToken = token.Trim();
                        #region Klassentypen, Definieren der Styles
                        // background-color is tested before color because its token also contains
                        // "color" and would otherwise be handled as a font color.
                        if (refinedToken.Contains("background-color"))
                        {
                            SetBackColors(style, refinedToken, ref _customColorIndex);
                        }
                        else if (refinedToken.Contains("color"))
                        {
                            SetFontColors(style, refinedToken, ref _customColorIndex);
                        }
                        else if (refinedToken.Contains("font-style"))
                        {
                            SetFontStyle(style, refinedToken);
                        }
                        else if (refinedToken.Contains("font-weight"))
                        {
                            SetFontWeight(style, refinedToken);
                        }
                        else if (refinedToken.Contains("white-space"))
                        {
                            SetWordWrapStyle(style, refinedToken);
                        }
                        else if (refinedToken.Contains("font-size"))
                        {
                            SetFontSize(style, refinedToken);
                        }
                        else if (refinedToken.Contains("border"))
                        {
                            SetBorderStyle(style, refinedToken);
                        }
                        else if (refinedToken.Contains("text-align"))
                        {
                            SetTextAlignStyle(style, refinedToken);
                        }
                        else if (refinedToken.Contains("vertical-align"))
                        {
                            SetVerticalAlignStyle(style, refinedToken);
                        }
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Parses the same CSS block as LoadStylesFromCSS, but applies it directly to the given
        /// cell style. It has no border branch, so border tokens are ignored here.
        /// </summary>
        private void SetStylesFromCSS(IStyle _style, ReportGrid.GridElement.ElementType _type)
        {
            int _customColorIndex = 10;
            if (Css.Contains("." + _type))
            {
                int indexOfClass = Css.IndexOf("." + _type);
                int indexOfCloseAccolade = Css.IndexOf("}", indexOfClass);
                string styleString = Css.Substring(indexOfClass, indexOfCloseAccolade - indexOfClass + 1);

                styleString = styleString.Remove(0, styleString.IndexOf("{") + 1);
                styleString = styleString.Remove(styleString.LastIndexOf("}") - 1);
                foreach (string token in styleString.ToLower().Split(';'))
                {
                    string refinedToken = token.Trim();
                    #region Klassentypen, Definieren der Styles

                    // Order matters: tokens are applied one after another, so a later declaration
                    // in the block overrides an earlier one for the same property.
                    if (refinedToken.Contains("background-color"))
                    {
                        SetBackColors(_style, refinedToken, ref _customColorIndex);
                    }
                    else if (refinedToken.Contains("color"))
                    {
                        SetFontColors(_style, refinedToken, ref _customColorIndex);
                    }
                    else if (refinedToken.Contains("font-style"))
                    {
                        SetFontStyle(_style, refinedToken);
                    }
                    else if (refinedToken.Contains("font-weight"))
                    {
                        SetFontWeight(_style, refinedToken);
                    }
                    else if (refinedToken.Contains("white-space"))
                    {
                        SetWordWrapStyle(_style, refinedToken);
                    }
                    else if (refinedToken.Contains("font-size"))
                    {
                        SetFontSize(_style, refinedToken);
                    }
                    else if (refinedToken.Contains("text-align"))
                    {
                        SetTextAlignStyle(_style, refinedToken);
                    }
                    else if (refinedToken.Contains("vertical-align"))
                    {
                        SetVerticalAlignStyle(_style, refinedToken);
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Compares ARGB values and returns the index of the first matching palette entry, or -1 if
        /// none matches.
        /// </summary>
        private int PaletteHasColor(int _color)
        {
            for (int i = 0; i < workbook.Palette.Length; ++i)
            {
                if (workbook.Palette[i].ToArgb() == _color)
                {
                    return i;
                }
            }

            return -1;
        }
        
        #region Formatting
        /// <summary>
        /// Baseline for every merged cell and named style: Verdana, black, right and top aligned,
        /// no wrap and no shrink.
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
        /// Compares the whole token case-insensitively, so only a bare value such as "Left"
        /// matches, not a "text-align: left" declaration.
        /// </summary>
        private void SetTextAlign(IStyle _style, string _token)
        {
            if (String.Compare(_token, "left", true) == 0) _style.HorizontalAlignment = ExcelHAlign.HAlignLeft;
            else if (String.Compare(_token, "right", true) == 0)
                _style.HorizontalAlignment = ExcelHAlign.HAlignRight;
            else if (String.Compare(_token, "center", true) == 0)
                _style.HorizontalAlignment = ExcelHAlign.HAlignCenter;
        }

        /// <summary>
        /// The token must contain a colon, or indexing [1] throws. "#"-values go through
        /// ColorTranslator, so "background-color: #ffcc00" becomes that RGB color; named values
        /// outside the seven listed fall back to white.
        /// </summary>
        private void SetBackColors(IStyle _style, string _token, ref int _customColorIndex)
        {
            string value = _token.Split(':')[1].Trim();
            if (value.Contains("#"))
            {
                _style.Color = ColorTranslator.FromHtml(value);
                return;
            }
            switch (value.ToLower())
            {
                case "white":
                case "black":
                case "green":
                case "red":
                case "blue":
                case "yellow":
                case "orange":
                    _style.Color = Color.FromName(value);
                    break;
                default:
                    _style.Color = Color.FromName("White");
                    break;
            }
        }

        /// <summary>
        /// Same value rules as SetBackColors, but the result goes to the font's RGB color and is
        /// then logged at trace level.
        /// </summary>
        private void SetFontColors(IStyle _style, string _token, ref int _customColorIndex)
        {
            string value = _token.Split(':')[1].Trim();
            if (value.Contains("#"))
            {
                _style.Font.RGBColor = ColorTranslator.FromHtml(value);
            }
            else
            {
                switch (value.ToLower())
                {
                    case "white":
                    case "black":
                    case "green":
                    case "red":
                    case "blue":
                    case "yellow":
                    case "orange":
                        _style.Font.RGBColor = Color.FromName(value);
                        break;
                    default:
                        _style.Font.RGBColor = Color.FromName("White");
                        break;
                }
            }
            ReportLog.Logger.Trace(String.Format(
                "In ExcelRenderer:SetFontColors. Style Font Color: {0}", _style.Font.Color));
        }

        /// <summary>
        /// Only a "bold" value sets bold. Any other value, including "700", clears it. A token
        /// without exactly one colon is ignored.
        /// </summary>
        private void SetFontWeight(IStyle _style, string _token)
        {
            string[] values = _token.Split(':');
            if (values.Length == 2)
            {
                _style.Font.Bold = values[1].ToLower().Trim() == "bold";
            }
        }

        private void SetFontStyle(IStyle _style, string _token)
        {
            string[] values = _token.Split(':');
            if (values.Length == 2)
            {
                _style.Font.Italic = values[1].ToLower().Trim() == "italic";
            }
        }

        /// <summary>
        /// Strips "pt" before parsing, so "font-size: 10pt" gives 10. A value like "12px" fails to
        /// parse, and zero or negative sizes are ignored.
        /// </summary>
        private void SetFontSize(IStyle _style, string _token)
        {
            string[] values = _token.Split(':');
            if (values.Length == 2)
            {
                double tmp = 0;
                if (double.TryParse(values[1].ToLower().Trim().Replace("pt", ""), out tmp))
                {
                    if (tmp > 0) _style.Font.Size = tmp;
                }
            }
        }

        /// <summary>
        /// Wraps unless the value is "nowrap". It also sets both alignments to distributed, which a
        /// later text-align or vertical-align token in the same block overrides.
        /// </summary>
        private void SetWordWrapStyle(IStyle _style, string _token)
        {
            string[] values = _token.Split(':');
            if (values.Length == 2)
            {
                _style.WrapText = values[1].ToLower().Trim() != "nowrap";
                _style.HorizontalAlignment = ExcelHAlign.HAlignDistributed;
                _style.VerticalAlignment = ExcelVAlign.VAlignDistributed;
            }
        }

        private void SetTextAlignStyle(IStyle _style, string _token)
        {
            string[] values = _token.Split(':');
            if (values.Length == 2)
            {
                if (values[1].ToLower().Trim() == "left") _style.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                else if (values[1].ToLower().Trim() == "right") _style.HorizontalAlignment = ExcelHAlign.HAlignRight;
                else if (values[1].ToLower().Trim() == "center") _style.HorizontalAlignment = ExcelHAlign.HAlignCenter;
            }
        }

        /// <summary>
        /// CSS "middle" maps to Excel's vertical center. Other values leave the alignment
        /// unchanged.
        /// </summary>
        private void SetVerticalAlignStyle(IStyle _style, string _token)
        {
            string[] values = _token.Split(':');
            if (values.Length == 2)
            {
                if (values[1].ToLower().Trim() == "top") _style.VerticalAlignment = ExcelVAlign.VAlignTop;
                else if (values[1].ToLower().Trim() == "bottom") _style.VerticalAlignment = ExcelVAlign.VAlignBottom;
                else if (values[1].ToLower().Trim() == "middle") _style.VerticalAlignment = ExcelVAlign.VAlignCenter;
            }
        }

        /// <summary>
        /// Each space-separated part of the value is applied in turn, so the last part decides the
        /// line style. For "border-top: 1px solid #000", the parts "1px", "solid" and "#000" each
        /// map to Medium.
        /// </summary>
        private void SetBorderStyle(IStyle _style, string _token)
        {
            string[] values = _token.Split(':');
            if (values.Length == 2)
            {
                string[] parts = values[1].Trim().Split(' ');
                foreach (string part in parts)
                {
                    if (part.Trim().Length > 0)
                    {
                        _style.IncludeBorder = true;
                        SetBorderStyle(_style.Borders, values[0].Trim(), part.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// A bare "border" property matches none of the edge names, so only IncludeBorder is set
        /// for it.
        /// </summary>
        private void SetBorderStyle(IBorders _borderStyle, string _style, string _value)
        {
            if (_style.ToLower().Trim() == "border-top") _borderStyle.LineStyle = GetBorderStyle(_value);
            if (_style.ToLower().Trim() == "border-top")
                _borderStyle[ExcelBordersIndex.EdgeTop].LineStyle = GetBorderStyle(_value);
            else if (_style.ToLower().Trim() == "border-bottom")
                _borderStyle[ExcelBordersIndex.EdgeBottom].LineStyle = GetBorderStyle(_value);
            else if (_style.ToLower().Trim() == "border-left")
                _borderStyle[ExcelBordersIndex.EdgeLeft].LineStyle = GetBorderStyle(_value);
            else if (_style.ToLower().Trim() == "border-right")
                _borderStyle[ExcelBordersIndex.EdgeRight].LineStyle = GetBorderStyle(_value);
        }

        /// <summary>
        /// Unknown values, such as widths or colors, fall back to Medium, the same line style that
        /// "solid" gets.
        /// </summary>
        private ExcelLineStyle GetBorderStyle(string _style)
        {
            if (_style.ToLower().Trim() == "none") return ExcelLineStyle.None;
            else if (_style.ToLower().Trim() == "solid") return ExcelLineStyle.Medium;
            else if (_style.ToLower().Trim() == "dotted") return ExcelLineStyle.Dotted;
            return ExcelLineStyle.Medium;
        }

        /// <summary>
        /// Right is the fallback, matching the default that SetStyleDefaultValues sets.
        /// </summary>
        private static ExcelHAlign GetSyncfusionExcelAlignment(ReportGrid.GridElement.TextAlignment _alignment)
        {
            switch (_alignment)
            {
                case ReportGrid.GridElement.TextAlignment.Center:
                    return ExcelHAlign.HAlignCenter;
                case ReportGrid.GridElement.TextAlignment.Left:
                    return ExcelHAlign.HAlignLeft;
                case ReportGrid.GridElement.TextAlignment.Right:
                    return ExcelHAlign.HAlignRight;
                default:
                    return ExcelHAlign.HAlignRight;
            }
        }
        #endregion
    }
}
