/*
 * Configures a Telerik RadChart from a ReportGraphGrid, choosing a line, pie or bar layout by
 * comparing the graph type string, ignoring case, with the names in SupportedGraphType. Each row
 * of the grid's Matrix becomes a series (or one pie slice), named from ColumnName at the same
 * index, while RowLegend supplies the x-axis labels or the slice labels. Series colors come from
 * two parallel palettes read at the same index: the first gives the main color and the second
 * gives the secondary or point color. LimitStringSize shortens every name and label before it
 * reaches the chart, and the chart title is the translated type string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Telerik.Charting;
using Telerik.Charting.Styles;
using Telerik.Web.UI;
using Torrira.Data.Reporting;

namespace Torrira.Reporting.ReportRenderer
{
    /// <summary>
    /// Holds no fields and every member is static, so each call works only on the chart and data
    /// passed in.
    /// </summary>
    public class GraphRenderer
    {
        /// <summary>
        /// Each read builds a fresh 42-color array, because the expression-bodied property runs the
        /// list initializer on every access. Its length matches AvailableColor2, so an index valid
        /// for one is valid for the other, and BuildExcelChart relies on that when it draws one
        /// random index and uses it in both. Some colors appear more than once, so two series can
        /// share a color.
        /// </summary>
        public static Color[] AvailableColor => new List<Color>
                                                {
                                                    Color.FromArgb(39, 64, 93),
                                                    Color.FromArgb(101, 42, 40),
                                                    Color.FromArgb(71, 86, 41),
                                                    Color.FromArgb(68, 54, 87),
                                                    Color.FromArgb(35, 82, 94),
                                                    Color.FromArgb(126, 76, 35),
                                                    Color.FromArgb(89, 102, 126),
                                                    Color.FromArgb(113, 79, 78),
                                                    Color.FromArgb(106, 117, 86),
                                                    Color.FromArgb(94, 86, 105),
                                                    Color.FromArgb(150, 214, 237),
                                                    Color.FromArgb(180, 61, 25),
                                                    Color.FromArgb(126, 197, 14),
                                                    Color.FromArgb(190, 29, 243),
                                                    Color.FromArgb(249, 225, 17),
                                                    Color.FromArgb(117, 208, 207),
                                                    Color.FromArgb(54, 154, 193),
                                                    Color.FromArgb(190, 56, 30),
                                                    Color.FromArgb(143, 179, 56),
                                                    Color.FromArgb(157, 27, 200),
                                                    Color.FromArgb(213, 192, 17),
                                                    Color.FromArgb(221, 234, 20),
                                                    Color.FromArgb(14, 77, 149),
                                                    Color.FromArgb(140, 45, 26),
                                                    Color.FromArgb(128, 177, 10),
                                                    Color.FromArgb(122, 15, 157),
                                                    Color.FromArgb(169, 167, 11),
                                                    Color.FromArgb(117, 200, 121),
                                                    Color.FromArgb(60, 161, 197),
                                                    Color.FromArgb(180, 38, 26),
                                                    Color.FromArgb(87, 118, 12),
                                                    Color.FromArgb(85, 13, 109),
                                                    Color.FromArgb(55, 73, 13),
                                                    Color.FromArgb(55, 73, 13),
                                                    Color.FromArgb(153, 209, 248),
                                                    Color.FromArgb(167, 71, 41),
                                                    Color.FromArgb(55, 73, 13),
                                                    Color.FromArgb(46, 7, 59),
                                                    Color.FromArgb(203, 208, 117),
                                                    Color.FromArgb(242, 138, 64),
                                                    Color.FromArgb(242, 138, 64),
                                                    Color.FromArgb(140, 45, 26),
                                                }.ToArray();

        /// <summary>
        /// Companion palette read at the same index as AvailableColor, supplying the secondary fill
        /// and the line-point color. It also holds 42 entries and is rebuilt on every access.
        /// </summary>
        public static Color[] AvailableColor2 => new List<Color>
                                                 {
                                                     Color.FromArgb(69, 114, 167),
                                                     Color.FromArgb(170, 70, 67),
                                                     Color.FromArgb(137, 165, 78),
                                                     Color.FromArgb(113, 88, 143),
                                                     Color.FromArgb(65, 152, 175),
                                                     Color.FromArgb(219, 132, 61),
                                                     Color.FromArgb(147, 169, 207),
                                                     Color.FromArgb(209, 147, 146),
                                                     Color.FromArgb(185, 205, 150),
                                                     Color.FromArgb(169, 155, 189),
                                                     Color.FromArgb(203, 244, 254),
                                                     Color.FromArgb(217, 113, 84),
                                                     Color.FromArgb(179, 223, 70),
                                                     Color.FromArgb(231, 178, 248),
                                                     Color.FromArgb(249, 242, 179),
                                                     Color.FromArgb(187, 187, 187),
                                                     Color.FromArgb(109, 206, 238),
                                                     Color.FromArgb(236, 107, 107),
                                                     Color.FromArgb(172, 198, 111),
                                                     Color.FromArgb(183, 145, 196),
                                                     Color.FromArgb(215, 207, 138),
                                                     Color.FromArgb(187, 187, 187),
                                                     Color.FromArgb(63, 136, 192),
                                                     Color.FromArgb(190, 56, 30),
                                                     Color.FromArgb(165, 177, 137),
                                                     Color.FromArgb(145, 114, 155),
                                                     Color.FromArgb(171, 170, 112),
                                                     Color.FromArgb(187, 187, 187),
                                                     Color.FromArgb(136, 221, 246),
                                                     Color.FromArgb(206, 72, 29),
                                                     Color.FromArgb(161, 176, 124),
                                                     Color.FromArgb(101, 75, 109),
                                                     Color.FromArgb(221, 234, 20),
                                                     Color.FromArgb(187, 187, 187),
                                                     Color.FromArgb(213, 247, 255),
                                                     Color.FromArgb(201, 129, 107),
                                                     Color.FromArgb(177, 200, 121),
                                                     Color.FromArgb(99, 75, 107),
                                                     Color.FromArgb(240, 225, 0),
                                                     Color.FromArgb(187, 187, 187),
                                                     Color.FromArgb(187, 187, 187),
                                                     Color.FromArgb(187, 187, 187),
                                                 }.ToArray();

        /// <summary>
        /// Only the names matter, because BuildExcelChart compares them as strings with the
        /// requested type. DailyTracking and Top5InterviewRC have their own layouts, while
        /// Top5Interviewers, Bottom5Interviewers and any unmatched type all fall through to the bar
        /// layout.
        /// </summary>
        private enum SupportedGraphType
        {
            DailyTracking,
            Top5InterviewRC,
            Top5Interviewers,
            Bottom5Interviewers,
        }

        /// <summary>
        /// Shortens text to at most _maxSize characters plus a three-character "..." suffix, and
        /// prefers to cut after a word break. The input is trimmed first, so it must not be null.
        /// Example: "Alpha Beta Gamma" at 10 has length 16 and its last space is at index 10, which
        /// is not below 10, so the search restarts backward from index 9, finds the space at 5 and
        /// returns "Alpha ...". Text with no space is cut hard, so "Interviewers" at 10 gives
        /// "Interviewe...".
        /// </summary>
        public static string LimitStringSize(string _input, int _maxSize)
        {
            // Text that already fits is returned trimmed and with no suffix, so a 10-character
            // string at size 10 comes back unchanged.
            if (_input.Trim().Length <= _maxSize)
            {
                return _input.Trim();
            }

            // The last space of the whole string is tried first. If it already lies inside the
            // limit, everything before it plus the space is kept, so "Hello Worldwide" at 10 gives
            // "Hello ...".
            var breakIndex = _input.Trim().LastIndexOf(" ");
            if (breakIndex != -1)
            {
                // found a space character let's use it
                if (breakIndex < _maxSize)
                {
                    return _input.Trim().Substring(0, breakIndex + 1) + "...";
                }

                // Otherwise the backward search starts at _maxSize - 1, so any break it finds
                // keeps a prefix no longer than _maxSize, counting the trailing space.
                breakIndex = _input.Trim().LastIndexOf(" ", _maxSize - 1);
                if (breakIndex != -1)
                {
                    return _input.Trim().Substring(0, breakIndex + 1) + "...";
                }
            }

            // Reached when the string has no space at all, or has none within the first _maxSize
            // characters, so the cut falls mid-word.
            return _input.Trim().Substring(0, _maxSize) + "...";
        }

        /// <summary>
        /// Raises each of red, green and blue by 32 when that channel is below 235 and keeps alpha,
        /// so a channel of 235 or more stays as it is. Example: (39, 64, 93) becomes (71, 96, 125).
        /// </summary>
        public static Color GetLighterColor(Color _inputColor)
        {
            var a = _inputColor.A;
            var r = _inputColor.R;
            var g = _inputColor.G;
            var b = _inputColor.B;

            if (r < 235) r += 32;
            if (g < 235) g += 32;
            if (b < 235) b += 32;

            return Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// Rebuilds the chart in place. The title and all series are cleared and the size is fixed
        /// at 650 by 250 pixels before anything else, so a reused chart shows nothing from an
        /// earlier call. When _data or its Matrix is null the method stops there and leaves an
        /// empty, untitled chart. ColumnName must hold at least as many entries as the Matrix has
        /// rows, and the pie layout also reads RowLegend by row, so it needs as many entries too.
        /// </summary>
        public static void BuildExcelChart(RadChart GraphRadChart, string _type, ReportGraphGrid _data)
        {
            GraphRadChart.ChartTitle.TextBlock.Text = "";
            GraphRadChart.Series.Clear();

            GraphRadChart.Appearance.Shadow.Color = Color.Empty;
            GraphRadChart.Width = System.Web.UI.WebControls.Unit.Pixel(650);
            GraphRadChart.Height = System.Web.UI.WebControls.Unit.Pixel(250);

            if (_data != null && _data.Matrix != null)
            {
                // iHeight counts series (Matrix rows) and iWidth counts values per series. The bar
                // and pie layouts read only column 0.
                var iHeight = _data.Matrix.GetLength(0);
                var iWidth = _data.Matrix.GetLength(1);

                // The title comes from translating the type string; _data.Name is not read here.
                GraphRadChart.ChartTitle.TextBlock.Text = Manager.Translate(_type);
                GraphRadChart.BorderStyle = System.Web.UI.WebControls.BorderStyle.None;
                GraphRadChart.BorderColor = Color.Transparent;

                GraphRadChart.Chart.Appearance.Border.Color = Color.Transparent;
                GraphRadChart.Chart.Appearance.FillStyle.MainColor = Color.White;
                GraphRadChart.Chart.Appearance.FillStyle.SecondColor = Color.Aqua;
                GraphRadChart.PlotArea.Appearance.FillStyle.MainColor = Color.White;
                GraphRadChart.PlotArea.Appearance.FillStyle.SecondColor = Color.Gray;
                GraphRadChart.PlotArea.Appearance.Border.Color = Color.Transparent;
                GraphRadChart.PlotArea.XAxis.Appearance.ValueFormat = ChartValueFormat.Number;
                GraphRadChart.PlotArea.XAxis.Clear();
                GraphRadChart.PlotArea.XAxis.AutoScale = false;

                GraphRadChart.PlotArea.XAxis.Appearance.MajorTick.Color = Color.Black;
                GraphRadChart.PlotArea.XAxis.LayoutMode = ChartAxisLayoutMode.Between;
                GraphRadChart.PlotArea.XAxis.Appearance.MajorTick.Visible = false;
                GraphRadChart.PlotArea.XAxis.Appearance.TextAppearance.TextProperties.Color = Color.Black;
                GraphRadChart.PlotArea.XAxis.Appearance.MajorGridLines.Color = Color.DimGray;

                // This assignment replaces the Between mode set a few lines earlier, so the axis
                // ends up in Inside layout.
                GraphRadChart.PlotArea.XAxis.LayoutMode = ChartAxisLayoutMode.Inside;
                GraphRadChart.PlotArea.XAxis.AutoShrink = true;

                GraphRadChart.PlotArea.YAxis.Appearance.PenStyle = DashStyle.Solid;
                GraphRadChart.PlotArea.YAxis.Appearance.TextAppearance.TextProperties.Color = Color.Black;
                GraphRadChart.PlotArea.YAxis.Appearance.MajorTick.Visible = false;
                GraphRadChart.PlotArea.YAxis.Appearance.MajorGridLines.Color = Color.DimGray;
                GraphRadChart.PlotArea.YAxis.Appearance.MinorGridLines.Color = Color.Transparent;

                GraphRadChart.PlotArea.YAxis.AxisMode = ChartYAxisMode.Extended;

                GraphRadChart.PlotArea.YAxis.AxisLabel.TextBlock.Appearance.TextProperties.Color = Color.Black;
                GraphRadChart.ChartTitle.TextBlock.Appearance.TextProperties.Color = Color.Black;
                GraphRadChart.ChartTitle.Appearance.FillStyle.MainColor = Color.Transparent;
                GraphRadChart.ChartTitle.Appearance.Border.Color = Color.Transparent;
                GraphRadChart.ChartTitle.TextBlock.Appearance.TextProperties.Font = new Font(FontFamily.GenericSansSerif, 10.0f, FontStyle.Bold);

                GraphRadChart.SeriesOrientation = ChartSeriesOrientation.Horizontal;
                GraphRadChart.Legend.Visible = true;
                GraphRadChart.Legend.Appearance.Position.AlignedPosition = AlignedPositions.Bottom;
                GraphRadChart.Legend.Appearance.Location = LabelLocation.InsidePlotArea;
                GraphRadChart.Legend.Appearance.ItemTextAppearance.AutoTextWrap = AutoTextWrap.False;

                // Bar is the default and the final branch keeps it; the first two branches switch
                // it to Line or Pie.
                ChartSeriesType _seriesType = ChartSeriesType.Bar;
                // The match ignores case, so "dailytracking" also selects the line layout.
                if (string.Compare(_type, SupportedGraphType.DailyTracking.ToString(), true) == 0)
                {
                    // Adds one x-axis category per RowLegend entry, cut to 10 characters. The
                    // number of points per series comes from the Matrix width instead, so the two
                    // are expected to agree.
                    for (int i = 0; i < _data.RowLegend.Count; i++)
                    {
                        GraphRadChart.PlotArea.XAxis.AddItem(LimitStringSize(_data.RowLegend[i], 10));
                    }

                    _seriesType = ChartSeriesType.Line;
                    // Creates one line series per Matrix row. Colors cycle with i modulo the
                    // palette length, so with 42 entries row 42 reuses the colors of row 0.
                    for (int i = 0; i < iHeight; i++)
                    {
                        Color _color1 = AvailableColor[i % AvailableColor.Length];
                        Color _color2 = AvailableColor2[i % AvailableColor2.Length];
                        var series = GraphRadChart.CreateSeries(LimitStringSize(_data.ColumnName[i], 30), _color1, _color2, _seriesType);

                        series.Appearance.FillStyle.SecondColor = _color2;

                        for (int j = 0; j < iWidth; j++)
                        {
                            // Every point gets an empty label and the secondary palette color, and
                            // labels are switched off below, so the values appear only as the
                            // line.
                            series.AddItem(_data.Matrix[i, j], "", _color2);
                        }

                        series.Appearance.ShowLabels = false;
                        GraphRadChart.IntelligentLabelsEnabled = true;

                        series.Appearance.PointMark.Dimensions.Height = 5;
                        series.Appearance.LineSeriesAppearance.Width = 5;
                    }
                }
                else if (string.Compare(_type, SupportedGraphType.Top5InterviewRC.ToString(), true) == 0)
                {
                    // Picks one palette index per call from a new Random, so the pie series' own
                    // colors can differ between renders of the same data. The range is
                    // AvailableColor's length, which AvailableColor2 shares.
                    var _index = new Random().Next(0, AvailableColor.Length);

                    Color _color1 = AvailableColor[_index];
                    Color _color2 = AvailableColor2[_index];

                    _seriesType = ChartSeriesType.Pie;
                    // Creates a single pie series named after the type string; each Matrix row
                    // then adds one slice.
                    var series = GraphRadChart.CreateSeries(LimitStringSize(_type, 30), _color1, _color2, _seriesType);

                    for (int i = 0; i < iHeight; i++)
                    {
                        _color2 = AvailableColor2[i % AvailableColor2.Length];
                        Color _color3 = AvailableColor[i % AvailableColor.Length];

                        // The slice value is the row's first column and its label is the RowLegend
                        // entry. ColumnName gives the item name (cut to 30) and the full tooltip.
                        // Items[i] is the slice just added, because the new series starts empty.
                        series.AddItem(_data.Matrix[i, 0], _data.RowLegend[i]);
                        series.Items[i].Name = LimitStringSize(_data.ColumnName[i], 30);

                        series.Items[i].ActiveRegion.Tooltip = _data.ColumnName[i];
                        series.Items[i].Appearance.Border.Color = Color.FromArgb(150, 150, 150);
                        // Slice colors follow the row index modulo the palette length, overriding
                        // the random colors chosen for the series.
                        series.Items[i].Appearance.FillStyle.MainColor = _color3;
                        series.Items[i].Appearance.FillStyle.SecondColor = AvailableColor2[i % AvailableColor2.Length];

                        // Sets the same value on every pass, so the legend lists item labels
                        // rather than a single entry for the series.
                        series.Appearance.LegendDisplayMode = ChartSeriesLegendDisplayMode.ItemLabels;

                        // A single zero slice turns labels off for the whole series and nothing
                        // turns them back on, so labels show only when every row is non-zero.
                        // Non-zero slices are drawn pulled out from the center.
                        if (_data.Matrix[i, 0] == 0)
                        {
                            series.Appearance.ShowLabels = false;
                        }
                        else
                        {
                            series.Items[i].Appearance.Exploded = true;
                        }
                    }
                }
                else
                {
                    // The bar layout is used for every type other than the two above, and its axis
                    // labels are tilted 25 degrees.
                    GraphRadChart.PlotArea.XAxis.Appearance.LabelAppearance.RotationAngle = 25;

                    // Each row becomes its own series holding exactly one bar with the value
                    // Matrix[i, 0], so series and legend entries match rows one to one. Any
                    // further columns are ignored.
                    for (int i = 0; i < iHeight; i++)
                    {
                        Color _color1 = AvailableColor[i % AvailableColor.Length];
                        Color _color2 = AvailableColor2[i % AvailableColor2.Length];
                        var series = GraphRadChart.CreateSeries(LimitStringSize(_data.ColumnName[i], 30), _color1, _color2, _seriesType);

                        series.Appearance.ShowLabels = true;
                        series.Appearance.FillStyle.SecondColor = _color2;
                        series.AddItem(_data.Matrix[i, 0]);

                        // Items[0] is that single bar. It gets the same main and secondary colors
                        // as its series, plus a grey border.
                        series.Items[0].Appearance.Border.Color = Color.FromArgb(150, 150, 150);
                        series.Items[0].Appearance.FillStyle.MainColor = _color1;
                        series.Items[0].Appearance.FillStyle.SecondColor = _color2;

                        GraphRadChart.IntelligentLabelsEnabled = true;
                        // Value labels are shown on the bars and shifted by -20 on the Y position.
                        series.Appearance.LabelAppearance.Position.Y = -20;
                    }

                    // A single blank category is added after the loop so the bars share one
                    // unlabeled x-axis slot. The axis was cleared and auto-scale turned off
                    // earlier, and this branch adds no other items.
                    GraphRadChart.PlotArea.XAxis.AddItem(" ");
                }
            }
        }
    }
}
