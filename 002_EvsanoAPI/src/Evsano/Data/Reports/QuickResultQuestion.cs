/*
 * Holds per-section display settings for a quick-results report. Each class has a name, an open
 * flag, a chart type and a pager size, and answers IsSectionOpened for the report.
 * QuickResultQuestion adds toggles for summary statistics, choice codes, merged charts and
 * grouping. The parameterless constructors leave every property at its type default, so PagerSize
 * is 0 there instead of the 10 or 20 set by the named constructors.
 */
namespace Evsano.Data.Reports {
    public class QuickResultQuestion : IReportSectionData {

        public QuickResultQuestion() {
            // Default constructor
        }

        /// <summary>
        /// Named defaults: all summary statistics and graph percentages shown, full title and
        /// choice codes hidden, no chart, grouped by columns, 10 rows per page.
        /// </summary>
        public QuickResultQuestion(string questionName, bool opened = false) {

            this.Name = questionName;
            this.Opened = opened;

            this.ShowFullTitle = false;
            this.SummaryOpened = true;
            this.OptionsOpened = false;
            this.ShowMean = true;
            this.ShowVariance = true;
            this.ShowStdDev = true;
            this.ShowMinValue = true;
            this.ShowMaxValue = true;
            this.ShowGraphPercentages = true;
            this.MergedCharts = false;
            this.Chart = ChartType.None;
            this.GroupBy = GroupType.Columns;
            this.PagerSize = 10;
            this.ShowChoiceCodes = false;
        }

        public string Name { get; set; }

        public bool Opened { get; set; }

        public bool ShowFullTitle { get; set; }

        public bool SummaryOpened { get; set; }

        public bool OptionsOpened { get; set; }

        public bool ShowMean { get; set; }

        public bool ShowVariance { get; set; }

        public bool ShowStdDev { get; set; }

        public bool ShowMinValue { get; set; }

        public bool ShowMaxValue { get; set; }

        public bool ShowGraphPercentages { get; set; }

        public bool ShowChoiceCodes { get; set; }

        public bool MergedCharts { get; set; }

        public ChartType Chart { get; set; }

        public GroupType GroupBy { get; set; }

        public int PagerSize { get; set; }


        public bool IsSectionOpened() {
            // A question counts as open only when both flags are set. SummaryOpened starts true,
            // so by default this follows Opened.
            return Opened && SummaryOpened;
        }

    }

    public class QuickResultQuestionSection : IReportSectionData {

        public QuickResultQuestionSection() {

        }

        /// <summary>
        /// A question section starts closed, with no chart and 10 rows per page.
        /// </summary>
        public QuickResultQuestionSection(string name) {
            this.Name = name;

            this.Opened = false;
            this.Chart = ChartType.None;
            this.PagerSize = 10;

        }

        public string Name { get; set; }

        public bool Opened { get; set; }

        public ChartType Chart {get; set; }

        public int PagerSize { get; set; }

        public bool IsSectionOpened() {
            return this.Opened;
        }
    }

    public class SurveyStatusSection : IReportSectionData {

        public SurveyStatusSection() {

        }

        /// <summary>
        /// A survey status section starts open, with no chart and 20 rows per page.
        /// </summary>
        public SurveyStatusSection(string name) {
            this.Name = name;
            this.Chart = ChartType.None;
            this.Opened = true;
            this.PagerSize = 20;

        }

        public string Name { get; set; }

        public ChartType Chart { get; set; }

        public bool Opened { get; set; }

        public int PagerSize { get; set; }

        public bool IsSectionOpened() {
            return this.Opened;
        }


    }
}
