using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SurveySimulator;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Logic;


namespace MelviVio.Web.Controls
{
    /// <summary>
    /// Base control for all controls. Used to generalize some functionality
    /// of controls. Defines base methods for rendering controls.
    /// </summary>
    public abstract class BaseControl : IWebSurveyControl
    {
        #region Properties

        /// <summary>
        /// Data access provider for the control to fetch data from the
        ///  question definition
        /// </summary>
        protected IControlDataProvider Provider { get; private set; }

        /// <summary>
        /// List of skip logic definitions used for client side logic
        /// </summary>
        private List<ClientSkipLogicDefinition> skipLogicDefinitions;

        private IHttpContextProvider httpContextProvider;

        /// <summary>
        /// Culture info to be used when rendering the control (format, decimal separator, etc.)
        /// </summary>
        protected CultureInfo Culture { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the BaseControl class.
        /// </summary>
        protected BaseControl() { }

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes the control and stores the data provider instance
        /// </summary>
        /// <param name="provider">The provider</param>
        public virtual void Initialize(IControlDataProvider provider)
        {
            // Client logic definitions are cleared so that a reused control does not keep
            // definitions from a previously initialized question.
            skipLogicDefinitions = null;

            Provider = provider;

            // The thread culture is captured once at this point. Later changes to the thread
            // culture do not affect this control.
            Culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>
        /// Javascript files to be loaded for this control.
        /// </summary>
        public virtual IEnumerable<string> GetJavascriptPrerequisites()
        {
            return new string[0];
        }

        /// <summary>
        /// Gets a collection of logic to be executed on client-side.
        /// </summary>
        /// <returns>List of logics to be rendered on client side.</returns>
        public virtual IEnumerable<ClientSkipLogicDefinition> GetClientSideLogicDefinitions()
        {
            // This returns null, not an empty sequence, when no definitions were added.
            return skipLogicDefinitions;
        }

        /// <summary>
        /// Adds a skip logic definition to be rendered on client side.
        /// </summary>
        /// <param name="skipLogicDefinition">The definition to render.</param>
        protected void AddClientSkipLogicDefinition(ClientSkipLogicDefinition skipLogicDefinition)
        {
            if (skipLogicDefinitions == null)
            {
                skipLogicDefinitions = new List<ClientSkipLogicDefinition>();
            }

            skipLogicDefinitions.Add(skipLogicDefinition);
        }

        /// <summary>
        /// Check if the control have defined a css class for the 
        /// question on the page. This is only for real questions 
        /// not matrix rows or declarations (display text)
        /// </summary>
        public virtual bool SupportQuestionCss
        {
            get { return false; }
        }

        /// <summary>
        /// Returns a css class for a question if the control
        /// have this feature
        /// </summary>
        /// <returns></returns>
        public virtual string RenderQuestionCss()
        {
            return null;
        }

        /// <summary>
        /// Path to scripts folder. This is used if controls are inheriting. For inherited controls
        /// the path has to beginning with sub folder.
        /// </summary>
        public virtual string ScriptsBaseDirectory
        {
            get { return "controls/"; }
        }

        /// <summary>
        /// Renders the content of the control
        /// </summary>
        /// <returns>Rendered control</returns>
        public virtual string Render()
        {
            return string.Empty;
        }

        /// <summary>
        /// Renders the content of the control and returns the content as a string
        /// </summary>
        /// <returns>Rendered control</returns>
        public virtual string RenderContent()
        {
            // Only the abstract overload writes content; this one collects its output into a
            // string.
            System.IO.StringWriter result = new System.IO.StringWriter();
            HtmlTextWriter htmlWriter = new HtmlTextWriter(result);

            RenderContent(htmlWriter);

            return result.ToString();
        }

        /// <summary>
        /// Gets the answer entered by the user. This is used to display an answer
        /// when doing a back action and display answers again.
        /// </summary>
        /// <returns>An answer containing the mentions selected</returns>
        protected virtual Answer GetAnswerFromForm(IVariable variable)
        {
            Answer answer = null;
            if (variable != null)
            {
                answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix);
                string stringValue = GetFormValue(GetValidControlName(variable));
                AddMentionToAnswer(variable, answer, stringValue);
            }

            return answer;
        }

        /// <summary>
        /// Adds a mention to an answer (ie. add a selected choice)
        /// </summary>
        public virtual void AddMentionToAnswer(IVariable variable, Answer answer, string value)
        {
            // Verify if variable datatype is numeric
            if (variable.DataTypeEnum == VariableDataType.Numeric)
            {
                // Validate if choice does not exists in valueset
                if (variable.ChoiceList == null || variable.ChoiceList.GetByValue(value) == null)
                {
                    // And convert input to numeric value
                    decimal? numericValue = ConvertUserInputToNumeric(value);
                    if (numericValue.HasValue)
                    {
                        value = numericValue.Value.ToString(CultureInfo.InvariantCulture);
                    }
                }
            }

            // Empty or whitespace-only input adds no mention, so an untouched field leaves the
            // answer empty. That empty answer then triggers the soft prompt and default fallbacks
            // in GetAnswer.
            if (!string.IsNullOrWhiteSpace(value))
            {
                answer.AddMention(value);
            }
        }

        /// <summary>
        /// Contextual representation of the HTTP Request
        /// </summary>
        public virtual IHttpContextProvider HttpContextProvider
        {
            get {
                // The default provider is created lazily, so tests can set a different provider
                // before first use.
                if (httpContextProvider == null) {
                    httpContextProvider = new HttpContextProvider();
                }
                return httpContextProvider;
            }
            set { httpContextProvider = value; }
        }

        /// <summary>
        /// Gets the value form the form
        /// </summary>
        /// <param name="key">The key</param>
        /// <returns>The value if exists. If not empty string</returns>
        protected string GetFormValue(string key)
        {
            return HttpContextProvider.GetFormValue(key);
        }

        #endregion

        #region Render control

        // Rendering of controls is split into several overridable methods
        // to make testing easier, and also to make it easier for the sub
        // controls to add functionality.

        /// <summary>
        /// Renders the header of the question
        /// </summary>
        protected virtual void RenderHeader(HtmlTextWriter htmlWriter)
        {
            // No implementation here
        }

        /// <summary>
        /// Render the clientside logic for a question
        /// </summary>
        protected virtual void RenderClientLogic(HtmlTextWriter htmlWriter)
        {
            // Define variables for the question on the page
            string questionVariables = string.Join(",", Provider.GetVariables(false, false).Select(v => v.Name));
            // The data attribute's value is encoded because the final argument is true.
            htmlWriter.AddAttribute(HtmlTextWriterDataAttribute.QuestionVariables, questionVariables, true);

            ClientLogicRenderer.RenderQuestionClientLogic(htmlWriter, Provider, ConcatCssClasses("clear", "questionBackground"));
        }

        /// <summary>
        /// Renders the error messages to be displayed on a question,
        /// if the model is in ValidationMode.
        /// This can be overrided if a sub control to question handles the visualization of error messages
        /// </summary>
        /// <param name="htmlWriter">The current html textwriter</param>
        public virtual void RenderErrors(HtmlTextWriter htmlWriter)
        {
            // Error markup is written when errors exist or under AlwaysPrompt. Under NativePrompt
            // with no errors, this overload writes nothing at all.
            if (Provider.HasErrors() || Provider.AnswerRequired == AnswerRequired.AlwaysPrompt)
            {
                IEnumerable<string> errorMessages = null;
                string customErrorMessage = string.Empty;

                errorMessages = Provider.GetQuestionErrorMessages();

                foreach (IVariable variable in Provider.GetVariables(false, false))
                {
                    // Question-level messages come first, followed by each variable's messages in
                    // variable order.
                    errorMessages = errorMessages.Concat(Provider.GetVariableErrorMessages(variable));
                }

                customErrorMessage = Provider.GetTranslatableSetting<string>("CustomErrorMessage");

                RenderErrors(htmlWriter, Provider.GetVariables(false, false), errorMessages, customErrorMessage);
            }
        }

        /// <summary>
        /// Renders the error messages to be displayed on a variable,
        /// if the model is in ValidationMode.
        /// </summary>
        /// <param name="htmlWriter">The current html textwriter</param>
        /// <param name="variable">Variable used to display error on</param>
        protected virtual void RenderErrors(HtmlTextWriter htmlWriter, IVariable variable, string customErrorMessage = "")
        {
            IEnumerable<string> errorMessages = Provider.GetVariableErrorMessages(variable);
            RenderErrors(htmlWriter, new[] { variable }, errorMessages, customErrorMessage);
        }

        /// <summary>
        /// Renders the error messages to be displayed on a variable,
        /// if the model is in ValidationMode.
        /// </summary>
        /// <param name="htmlWriter">The current html textwriter</param>
        /// <param name="variables">Variables used to display errors for</param>
        /// <param name="errorMessages">Error messages to be displayed</param>
        protected virtual void RenderErrors(HtmlTextWriter htmlWriter, IEnumerable<IVariable> variables, IEnumerable<string> errorMessages, string customMessage = "")
        {
            string questionVariables = string.Join(",", variables.Select(v => v.Name));
            // Standard messages are used when at least one message is not null. A sequence whose
            // first item is null is treated as having no messages.
            bool shouldRenderStandardErrorMessage = ShouldRenderStandardErrorMessage(errorMessages);

            htmlWriter.AddAttribute("data-question-variables", questionVariables);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "errorMessageContainer");
            if (shouldRenderStandardErrorMessage)
            {
                // tabindex is set only when real errors are shown, so the container can receive
                // focus.
                htmlWriter.AddAttribute("tabindex", "0");
            }
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            if (shouldRenderStandardErrorMessage)
            {
                // A custom message replaces all standard messages with a single one rather than
                // being added to them.
                if (string.IsNullOrWhiteSpace(customMessage))
                {
                    foreach (string message in errorMessages)
                    {
                        RenderError(htmlWriter, message);
                    }
                }
                else
                {
                    RenderError(htmlWriter, customMessage);
                }
            }
            else if (Provider.AnswerRequired == AnswerRequired.AlwaysPrompt ||
                     Provider.AnswerRequired == AnswerRequired.NativePrompt)
            {
                // The soft prompt message is written only when at least one variable name exists,
                // since an empty variable list gives an empty string here.
                if (questionVariables.Length > 0)
                {
                    // This class attribute is pending when RenderError adds "errorMessage".
                    // HtmlTextWriter merges repeated class attributes, so the soft prompt div
                    // carries all three classes.
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("errorMessage", "errorMessageSoftPrompt"));
                    RenderError(htmlWriter, string.IsNullOrEmpty(customMessage)
                        ? Provider.GetDefaultErrorMessage(MessageCodeType.GeneralSoftPrompt) : customMessage);
                }
            }
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// True if server-generated error messages should be displayed, instead of the custom error
        /// message and soft prompt message, if any.
        /// </summary>
        private bool ShouldRenderStandardErrorMessage(IEnumerable<string> errorMessages)
        {
            return errorMessages != null && errorMessages.FirstOrDefault() != null;
        }

