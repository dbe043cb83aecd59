namespace A4Survey.Models
{
    /// <summary>
    /// The run history page of a survey's export task (written from Home SharedController.TaskHistory, whose grid
    /// GetTaskHistory fills for the task): the task and its name.
    /// </summary>
    public class TaskHistoryModel
    {
        public TaskHistoryModel(int extractionId, string name)
        {
            ExtractionId = extractionId;
            Name = name;
        }

        public int ExtractionId { get; set; }
        public string Name { get; set; }
    }
}
