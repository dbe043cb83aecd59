/*
 * Carries display options for results, with a default chart type and per-variable overrides keyed
 * by variable id; the constructor starts with an empty override map, and both GetVariableChartType
 * and SetVariableChartType cope with the map having been set to null.
 */
using System.Collections.Generic;

namespace Evsano.API.Analyze
{
    public class ResultsOptions
    {
        public ResultsOptions()
        {
            this.VariableChartType = new Dictionary<int, Evsano.API.Charting.ChartType>();
        }

        public IDictionary<int, Evsano.API.Charting.ChartType> VariableChartType { get; set; }

        public string Language { get; set; }

        public Evsano.API.Charting.ChartType ChartType { get; set; }

        public bool HideMean { get; set; }

        public bool HideVariance { get; set; }

        public bool HideStandardDeviation { get; set; }

        public bool HideMinValue { get; set; }

        public bool HideMaxValue { get; set; }

        public bool ShowChoiceCodes { get; set; }

        public bool ShowDetailedAnswers { get; set; }
        public bool HideQuestionPanel { get; set; }

        public Evsano.API.Charting.ChartType GetVariableChartType(int variableId)
        {
            // A null map or a missing id both fall back to ChartType, so with only variable 12
            // overridden, variable 13 gets ChartType.
            if (this.VariableChartType == null)
            {
                return this.ChartType;
            }
            else if (this.VariableChartType.ContainsKey(variableId))
            {
                return this.VariableChartType[variableId];
            }

            return this.ChartType;
        }

        public void SetVariableChartType(int variableId, Charting.ChartType type)
        {
            // Recreates the map if it was nulled, then overwrites an existing entry or adds a new
            // one, so setting the same id twice keeps the last type.
            if (this.VariableChartType == null)
            {
                this.VariableChartType = new Dictionary<int, Charting.ChartType>();
            }

            if (this.VariableChartType.ContainsKey(variableId))
            {
                this.VariableChartType[variableId] = type;
            }
            else
            {
                this.VariableChartType.Add(variableId, type);
            }
        }
    }
}
