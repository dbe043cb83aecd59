namespace A4Survey.Results
{
    /// <summary>
    /// The JSON answer of an action that went through, with the message the page shows: the { success, displayMessage }
    /// object that other actions return through JsonNetActionResult. Written from its callers.
    /// </summary>
    public class JsonNetSuccessActionResult : JsonNetActionResult
    {
        public JsonNetSuccessActionResult(string displayMessage)
            : base(new { success = true, displayMessage })
        {
        }
    }
}