        /// <summary>
        /// Renders an error message
        /// </summary>
        /// <param name="htmlWriter">The current html textwriter</param>
        /// <param name="message">Message to display</param>
        protected virtual void RenderError(HtmlTextWriter htmlWriter, string message)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "errorMessage");
            htmlWriter.AddAttribute("role", "alert");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.Write(message);
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Renders the footer of the question
        /// </summary>
        protected virtual void RenderFooter(HtmlTextWriter htmlWriter)
        {
            // No implementation here
        }

        /// <summary>
        /// Can be called externally to display a control
        /// </summary>
        /// <param name="htmlWriter">Writer to be used by the control</param>
        public virtual void RenderControl(HtmlTextWriter htmlWriter)
        {
            // To be overridden
        }

        /// <summary>
        /// Render extra client validators for specific controls
        /// </summary>
        protected virtual void RenderClientValidators(HtmlTextWriter htmlWriter)
        {
            // To be overridded
        }

        /// <summary>
        /// Renders a choice with a input (if value has been defined), a choice text (or image),
        /// and an open-end (if allowed)
        /// </summary>
        /// <remarks>
        /// Result looks like this (if open-end is below or right):
        /// <div class="choice [choiceCss] [clientLogicCss] [choiceType] [headerCss]">
        ///     <input type="[inputType]" />
        ///     <label class="choiceText"/>
        ///         [Choice text or image]
        ///         <div class="openEnd[Below/Right/Row]">
        ///             [open end to the right]
        ///         </div>
        ///     </label>
        ///     [open end below]
        /// </div>
        /// </remarks>
        protected virtual void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer, string cssClass, string choiceType)
        {
            bool hasValue = !string.IsNullOrEmpty(choice.Value);
            string questionType = variable.Question.Type.Name;

            // Choices without a value are still drawn for CheckBox and RadioButton questions. They
            // appear as header rows with text but no input.
            if (hasValue || questionType == "CheckBox" || questionType == "RadioButton")    // Only render if a value has been defined or for check boxes and radio buttons -------
            {
                if (!choice.Visible)
                {
                    cssClass = ConcatCssClasses(cssClass, "disabled");
                }

                // Add class for client side logic
                cssClass = ConcatCssClasses(cssClass, AddChoiceLogicCss(htmlWriter, variable, choice));

                string headerCss = "choiceContainer";

                // First and last are decided by Position across the whole choice list, including
                // hidden choices, not by the order in which choices are rendered.
                bool isPositionFirst = choice.Position == choice.ChoiceList.Choices.Min(x => x.Position);
                bool isPositionLast = choice.Position == choice.ChoiceList.Choices.Max(x => x.Position);

                // A value-less choice becomes a header. The first one by position gets
                // "choiceHeader1" so it can be styled differently.
                if (string.IsNullOrEmpty(choice.Value))
                {
                    headerCss = (isPositionFirst) ? "choiceHeader1" : "choiceHeader";
                }

                cssClass = ConcatCssClasses(cssClass, headerCss);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("choice", cssClass));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                // Render INPUT tag
                if (hasValue)   // If the choice dont have a value, then dont render the checkbox or radiobutton
                {
                    string validControlName = GetValidChoiceControlName(variable);

                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, choice));
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, validControlName);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, choiceType);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, Provider.GetChoiceTitle(choice, questionType));
                    if (questionType == "RadioButton")
                    {
                        string tabIndex = "";

                        // Only the first radio choice in list order gets tabindex 0, which gives
                        // the group a single tab stop. Other radios use -1 and are reached with
                        // the arrow keys.
                        if (variable.ChoiceList.Choices.FirstOrDefault() == choice)
                        {
                            tabIndex = "0";
                        }
                        else
                        {
                            tabIndex = "-1";
                        }
                        htmlWriter.AddAttribute("tabindex", tabIndex);
                    }

                    if (!string.IsNullOrEmpty(questionType) && questionType.Equals("NetPromoter"))
                    {
                        // NetPromoter end points get aria labels from the row side labels, but
                        // only when the provider is a RenderingColumnTypeDataProvider.
                        if (Provider is RenderingColumnTypeDataProvider dataProvider && (isPositionFirst || isPositionLast))
                        {
                            htmlWriter.AddAttribute("aria-label", dataProvider.GetRowSideLabel(isPositionLast));
                        }
                    }

                    RenderHasOpenEndAttribute(htmlWriter, choice);

                    // A hidden choice is still rendered, but disabled and given the "disabled"
                    // class.
                    if (!choice.Visible)
                    {
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                    }

                    if (IsChoiceSelected(choice, currentAnswer))
                    {
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                    }

                    if (choice.Exclusive)
                    {
                        htmlWriter.AddAttribute("data-exclusive", "true");
                    }

                    // If this is rendered with a custom "image-based rendering",
                    // we dont need the input type to be visible
                    if (Provider.RenderChoiceAsImage(choiceType))
                    {
                        htmlWriter.AddAttribute("style", "display: none;");
                    }

                    // Render the final INPUT tag
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                    htmlWriter.RenderEndTag();  // INPUT
                }

                // Create attributes to define the setting, choice text and it should be vertical items
                string displayOrder = Provider.GetSetting<string>("DisplayOrder");
                string choiceText = Provider.GetChoiceText(choice);
                // An open end shown to the right of a choice in vertical display order is placed
                // inside the label. The later open-end render is then skipped, so it is never
                // drawn twice.
                bool choiceTextVertical = !string.IsNullOrWhiteSpace(choiceText) &&
                    !string.IsNullOrWhiteSpace(displayOrder) &&
                    displayOrder.Equals("vertical", StringComparison.CurrentCultureIgnoreCase) &&
                    choice.OpenEnd == OpenEndType.Right;

                // Render choice text if any
                if (!string.IsNullOrWhiteSpace(choiceText))
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceText");
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.For, GetChoiceId(variable, choice));
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Label);     // LABEL (choicetext)
                    htmlWriter.Write(choiceText);
                    if (choiceTextVertical)
                    {
                        RenderOpenEnd(htmlWriter, variable, choice, currentAnswer, false, true);
                    }
                    htmlWriter.RenderEndTag();  // LABEL   
                }

                // Render open end if desired (inside the div-container)
                if (variable.VariableTypeEnum != VariableType.MultiSelect && !choiceTextVertical)
                {
                    RenderOpenEnd(htmlWriter, variable, choice, currentAnswer);
                }

                // Clear CSS
                RenderClearDiv(htmlWriter);

                htmlWriter.RenderEndTag();  // DIV // Rendering of choice complete -------
            }
        }

        /// <summary>
        /// Renders an attribute to indicate if this choice has an open end
        /// </summary>
        /// <param name="htmlWriter"></param>
        /// <param name="choice"></param>
        protected virtual void RenderHasOpenEndAttribute(HtmlTextWriter htmlWriter, IChoice choice)
        {
            // A choice counts as having an open end if it has an OpenEnd type or an "OpenEnd"
            // settings object. The second covers open ends that RenderOpenEnd skips because their
            // type is NoOpenEnd.
            bool hasOpenEnd = choice.OpenEnd != OpenEndType.None || choice.GetSetting<OpenEndSettings>("OpenEnd") != null;
            htmlWriter.AddAttribute("data-has-open-end", hasOpenEnd.ToString().ToLower());
        }

        /// <summary>
        /// Adds css class for client side logic to question. This method is used by all
        /// type of question that renders choices.
        /// </summary>
        /// <param name="htmlWriter">The htmlWriter to write to.</param>
        /// <param name="variable">The variable associated with the choice</param>
        /// <param name="choice">The choice to add logic css for</param>
        /// <returns>Css classes</returns>
        protected virtual string AddChoiceLogicCss(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice)
        {
            string logicClasses = string.Empty;

            // Trigger classes
            if (Provider.IsSoftPromptChoice(variable, choice.Value))
            {
                logicClasses = ConcatCssClasses(logicClasses, "softPromptChoice");
            }
            else
            {
                // Skip logic
                if (choice.SkipLogic != null &&
                    ((choice.SkipLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.Express && !string.IsNullOrEmpty(choice.SkipLogic.Syntax)) ||
                    choice.SkipLogic.SkipLogicConditions.Count() > 0))
                {
                    logicClasses = ConcatCssClasses(logicClasses, ClientLogicRenderer.RenderHideIfLogic(htmlWriter, Provider, choice.SkipLogic));
                }

                // Display logic
                if (choice.DisplayLogic != null &&
                    ((choice.DisplayLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.Express && !string.IsNullOrEmpty(choice.DisplayLogic.Syntax)) ||
                    choice.DisplayLogic.SkipLogicConditions.Count() > 0))
                {
                    logicClasses = ConcatCssClasses(logicClasses, ClientLogicRenderer.RenderDisplayIfLogic(htmlWriter, Provider, choice.DisplayLogic));
                }
            }

            return logicClasses;
        }

        /// <summary>
        /// Renders the attributes defined for a variable.
        /// </summary>
        /// <param name="writer">The writer to use.</param>
        /// <param name="variable">The variable</param>
        protected virtual void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
        {
        }

        protected bool RenderAttributeWithValue(HtmlTextWriter htmlWriter, string attribute, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                htmlWriter.AddAttribute(attribute, value.Trim());
                return true;
            }
            return false;
        }

        protected bool RenderAttributeWithValue(HtmlTextWriter htmlWriter, HtmlTextWriterAttribute attribute, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                htmlWriter.AddAttribute(attribute, value);
                return true;
            }
            return false;
        }

        protected bool RenderStyleAttributeWithValue(HtmlTextWriter htmlWriter, HtmlTextWriterStyle attribute, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                htmlWriter.AddStyleAttribute(attribute, value);
                return true;
            }
            return false;
        }

        protected bool RenderStyleAttributeWithValue(HtmlTextWriter htmlWriter, string attribute, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                htmlWriter.AddStyleAttribute(attribute, value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Renders the class attribute of a question.
        /// </summary>
        /// <param name="htmlWriter">The writer to use.</param>
        protected virtual void RenderClassAttribute(HtmlTextWriter htmlWriter)
        {
            RenderClassAttribute(htmlWriter, string.Empty);
        }

        /// <summary>
        /// Renders the class attribute with additional css classes.
        /// </summary>
        /// <param name="htmlWriter">The writer to use.</param>
        /// <param name="otherClasses">Additional css classes to assign to the question.</param>
        protected virtual void RenderClassAttribute(HtmlTextWriter htmlWriter, string otherClasses)
        {
            string questionTypeName = Provider.GetQuestionTypeName();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(Uncapitalize(questionTypeName), otherClasses));
        }

        /// <summary>
        /// Renders the Minimum and Maximum answers attribute if the have been set.
        /// This is checked and validated on client side
        /// </summary>
        /// <param name="htmlWriter">The current writer</param>
        protected virtual void RenderMinMaxAnswersAttributes(HtmlTextWriter htmlWriter)
        {
            int? min = Provider.GetSetting<int?>("MinRequiredAnswers");
            if (min.HasValue)
            {
                htmlWriter.AddAttribute("data-minanswers", min.Value.ToString());
            }

            int? max = Provider.GetSetting<int?>("MaxAllowedAnswers");
            if (max.HasValue)
            {
                htmlWriter.AddAttribute("data-maxanswers", max.Value.ToString());
            }
        }

        /// <summary>
        /// Render the width as an attribute
        /// </summary>
        protected bool RenderWidthAttribute(HtmlTextWriter htmlWriter, string defaultValue = "")
        {
            return RenderDimensionAttribute(htmlWriter, "Width", HtmlTextWriterStyle.Width, defaultValue);
        }

        /// <summary>
        /// Render the height as an attribute
        /// </summary>
        protected bool RenderHeightAttribute(HtmlTextWriter htmlWriter, string defaultValue = "")
        {
            return RenderDimensionAttribute(htmlWriter, "Height", HtmlTextWriterStyle.Height, defaultValue);
        }

        private string GetDimension(string settingName)
        {
            string size = Provider.GetSetting<string>(settingName);
            int result;
            // A purely numeric setting gets "px" appended, for example "200" becomes "200px".
            // Values such as "50%" or "10em" pass through unchanged. A leading sign or space skips
            // the suffix.
            if (!string.IsNullOrEmpty(size) && Char.IsDigit(size, 0) && int.TryParse(size, out result))
            {
                size += "px";
            }
            return size;
        }

        protected bool RenderDimensionAttribute(HtmlTextWriter htmlWriter, string settingName, string styleAttribute)
        {
            string dimension = GetDimension(settingName);
            if (!string.IsNullOrWhiteSpace(dimension))
            {
                htmlWriter.AddStyleAttribute(styleAttribute, dimension);
                return true;
            }
            return false;
        }

        protected bool RenderDimensionAttribute(HtmlTextWriter htmlWriter, string settingName, HtmlTextWriterStyle styleAttribute, string defaultValue = "")
        {
            string dimension = GetDimension(settingName);
            var rendered = false;
            // In this overload a whitespace-only dimension counts as set and is written. The
            // string overload above ignores it.
            if (!string.IsNullOrEmpty(dimension))
            {
                htmlWriter.AddStyleAttribute(styleAttribute, dimension);
                rendered = true;
            }
            else
            {
                rendered = RenderStyleAttributeWithValue(htmlWriter, styleAttribute, defaultValue);
            }

            return rendered;
        }

        /// <summary>
        /// Renders background color
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="settingName"></param>
        /// <param name="overridingColor"> If use this background color will be used in place of Control backgroudcolor.</param>
        protected bool RenderBackgroundColorAttribute(HtmlTextWriter htmlWriter, string settingName, string color = null)
        {
            bool result = false;
            if (string.IsNullOrWhiteSpace(color))
            {
                result = RenderStyleAttributeWithValue(htmlWriter, HtmlTextWriterStyle.BackgroundColor, Provider.GetSetting<string>(settingName));
            }
            else
            {
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, color);
                result = true;
            }

            return result;
        }

        protected void RenderOpacityStyleAttribute(HtmlTextWriter htmlWriter, string settingName, double defaultValue = 100.0)
        {
            string opacity = Provider.GetSetting<string>(settingName);
            double opacityPercentage;
            // A missing or unparseable opacity uses defaultValue, which is a percentage from 0 to
            // 100. For example, 50 writes both "alpha(opacity=50)" for the legacy filter and
            // "opacity: 0.5".
            if (string.IsNullOrWhiteSpace(opacity) || !double.TryParse(opacity, out opacityPercentage))
            {
                opacityPercentage = defaultValue;
            }

            // The number in the filter is formatted with the current culture, while the opacity
            // value below always uses the invariant culture.
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Filter, string.Format("alpha(opacity={0})", opacityPercentage));
            htmlWriter.AddStyleAttribute("opacity", (opacityPercentage / 100).ToString(CultureInfo.InvariantCulture));
        }

        protected void RenderClearDiv(HtmlTextWriter htmlWriter)
        {
            htmlWriter.AddStyleAttribute("clear", "both");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.RenderEndTag();  // DIV
        }

        protected void RenderOpenEnd(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer answer)
        {
            RenderOpenEnd(htmlWriter, variable, choice, answer, false, false);
        }

        protected virtual void RenderOpenEnd(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer answer, bool forceDisplayWhenSelected, bool inline = false)
        {
            if (choice.OpenEnd == OpenEndType.None)
            {
                return;
            }

            string cssClass = choice.OpenEnd == OpenEndType.Right ? "openEndRight" : "openEndBelow";
            bool displayWhenSelected = (choice.OpenEndDisplayWhenSelected ?? false) || forceDisplayWhenSelected;
            bool isChoiceSelected = IsChoiceSelected(choice, answer);
            string openEndValue = GetChoiceOpenEndValue(choice, answer);
            string choiceText = Provider.GetChoiceText(choice);

            RenderOpenEnd(htmlWriter,
                GetChoiceOpenEndId(variable, choice),
                choiceText, choice.OpenEndMaxLength,
                choice.OpenEndWidth,
                choice.OpenEndHeight,
                displayWhenSelected,
                isChoiceSelected,
                openEndValue,
                cssClass,
                inline);
        }

        /// <summary>
        /// Renders the open end
        /// </summary>
        /// <param name="htmlWriter">the writer to use</param>
        /// <param name="name">name used for label (id)</param>
        /// <param name="label">text for the label</param>
        /// <param name="type">type (below, right)</param>
        /// <param name="maxLength">maximum length of open end</param>
        /// <param name="width">width of open end</param>
        /// <param name="height">height of open end</param>
        /// <param name="displayWhenSelected">if the input should be hidden and displayed first when selected</param>
        /// <param name="isChoiceSelected">if the choice is selected</param>
        /// <param name="value">value of the open end input</param>       
        /// <param name="type">matrix open end type</param>
        protected virtual void RenderOpenEnd(HtmlTextWriter htmlWriter, string name, string label, GridOpenEndType type, int? maxLength, string width, string height, bool displayWhenSelected, string openEndValue, bool isChoiceSelected, bool inline = false)
        {
            // This method does not handle the GridOpenEndType.None case, in this case we
            // do not render any open end
            if (type == GridOpenEndType.None)
            {
                return;
            }

            // Any grid type other than RightOfRow and BelowRow gets "openEndRow".
            string cssClass = type == GridOpenEndType.Right ? "openEndRight" : type == GridOpenEndType.Below ? "openEndBelow" : "openEndRow";

            RenderOpenEnd(htmlWriter, name, label, maxLength, width, height, displayWhenSelected, isChoiceSelected, openEndValue, cssClass, inline);
        }

        /// <summary>
        /// Renders the open end
        /// </summary>
        /// <param name="htmlWriter">the writer to use</param>
        /// <param name="name">name used for label (id)</param>
        /// <param name="label">text for the label</param>
        /// <param name="maxLength">maximum length of open end</param>
        /// <param name="width">width of open end</param>
        /// <param name="height">height of open end</param>
        /// <param name="displayWhenSelected">if the input should be hidden and displayed first when selected</param>
        /// <param name="isChoiceSelected">if the choice is selected</param>
        /// <param name="value">value of the open end input</param>
        /// <param name="cssClass">css class of the open end</param>
        private void RenderOpenEnd(HtmlTextWriter htmlWriter, string name, string label, int? maxLength, string width, string height, bool displayWhenSelected, bool isChoiceSelected, string openEndValue, string cssClass, bool inline)
        {
            if (displayWhenSelected)
            {
                cssClass = ConcatCssClasses(cssClass, "openEndHidden");

                // If choice not selected, hide the input
                if (!isChoiceSelected)
                {
                    htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                }
            }

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            htmlWriter.RenderBeginTag(inline ? HtmlTextWriterTag.Span : HtmlTextWriterTag.Div);    // DIV (open end)

            // Render caption element
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.For, name);
            // The caption label is always hidden. It gives the textarea an accessible name without
            // showing the choice text twice.
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Label);
            htmlWriter.Write(label);
            htmlWriter.RenderEndTag();

            // Render open end control (normal <TextArea>-tag)
            RenderOpenEndInput(htmlWriter, name, maxLength, width, height, displayWhenSelected, isChoiceSelected, openEndValue);

            htmlWriter.RenderEndTag();  // DIV (open end) // Open end rendered
        }

        private void RenderOpenEndInput(HtmlTextWriter htmlWriter, string name, int? maxLength, string width, string height, bool displayWhenSelected, bool isChoiceSelected, string openEndValue)
        {
            // Add attributes for INPUT tag
            RenderStyleAttributeWithValue(htmlWriter, HtmlTextWriterStyle.Width, width);
            RenderStyleAttributeWithValue(htmlWriter, HtmlTextWriterStyle.Height, height);
            // A max length of 0 means no specific limit and is written as 4000. A null max length
            // writes no attribute.
            if (maxLength == 0)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Maxlength, "4000");
            }
            else if (maxLength != null)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Maxlength, maxLength.ToString());
            }
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, name);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, name);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("openEnd", "textArea"));

            // The textarea of an unselected choice is disabled, so browsers do not post its text.
            if (!isChoiceSelected)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }

            // Render input
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Textarea);

            // Write value begin tag
            if (openEndValue != null)
            {
                // The open-end value is HTML-encoded, while choice text and labels elsewhere are
                // written raw.
                htmlWriter.WriteEncodedText(openEndValue);
            }

            htmlWriter.RenderEndTag(); // TEXTAREA
        }

        /// <summary>
        /// Renders a label
        /// </summary>
        protected void RenderLabel(HtmlTextWriter writer, string text, string labelFor, params string[] cssClasses)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                RenderAttributeWithValue(writer, HtmlTextWriterAttribute.Class, ConcatCssClasses(cssClasses));
                writer.AddAttribute(HtmlTextWriterAttribute.For, labelFor);
                writer.RenderBeginTag(HtmlTextWriterTag.Label);
                writer.Write(text);
                writer.RenderEndTag();  // <label>
            }
        }

        /// <summary>
        /// Renders a text
        /// </summary>
        protected bool RenderText(HtmlTextWriter writer, string text, params string[] cssClasses)
        {
            return RenderText(writer, HtmlTextWriterTag.P, text, cssClasses);
        }
        protected bool RenderText(HtmlTextWriter writer, HtmlTextWriterTag tag, string text, params string[] cssClasses)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                RenderAttributeWithValue(writer, HtmlTextWriterAttribute.Class, ConcatCssClasses(cssClasses));
                writer.RenderBeginTag(tag);
                writer.Write(text);
                writer.RenderEndTag();  // <p>
                return true;
            }
            return false;
        }

        protected void RenderResetButton(HtmlTextWriter htmlWriter)
        {
            var defaultButton = Provider.GetSetting<bool>("DisplayResetButton");

            if (defaultButton)
            {
                // This is done to preserve the old behaviour which is to render the image button by default
                var value = Provider.GetThemeProperty<ThemeButtonType>(theme => theme.QuestionClearButton);
                // Image is assumed when the theme does not set a button type.
                ThemeButtonType buttonTheme = ThemeButtonType.Image;

                if (value != null)
                {
                    buttonTheme = (ThemeButtonType)value;
                }

                // The button text is taken from the theme first, then the translatable setting,
                // then the resource default.
                string buttonText = GetThemeText(ThemeDefaultTextItem.QuestionClearButtonText.ToString());

                if (string.IsNullOrEmpty(buttonText))
                {
                    var tranlatableText = Provider.GetTranslatableSetting<string>("ResetButtonText");
                    buttonText = (string.IsNullOrEmpty(tranlatableText)) ? Resources.Labels.Reset : tranlatableText;
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "image");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionClearButton");
                // Both an image input and a text button are written. Their display styles are
                // opposite, so exactly one is visible, depending on the theme type.
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, buttonTheme == ThemeButtonType.Image ? "none" : "block");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, GetThemeText(ThemeDefaultTextItem.QuestionClearButtonImage.ToString()));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, buttonText);
                htmlWriter.AddAttribute("data-hoverimg", GetThemeText(ThemeDefaultTextItem.QuestionClearButtonHoverImage.ToString()));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                htmlWriter.RenderEndTag(); // INPUT

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionClearButton");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, buttonText);
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, buttonTheme == ThemeButtonType.Image ? "block" : "none");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, GetThemeText(ThemeDefaultTextItem.QuestionClearButtonTooltip.ToString()));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                htmlWriter.RenderEndTag(); // INPUT
            }
        }

        #endregion

        #region Get answer

        /// <summary>
        /// Returns the answer to be stored in the database
        /// </summary>
        /// <param name="variable"></param>
        /// <returns>Returns an answer (if any)</returns>
        public virtual Answer GetAnswer(IVariable variable)
        {
            // The answer that the user actually entered! -------
            Answer answer = GetAnswerFromForm(variable);

            // No answer added? --------------
            if (answer == null || answer.IsEmpty)
            {
                // Use 'soft prompt' choice (hidden invisible selection) if defined
                if (Provider.AnswerRequired == AnswerRequired.AlwaysPrompt || Provider.AnswerRequired == AnswerRequired.NativePrompt)
                {
                    GetSoftPromptInvisibleMentions(variable, ref answer);
                }
                else if (variable.VariableTypeEnum == VariableType.Single)
                {
                    GetDefaultInvisibleMentions(variable, ref answer);
                }
            }

            return answer;
        }

        /// <summary>
        /// Returns the answer that should be used when rendering the control.
        /// This is not necessarily the same as the answer to be returned when obtaining
        /// the answer from the control, eg. we may return a soft prompt invisible mention
        /// when getting the answer but not when rendering.
        /// </summary>
        /// <param name="variable">Represents the question item you want an answer from</param>
        /// <returns>Returns an answer (if any)</returns>
        protected virtual Answer GetAnswerForRender(IVariable variable)
        {
            // The provider's Execute wrapper surrounds the lookup; it is not called directly.
            return Provider.ExecuteGetAnswer(() => GetAnswerForVariable(variable));
        }

        private Answer GetAnswerForVariable(IVariable variable)
        {
            // Values in the posted form take precedence over the stored answer, so a redisplayed
            // page shows what the respondent just entered.
            Answer answer = GetAnswerFromForm(variable);
            if (answer == null || answer.IsEmpty)
            {
                answer = Provider.GetAnswer(variable);
            }

            // Add mention if no answer has been provided. If questiontype is AutoComplete, do not call this method
            // other wise it will add a invisible choice to the AutoComplete drop down.
            if ((answer == null || answer.IsEmpty) && !GetType().Equals(typeof(MelviVio.Web.Controls.Standard.AutoComplete)) &&
                 !GetType().Equals(typeof(MelviVio.Web.Controls.Mobile.AutoComplete)) &&
                 (Provider.AnswerRequired == AnswerRequired.AlwaysPrompt || Provider.AnswerRequired == AnswerRequired.NativePrompt))
            {
                GetSoftPromptInvisibleMentions(variable, ref answer);
            }

            return answer;
        }

        /// <summary>
        /// Gets the first returned action from a variable
        /// </summary>
        /// <param name="variable">The questions variable</param>
        /// <returns>The first mention</returns>
        protected Mention GetFirstMention(IVariable variable)
        {
            // Obtain the answer
            Answer answer = GetAnswerForRender(variable);
            Mention firstMention = null;
            if (answer != null)
            {
                firstMention = answer.GetFirstMention();
            }

            return firstMention;
        }

        /// <summary>
        /// Gets the value of the first mention returned
        /// </summary>
        /// <param name="variable">The variable</param>
        /// <returns>The value</returns>
        protected virtual string GetFirstMentionValue(IVariable variable)
        {
            // Obtain the mention
            Mention mention = Provider.ExecuteGetFirstMention(() => GetFirstMention(variable));
            return (mention !=  null)? mention.Value : string.Empty;
        }

        /// <summary>
        /// Get the mention index for a certain choice.
        /// This is used to know if the choice has been chosen or not.
        /// </summary>
        /// <param name="choice">The choice to get the mention for.</param>
        /// <param name="currentAnswer">The answer for the current variable.</param>
        protected int? GetMentionForChoice(IChoice choice, Answer currentAnswer)
        {
            int? mention = null;

            if (currentAnswer == null)
            {
                return null;
            }
            // This returns null when there is no answer; otherwise the index comes from the
            // answer's mentions.
            mention = currentAnswer.Mentions.GetMentionIndex(choice.Value);

            return mention;
        }

        /// <summary>
        /// Check if a choices is selected. Selected if equal to the value
        /// or if is the default
        /// </summary>
        /// <param name="choice">The choice to check</param>
        /// <param name="currentAnswer">The current answer (mentions selected)</param>
        /// <returns>True if the choice if selected else false</returns>
        protected bool IsChoiceSelected(IChoice choice, Answer currentAnswer)
        {
            // With no answer, a choice counts as selected when it is marked Default and its logic
            // allows it to show. Once any answer exists, defaults are ignored and only a matching
            // mention value counts.
            if (currentAnswer == null || currentAnswer.IsEmpty)
            {
                // Skip logic hides a choice when it evaluates to true, while display logic shows a
                // choice only when it evaluates to true. This is why one result is negated and the
                // other is not.
                return choice.Default && (choice.SkipLogic == null || !Provider.ExecuteLogic(choice.SkipLogic)) && (choice.DisplayLogic == null || Provider.ExecuteLogic(choice.DisplayLogic));
            }

            return currentAnswer.GetFirstMentionWithValue(choice.Value) != null;
        }

        /// <summary>
        /// Get the value of the choices open end
        /// </summary>
        /// <param name="choice">The choice to check</param>
        /// <param name="currentAnswer">The current answer (mentions selected)</param>
        /// <returns>An answer if any mention was selected</returns>
        protected string GetChoiceOpenEndValue(IChoice choice, Answer currentAnswer)
        {
            if (currentAnswer != null)
            {
                Mention mention = currentAnswer.GetFirstMentionWithValue(choice.Value);

                if (mention != null)
                {
                    return mention.OpenEnd;
                }
            }
            // An empty string, not null, means there is no open-end text.
            return string.Empty;
        }

        /// <summary>
        /// Gets an invisible soft prompt mention
        /// This is used when a question should always require an answer or be forced on back,
        /// but the respondent has left the question without choosing any mentions.
        /// </summary>
        /// <param name="variable">The variable</param>
        /// <param name="answer">The answer to use (can be null)</param>
        protected virtual void GetSoftPromptInvisibleMentions(IVariable variable, ref Answer answer)
        {
            string softPromptChoiceCode = Provider.GetSetting<string>("SoftPromptChoiceCode");
            GetSoftPromptInvisibleMentions(variable, ref answer, softPromptChoiceCode);
        }

        protected void GetSoftPromptInvisibleMentions(IVariable variable, ref Answer answer, string softPromptChoiceCode)
        {
            if (variable.ChoiceList != null && !string.IsNullOrEmpty(softPromptChoiceCode))
            {
                // The variable must have a hidden(invisible) choice with the SoftChoiceCode from the question builder settings
                IChoice choice = variable.ChoiceList.Choices.Where((c =>
                    !c.Visible && c.Value.Equals(softPromptChoiceCode, StringComparison.InvariantCultureIgnoreCase))).FirstOrDefault();

                if (choice != null)
                {
                    if (answer == null)
                    {
                        // A new answer is created only when a matching choice exists. Otherwise a
                        // null answer stays null.
                        answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix) { HasValueChanged = true };
                    }
                    else
                    {
                        answer.HasValueChanged = true;
                    }

                    // The mention is added using the choice's own value rather than the setting's
                    // spelling, so the stored code keeps the casing from the choice list.
                    answer.AddMention(choice.Value);
                }
            }
        }

        /// <summary>
        /// Adds a default invisible mention 
        /// </summary>
        /// <param name="variable">The variable</param>
        /// <param name="answer">The answer</param>
        protected void GetDefaultInvisibleMentions(IVariable variable, ref Answer answer)
        {
            // Question types that collect free values, or rank and sort their choices, never
            // receive hidden default mentions, even if their choice list holds hidden default
            // choices.
            if (variable != null
                && variable.ChoiceList != null
                && variable.Question.Type.Name != "CardSort"
                && variable.Question.Type.Name != "Carrousel"
                && variable.Question.Type.Name != "DragDropRanking"
                && variable.Question.Type.Name != "NumericRanking"
                && variable.Question.Type.Name != "EmailAddressAnswer"
                && variable.Question.Type.Name != "DateTimeAnswer"
                && variable.Question.Type.Name != "NumericAnswer"
                && variable.Question.Type.Name != "OpenEndAnswer"
                && variable.Question.Type.Name != "TextAnswer"
            )
            {
                // The variable must not have any choices already selected (eg. back button on page)
                // and the number of already selected choices must allow for new choices (if scale multi select)

                // The variable must have invisible choices
                IChoice[] choices = variable.ChoiceList.Choices.Where((choice) =>
                        !choice.Visible && choice.Default)
                        .OrderBy(choice => choice.Position).ToArray();

                if (choices.Length > 0)
                {
                    // The question's MaxAllowedAnswers setting takes precedence over the
                    // variable's own MaxMention. Example: with 3 hidden default choices and
                    // MaxAllowedAnswers = 2, only the first two by position are considered for
                    // adding.
                    int maxNumber = Provider.GetSetting<int?>("MaxAllowedAnswers") ?? variable.MaxMention;

                    // HasValueChanged is set on both a new and an existing answer, so the injected
                    // mentions are treated as a change to be stored.
                    if (answer == null)
                    {
                        answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix) { HasValueChanged = true };
                    }
                    else
                    {
                        answer.HasValueChanged = true;
                    }

                    // Loop through all definition choices and check if they exists in the selected mentions (already selected)
                    for (int i = 0; i < choices.Length && i < maxNumber; i++)
                    {
                        // For each default choices (which is not visible), add a mention
                        // Hidden choices with skip/display logic should never be added as a selected choice

                        if ((choices[i].SkipLogic == null || !Provider.ExecuteLogic(choices[i].SkipLogic)) && 
                                (choices[i].DisplayLogic == null || Provider.ExecuteLogic(choices[i].DisplayLogic)))
                        {                            
                            answer.AddMention(choices[i].Value);
                        }
                    }
                }
            }
        }

        #endregion

        #region Conversions

        /// <summary>
        /// Converts a string from the respondents language (number format) to the invariant format,
        /// where 12,42 (eg.) is rendered as 12.42 instead.
        /// </summary>
        /// <param name="value">The value to convert</param> 
        /// <returns>Newly converted string or the same string if no conversion is possible</returns>
        protected virtual decimal? ConvertUserInputToNumeric(string value)
        {
            decimal result;
            // Parsing tries the respondent's render culture first, then the "en" culture, then the
            // invariant culture, and stops at the first that succeeds. With a comma-decimal render
            // culture, "12,42" parses as 12.42; "12.42" may fail there and still parse under "en".
            // Because NumberStyles.Any allows thousands separators, a comma-decimal value such as
            // "12,42" read under "en" would become 1242, so the order of the three attempts
            // matters.
            if (!decimal.TryParse(value, NumberStyles.Any, GetRenderCultureInfo(), out result)
                && !decimal.TryParse(value, NumberStyles.Any, CultureInfo.GetCultureInfo("en"), out result)
                && !decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// The culture to use for rendering numeric and dates. This is overridden in subclasses when
        /// the culture depends on the mobile language selected by the user.
        /// </summary>
        protected CultureInfo GetRenderCultureInfo()
        {
            // A RenderLanguage that names no known culture is logged and ignored, and the culture
            // captured at Initialize is used instead.
            if (!string.IsNullOrEmpty(Provider.RenderLanguage))
            {
                try
                {
                    return CultureInfo.GetCultureInfo(Provider.RenderLanguage);
                }
                catch (CultureNotFoundException e)
                {
                    Torrira.Diagnostic.Logger.Error(e);
                }
            }
            return Culture;
        }

        /// <summary>
        /// Converts a string from the invariant format (12.42),
        /// to the format used by the respondents language (12,42) for instance.
        /// </summary>
        /// <param name="value">The value to convert</param> 
        /// <returns>Newly converted string or the same string if no conversion is possible</returns>
        protected virtual string ConvertNumericToUserLanguage(string value)
        {
            IVariable variable = GetFirstVariable();

            // Values that are choice codes are returned unchanged, so code values are never
            // reformatted as numbers.
            if (string.IsNullOrWhiteSpace(value) || (variable.ChoiceList != null && variable.ChoiceList.GetByValue(value) != null))
            {
                // Do not convert codes
                return value;
            }
            else
            {
                decimal numericValue = 0;
                int decimals = Provider.GetSetting<int?>("NumberOfDecimals") ?? 0;

                string format = "N" + decimals;
                // The value is formatted with "N" plus NumberOfDecimals in the control's Culture.
                // For example, "1234.5" with 2 decimals in a comma-decimal culture gives
                // "1.234,50".
                if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out numericValue))
                {
                    return numericValue.ToString(format, Culture);
                }
                else
                {
                    // When the value does not parse, numericValue is still 0, so this returns zero
                    // formatted as "N" plus decimals in the current thread culture, not the
                    // original text.
                    return numericValue.ToString(format);
                }
            }
        }

        /// <summary>
        /// Uncapitalize the first character of a string
        /// </summary>
        /// <param name="value">The string to take the first character of</param>
        /// <returns>String with first character uncapitalized</returns>
        protected static string Uncapitalize(string value)
        {
            // This requires a non-empty value; an empty string would throw here.
            return char.ToLower(value[0], CultureInfo.InvariantCulture) + value.Substring(1);
        }

        /// <summary>
        /// Concatenates css classes with a space between them.
        /// </summary>
        /// <param name="classes">Css classes to concatenate</param>
        /// <returns>String of concatenated css classes</returns>
        protected static string ConcatCssClasses(params string[] classes)
        {
            // Trim removes only the outer spaces. Empty entries in the middle still leave doubled
            // spaces, which class attributes tolerate.
            return string.Join(" ", classes).Trim();
        }

        #endregion

        #region Other protected methods

        /// <summary>
        /// Gets the first variable on a question. Mostly used for Single questions
        /// </summary>
        /// <returns>First variable found on the question</returns>
        protected IVariable GetFirstVariable()
        {
            return Provider.GetVariables(false, false).FirstOrDefault();
        }

        /// <summary>
        /// Gets all variables on a question.  Used for matrix and grid types.
        /// </summary>
        /// <returns>Collection of variables</returns>
        protected IEnumerable<IVariable> GetVariables()
        {
            return Provider.GetVariables(false, false);
        }

        /// <summary>
        /// Gets the unique div Id of the question header
        /// </summary>
        /// <returns></returns>
        protected virtual string GetQuestionHeaderDivId()
        {
            return string.Format("Q_{0}", Provider.GetQuestionName());
        }

        /// <summary>
        /// Returns validated ID to be used for an HTML control (mainly used on client
        /// side where browsers do not support spaces, other willd characters etc.)
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <returns>The new value</returns>
        protected virtual string GetValidHTMLAttribute(string value)
        {
            // Spaces and backslashes are removed, then diacritics are removed, so a variable name
            // can be used in an id or name attribute.
            return Html.RemoveDiacritics(value.Replace(" ", string.Empty).Replace(@"\", string.Empty));
        }

        /// <summary>
        /// Returns a valid, unique, control name based on the variable and matrix
        /// </summary>
        protected virtual string GetValidControlName(IVariable variable)
        {
            // The matrix index is appended, so the same variable repeated in several matrix
            // iterations gets distinct form field names.
            return string.Format("{0}_{1}", GetValidHTMLAttribute(variable.Name), Provider.CurrentMatrix);
        }

        /// <summary>
        /// Generates a valid, unique id for a Choice (based on variable).
        /// </summary>
        protected virtual string GetValidChoiceControlName(IVariable variable)
        {
            string validControlName = GetValidControlName(variable);

            // Choices behind a multiple answer variable must be prefixed
            // with C- due to database structure :)
            if (variable.VariableTypeEnum == VariableType.MultiSelect)
            {
                validControlName = string.Format("C-{0}", validControlName);
            }

            return validControlName;
        }

        /// <summary>
        /// Gets the unique choice ID
        /// </summary>
        /// <param name="variable">The variable</param>
        /// <param name="choice">The choice - can be empty for soft prompts, hidden choices, etc</param>
        /// <returns>The new unique id</returns>
        protected virtual string GetChoiceId(IVariable variable, IChoice choice)
        {
            string validControlName = GetValidChoiceControlName(variable);
            // A null choice gives the suffix 0, which keeps the id well-formed for soft prompts
            // and hidden choices.
            return string.Format("{0}_{1}", validControlName, choice == null ? 0 : choice.Id);
        }

        /// <summary>
        /// Gets the unique choice name
        /// </summary>
        /// <param name="variable">The variable</param>
        /// <param name="choice">The choice - can be empty for soft prompts, hidden choices, etc</param>
        /// <returns>The new unique name</returns>
        protected virtual string GetChoiceName(IVariable variable, IChoice choice)
        {
            string validControlName = GetValidControlName(variable);
            // Unlike GetChoiceId, this uses the choice value rather than its Id, and it has no
            // multi-select prefix.
            return string.Format("{0}_{1}", validControlName, choice == null ? "0" : choice.Value);
        }

        /// <summary>
        /// Gets the unique open end ID for a choice
        /// </summary>
        /// <param name="variable">The variable</param>
        /// <param name="choice">The choice</param>
        /// <returns>The new unique id</returns>
        protected virtual string GetChoiceOpenEndId(IVariable variable, IChoice choice)
        {
            // Open-end ids are built from the choice id, so they inherit the "C-" prefix of
            // multi-select variables.
            string validControlName = GetChoiceId(variable, choice);
            return validControlName + "_openEnd";
        }

        /// <summary>
        /// Gets the text for a theme item
        /// </summary>
        /// <param name="name">The name of the theme item</param>
        /// <returns>The text</returns>
        protected string GetThemeText(string name)
        {
            ILocalizableText text = Provider.GetThemeText(name);

            if (text == null)
            {
                // Default theme texts must be fetched from a resource file
                return this.GetDefaultResourceText(name);
            }
            // Recalls in theme text are applied at render time.
            return Provider.ApplyRecalls(text.Text, RecallMode.Text);
        }

        /// <summary>
        /// Fetches the default theme text from the resource file
        /// </summary>
        /// <param name="name">the name of the theme to fetch</param>
        /// <returns>The text</returns>
        protected string GetDefaultResourceText(string name)
        {
            //The ResourceKey(name and the resource keys should always end with "Text")
            return Resources.Themes.ResourceManager.GetString(string.Format("{0}Text", name), Culture);
        }

        /// <summary>
        /// Gets the name of the open end for a variable
        /// </summary>
        /// <param name="variable">The variable</param>
        /// <param name="value">The value to be used for the open end. This can be empty</param>
        /// <returns>Name of the open end</returns>
        protected virtual string GetOpenEndControlName(IVariable variable, string value = null)
        {
            int? choiceId = null;
            if (variable.ChoiceList != null)
            {
                // The open-end name includes the choice Id only when the value matches a choice in
                // the list. Otherwise it falls back to "<control>_openEnd".
                var choice = variable.ChoiceList.Choices.FirstOrDefault(c => c.Value == value);
                if (choice != null)
                {
                    choiceId = choice.Id;
                }
            }

            if (choiceId.HasValue)
            {
                return String.Format("{0}_{1}_openEnd", GetValidControlName(variable), choiceId);
            }

            return String.Format("{0}_openEnd", GetValidControlName(variable));
        }

        /// <summary>
        /// Get a random generator, based on the respondents id + the matrix + questions id
        /// </summary>
        /// <param name="variable"></param>
        /// <returns></returns>
        protected Random GetSimulationRandom(IVariable variable)
        {
            // Create a seed that will always return the same series of random numbers for the same question and repondent.
            // The seed is offset by question id, to ensure a different series of numbers for different questions
            return new Random(Provider.CurrentRespondent.Id + Provider.CurrentMatrix + variable.Id);
        }

        /// <summary>
        /// Create an answer that can be saved to the database, with a mention, open end etc.
        /// </summary>
        /// <param name="variable"></param>
        /// <param name="value"></param>
        /// <param name="openEndValue"></param>
        /// <returns></returns>
        protected Answer CreateSimulatedAnswer(IVariable variable, string value, string openEndValue = null)
        {
            // Create answer
            Answer answer = AnswerFactory.CreateEmptyAnswer(variable, Provider.CurrentMatrix);
            // Add mention and open end
            answer.AddMention(value, openEndValue);
            return answer;
        }

        /// <summary>
        /// Returns a name for the question type, to be used for attributes in the question
        /// </summary>
        protected virtual string GetQuestionTypeAttribute()
        {
            return Provider.GetQuestionTypeName().ToLowerInvariant();
        }

        /// <summary>
        /// Returns true if the value of the choice with the specified variable should be rendered
        /// for the purpose of a hidden field, rendered to clientside javascript.
        /// </summary>
        /// <param name="variable"></param>
        /// <param name="choice"></param>
        /// <returns></returns>
        protected virtual bool ShouldRenderChoiceValue(IVariable variable, IChoice choice)
        {
            // In the base class, a value is rendered only for a null choice.
            return choice == null;
        }

        #endregion

        #region Public abstract methods

        /// <summary>
        /// Gets the answer for simulation based on previous answers.
        /// </summary>
        /// <param name="variable">The variable to simulate.</param>
        /// <param name="choiceProbabilities">Calculates the probality of each choice</param>
        /// <returns></returns>
        public abstract Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities);

        /// <summary>
        /// Renders the content of the object
        /// </summary>
        public abstract void RenderContent(HtmlTextWriter htmlWriter);
        #endregion
    }
}
