namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// Only carries whether the S2 style is in use.
    /// </summary>
    public class OpenEndSettingsEditorModel
    {
        public bool UseS2 { get; set; }

        public OpenEndSettingsEditorModel() { }
    }
}
