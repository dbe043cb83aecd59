/*
 * Builds the editor view model for one question action. The constructor reads permission, license
 * and offline state. It then creates one sub-model per action type, passing a load flag that is
 * true only for the type that matches the action. That sub-model reads its settings from the
 * action's properties, and the others keep their defaults.
 */
using Evsano.API.Entities;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Newtonsoft.Json;
using Evsano.API.Enums;
using Evsano.Data;
using Resources;
using System.Linq;
using Evsano.API.Enums.Actions;
using A4Survey.StateManagement;

namespace TelvoTia.Areas.Survey.Models
{
    public class QuestionActionModel
    {
        /// <summary>
        /// The context supplies the questionnaire id for the permission and offline checks; the
        /// question only contributes its id.
        /// </summary>
        public QuestionActionModel(IQuestionnaireContext context, IQuestionAction action, IQuestion question, bool autoSave, bool newAction, bool isPostAnswer = true)
        {
            CanModify = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, context.QuestionnaireId, Context.Current.Session.User.Id);

            Action = action;

            QuestionId = question.Id;

            // Auto-save is switched off for users who lack modify permission, whatever the caller
            // asked for.
            AutoSave = autoSave && CanModify;

            NewAction = newAction;

            IsPostAnswer = isPostAnswer;
            
            // Kept as a property and also reused as the compute-variable sub-model's load flag.
            IsComputeVariable = action != null && action.Action.Equals(QuestionActionType.ComputeVariable);

            HasPanelAccess = DataContext.Current.License.HasFeature(FeatureType.Panel);
            
            IsOffline = DataContext.Current.Survey.IsOfflineSurvey(context.QuestionnaireId);
            
            ComputeVariableModel = new ComputeVariableActionModel(action, IsComputeVariable);

            // Each of these lines passes true only when the action's type matches, so at most one
            // sub-model loads values. For example, a SendEmail action loads SendEmailModel and
            // leaves the selection model at its [$ROW] default.
            SelectionModel = new SelectionActionModel(action, action.Action.Equals(QuestionActionType.Selection));

            SendEmailModel = new SendEmailActionModel(action, action.Action.Equals(QuestionActionType.SendEmail));

            SetLoopRowModel = new SetLoopRowActionModel(context, action, action.Action.Equals(QuestionActionType.SetLoopRow));

            SetVariableValueModel = new SetVariableValueModel(context, action, action.Action.Equals(QuestionActionType.SetVariableValue));

            ExecuteSQLModel = new ExecuteSQLModel(context, action, action.Action.Equals(QuestionActionType.ExecuteSQL));

            ExecUrlModel = new ExecUrlModel(context, action, action.Action.Equals(QuestionActionType.ExecUrl));
            
            ParseTextVariableModel = new ParseTextVariableModel(context, action, action.Action.Equals(QuestionActionType.ParseTextVariable));

            CreatePanelistDataModel = new CreatePanelistActionModel(context, action, action.Action.Equals(QuestionActionType.CreatePanelist));

            SetPanelistDataModel = new SetPanelistDataActionModel(action, action.Action.Equals(QuestionActionType.SetPanelistData));

            PanelistRewardModel = new PanelistRewardModel(action, action.Action.Equals(QuestionActionType.PanelistReward));

            MobileAudioRecoringModel = new MobileAudioRecordingModel(action, action.Action.Equals(QuestionActionType.MobileAudioRecording));
        }
        public IQuestionAction Action { get; set; }

        public int QuestionId { get; set; }

        public bool CanModify { get; set; }

        public bool AutoSave { get; set; }

        public bool NewAction { get; set; }

        public bool IsPostAnswer { get; set; }

        public bool IsComputeVariable { get; set; }

        public bool HasPanelAccess { get; set; }

        public bool IsOffline { get; set; }

        public ComputeVariableActionModel ComputeVariableModel { get; set; }

        public SelectionActionModel SelectionModel { get; set; }

        public SendEmailActionModel SendEmailModel { get; set; }

        public SetLoopRowActionModel SetLoopRowModel { get; set; }

        public SetVariableValueModel SetVariableValueModel { get; set; }
        
        public ExecuteSQLModel ExecuteSQLModel { get; set; }

        public ExecUrlModel ExecUrlModel { get; set; }
        
        public ParseTextVariableModel ParseTextVariableModel { get; set; }

        public CreatePanelistActionModel CreatePanelistDataModel { get; set; }

        public SetPanelistDataActionModel SetPanelistDataModel { get; set; }

        public PanelistRewardModel PanelistRewardModel { get; set; }

