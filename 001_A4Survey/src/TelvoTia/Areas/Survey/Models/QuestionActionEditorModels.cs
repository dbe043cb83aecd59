using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using A4Survey.Areas.Survey.Models;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Enums.Security;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.Data;

namespace TelvoTia.Areas.Survey.Models
{
    // The action editor models that QuestionActionModel builds, one per action type, beside the ones of this
    // namespace (SetLoopRowActionModel, ComputeVariableActionModel ...). Written from QuestionActionModel, their only
    // caller: the editor views that would show them (Logic/_SetVariableValueEditor, _ExecuteSQLEditor,
    // _ParseTextVariableEditor, _CreatePanelistEditor, _MobileAudioRecordingEditor) are in no folder, so no member of those is
    // read; ExecUrlModel and SetPanelistDataActionModel hold what _ExecUrlEditor and _SetPanelistDataEditor read.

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
    /// Call-a-URL settings of the question action editor (Logic/_ExecUrlEditor): the stored properties the survey
    /// engine's call-a-URL action reads (ExecUrlProperties), and the names of the variables that receive the
    /// response's status code, body and duration. A new action (not loaded) keeps the defaults: no authentication,
    /// GET, asynchronous, no timeout.
    /// </summary>
    public class ExecUrlModel
    {
        public ExecUrlModel(IQuestionnaireContext context, IQuestionAction action, bool load = false)
        {
            isEditing = load;
            if (!load)
            {
                return;
            }

            Enum.TryParse(action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.AuthenticationMethod), out AuthenticationMethod authenticationMethod);
            AuthenticationMethod = authenticationMethod;
            UserName = action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.Username);
            Password = action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.Password);
            ApiKeyName = action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.ApiKeyName);
            ApiKeyValue = action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.ApiKeyValue);
            Enum.TryParse(action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.ApiKeyLocation), out ApiKeyLocation apiKeyLocation);
            ApiKeyLocation = apiKeyLocation;
            TargetUrl = action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.TargetUrl);
            Enum.TryParse(action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.Verb), out HttpRequestMethod verb);
            Verb = verb;
            CustomHeaders = action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.CustomHeaders);
            Command = action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.Command);
            Enum.TryParse(action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.RequestMode), out RequestMode requestMode);
            RequestMode = requestMode;
            int.TryParse(action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.RequestTimeout), out int requestTimeout);
            RequestTimeout = requestTimeout;

            RequestStatusCodeVariableId = action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.RequestStatusCodeVariableId);
            RequestStatusCodeVariableName = GetVariableName(context, RequestStatusCodeVariableId);
            RequestResponseVariableId = action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.RequestResponseVariableId);
            RequestResponseVariableName = GetVariableName(context, RequestResponseVariableId);
            RequestDurationVariableId = action.GetPropertyValue<ExecUrlProperties>(ExecUrlProperties.RequestDurationVariableId);
            RequestDurationVariableName = GetVariableName(context, RequestDurationVariableId);
        }

        private static string GetVariableName(IQuestionnaireContext context, string variableId)
        {
            return int.TryParse(variableId, out int id) ? context.Variables.GetById(id)?.Name : null;
        }

        public bool isEditing { get; set; }

        public AuthenticationMethod AuthenticationMethod { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string ApiKeyName { get; set; }

        public string ApiKeyValue { get; set; }

        public ApiKeyLocation ApiKeyLocation { get; set; }

        public string TargetUrl { get; set; }

        public HttpRequestMethod Verb { get; set; }

        public string CustomHeaders { get; set; }

        public string Command { get; set; }

        public RequestMode RequestMode { get; set; }

        public int RequestTimeout { get; set; }

        public string RequestStatusCodeVariableId { get; set; }

        public string RequestStatusCodeVariableName { get; set; }

        public string RequestResponseVariableId { get; set; }

        public string RequestResponseVariableName { get; set; }

        public string RequestDurationVariableId { get; set; }

        public string RequestDurationVariableName { get; set; }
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
    /// Set-panelist-data settings of the question action editor (Logic/_SetPanelistDataEditor): the panel (its stored
    /// id and its name) and one row per panelist attribute set, read from the JSON definition the survey engine's
    /// panel actions read (PanelistDataDefinition). Setting data enforces no required attribute, so no row is marked
    /// required; a new action (not loaded) has no panel and no row.
    /// </summary>
    public class SetPanelistDataActionModel
    {
        public SetPanelistDataActionModel(IQuestionAction action, bool load = false)
        {
            DataRows = new List<PanelistDataRowModel>();
            if (!load)
            {
                return;
            }

            PanelId = action.GetPropertyValue<SetPanelistDataProperties>(SetPanelistDataProperties.PanelId);
            if (int.TryParse(PanelId, out int panelId))
            {
                PanelName = DataContext.Current.Panel.GetPanelName(panelId)?.Name;
            }

            var definition = action.GetPropertyValue<SetPanelistDataProperties>(SetPanelistDataProperties.JSONDefinition);
            if (!string.IsNullOrEmpty(definition))
            {
                DataRows = new JavaScriptSerializer().Deserialize<PanelistDataDefinition>(definition).PanelistDatas
                    .Select(d => new PanelistDataRowModel(d.AttributeName, d.Value, d.ValueType, false)).ToList();
            }
        }

        public bool EnforceRequiredAttributes { get; set; }

        public string PanelId { get; set; }

        public string PanelName { get; set; }

        public IList<PanelistDataRowModel> DataRows { get; set; }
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
