/*
 * Holds three navigation flags (loop, hide back arrow and auto-advance), each paired with its
 * label. The only constructor takes all six, so the model has no parameterless form.
 */
namespace A4Survey.Areas.Survey.Models
{
    public class NavigationModel
    {
        /// <summary>
        /// Flags and labels are stored as given, and the label arguments follow the same order as
        /// the flags.
        /// </summary>
        public NavigationModel(bool loopVariable, bool hideVariableBackArrow, bool autoAdvanceVariable, string loopVariableLabel, string hideVariableBackArrowLabel, string autoAdvanceVariableLabel)
        {
            LoopVariable = loopVariable;
            HideVariableBackArrow = hideVariableBackArrow;
            AutoAdvanceVariable = autoAdvanceVariable;
            LoopVariableLabel = loopVariableLabel;
            HideVariableBackArrowLabel = hideVariableBackArrowLabel;
            AutoAdvanceVariableLabel = autoAdvanceVariableLabel;
        }
        
        public bool LoopVariable { get; set; }
        public bool HideVariableBackArrow { get; set; }
        public bool AutoAdvanceVariable { get; set; }
        public string LoopVariableLabel { get; set; }
        public string HideVariableBackArrowLabel { get; set; }
        public string AutoAdvanceVariableLabel { get; set; }
    }
}
