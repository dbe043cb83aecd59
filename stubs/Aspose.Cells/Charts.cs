// Stand-in for Aspose.Cells (paid licence, not to be used): the chart members the code calls. ClosedXML
// writes no charts, so this is a plain stand-in: a chart keeps what is set on it (type, place, series
// and their ranges, labels, legend, areas and axes) and is not written into the saved workbook.
using System.Collections.Generic;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Charts
{
    public enum ChartType
    {
        Pie,
        Column,
        Bar,
        Line,
        Doughnut
    }

    public enum ChartLineFormattingType
    {
        Automatic,
        None
    }

    public enum LabelPositionType
    {
        Center,
        OutsideEnd
    }

    public enum LegendPositionType
    {
        Bottom,
        NotDocked
    }

    public enum TickMarkType
    {
        Outside,
        None
    }

    /// <summary>The charts of a sheet.</summary>
    public class ChartCollection
    {
        private readonly List<Chart> charts = new List<Chart>();

        /// <summary>Adds a chart over the given cells (zero-based); gives its index.</summary>
        public int Add(ChartType type, int upperLeftRow, int upperLeftColumn, int lowerRightRow, int lowerRightColumn)
        {
            charts.Add(new Chart(type, upperLeftRow, upperLeftColumn, lowerRightRow, lowerRightColumn));
            return charts.Count - 1;
        }

        public Chart this[int index]
        {
            get { return charts[index]; }
        }

        public int Count
        {
            get { return charts.Count; }
        }
    }

    public class Chart
    {
        internal Chart(ChartType type, int upperLeftRow, int upperLeftColumn, int lowerRightRow, int lowerRightColumn)
        {
            Type = type;
            UpperLeftRow = upperLeftRow;
            UpperLeftColumn = upperLeftColumn;
            LowerRightRow = lowerRightRow;
            LowerRightColumn = lowerRightColumn;
        }

        public ChartType Type { get; private set; }

        public int UpperLeftRow { get; private set; }

        public int UpperLeftColumn { get; private set; }

        public int LowerRightRow { get; private set; }

        public int LowerRightColumn { get; private set; }

        public SeriesCollection NSeries { get; } = new SeriesCollection();

        public bool ShowLegend { get; set; }

        public Legend Legend { get; } = new Legend();

        public ChartFrame ChartArea { get; } = new ChartFrame();

        public ChartFrame PlotArea { get; } = new ChartFrame();

        public Axis CategoryAxis { get; } = new Axis();

        public Axis ValueAxis { get; } = new Axis();
    }

    /// <summary>The series of a chart and the cells of its categories (a formula such as Sheet!$A$2:$A$5).</summary>
    public class SeriesCollection
    {
        private readonly List<Series> series = new List<Series>();

        /// <summary>Adds a series of the values in the given cells; gives its index.</summary>
        public int Add(string area, bool isVertical)
        {
            series.Add(new Series { Values = area, IsVertical = isVertical });
            return series.Count - 1;
        }

        public Series this[int index]
        {
            get { return series[index]; }
        }

        public int Count
        {
            get { return series.Count; }
        }

        public string CategoryData { get; set; }
    }

    public class Series
    {
        public string Values { get; internal set; }

        public bool IsVertical { get; internal set; }

        public string Name { get; set; }

        public bool IsColorVaried { get; set; }

        public Line Border { get; } = new Line();

        public DataLabels DataLabels { get; } = new DataLabels();

        public int FirstSliceAngle { get; set; }

        public int DoughnutHoleSize { get; set; }
    }

    public class DataLabels
    {
        public Font Font { get; } = new Font();

        public LabelPositionType Position { get; set; }

        public bool ShowPercentage { get; set; }

        public bool ShowValue { get; set; }
    }

    public class Legend
    {
        public LegendPositionType Position { get; set; }
    }

    /// <summary>The chart area or the plot area: its fill and border.</summary>
    public class ChartFrame
    {
        public Area Area { get; } = new Area();

        public Line Border { get; } = new Line();
    }

    public class Axis
    {
        public Line AxisLine { get; } = new Line();

        public Line MajorGridLines { get; } = new Line();

        public TickMarkType MajorTickMark { get; set; }
    }
}
