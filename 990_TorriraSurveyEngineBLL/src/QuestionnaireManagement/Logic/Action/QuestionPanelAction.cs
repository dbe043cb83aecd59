using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Entities;
using Evsano.API.Enums.Actions;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.Panel;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.DAL.Panel;
using Torrira.SAT.DAL.Entities;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Web.Script.Serialization;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    /// <summary>
    /// Question action used as a base for actions that targets panelists.
    /// </summary>
    public abstract class QuestionPanelAction : QuestionAnswerModifierAction
    {
        #region Members

        /// <summary>
        /// This flag and Panel are lazily set once per action instance, shared by concurrent
        /// executions and guarded by double-checked locking on sync.
        /// </summary>
        private bool definitionLoaded;

        private object sync = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionPanelAction"/> class.
        /// </summary>
        /// <param name="questionAction">The question action.</param>
        /// <param name="properties">The properties.</param>
        public QuestionPanelAction(IQuestionAction questionAction, Type properties) : base(questionAction, properties)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the panel.
        /// </summary>
        /// <value>The panel.</value>
        protected IPanel Panel { get; private set; }

        /// <summary>
        /// Gets the data definition.
        /// </summary>
        /// <value>The data definition.</value>
        protected PanelistDataDefinition DataDefinition { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Checks if the value assigned to the supplied attribute name is indeed related to a panelist property.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns></returns>
        protected abstract bool IsPanelistPropery(string attributeName);

        /// <summary>
        /// Executes the specified action from source.
        /// </summary>
        /// <param name="source">The action and question information.</param>
        public override void Execute(ActionExecutionSource source)
        {
            // LoadPanel must run first; later methods read Panel.Id.
            this.LoadPanel(source);
            this.LoadPanelistDataDefinition(source);
        }

        /// <summary>
        /// Loads the panel.
        /// </summary>
        /// <param name="source">The action and question information.</param>
        /// <exception cref="Evsano.API.Exceptions.SurveyEngine.InvalidActionPropertyException">If panel ID is not found.</exception>
        protected void LoadPanel(ActionExecutionSource source)
        {
            if (this.Panel == null)
            {
                lock (sync)
                {
                    if (this.Panel == null)
                    {
                        // The panel is assigned inside the condition, so a failed lookup leaves
                        // Panel null and the next call tries again.
                        if (!int.TryParse(this.GetProperty(SetPanelistDataProperties.PanelId), out int panelId)
                            || (this.Panel = source.Project.Panel.GetPanel(panelId)) == null)
                        {
                            throw new InvalidActionPropertyException(SetPanelistDataProperties.PanelId.ToString(), this.GetProperty(SetPanelistDataProperties.PanelId));
                        }
                    }
                }
            }
        }

        private void LoadPanelistDataDefinition(ActionExecutionSource source)
        {
            if (!this.definitionLoaded)
            {
                lock (sync)
                {
                    if (!this.definitionLoaded)
                    {
                        // The flag is set before parsing, so a missing or bad definition throws
                        // only once. Later calls skip the load and leave DataDefinition null,
                        // which IsDefinitionValid then reports.
                        this.definitionLoaded = true;

                        var jsonPanelistDefinition = this.GetProperty(SetPanelistDataProperties.JSONDefinition);
                        if (string.IsNullOrEmpty(jsonPanelistDefinition))
                        {
                            throw new MissingActionPropertyException(SelectionProperties.JSONDefinition.ToString());
                        }

                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                        // This property holds the panelist mapping as JSON, and it is deserialized
                        // only once per action instance.
                        this.DataDefinition = serializer.Deserialize<PanelistDataDefinition>(jsonPanelistDefinition);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the action can be executed.
        /// </summary>
        /// <param name="source">The action and question information.</param>
        protected bool CanExecutePanelAction(ActionExecutionSource source)
        {
            // The action applies only to respondents who came in through this action's panel.
            return source.RespondentSession.PanelId == this.Panel.Id;
        }

        /// <summary>
        /// Creates a PanelistInformation object from the current action mapping question dataset.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="UpdatePropertyCallBack">Method that is called after a panelist's property information is added</param>
        /// <param name="UpdateAttributeCallBack">Method that is called after panelist's custom attributes are added</param>
        /// <returns></returns>
        protected ActionPanelistData GetPanelistInformationFromMapping(ActionExecutionSource source, System.Action<string, object> UpdatePropertyCallBack = null, System.Action<int, string> UpdateAttributeCallBack = null)
        {
            var panelistData = new ActionPanelistData();

            TypeConverter converter = null;
            var flags = BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.Public;
            object typedValue = null;

            // Getting the properties
            foreach (var data in DataDefinition.PanelistDatas)
            {
                // Spaces are removed so that a name such as "First Name" matches the property
                // FirstName, which is looked up case-insensitively.
                string attributeName = data.AttributeName.Replace(" ", "");

                // Puting the RecallMode Try to castan Variable

                var recallMode = default(RecallMode);
                // Values recalled from date-time questions are formatted in DateTime recall mode.
                if(source?.Project != null && source.Project.QuestionnaireFlow.QuestionnaireSequence.VariableExists(attributeName))
                {
                    var variable = (Torrira.SAT.DAL.Entities.Variable)source.Project.GetQuestionnaireDataProvider().GetVariable(attributeName);
                    if (variable?.Question?.Type?.Name == "DateTimeAnswer")
                    {
                        recallMode = RecallMode.DateTime;
                    }
                }
                // Expression values are computed and formatted with the invariant culture, to
                // match the invariant parsing in GetValueByType.
                var valueToSet = data.ValueType != QuestionActionValueType.Formula ? source.RecallEvaluator.TransformRecalls(data.Value, recallMode) : source.Project.LogicProvider.Compute(data.Value, source.Question).ToString(System.Globalization.CultureInfo.InvariantCulture);

                // Values that fit a panelist property go onto the typed properties; all other
                // names are treated as custom panel attributes.
                if (IsPanelistPropery(attributeName))
                {
                    PropertyInfo prop = typeof(ActionPanelistData).GetProperty(attributeName, flags);

                    // Get type converter of the field
                    converter = GetTypeConverter(prop.PropertyType);

                    int enumValue = 0;
                    // A value the converter rejects is still accepted for enum properties when it
                    // is a defined numeric value, for example "1" for Gender. Values that cannot
                    // be converted are skipped silently.
                    if (prop != null && converter != null && ((typedValue = GetValueByType(converter, valueToSet)) != null || (prop.PropertyType.IsEnum && int.TryParse(valueToSet, out enumValue) && Enum.IsDefined(prop.PropertyType, Convert.ToByte(enumValue)))))
                    {
                        var isListValid = source.Project.Panel.IsPanelistValidTypedValue(attributeName, typedValue != null ?  typedValue.ToString() : enumValue.ToString());
                        if (isListValid)
                        {
                            // For the enum fallback, typedValue is null and the numeric value is
                            // turned into the enum.
                            var value = typedValue ?? Enum.ToObject(prop.PropertyType, enumValue);
                            prop.SetValue(panelistData, value);

                            // Prepare a call back for updated threads to update the Answers
                            if (UpdatePropertyCallBack != null)
                            {
                                UpdatePropertyCallBack(attributeName, value);
                            }
                        }
                    }
                }
                else
                {
                    // Checking based on the attribute name
                    var attribute = source.Project.Panel.GetPanelAttributeByName(this.Panel.Id, attributeName);
                    if (attribute != null)
                    {
                        // A null system type marks a list attribute. The value must then match one
                        // of its options, ignoring case, and the option's own casing is kept.
                        var type = attribute.Type.GetSystemType();
                        if (type == null)
                        {
                            var option = source.Project.Panel.GetPanelistAttributeDefinitionItems(attribute.Id).FirstOrDefault(x => x.Value.Equals(valueToSet, StringComparison.OrdinalIgnoreCase));
                            typedValue = option?.Value;
                        }
                        else
                        {
                            converter = GetTypeConverter(type);
                            typedValue = GetValueByType(converter, valueToSet);
                        }

                        if (typedValue != null)
                        {
                            // When the same attribute is mapped twice, the first value is kept,
                            // but the callback still runs for every one.
                            if (!panelistData.Attributes.ContainsKey(attribute.Id))
                                panelistData.Attributes.Add(attribute.Id, typedValue.ToString());

                            // Prepare a call back for updated threads to update the Answers
                            if (UpdateAttributeCallBack != null)
                            {
                                UpdateAttributeCallBack(attribute.Id, typedValue.ToString());
                            }
                        }
                    }
                }
            }

            return panelistData;
        }

        /// <summary>
        /// Determines whether [is definition valid].
        /// </summary>
        protected bool IsDefinitionValid()
        {
            if (DataDefinition == null || DataDefinition.PanelistDatas.Count == 0)
            {
                // only inform user while trying to save or edit this action
                if (this.GetActionType() == QuestionActionType.SetPanelistData)
                    throw new InvalidActionPropertyException("##ActionSetPanelistData_NoDataItemsDefined##","");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the type converter based on the type.
        /// </summary>
        private TypeConverter GetTypeConverter(Type type)
        {
            // Dates and booleans use custom converters, and every other type uses the standard
            // TypeDescriptor converter.
            if (Type.GetTypeCode(type) == TypeCode.DateTime)
                return new CustomDateConverter();

            if (Type.GetTypeCode(type) == TypeCode.Boolean)
                return new CustomBooleanConverter();

            return TypeDescriptor.GetConverter(type);
        }

        /// <summary>
        /// Gets the value based on the type converter.
        /// </summary>
        private object GetValueByType(TypeConverter typeConverter, string value)
        {
            // IsValid filters the input so that ConvertFromString does not throw; null means the
            // value cannot be converted.
            if (!typeConverter.IsValid(value))
                return null;

            return typeConverter.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, value);
        }

        /// <summary>
        /// Returns the panelist's fields that are required by the panel
        /// </summary>
        public string[] GetRequiredFields(ActionExecutionSource source)
        {
            List<string> requiredFields = new List<string>();
            var panel = source.Project.Panel.GetPanel(this.Panel.Id);
            // RequiredFields is a bit mask, and each flag that is set adds its name; for example,
            // a mask holding Email and Phone gives ["Email", "Phone"].
            if ((int)PanelRequiredFields.UserName == (panel.RequiredFields & (int)PanelRequiredFields.UserName))
                requiredFields.Add(PanelRequiredFields.UserName.ToString());
            if ((int)PanelRequiredFields.Password == (panel.RequiredFields & (int)PanelRequiredFields.Password))
                requiredFields.Add(PanelRequiredFields.Password.ToString());
            if ((int)PanelRequiredFields.FirstName == (panel.RequiredFields & (int)PanelRequiredFields.FirstName))
                requiredFields.Add(PanelRequiredFields.FirstName.ToString());
            if ((int)PanelRequiredFields.Email == (panel.RequiredFields & (int)PanelRequiredFields.Email))
                requiredFields.Add(PanelRequiredFields.Email.ToString());
            if ((int)PanelRequiredFields.CellPhone == (panel.RequiredFields & (int)PanelRequiredFields.CellPhone))
                requiredFields.Add(PanelRequiredFields.CellPhone.ToString());
            if ((int)PanelRequiredFields.Gender == (panel.RequiredFields & (int)PanelRequiredFields.Gender))
                requiredFields.Add(PanelRequiredFields.Gender.ToString());
            if ((int)PanelRequiredFields.DateOfBirth == (panel.RequiredFields & (int)PanelRequiredFields.DateOfBirth))
                requiredFields.Add(PanelRequiredFields.DateOfBirth.ToString());
            if ((int)PanelRequiredFields.Language == (panel.RequiredFields & (int)PanelRequiredFields.Language))
                requiredFields.Add(PanelRequiredFields.Language.ToString());

            return requiredFields.ToArray();
        }

        #endregion

        #region Nested type: ActionPanelistData

        /// <summary>
        /// Represents panelist information that come from an action.
        /// </summary>
        protected class ActionPanelistData
        {
            #region Properties

            /// <summary>
            /// UserName (nullable)
            /// </summary>
            public string UserName { get; set; }

            /// <summary>
            /// Password (nullable)
            /// </summary>
            public string Password { get; set; }

            /// <summary>
            /// FirstName (nullable)
            /// </summary>
            public string FirstName { get; set; }

            /// <summary>
            /// LastName (nullable)
            /// </summary>
            public string LastName { get; set; }

            /// <summary>
            /// Email (nullable)
            /// </summary>
            public string Email { get; set; }

            /// <summary>
            /// Phone (nullable)
            /// </summary>
            public string Phone { get; set; }

            /// <summary>
            /// Gender
            /// </summary>
            public Gender Gender { get; set; }

            /// <summary>
            /// DateOfBirth (nullable)
            /// </summary>
            public DateTime? DateOfBirth { get; set; }

            /// <summary>
            /// Language (nullable)
            /// </summary>
            public string Language { get; set; }

            /// <summary>
            /// TimeZone (nullable)
            /// </summary>
            public string TimeZone { get; set; }

            /// <summary>
            /// Attributes
            /// </summary>
            public Dictionary<int, string> Attributes { get; set; }
            #endregion

            /// <summary>
            /// Initializes the Panelist Data
            /// </summary>
            public ActionPanelistData()
            {
                this.Attributes = new Dictionary<int, string>();
            }
        }
        #endregion

    }
}
