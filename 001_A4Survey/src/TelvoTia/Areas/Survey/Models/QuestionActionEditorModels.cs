using Evsano.API.Entities;
using Evsano.API.SAT;

namespace TelvoTia.Areas.Survey.Models
{
    // The action editor models that QuestionActionModel builds, one per action type, beside the ones of this
    // namespace (SetLoopRowActionModel, ComputeVariableActionModel ...). Written from QuestionActionModel, their only
    // caller: the editor views that would show them (Logic/_SetVariableValueEditor, _ExecuteSQLEditor,
    // _ParseTextVariableEditor, _CreatePanelistEditor, _MobileAudioRecordingEditor) are in no folder, and the two that
    // are (_ExecUrlEditor, _SetPanelistDataEditor) stay out of the portal, so no member of them is read.

    /// <summary>
    /// Set-variable-value settings of the question action editor.
    /// </summary>
    public class SetVariableValueModel
    {
        public SetVariableValueModel(IQuestionnaireContext context, IQuestionAction action, bool load = false)
        {
        }
    }

    /// <summary>
    /// Execute-SQL settings of the question action editor.
    /// </summary>
    public class ExecuteSQLModel
    {
        public ExecuteSQLModel(IQuestionnaireContext context, IQuestionAction action, bool load = false)
        {
        }
    }

    /// <summary>
    /// Call-a-URL settings of the question action editor.
    /// </summary>
    public class ExecUrlModel
    {
        public ExecUrlModel(IQuestionnaireContext context, IQuestionAction action, bool load = false)
        {
        }
    }

    /// <summary>
    /// Parse-text-variable settings of the question action editor.
    /// </summary>
    public class ParseTextVariableModel
    {
        public ParseTextVariableModel(IQuestionnaireContext context, IQuestionAction action, bool load = false)
        {
        }
    }

    /// <summary>
    /// Create-panelist settings of the question action editor.
    /// </summary>
    public class CreatePanelistActionModel
    {
        public CreatePanelistActionModel(IQuestionnaireContext context, IQuestionAction action, bool load = false)
        {
        }
    }

    /// <summary>
    /// Set-panelist-data settings of the question action editor.
    /// </summary>
    public class SetPanelistDataActionModel
    {
        public SetPanelistDataActionModel(IQuestionAction action, bool load = false)
        {
        }
    }

    /// <summary>
    /// Mobile audio recording settings of the question action editor.
    /// </summary>
    public class MobileAudioRecordingModel
    {
        public MobileAudioRecordingModel(IQuestionAction action, bool load = false)
        {
        }
    }
}
