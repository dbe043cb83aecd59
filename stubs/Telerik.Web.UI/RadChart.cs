// Stand-in for the Telerik RadChart control (not served, paid). A chart renderer is not rebuilt:
// this keeps the series, labels and appearance settings the reporting code sets, and Save draws a
// plain bar picture of the series values with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;
using Telerik.Charting;
using Telerik.Charting.Styles;

namespace Telerik.Charting.Styles
{
    /// <summary>
    /// RadChart owns a title, a list of series, a plot area with two axes and a legend, each
    /// carrying its own ChartAppearance. CreateSeries adds a series with its two fill colors,
    /// AddItem appends value items to it, and Save puts the items of all series into one list
    /// before drawing them.
    /// </summary>
    public enum AutoTextWrap { Auto, True, False }
    public enum LabelLocation { OutsidePlotArea, InsidePlotArea }
    public enum AlignedPositions { None, Top, Bottom, Left, Right, Center, TopLeft, TopRight, BottomLeft, BottomRight, InsideCenter }

    public class ChartBorder { public Color Color { get; set; } }
    public class FillStyle { public Color MainColor { get; set; } public Color SecondColor { get; set; } }
    public class ChartShadow { public Color Color { get; set; } public int Distance { get; set; } }
    public class ChartCorners { public int RoundSize { get; set; } }
    public class TextProperties { public Color Color { get; set; } public Font Font { get; set; } }
    public class ChartPosition { public AlignedPositions AlignedPosition { get; set; } public float X { get; set; } public float Y { get; set; } }
    public class ChartTick { public Color Color { get; set; } public bool Visible { get; set; } = true; }
    public class ChartPaddings { public float Top { get; set; } public float Bottom { get; set; } public float Left { get; set; } public float Right { get; set; } }
    public class ChartDimensions { public float Height { get; set; } public float Width { get; set; } public ChartPaddings Paddings { get; } = new ChartPaddings(); }
    public enum DefaultFigures { Circle, Rectangle, Diamond, Triangle, Cross, Star }
    public class PointMark { public ChartDimensions Dimensions { get; } = new ChartDimensions(); public ChartBorder Border { get; } = new ChartBorder(); public string Figure { get; set; } }
    public class LineSeriesAppearance { public float Width { get; set; } }

    /// <summary>
    /// The appearance settings of any chart element; each element uses the part it needs.
    /// </summary>
    public class ChartAppearance
    {
        private ChartAppearance itemText, label, text;

        public ChartBorder Border { get; } = new ChartBorder();
        public FillStyle FillStyle { get; } = new FillStyle();
        public ChartShadow Shadow { get; } = new ChartShadow();
        public ChartCorners Corners { get; } = new ChartCorners();
        public TextProperties TextProperties { get; } = new TextProperties();
        public ChartPosition Position { get; } = new ChartPosition();
        public ChartTick MajorTick { get; } = new ChartTick();
        public ChartTick MajorGridLines { get; } = new ChartTick();
        public ChartTick MinorGridLines { get; } = new ChartTick();
        public PointMark PointMark { get; } = new PointMark();
        public LineSeriesAppearance LineSeriesAppearance { get; } = new LineSeriesAppearance();
        public ChartAppearance ItemTextAppearance { get { return itemText ?? (itemText = new ChartAppearance()); } }
        public ChartAppearance LabelAppearance { get { return label ?? (label = new ChartAppearance()); } }
        public ChartAppearance TextAppearance { get { return text ?? (text = new ChartAppearance()); } }
        public AutoTextWrap AutoTextWrap { get; set; }
        public LabelLocation Location { get; set; }
        public ChartValueFormat ValueFormat { get; set; }
        public DashStyle PenStyle { get; set; }
        public ChartSeriesLegendDisplayMode LegendDisplayMode { get; set; }
        public float RotationAngle { get; set; }
        public bool ShowLabels { get; set; } = true;
        public bool Exploded { get; set; }
        public bool ShowLabelConnectors { get; set; }
        public ChartDimensions Dimensions { get; } = new ChartDimensions();
    }
}

namespace Telerik.Charting
{
    public enum ChartSeriesType { Bar, Line, Pie, Area, Point, StackedBar, Bubble, Spline, StackedArea, StackedArea100, StackedBar100 }
    public enum ChartValueFormat { Auto, Number, Numeric, Percent, Currency, ShortDate, ShortTime }
    public enum ChartAxisLayoutMode { Normal, Between, Inside }
    public enum ChartYAxisMode { Normal, Extended }
    public enum ChartSeriesOrientation { Vertical, Horizontal }
    public enum ChartSeriesLegendDisplayMode { SeriesName, ItemLabels, Nothing }

