/*
 * Holds whether a reset button is shown and its text; the parameterless constructor leaves the
 * flag false and the text null.
 */
namespace A4Survey.Areas.Survey.Models
{
    public class ResetButtonModel
    {
        public ResetButtonModel()
        {
        }

        public ResetButtonModel(bool displayResetButton, string resetButtonText)
        {
            DisplayResetButton = displayResetButton;
            ResetButtonText = resetButtonText;
        }

        public bool DisplayResetButton { get; set; }
        public string ResetButtonText { get; set; }
    }
}
