/*
 * Defines the chart model: ChartData holds a ChartType, two ChartAxis objects and the ChartSerie
 * list, each series holds ChartSerieData points, and Newtonsoft attributes set the JSON names of
 * some members; ExcelSeries separately holds an area, a name and an orientation flag.
 */
using Evsano.API.Charting;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Evsano.API.Charting
{   
    public class ExcelSeries
    {
        public bool IsVertical { get; set; } = true;
        /// <summary>
        /// The only constructor requires the area, and IsVertical starts true until it is set.
        /// </summary>
        public ExcelSeries(string area)
        {
            this.Area = area;
        }

        public string Area { get; set; }

        public string Name { get; set; }
    }

    public class ChartAxis
    {
        /// <summary>
        /// Written to JSON under the lowercase names "categories" and "title".
        /// </summary>
        [JsonProperty("categories")] public IEnumerable<string> Categories { get; set; }

        [JsonProperty("title")] public ChartTitleLabel Title { get; set; }
    }

    public class ChartData
    {
        public IEnumerable<ChartSerie> Series { get; set; }

        public ChartType Type { get; set; }

        public ChartAxis XAxis { get; set; }

        public ChartAxis YAxis { get; set; }
    }


    public enum ChartTitleTextAlign
    {
        /// <summary>
        /// Explicit numbers fix each alignment's integer value regardless of member order.
        /// </summary>
        Middle = 0,
        Low = 1,
        High = 2,
    }

    public class ChartTitleLabel
    {
        public string Text { get; set; }

        public ChartTitleTextAlign Align { get; set; }
    }

    public enum ChartType : byte
    {
        None,

        Pie,

        Column,

        Bar,

        Line,

        Doughnut,

        // Charts the portal's NPS export draws through its chart provider with no kind above (new values): bars
        // standing up (the provider's own kind, apart from Column) and one bar split by share.
        VerticalBarChart,

        HorizontalStackedBarChart
    }

    public class ChartSerie
    {
        public string Name { get; set; }

        [DefaultValue(ChartType.None)]
        public ChartType Type { get; set; }

        public IEnumerable<ChartSerieData> Data { get; set; }
    }

    public class ChartSerieData
    {
        [DefaultValue("")]
        public string Name { get; set; }

        /// <summary>
        /// DefaultValue(-1) does not initialize the property, so a new point holds 0 until it is
        /// set; Json.NET consults the -1 only under a DefaultValueHandling setting, and it writes
        /// the value as "y".
        /// </summary>
        [JsonProperty("y")]
        [DefaultValue(-1)]
        public double Value { get; set; }

        [JsonProperty("sliced")]
        [DefaultValue(false)]
        public bool Selected { get; set; }
    }
}
