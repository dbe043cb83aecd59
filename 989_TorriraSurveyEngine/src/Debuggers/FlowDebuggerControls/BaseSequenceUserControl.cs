/*
 * Base class for flow debugger item controls, holding the respondent session and the sequence
 * element that each derived control renders.
 */
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using System.Web.UI;

namespace Torrira.SurveyEngine.Debuggers.FlowDebuggerControls
{
    public class BaseSequenceUserControl : UserControl
    {
        public IRespondentSession CurrentSession { get; set; }
        public SequenceElement SequenceElement { get; set; }
    }
}
