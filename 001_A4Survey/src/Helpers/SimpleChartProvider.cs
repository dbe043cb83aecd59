/*
 * Turns each DataTable row into a value, a label and a colour, then paints the chosen layout from
 * those three lists onto a white bitmap of the requested size. Values are clamped at zero before
 * the total and maximum are taken, so every share, angle and bar length stays non-negative. A
 * 150-pixel left strip plus 10-pixel margins holds labels or legends, and the picture is saved as
 * PNG into the caller's stream.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using Evsano.BLL.Reporting;

namespace A4Survey.Helpers
{
    /// <summary>
    /// The chart provider the NPS analytics export hands its charts to (IChartProvider, which no file implements):
    /// draws a table's "Value" column, labelled by the label column and coloured by its "Color" column when present,
    /// as a PNG with System.Drawing. The chart kind is the code the export passes: 18 one bar split by each row's
    /// share, 1 horizontal bars, 7 and 10 vertical bars, any other a pie. Written from its callers.
    /// </summary>
    public class SimpleChartProvider : IChartProvider
    {
        public void OutputChartToMemoryStream(DataTable datasource, string labelField, int chartType, int height, int width, MemoryStream outImageStream)
        {
            var values = new List<double>();
            var labels = new List<string>();
            var colors = new List<Color>();
            foreach (DataRow row in datasource.Rows)
            {
                // The table must have a Value column and the labelField column; the value is
                // converted with the invariant culture, the label with the current one.
                values.Add(Math.Max(0, Convert.ToDouble(row["Value"], CultureInfo.InvariantCulture)));
                labels.Add(Convert.ToString(row[labelField], CultureInfo.CurrentCulture));
                var color = datasource.Columns.Contains("Color") ? Convert.ToString(row["Color"]) : null;
                // colors.Count is this row's index, so the fallback red is 60 + ((50 * index) %
                // 180): rows 0 to 4 get 60, 110, 160, 210 and 80. A non-empty Color text goes
                // through ColorTranslator.FromHtml instead.
                colors.Add(string.IsNullOrEmpty(color) ? Color.FromArgb(60 + 50 * colors.Count % 180, 120, 200) : ColorTranslator.FromHtml(color));
            }

            // width and height must be positive for the bitmap to be created; the bitmap, graphics
            // and font are disposed once the PNG is saved.
            using (var bitmap = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 9))
            {
                graphics.Clear(Color.White);
                double total = 0, max = 0;
                values.ForEach(v => { total += v; max = Math.Max(max, v); });
                const int labelWidth = 150, margin = 10;
                // For a 600 by 400 image the plot is 430 by 380 pixels and starts at x = 160.
                float plotWidth = width - labelWidth - 2 * margin, plotHeight = height - 2 * margin;

                for (int i = 0; i < values.Count; i++)
                {
                    using (var brush = new SolidBrush(colors[i]))
                    {
                        switch (chartType)
                        {
                            case 18:
                                // Each segment starts where the earlier ones end: with values 30
                                // and 70 at width 600, segment 0 spans 129 pixels from x 160 and
                                // segment 1 spans 301 pixels from x 289. The bar fills the top
                                // half, and the legend rows sit 16 pixels apart below it.
                                float left = labelWidth + margin;
                                for (int j = 0; j < i; j++)
                                    left += total > 0 ? (float)(values[j] / total * plotWidth) : 0;
                                float share = total > 0 ? (float)(values[i] / total * plotWidth) : 0;
                                graphics.FillRectangle(brush, left, margin, share, plotHeight / 2);
                                graphics.FillRectangle(brush, margin, margin + plotHeight / 2 + i * 16 + 4, 10, 10);
                                graphics.DrawString(labels[i] + " " + values[i], font, Brushes.Black, margin + 14, margin + plotHeight / 2 + i * 16);
                                break;
                            case 1:
                                // Rows split the plot height evenly and each bar takes 80% of its
                                // row; Math.Max keeps an empty table from dividing by zero.
                                float rowHeight = plotHeight / Math.Max(1, values.Count);
                                graphics.DrawString(labels[i], font, Brushes.Black, margin, margin + i * rowHeight);
                                graphics.FillRectangle(brush, labelWidth + margin, margin + i * rowHeight, max > 0 ? (float)(values[i] / max * plotWidth) : 0, rowHeight * 0.8f);
                                break;
                            case 7:
                            case 10:
                                // Columns span the full width, not only the plot area, and the
                                // bottom 20 pixels hold the labels, so bars scale to plotHeight -
                                // 20.
                                float columnWidth = (width - 2 * margin) / (float)Math.Max(1, values.Count);
                                float barHeight = max > 0 ? (float)(values[i] / max * (plotHeight - 20)) : 0;
                                graphics.FillRectangle(brush, margin + i * columnWidth, height - margin - 20 - barHeight, columnWidth * 0.8f, barHeight);
                                graphics.DrawString(labels[i], font, Brushes.Black, margin + i * columnWidth, height - margin - 18);
                                break;
                            default:
                                // Start angles add up the earlier sweeps in degrees, so slices
                                // follow row order; with a zero total no slice is drawn, though
                                // the legend still is.
                                float start = 0;
                                for (int j = 0; j < i; j++)
                                    start += total > 0 ? (float)(values[j] / total * 360) : 0;
                                float diameter = Math.Min(plotHeight, plotWidth);
                                if (total > 0)
                                    graphics.FillPie(brush, labelWidth + margin, margin, diameter, diameter, start, (float)(values[i] / total * 360));
                                graphics.FillRectangle(brush, margin, margin + i * 16 + 4, 10, 10);
                                graphics.DrawString(labels[i], font, Brushes.Black, margin + 14, margin + i * 16);
                                break;
                        }
                    }
                }
                // The PNG is written at the stream's current position, and the stream stays open
                // for the caller.
                bitmap.Save(outImageStream, ImageFormat.Png);
            }
        }
    }
}
