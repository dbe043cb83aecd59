/*
 * Applies a lookup-table merge to respondent data. ExecuteTask reads a column-to-field map from
 * the JSON in config.Fields, strips CR/LF sequences from keys and values, and adds an InternalId
 * entry. For each lookup-table variable, run in parallel, it updates the matching respondent field
 * in the variable's survey for the merged ids. A failure on one variable sets the observer to
 * Failed but the loop continues, and completion is reported after the loop.
 */
using Evsano.API.DTO.LookupTable;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Newtonsoft.Json;
using Torrira.Diagnostic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TaskStatus = Evsano.API.Enums.TaskStatus;

namespace Torrira.Task.Business.LookupTable
{
    public class MergeLookupTableNames : Task
    {
        private readonly LookupTableNamesMergeDTO config;

        public MergeLookupTableNames(int clientId, int taskId, int projectId, string taskName, LookupTableNamesMergeDTO config, TaskObserver observer)
            : base(clientId, taskId, projectId, taskName, observer)
        {
            this.config = config;
        }

        protected override void ExecuteTask()
        {
            ReportTaskAsStarting();
            var fields = new Dictionary<string, string>();
            // Keys are column names and values are the field names passed on as fieldType.
            var variableMap = JsonConvert.DeserializeObject<Dictionary<string, string>>(config.Fields);

            foreach (var item in variableMap)
            {
                var key = InputSanitizer.RemoveCRLFSequences(item.Key);
                var value = InputSanitizer.RemoveCRLFSequences(item.Value);
                // Indexer assignment means two keys that become equal after stripping leave the
                // later value.
                fields[key] = value;
            }
            // Add throws ArgumentException when the JSON already had an "InternalId" key. No catch
            // surrounds this line, so the task stops before any update.
            fields.Add("InternalId", config.InternalId.ToString());
            var variables = Evsano.Data.DataContext.Current.LookupTables.GetLookupTableVariablesForMerge(config.TableId);

            ParallelOptions opt = new ParallelOptions();
            // Concurrency is capped by the MaxConcurrentTasks setting, defaulting to 4 when it is
            // not configured.
            opt.MaxDegreeOfParallelism = ConfigManager.ApplicationConfig.GetInt("MaxConcurrentTasks", 4);
            Parallel.ForEach(variables, opt, (item) =>
            {
                try
                {
                    // A variable whose column is missing from the map throws here, and the catch
                    // below handles that one variable only.
                    if (!fields.TryGetValue(item.ColumnName, out string fieldType))
                    {
                        throw new InvalidDataException($"{item.ColumnName} can not be found. Variable might have been changed.");
                    }

                    // First throws InvalidOperationException when the same question has no
                    // InternalId variable; that is caught the same way.
                    var internalIdVariable = variables.First(x => x.QuestionId == item.QuestionId && x.ColumnName == "InternalId");
                    var updatedRecords = DataContext.Current.Respondent[item.SurveyId]
                        .UpdateRespondentFieldForLookupTableMerge(item.VariableId, this.config.MergeIds, internalIdVariable.VariableName, fieldType, this.config.InternalId);
                    this.observer.Status = TaskStatus.InProgress;
                    // Several threads write the observer, so the message left behind is whichever
                    // item finished last.
                    this.observer.Message = $"Updated: {updatedRecords} item for {fieldType}";
                }
                catch (Exception ex)
                {
                    this.observer.Status = TaskStatus.Failed;
                    this.observer.Message = ex.Message;
                    Logger.Error(ex);
                }
            });

            // Sets Completed after the loop whatever the item outcomes, replacing any Failed
            // status set inside it.
            ReportTaskAsCompleted();
        }

        private void ReportTaskAsStarting()
        {
            this.observer.Message = string.Empty;
            this.observer.Status = TaskStatus.InProgress;
            this.observer.Progress = 0;
        }

        private void ReportTaskAsCompleted()
        {
            this.observer.Progress = 100;
            this.observer.Status = TaskStatus.Completed;
            DataContext.SystemTask.UpdateTaskProgress(Id, this.ClientId, 100, "");
        }
    }
}
