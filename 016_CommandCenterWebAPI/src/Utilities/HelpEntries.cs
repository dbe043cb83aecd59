namespace CommandCenter.WebAPI.Utilities
{
    /// <summary>One custom type of the help page: its kind, name and values.</summary>
    public class CustomTypeValues
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string Values { get; set; }
    }

    /// <summary>One result code of the help page; HttpCategory is the row's style class (get, post...).</summary>
    public class HelpResultCode
    {
        public string Code { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }
        public string HttpCategory { get; set; }
    }
}
