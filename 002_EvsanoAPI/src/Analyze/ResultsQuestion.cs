/*
 * Describes one question in a results view: its identity, texts, variables, columns and net
 * promoter score, plus helpers a view can call to lay variables out by column and to emit variable
 * ids as JSON arrays. Variables grouped by ColumnId drive the column count, the grouped columns
 * and each group's id list, while Columns supplies the heading text for a group's key.
 */
using Evsano.API.DTO;
using Evsano.Model.SAT.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API.Analyze
{
    public class ResultsQuestion
    {
        public int Id { get; set; }

        public QuestionTypes Type { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }

        public int Position { get; set; }

        [DataTableSearchable]
        public string Text { get; set; }

        public IEnumerable<ResultsVariable> Variables { get; set; }

        public ResultsQuestionConfig Config { get; set; }

        public bool IsMultipleVariables
        {
            get
            {
                // Enumerates Variables on each read; more than one variable makes the question
                // multi-variable.
                return this.Variables.Count() > 1;
            }
        }

        public int NetPromoterScore { get; set; }

        public IEnumerable<ResultsQuestionColumn> Columns { get; set; }

        [JsonIgnore]
        private IGrouping<int?,ResultsVariable>[] columnGroupedVariables = null;

        [JsonIgnore]
        public IGrouping<int?, ResultsVariable>[] GroupedVariables 
        {
            get
            {
                // Grouping runs once, so later changes to Variables are not reflected. Variables
                // without a column share one group with a null key, and groups follow the order in
                // which each ColumnId first appears.
                if(this.columnGroupedVariables == null)
                {
                    this.columnGroupedVariables = this.Variables.GroupBy(variable => variable.ColumnId).ToArray();
                }

                return columnGroupedVariables;
            }
        }

        public int GetColumnsCount()
        {
            return this.GroupedVariables.Count();
        }

        public IGrouping<int?, ResultsVariable>[] GetGroupedColumns()
        {
            return this.GroupedVariables;
        }

        public string GetColumnText(int? columnId)
        {
            string text = string.Empty;
            // A null column id, such as the key of the column-less group, gives an empty string.
            if(columnId.HasValue)
            {
                ResultsQuestionColumn column = this.Columns.FirstOrDefault(col => col.Id == columnId.Value);
                text = column.Text;
            }

            return text;
        }

        public string GetVariablesIds()
        {
            // Returns the ids as a JSON array string, for example "[3,4]".
            return JsonConvert.SerializeObject(this.Variables.Select(variable => variable.Id).ToArray());
        }

        public object GetColumnVariablesIds(IEnumerable<ResultsVariable> grouping)
        {
            return JsonConvert.SerializeObject(grouping.Select(variable => variable.Id).ToArray());
        }
    }
}
