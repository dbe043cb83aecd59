namespace LongTablesEx.Helpers
{
    /// <summary>One rule of the grid's search filter (jqGrid "filters" JSON): column, operator and value.</summary>
    public class Rules
    {
        public string field { get; set; }
        public string op { get; set; }
        public string data { get; set; }
    }
}