        public MobileAudioRecordingModel MobileAudioRecoringModel { get; set; }
    }

    /// <summary>
    /// Holds a compute-variable action's variable name, value and value type, read from the action
    /// only when load is true.
    /// </summary>
    public class ComputeVariableActionModel
    {
        public ComputeVariableActionModel(IQuestionAction action, bool load = false)
        {
            // Without loading, only ValueType is set, to Absolute, and the name and value stay
            // null.
            if (!load)
            {
                ValueType = QuestionActionValueType.Absolute;
            }
            else
            {
                VariableName = action.GetPropertyValue<ComputeVariableProperties>(ComputeVariableProperties.VariableName);

                Value = action.GetPropertyValue<ComputeVariableProperties>(ComputeVariableProperties.Value);

                // A null, empty or unrecognised string falls back to Absolute. Name matching here
                // is case-sensitive, and TryParse also accepts numeric strings.
                if (!System.Enum.TryParse<QuestionActionValueType>(action.GetPropertyValue<ComputeVariableProperties>(ComputeVariableProperties.ValueType), out QuestionActionValueType valueType))
                {
                    ValueType = QuestionActionValueType.Absolute;
                }
                else
                {
                    ValueType = valueType;
                }
            }
        }

        public string VariableName { get; set; }

        public string Value { get; set; }

        public QuestionActionValueType ValueType { get; set; }
    }

    /// <summary>
    /// Holds the reward points as text; when load is false, Points stays null.
    /// </summary>
    public class PanelistRewardModel
    {
        public PanelistRewardModel(IQuestionAction action, bool load = false)
        {
            if (load)
            {
                Points = action.GetPropertyValue<PanelistRewardProperties>(PanelistRewardProperties.Points);
            }
        }

        public string Points { get; set; }
    }

    /// <summary>
    /// Describes a selection action: its raw JSON definition, the affected row, and a summary of
    /// the definition's variables and selection count.
    /// </summary>
    public class SelectionActionModel
    {
        public SelectionActionModel(IQuestionAction action, bool load = false)
        {
            if (!load)
            {
                // [$ROW] is the affected row both for actions that are not loaded and for loaded
                // actions that store no row.
                AffectedRow = "[$ROW]";
                return;
            }

            // The raw JSON is stored even when it is empty. The two summary fields below are
            // filled only when it is non-empty, and otherwise stay null.
            var definition = action.GetPropertyValue<SelectionProperties>(SelectionProperties.JSONDefinition);
            SelectionDefinition = definition;

            var affectedRow = action.GetPropertyValue<SelectionProperties>(SelectionProperties.AffectedRow);
            AffectedRow = string.IsNullOrEmpty(affectedRow) ? "[$ROW]" : affectedRow;

            if (!string.IsNullOrEmpty(definition))
            {
                var selectionDefinition = JsonConvert.DeserializeObject<SelectionDefinition>(definition);
                AssignedVariables = GetVariablesResume(selectionDefinition);
                // The count is stored as text, so a definition with three selections gives "3".
                SelectionCount = selectionDefinition.Selections.Count.ToString();          
            }           
        }

        public string SelectionDefinition { get; set; }

        public string AffectedRow { get; set; }

        public string AssignedVariables { get; set; }

        public string SelectionCount { get; set; }

        /// <summary>
        /// Joins the variable names with a comma and a space, so variables Age and City give "Age,
        /// City". A null definition or a null variable list gives an empty string.
        /// </summary>
        private string GetVariablesResume(SelectionDefinition selectionDefinition)
        {
            if (selectionDefinition == null || selectionDefinition.Variables == null)
            {
                return string.Empty;
            }
            
            return string.Join(", ", selectionDefinition.Variables.Select(o => o.VariableName));
        }
    }

    /// <summary>
    /// Copies the e-mail fields from the action's properties when load is true; otherwise every
    /// field stays at its default.
    /// </summary>
    public class SendEmailActionModel
    {
        public SendEmailActionModel(IQuestionAction action, bool load = false)
        {
            if (load)
            {
                From = action.GetPropertyValue<SendEmailProperties>(SendEmailProperties.From);

                To = action.GetPropertyValue<SendEmailProperties>(SendEmailProperties.To);

                CC = action.GetPropertyValue<SendEmailProperties>(SendEmailProperties.CC);

                ReplyTo = action.GetPropertyValue<SendEmailProperties>(SendEmailProperties.ReplyTo);

                Subject = action.GetPropertyValue<SendEmailProperties>(SendEmailProperties.Subject);

                Body = action.GetPropertyValue<SendEmailProperties>(SendEmailProperties.Body);

                var result = false;

                // AttachResponses is set only when the stored text parses as a boolean.
                // bool.TryParse ignores case, so "True" and "true" both count, and anything else
                // leaves it false.
                if (bool.TryParse(action.GetPropertyValue<SendEmailProperties>(SendEmailProperties.AttachResponses), out result))
                {
                    AttachResponses = result;
                }
            }
        }

        public string From { get; set; }

        public string To { get; set; }

        public string CC { get; set; }

        public string ReplyTo { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public bool AttachResponses { get; set; }
    }
}