    public class TextBlock
    {
        public string Text { get; set; }
        public ChartAppearance Appearance { get; } = new ChartAppearance();
    }

    public class ChartTitle
    {
        public TextBlock TextBlock { get; } = new TextBlock();
        public ChartAppearance Appearance { get; } = new ChartAppearance();
    }

    public class ActiveRegion
    {
        public string Tooltip { get; set; }
        public string Url { get; set; }
    }

    public class ChartSeriesItem
    {
        public string Name { get; set; }
        public double YValue { get; set; }
        public ActiveRegion ActiveRegion { get; } = new ActiveRegion();
        public ChartAppearance Appearance { get; } = new ChartAppearance();
    }

    public class ChartSeries
    {
        public string Name { get; set; }
        public ChartSeriesType Type { get; set; }
        public List<ChartSeriesItem> Items { get; } = new List<ChartSeriesItem>();
        public ChartAppearance Appearance { get; } = new ChartAppearance();

        public void AddItem(double _value)
        {
            AddItem(_value, "");
        }

        public void AddItem(double _value, string _label)
        {
            Items.Add(new ChartSeriesItem { YValue = _value, Name = _label });
        }

        public void AddItem(double _value, string _label, Color _color)
        {
            AddItem(_value, _label);
            Items[Items.Count - 1].Appearance.FillStyle.MainColor = _color;
        }
    }

    public class ChartAxis
    {
        public List<string> Items { get; } = new List<string>();
        public ChartAppearance Appearance { get; } = new ChartAppearance();
        public ChartTitle AxisLabel { get; } = new ChartTitle();
        public bool AutoScale { get; set; } = true;
        public bool AutoShrink { get; set; }
        public ChartAxisLayoutMode LayoutMode { get; set; }
        public ChartYAxisMode AxisMode { get; set; }

        public void AddItem(string _label)
        {
            Items.Add(_label);
        }

        public void Clear()
        {
            Items.Clear();
        }
    }

    public class ChartPlotArea
    {
        public ChartAxis XAxis { get; } = new ChartAxis();
        public ChartAxis YAxis { get; } = new ChartAxis();
        public ChartAppearance Appearance { get; } = new ChartAppearance();
    }

    public class ChartLegend
    {
        public bool Visible { get; set; } = true;
        public ChartAppearance Appearance { get; } = new ChartAppearance();
    }

    public class ChartArea
    {
        public ChartAppearance Appearance { get; } = new ChartAppearance();
    }
}

namespace Telerik.Web.UI
{
    public class RadChart : WebControl
    {
        public ChartTitle ChartTitle { get; } = new ChartTitle();
        public List<ChartSeries> Series { get; } = new List<ChartSeries>();
        public ChartArea Chart { get; } = new ChartArea();
        public ChartPlotArea PlotArea { get; } = new ChartPlotArea();
        public ChartLegend Legend { get; } = new ChartLegend();
        public ChartAppearance Appearance { get; } = new ChartAppearance();
        public bool IntelligentLabelsEnabled { get; set; }
        public ChartSeriesOrientation SeriesOrientation { get; set; }
        public string Skin { get; set; }

        public ChartSeries CreateSeries(string _name, Color _mainColor, Color _secondColor, ChartSeriesType _type)
        {
            ChartSeries series = new ChartSeries { Name = _name, Type = _type };
            series.Appearance.FillStyle.MainColor = _mainColor;
            series.Appearance.FillStyle.SecondColor = _secondColor;
            Series.Add(series);
            return series;
        }

        public void Save(string _fileName, ImageFormat _format)
        {
            using (FileStream stream = File.Create(_fileName))
            {
                Save(stream, _format);
            }
        }

        public void Save(Stream _stream, ImageFormat _format)
        {
            int width = Width.IsEmpty ? 400 : (int)Width.Value;
            int height = Height.IsEmpty ? 300 : (int)Height.Value;
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                // Every item of every series is drawn as a SteelBlue bar scaled to the largest
                // value. Series type and colors, titles, axis labels and the legend are ignored,
                // unlike Telerik's RadChart, which draws each series by its type and appearance
                // settings.
                List<ChartSeriesItem> items = Series.SelectMany(s => s.Items).ToList();
                double max = items.Count == 0 ? 0 : items.Max(i => i.YValue);
                if (max > 0)
                {
                    float barWidth = (float)width / items.Count;
                    for (int i = 0; i < items.Count; i++)
                    {
                        float barHeight = (float)(items[i].YValue / max * (height - 20));
                        using (Brush brush = new SolidBrush(Color.SteelBlue))
                        {
                            graphics.FillRectangle(brush, i * barWidth + 2, height - barHeight, Math.Max(barWidth - 4, 1), barHeight);
                        }
                    }
                }
                bitmap.Save(_stream, _format);
            }
        }
    }
}
