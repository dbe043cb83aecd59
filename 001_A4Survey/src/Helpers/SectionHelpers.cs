using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Projects;
using Evsano.Data;
using Evsano.Framework;
using Resources;
using A4Survey.StateManagement;
using A4Survey.ValidationAttributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace A4Survey.Helpers
{
    public static class SectionHelpers
    {
        /// <summary>
        /// Number of chars (strlen) after which the builder returns long-label class in column width.
        /// </summary>
        private const int LongLabelThreshold = 50; // Number of chars (strlen) after which the builder returns long-label class in column width.

        /// <summary>
        /// HTML readonly attributes doesn't work on dropdownlist, so we use disabled instead
        /// </summary>
        private static RouteValueDictionary ConvertReadonlyToDisabled(object htmlAttributes)
        {
            // Null attributes produce a null result and no conversion is done.
            RouteValueDictionary result = null;

            if (htmlAttributes != null)
            {
                // Converts underscores in anonymous-object property names to hyphens, so data_x
                // becomes data-x. A null input leaves the result null, which the MVC helpers
                // accept as "no attributes".
                result = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);

                // Browsers ignore readonly on select elements and on checkboxes and radios, so
                // disabled is added to make them non-editable. Disabled controls are not posted,
                // so the bound property falls back to its default on submit unless it is posted
                // some other way.
                if (result.ContainsKey("readonly"))
                {
                    result.Add("disabled", "disabled");
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a section title used in Label, adding ":" at the end if not already present
        /// </summary>
        /// <param name="title">Title</param>
        /// <param name="addColon">Add colon</param>
        private static string GetSectionTitle(object title, bool addColon = true)
        {
            // Convert.ToString turns null into an empty string and calls ToString on other
            // objects, so an IHtmlString title is reduced to its markup text.
            string strTitle = Convert.ToString(title);
            // Null, empty or whitespace titles yield an empty string. This also keeps Last() from
            // throwing on an empty sequence.
            if (string.IsNullOrWhiteSpace(strTitle))
            {
                return string.Empty;
            }

            if (addColon)
            {
                // The title is left unchanged when it already ends in terminal punctuation. "Name"
                // becomes "Name:", but "Why?" stays "Why?".
                var charFinalLetter = ".!?:;";
                char lastChar = strTitle.Last();
                if (!charFinalLetter.ToCharArray().Any(x => x == lastChar))
                {
                    strTitle = strTitle + ":";
                }
            }

            return strTitle;
        }

        /// <summary>
        /// Returns a section title used in Label, adding ":" at the end if not already present.
        /// Uses the metadata if title is null.
        /// </summary>
        /// <param name="metadata">Model's metadata.</param>
        /// <param name="title">Title</param>
        /// <param name="addColon">Add colon</param>
        private static string GetSectionTitle(ModelMetadata metadata, string title, bool addColon = true)
        {
            // Use the property name if nothing is given
            if (title == null)
            {
                // Only a null title falls back to the display name; an empty string is kept and
                // later produces the &nbsp; placeholder label in SectionFor.
                title = metadata.GetDisplayName();
            }

            return GetSectionTitle(title, addColon);
        }

        #region Validate Model

        /// <summary>
        /// Returns whether the model is a datetime or not.
        /// </summary>
        /// <param name="metadata">Model metadata.</param>
        private static bool IsModelDateTime(ModelMetadata metadata)
        {
            // Unwraps Nullable<T> so that DateTime? is treated the same as DateTime.
            Type type = metadata.IsNullableValueType ? Nullable.GetUnderlyingType(metadata.ModelType) : metadata.ModelType;
            return type == typeof(DateTime);
        }

        /// <summary>
        /// Returns whether the model is numeric or not.
        /// </summary>
        /// <param name="metadata">Model metadata.</param>
        private static bool IsModelNumeric(ModelMetadata metadata)
        {
            // Uses the raw model type, so whether a nullable number counts as numeric depends on
            // the IsNumeric extension.
            return metadata.ModelType.IsNumeric();
        }

        /// <summary>
        /// Returns true if property has Required attribute.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="htmlHelper">Html helper</param>
        /// <param name="metadata">Model's metadata.</param>
        private static bool IsRequired<TModel>(this HtmlHelper<TModel> htmlHelper, ModelMetadata metadata)
        {
            bool required = false;
            // Reads the attribute from the declaring property through reflection rather than from
            // the metadata, so the RequiredAttribute-derived ConditionalRequiredAttribute is also
            // found (inherit = true). Throws if the metadata has no container type or property
            // name, as with a bare model expression.
            RequiredAttribute requiredAttribute = metadata.ContainerType.GetProperty(metadata.PropertyName).GetCustomAttribute<RequiredAttribute>(true);
            if (requiredAttribute != null)
            {
                if (requiredAttribute is ConditionalRequiredAttribute)
                {
                    object value;
                    // A plain equality check, so a model whose runtime type is a subclass of the
                    // container type falls into the other branch even though it is itself the
                    // container instance.
                    if (htmlHelper.ViewData.Model.GetType() == metadata.ContainerType)
                    {
                        value = htmlHelper.ViewData.Model;
                    }
                    else // The model is a subclass
                    {
                        Type type = htmlHelper.ViewData.Model.GetType();
                        // Finds the first public instance property on the view model whose
                        // declared type equals the metadata's container type. That property's
                        // value is then handed to the conditional attribute, so when several
                        // properties share that type only the first one found is consulted.
                        PropertyInfo property = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(p => p.PropertyType == metadata.ContainerType);
                        value = type.GetProperty(property.Name).GetValue(htmlHelper.ViewData.Model);
                    }

                    // A conditional attribute decides from the container instance whether the
                    // field counts as required. The result only drives the "required" CSS class
                    // and the empty drop-down option here; it does not change server-side
                    // validation.
                    required = ((ConditionalRequiredAttribute)requiredAttribute).IsEnabled(value);
                }
                else
                {
                    required = true;
                }
            }

            return required;
        }

        /// <summary>
        /// Returns Label with custom 'for' attribute.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        private static MvcHtmlString HtmlLabel<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title)
        {
            string htmlFieldName = ExpressionHelper.GetExpressionText(expression);
            var tag = new TagBuilder("label")
            {
                Attributes = { ["for"] = TagBuilder.CreateSanitizedId(htmlHelper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(htmlFieldName)) },
                InnerHtml = title
            };
            // TagBuilder.ToString gives a normal element with its closing tag.
            return MvcHtmlString.Create(tag.ToString());
        }

        #endregion

        #region Display Text

        /// <summary>
        /// Returns a section with a display text as field.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        public static MvcHtmlString SectionDisplayTextFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title)
        {
            var result = new StringBuilder();

            title = GetSectionTitle(ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData), title);
            result.AppendLine("<div class=\"section no-padding\">");
            // The long-label class is chosen from the title length after the colon is added. A
            // 50-character title becomes 51 and crosses the threshold.
            result.AppendFormat("<div class=\"title {0}\">{1}</div>\n", title.Length > LongLabelThreshold ? "long-label" : string.Empty, htmlHelper.Label(ExpressionHelper.GetExpressionText(expression), title));
            result.AppendFormat("<div class=\"field\">{0}</div>\n", htmlHelper.DisplayTextFor(expression).ToHtmlString());
            result.AppendLine("</div>");

            return MvcHtmlString.Create(result.ToString());
        }

        #endregion

        #region Section with custom label

        /// <summary>
        /// Returns a section with a given label. Used for Text list for example.
        /// </summary>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="title">Section title.</param>
        /// <param name="label">Custom label.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        public static MvcHtmlString SectionLabel(this HtmlHelper htmlHelper, object title, object label, string sectionClasses = null)
        {
            var result = new StringBuilder();

            result.AppendFormat("<div class=\"section no-padding {0}\">\n", sectionClasses);
            // Title and label are inserted unencoded, so label may carry HTML markup; any user
            // text must be encoded by the caller.
            result.AppendFormat("<div class=\"title\">{0}</div>\n", GetSectionTitle(title));
            result.AppendFormat("<div class=\"field\">{0}</div>\n", label);
            result.AppendLine("</div>");
            return MvcHtmlString.Create(result.ToString());
        }

        #endregion

        #region Section

        /// <summary>
        /// Returns a section given an inputHtml. No validation is done on this section.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="title">Section title.</param>
        /// <param name="inputHtml">Section content.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        public static MvcHtmlString Section<TModel>(this HtmlHelper<TModel> htmlHelper, IHtmlString inputHtml, string title = null, string sectionClasses = null)
        {
            var result = new StringBuilder();

            result.AppendFormat("<div class=\"section {0}\">", sectionClasses);
            // The empty placeholder keeps the class attribute shape the same as in the other
            // sections; no required or long-label class is computed here.
            result.AppendFormat("<div class=\"title {0}\">{1}</div>", string.Empty, GetSectionTitle(title));
            result.AppendLine("<div class=\"field\">");
            // Appended as is, with no validation message, unlike SectionFor.
            result.Append(inputHtml);
            result.AppendLine("</div>");
            result.AppendLine("</div>");

            return MvcHtmlString.Create(result.ToString());
        }

        /// <summary>
        /// Returns a section given an inputHtml.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="inputHtml">Section content.</param>
        /// <param name="title">Custom section title (Labels by default).</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        public static MvcHtmlString SectionFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, IHtmlString inputHtml, string title, string sectionClasses = null)
        {
            var result = new StringBuilder();
            ModelMetadata mm = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);
            // Resolves the title before the checks below, because the long-label test needs the
            // final text including the added colon.
            title = GetSectionTitle(mm, title);

            IList<string> class_ = new List<string>();
            if (htmlHelper.IsRequired(mm))
            {
                class_.Add("required");
            }
            if (title.Length > LongLabelThreshold)
            {
                class_.Add("long-label");
            }

            // Each section gets a per-property class such as "v-firstNameSection" from the
            // property name with its first letter in lower case, which scripts and styles can
            // target.
            result.AppendFormat("<div class=\"section {0} {1}\">", string.Format("v-{0}Section", mm.PropertyName.ToFirstCharLower()), sectionClasses);
            // A blank title still renders a non-breaking space so the title column keeps its width
            // and the fields stay aligned.
            result.AppendFormat("<div class=\"title {0}\">{1}</div>", string.Join(" ", class_), string.IsNullOrWhiteSpace(title) ? new MvcHtmlString("&nbsp;") : htmlHelper.HtmlLabel(expression, title));
            result.AppendLine("<div class=\"field\">");
            result.Append(inputHtml);
            // Always emits the error container, even when empty, so client-side validation has a
            // place to write messages.
            result.AppendFormat("<div class=\"error\">{0}</div>", htmlHelper.ValidationMessageFor(expression).ToHtmlString());
            result.AppendLine("</div>");
            result.AppendLine("</div>");
            return MvcHtmlString.Create(result.ToString());
        }

        #endregion

        #region htmlAttributes

        /// <summary>
        /// Generates HTML attributes for a given model's TProperty.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="htmlAttributes">Attributes for the surrounding div.</param>
        public static IDictionary<string, object> GetHtmlAttributesForText<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, IDictionary<string, object> htmlAttributes = null)
        {
            ModelMetadata mm = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);
            // Null attributes get a fresh dictionary. A caller-supplied dictionary is changed in
            // place, and Add throws if it already holds "maxlength" or "autocomplete", so callers
            // must not pre-set those keys.
            htmlAttributes = htmlAttributes ?? new RouteValueDictionary();

            // StringLength (Maxlength)
            StringLengthAttribute stringLengthAttribute = mm.ContainerType.GetProperty(mm.PropertyName).GetCustomAttribute<StringLengthAttribute>(true);
            if (stringLengthAttribute != null)
            {
                // Mirrors the StringLength maximum so the browser stops input at the same length
                // the server validates. No attribute means no limit is emitted.
                htmlAttributes.Add("maxlength", stringLengthAttribute.MaximumLength);
            }

            // Autocomplete
            htmlAttributes.Add("autocomplete", "off");

            return htmlAttributes;
        }

        /// <summary>
        /// Generates HTML attributes for a given model's TProperty.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="htmlAttributes">Attributes for the surrounding div.</param>
        public static IDictionary<string, object> GetHtmlAttributesForNumeric<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, IDictionary<string, object> htmlAttributes = null)
        {
            ModelMetadata mm = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);
            // The dictionary passed in is changed in place, and Add throws for keys already
            // present, such as a caller-set "data-v-min" or "placeholder".
            htmlAttributes = htmlAttributes ?? new RouteValueDictionary();

            // Need to get the metadata directly from PropertyInfo
            RangeAttribute rangeAttribute = mm.ContainerType.GetProperty(mm.PropertyName).GetCustomAttribute<RangeAttribute>(true);
            if (rangeAttribute != null)
            {
                htmlAttributes.Add("data-v-min", 0);
                htmlAttributes.Add("data-v-max", rangeAttribute.Maximum);
                // The empty string fills placeholder {0} of the range message, so only the minimum
                // and maximum appear in the hint. Example: Range(1, 10) gives the message
                // formatted with "", 1 and 10.
                htmlAttributes.Add("placeholder", string.Format(ErrorMessages.RangeValidation, "", rangeAttribute.Minimum, rangeAttribute.Maximum));
            }
            else // No range attribute, but we need to set min and max for the numeric format
            {
                htmlAttributes.Add("data-v-min", 0);
                Type type = mm.IsNullableValueType ? Nullable.GetUnderlyingType(mm.ModelType) : mm.ModelType;
                // Uses the underlying type so that int? reads int.MaxValue; Nullable<T> has no
                // MaxValue field of its own.
                FieldInfo maxValueField = type.GetField("MaxValue");
                if (maxValueField != null) // if the field is not null, we use the max value
                {
                    // For primitive numeric types the static MaxValue field is read, such as
                    // 2147483647 for int. The instance argument is ignored for a static field, so
                    // passing the model value has no effect.
                    htmlAttributes.Add("data-v-max", maxValueField.GetValue(mm.Model));
                }
                else
                {
                    // Types with no public static MaxValue field get a fifteen-digit limit of
                    // nines, "999999999999999", for the client-side numeric format.
                    htmlAttributes.Add("data-v-max", "".PadRight(15, '9'));
                }
            }

            bool isDecimal = mm.ModelType.IsDecimal();
            // The empty thousands separator keeps grouping characters out of the posted value, so
            // model binding sees digits and at most one decimal separator.
            htmlAttributes.Add("data-a-sep", "");
            // Taken from the current thread culture so that the client-side decimal separator
            // matches the one the server expects when it parses the posted value, for example ","
            // under fr-FR.
            htmlAttributes.Add("data-a-dec", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            // Only decimal properties allow fractional digits, and two of them; every other
            // numeric type is limited to whole numbers on the client.
            htmlAttributes.Add("data-m-dec", isDecimal ? 2 : 0);

            // Autocomplete
            htmlAttributes.Add("autocomplete", "off");

            // Update class
            htmlAttributes["class"] += " h-autonumeric";

            return htmlAttributes;
        }

        /// <summary>
        /// Generates HTML attributes for a given model's TProperty.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="htmlAttributes">Attributes for the surrounding div.</param>
        /// <param name="cssClass">Css classes to be added to the control that handle datetime events.</param>
        public static IDictionary<string, object> GetHtmlAttributesForDateTime<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string cssClass, IDictionary<string, object> htmlAttributes = null)
        {
            ModelMetadata mm = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);
            htmlAttributes = htmlAttributes ?? new RouteValueDictionary();

            // Autocomplete
            htmlAttributes.Add("autocomplete", "off");

            // Update class
            htmlAttributes["class"] += " " + cssClass;

            return htmlAttributes;
        }

        /// <summary>
        /// Returns HTML attributes to handle autocomplete text-box.
        /// </summary>
        /// <typeparam name="TModel">The type of the model.</typeparam>
        /// <typeparam name="TProperty">The type of the value property.</typeparam>
        /// <param name="htmlHelper">The HTML helper instance that this method extends.</param>
        /// <param name="expression">An expression that identifies the value property.</param>
        /// <param name="htmlAttributes">An object that contains the HTML attributes to set for the element. Use an underscore character (_) instead of a hyphen.</param>
        public static RouteValueDictionary GetHtmlAttributesForAutoComplete<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, object htmlAttributes)
        {
            ModelMetadata mm = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);
            // Boxed null becomes default(TProperty). For a value type that means 0 or its
            // equivalent rather than null, and that value is written to data-value.
            TProperty property = (TProperty)(mm.Model ?? default(TProperty));

            RouteValueDictionary result = null;

            if (htmlAttributes == null)
            {
                result = new RouteValueDictionary();
            }
            else
            {
                result = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
            }

            // Add the properties we want for autocomplete
            result.Add("data-value", property);
            result.Add("autocomplete", "off");

            return result;
        }

        #endregion

        #region TextBox

        /// <summary>
        /// Returns a section generating an html input element for a model's property and its section.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="htmlAttributes">Attributes for the textbox.</param>
        public static MvcHtmlString SectionTextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title, object htmlAttributes)
        {
            return htmlHelper.SectionTextBoxFor(expression, title, null, HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
        }

        /// <summary>
        /// Returns a section generating an html input element for a model's property and its section.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        /// <param name="htmlAttributes">Attributes for the textbox.</param>
        public static MvcHtmlString SectionTextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title, string sectionClasses, object htmlAttributes)
        {
            return htmlHelper.SectionTextBoxFor(expression, title, sectionClasses, HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
        }

        /// <summary>
        /// Returns a section generating an html input element for a model's property and its section.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="htmlAttributes">Attributes for the textbox.</param>
        public static MvcHtmlString SectionTextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title, IDictionary<string, object> htmlAttributes)
        {
            return htmlHelper.SectionTextBoxFor(expression, title, null, htmlAttributes);
        }

        /// <summary>
        /// Returns a section generating an html input element for a model's property and its section.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        /// <param name="htmlAttributes">Attributes for the textbox.</param>
        public static MvcHtmlString SectionTextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title = null, string sectionClasses = null, IDictionary<string, object> htmlAttributes = null)
        {
            ModelMetadata mm = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);
            MvcHtmlString mvcHtmlString = null;
            // The numeric check comes first; DateTime values reach the general date-time branch,
            // and everything else is treated as text.
            if (IsModelNumeric(mm))
            {
                mvcHtmlString = htmlHelper.TextBoxFor(expression, htmlHelper.GetHtmlAttributesForNumeric(expression, htmlAttributes));
            }
            else if (IsModelDateTime(mm))
            {
                // "g" is the culture's short date and short time pattern, matching the date-time
                // picker class added to the attributes.
                mvcHtmlString = htmlHelper.TextBoxFor(expression, "{0:g}", htmlHelper.GetHtmlAttributesForDateTime(expression, "h-datetimepicker", htmlAttributes));
            }
            else
            {
                mvcHtmlString = htmlHelper.TextBoxFor(expression, htmlHelper.GetHtmlAttributesForText(expression, htmlAttributes));
            }
            return htmlHelper.SectionFor(expression, mvcHtmlString, title, sectionClasses);
        }

        /// <summary>
        /// Returns a section generating an html date input element for a model's property and its section using a datepicker from bootstrap.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        /// <param name="htmlAttributes">Attributes for the textbox.</param>
        public static MvcHtmlString SectionDateTextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title = null, string sectionClasses = null, IDictionary<string, object> htmlAttributes = null)
        {
            // The metadata result is discarded; the call still throws early for an expression that
            // MVC cannot evaluate.
            ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);
            // "d" is the short date pattern of the current culture. Both "date" and "h-datepicker"
            // are added as classes.
            MvcHtmlString mvcHtmlString = htmlHelper.TextBoxFor(expression, "{0:d}", htmlHelper.GetHtmlAttributesForDateTime(expression, "date h-datepicker", htmlAttributes));
            return htmlHelper.SectionFor(expression, mvcHtmlString, title, sectionClasses);
        }

        /// <summary>
        /// Returns a section generating an html time input element for a model's property and its section.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        /// <param name="htmlAttributes">Attributes for the textbox.</param>
        public static MvcHtmlString SectionTimeTextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title = null, string sectionClasses = null, IDictionary<string, object> htmlAttributes = null)
        {
            ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);
            // "t" is the short time pattern of the current culture.
            MvcHtmlString mvcHtmlString = htmlHelper.TextBoxFor(expression, "{0:t}", htmlHelper.GetHtmlAttributesForDateTime(expression, "h-timepicker", htmlAttributes));
            return htmlHelper.SectionFor(expression, mvcHtmlString, title, sectionClasses);
        }

        #endregion

        #region DropDownListFor

        /// <summary>
        /// Returns a section generating an html dropdown element for a model's property and its section.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="selectList">Select list.</param>
        /// <param name="title">Section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        /// <param name="htmlAttributes">Attributes for the dropdownlist.</param>
        public static MvcHtmlString SectionDropDownListFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, IEnumerable<SelectListItem> selectList, string title = null, string sectionClasses = null, object htmlAttributes = null)
        {
            ModelMetadata metadata = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);
            string optionLabel = null;
            // A required field never gets the empty option, so the browser starts on the first
            // list item or the selected value.
            if (!htmlHelper.IsRequired(metadata))
            {
                // This is for a dropdownlist on a nullable field to add an empty option
                if (!metadata.ModelType.IsValueType || metadata.IsNullableValueType)
                {
                    // An empty option label, not null, makes MVC render a blank first option whose
                    // value is empty.
                    optionLabel = String.Empty;
                }
            }

            MvcHtmlString mvcHtmlString = htmlHelper.DropDownListFor<TModel, TProperty>(expression, selectList, optionLabel, ConvertReadonlyToDisabled(htmlAttributes));
            return htmlHelper.SectionFor(expression, mvcHtmlString, title, sectionClasses);
        }

        #endregion

        #region EnumDropDownListFor & EnumDropDownListCustomFor

        /// <summary>
        /// Returns a section generating a select element (drop-down list)
        /// Uses the Description attribute if applicable, else just shows the enum value as text
        /// </summary>
        /// <typeparam name="TModel">The type of the model.</typeparam>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="htmlHelper">The HTML helper instance that this method extends.</param>
        /// <param name="expression">An expression that identifies the object that contains the properties to render.</param>
        /// <param name="excludeValues">An enumerable that contains all the values to exclude in the dropDownList.</param>
        /// <param name="title">Custom section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        /// <param name="htmlAttributes">An object that contains the HTML attributes to set for the element or null.</param>
        public static MvcHtmlString SectionEnumDropDownListFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, IEnumerable<TProperty> excludeValues, string title = null, string sectionClasses = null, object htmlAttributes = null)
        {
            MvcHtmlString mvcHtmlString = htmlHelper.EnumDropDownListCustomFor(expression, excludeValues, ConvertReadonlyToDisabled(htmlAttributes));
            return htmlHelper.SectionFor(expression, mvcHtmlString, title, sectionClasses);
        }

        /// <summary>
        /// Returns a section generating a select element (drop-down list)
        /// Uses the Description attribute if applicable, else just shows the enum value as text
        /// </summary>
        /// <typeparam name="TModel">The type of the model.</typeparam>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="htmlHelper">The HTML helper instance that this method extends.</param>
        /// <param name="expression">An expression that identifies the object that contains the properties to render.</param>
        /// <param name="title">Custom section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        /// <param name="htmlAttributes">An object that contains the HTML attributes to set for the element or null.</param>
        public static MvcHtmlString SectionEnumDropDownListFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title = null, string sectionClasses = null, object htmlAttributes = null)
        {
            MvcHtmlString mvcHtmlString = htmlHelper.EnumDropDownListCustomFor(expression, ConvertReadonlyToDisabled(htmlAttributes));
            return htmlHelper.SectionFor(expression, mvcHtmlString, title, sectionClasses);
        }

        #endregion

        #region CheckBoxFor / EnumCheckBoxList

        /// <summary>
        /// Returns a section generating an input element with type=checkbox and using model's boolean value.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        /// <param name="htmlAttributes">Attributes for the checkbox.</param>
        public static MvcHtmlString SectionCheckBoxFor<TModel>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, bool>> expression, string title = null, string sectionClasses = null, object htmlAttributes = null)
        {
            var result = new StringBuilder();
            ModelMetadata mm = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);

            result.AppendFormat("<div class=\"section no-padding {0}\">\n", sectionClasses);
            // The title column is left empty and the label goes after the checkbox, so the text
            // sits beside the box instead of in the title column.
            result.AppendLine("<div class=\"title\"></div>");
            result.AppendLine("<div class=\"field\">");
            result.Append(htmlHelper.CheckBoxFor(expression, ConvertReadonlyToDisabled(htmlAttributes)));
            // No colon is added because the text reads as the checkbox caption.
            result.Append(htmlHelper.HtmlLabel(expression, GetSectionTitle(mm, title, false)));
            result.AppendFormat("<div class=\"error\">{0}</div>", htmlHelper.ValidationMessageFor(expression));
            result.AppendLine("</div>");
            result.AppendLine("</div>");

            return MvcHtmlString.Create(result.ToString());
        }

        /// <summary>
        /// The same checkbox section, with the checkbox's attributes given as c, as the MFA check page names them.
        /// </summary>
        public static MvcHtmlString SectionCheckBoxFor<TModel>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, bool>> expression, string title, object c)
        {
            return htmlHelper.SectionCheckBoxFor(expression, title, null, c);
        }

        /// <summary>
        /// Generates a list of checkboxes using an enum
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        public static MvcHtmlString SectionEnumCheckBoxListFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, IEnumerable<TProperty>>> expression, string title = null, string sectionClasses = "")
        {
            // The arguments are passed to EnumCheckBoxListFor as given, with no attributes.
            MvcHtmlString mvcHtmlString = htmlHelper.EnumCheckBoxListFor(expression, null, false, null);
            return htmlHelper.SectionFor(expression, mvcHtmlString, title, sectionClasses);
        }

        #endregion

        #region BooleanRadioButtonFor / EnumRadioButtonListFor

        /// <summary>
        /// Returns a section generating a radiobutton list on a boolean using labels Yes and No by default.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="htmlAttributes">Attributes for the radiobutton.</param>
        public static MvcHtmlString SectionBooleanRadioButtonFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title, object htmlAttributes)
        {
            return htmlHelper.SectionBooleanRadioButtonFor<TModel, TProperty>(expression, title, null, null, htmlAttributes);
        }

        /// <summary>
        /// Returns a section generating a radiobutton list on a boolean using labels Yes and No by default.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="falseLabel">Custom label for false value.</param>
        /// <param name="trueLabel">Custom label for true value.</param>
        /// <param name="htmlAttributes">Attributes for the radiobutton.</param>
        public static MvcHtmlString SectionBooleanRadioButtonFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title = null, string falseLabel = null, string trueLabel = null, object htmlAttributes = null)
        {
            var result = new StringBuilder();
            // The readonly conversion runs once per radio button so that each one gets its own
            // dictionary.
            result.AppendFormat("<label>{0} {1}</label>", htmlHelper.RadioButtonFor(expression, false, ConvertReadonlyToDisabled(htmlAttributes)), falseLabel ?? Labels.No);
            result.AppendFormat("<label>{0} {1}</label>", htmlHelper.RadioButtonFor(expression, true, ConvertReadonlyToDisabled(htmlAttributes)), trueLabel ?? Labels.Yes);

            // The section classes are fixed to "no-padding"; this overload takes no sectionClasses
            // argument.
            return htmlHelper.SectionFor(expression, MvcHtmlString.Create(result.ToString()), title, "no-padding");
        }

        /// <summary>
        /// Generates a list of radiobuttons using an enum
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        public static MvcHtmlString SectionEnumRadioButtonListFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title = null, string sectionClasses = "")
        {
            MvcHtmlString mvcHtmlString = htmlHelper.EnumRadioButtonListFor<TModel, TProperty>(expression, false, null, true, null, true);
            return htmlHelper.SectionFor(expression, mvcHtmlString, title, sectionClasses);
        }

        #endregion

        #region AutoCompleteFor

        /// <summary>
        /// Returns a section generating a textbox with autocomplete feature.
        /// </summary>
        /// <typeparam name="TModel">The type of the model.</typeparam>
        /// <typeparam name="TValueProperty">The type of the value property.</typeparam>
        /// <param name="htmlHelper">The HTML helper instance that this method extends.</param>
        /// <param name="valueExpression">An expression that identifies the value property.</param>
        /// <param name="labelInputName">The label input that is used to store the value of the autocomplete textbox input.</param>
        /// <param name="title">Section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        /// <param name="htmlAttributes">An object that contains the HTML attributes to set for the element. Use an underscore character (_) instead of a hyphen.</param>
        public static MvcHtmlString SectionAutoCompleteFor<TModel, TValueProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TValueProperty>> valueExpression, string labelInputName, string title, string sectionClasses = null, object htmlAttributes = null)
        {
            StringBuilder result = new StringBuilder();

            // Autocomplete
            result.Append(htmlHelper.TextBox(labelInputName, string.Empty, htmlHelper.GetHtmlAttributesForAutoComplete(valueExpression, htmlAttributes)));

            // Hidden value
            result.Append(htmlHelper.HiddenFor(valueExpression));

            // The section and its validation message are tied to the value expression because the
            // label box has no model binding.
            return htmlHelper.SectionFor(valueExpression, MvcHtmlString.Create(result.ToString()), title, sectionClasses);
        }

        /// <summary>
        /// Returns a section generating a textbox with autocomplete feature.
        /// </summary>
        /// <typeparam name="TModel">The type of the model.</typeparam>
        /// <typeparam name="TLabelProperty">The type of the label property.</typeparam>
        /// <typeparam name="TValueProperty">The type of the value property.</typeparam>
        /// <param name="htmlHelper">The HTML helper instance that this method extends.</param>
        /// <param name="labelExpression">An expression that identifies the label property.</param>
        /// <param name="valueExpression">An expression that identifies the value property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="sectionClasses">Classes used to the section</param>
        /// <param name="htmlAttributes">An object that contains the HTML attributes to set for the element. Use an underscore character (_) instead of a hyphen.</param>
        public static MvcHtmlString SectionAutoCompleteFor<TModel, TLabelProperty, TValueProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TLabelProperty>> labelExpression, Expression<Func<TModel, TValueProperty>> valueExpression,
            string title, string sectionClasses = null, object htmlAttributes = null)
        {
            StringBuilder result = new StringBuilder();

            // Autocomplete
            result.Append(htmlHelper.TextBoxFor(labelExpression, htmlHelper.GetHtmlAttributesForAutoComplete(valueExpression, htmlAttributes)));

            // Hidden value
            result.Append(htmlHelper.HiddenFor(valueExpression));

            // The section is keyed on the label expression, so its required class and validation
            // message belong to the label property and not to the value.
            return htmlHelper.SectionFor(labelExpression, MvcHtmlString.Create(result.ToString()), title, sectionClasses);
        }

        /// <summary>
        /// Returns a section generating a textbox with autocomplete feature.
        /// </summary>
        /// <typeparam name="TModel">The type of the model.</typeparam>
        /// <typeparam name="TLabelProperty">The type of the label property.</typeparam>
        /// <typeparam name="TValueProperty">The type of the value property.</typeparam>
        /// <param name="htmlHelper">The HTML helper instance that this method extends.</param>
        /// <param name="labelExpression">An expression that identifies the label property.</param>
        /// <param name="valueExpression">An expression that identifies the value property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="htmlAttributes">An object that contains the HTML attributes to set for the element. Use an underscore character (_) instead of a hyphen.</param>
        public static MvcHtmlString SectionAutoCompleteFor<TModel, TLabelProperty, TValueProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TLabelProperty>> labelExpression, Expression<Func<TModel, TValueProperty>> valueExpression, string title, object htmlAttributes)
        {
            return htmlHelper.SectionAutoCompleteFor(labelExpression, valueExpression, title, null, htmlAttributes);
        }

        #endregion

        #region SectionDatePickerFor / SectionColorPickerFor

        /// <summary>
        /// Generates a textbox with datepicker for a given model and a section
        /// </summary>
        /// <typeparam name="TModel">The type of the model.</typeparam>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="htmlHelper">The HTML helper instance that this method extends.</param>
        /// <param name="expression"> An expression that identifies the object that contains the properties to render.</param> 
        /// <param name="title">Section title.</param>
        /// <param name="htmlAttributes">Other html attributes for the helper</param>
        public static MvcHtmlString SectionDatePickerFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title = null, object htmlAttributes = null)
        {
            MvcHtmlString datePickerHtml = htmlHelper.TextBoxFor(expression, "{0:d}",
                htmlHelper.GetHtmlAttributesForDateTime(expression, "h-datepicker", HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes)));
            return htmlHelper.SectionFor(expression, datePickerHtml, title);
        }

        /// <summary>
        /// Renders a full HTML color picker control, and HTML control section, for the specified model property.
        /// </summary>
        /// <typeparam name="TModel">The type of the model.</typeparam>
        /// <typeparam name="TProperty">The type of the property</typeparam>
        /// <param name="htmlHelper">The HTML helper.</param>
        /// <param name="expression">An expression that identifies the property to render.</param>
        /// <param name="title">section title</param>
        /// <param name="htmlAttributes">An object that contains the HTML attributes to set for the element. Use an underscore character (_) instead of a hyphen.</param>
        public static MvcHtmlString SectionColorPickerFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper,
      Expression<Func<TModel, TProperty>> expression, string title, object htmlAttributes = null)
        {
            MvcHtmlString mvcHtmlString = htmlHelper.ColorPickerFor(expression, htmlAttributes);
            return htmlHelper.SectionFor(expression, mvcHtmlString, title, "");
        }

        #endregion

        #region SectionTextAreaFor

        /// <summary>
        /// Returns a section generating an html textarea for a model's property and its section.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="htmlAttributes">Attributes for the textarea.</param>
        public static MvcHtmlString SectionTextAreaFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title = null, object htmlAttributes = null)
        {
            MvcHtmlString textArea = htmlHelper.TextAreaFor(expression, htmlAttributes);
            return htmlHelper.SectionFor(expression, textArea, title, string.Empty);
        }

        #endregion

        #region SectionPasswordFor

        /// <summary>
        /// Returns a section generating an html password element (textbox hiding the content) for a model's property and its section.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="htmlAttributes">Attributes for the textbox.</param>
        public static MvcHtmlString SectionPasswordFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, string title = null, string sectionClasses = null, object htmlAttributes = null)
        {
            MvcHtmlString mvcHtmlString = htmlHelper.PasswordFor(expression, htmlAttributes);
            return htmlHelper.SectionFor(expression, mvcHtmlString, title, sectionClasses);
        }

        #endregion

        #region SectionFileFor

        /// <summary>
        /// Returns a section generating an html file input element for a model's property and its section.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TProperty">Property type.</typeparam>
        /// <typeparam name="TTypeProperty">Type property's type.</typeparam>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="expression">Property.</param>
        /// <param name="typeExpression">Type property.</param>
        /// <param name="title">Section title.</param>
        /// <param name="htmlAttributes">Attributes for the textbox.</param>
        public static MvcHtmlString SectionFileFor<TModel, TProperty, TTypeProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, Expression<Func<TModel, TTypeProperty>> typeExpression, string title = null, object htmlAttributes = null)
        {
            var result = new StringBuilder();

            // The file type comes from the model value of the second expression; an empty value
            // leaves the title unchanged.
            string fileExtention = Convert.ToString(ModelMetadata.FromLambdaExpression(typeExpression, htmlHelper.ViewData).Model);
            if (!string.IsNullOrWhiteSpace(fileExtention))
            {
                // Example: "Logo" with type "png" becomes "Logo (PNG)". When title is null the
                // result is " (PNG)", so the property's display name is no longer used.
                title = string.Format("{0} ({1})", title, fileExtention.ToUpper());
            }

            RouteValueDictionary attributes = htmlAttributes == null ? new RouteValueDictionary() : HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
            // Overrides any caller-given type so that TextBoxFor renders a file input; the indexer
            // replaces rather than adds, so nothing throws.
            attributes["type"] = "file";
            result.Append(htmlHelper.TextBoxFor(expression, attributes));
            // The loading icon sits beside the input for upload progress; its class is
            // "uploading-file".
            result.Append(IconsHelpers.RenderIcon(htmlHelper, "loading", "uploading-file", "", IconStyle.None));
            // Posts the file type back so it survives the round trip.
            result.Append(htmlHelper.HiddenFor(typeExpression));

            return htmlHelper.SectionFor(expression, MvcHtmlString.Create(result.ToString()), title);
        }

        #endregion

        #region RevisionSection

        /// <summary>
        /// Returns a revision section showing who and when created and modified the item.
        /// </summary>
        /// <param name="htmlHelper">Html helper.</param>
        /// <param name="createdBy">Person who created the item's first revision.</param>
        /// <param name="createdOn">Date when the item's first revision was created.</param>
        /// <param name="modifiedBy">Person who last modified the item's revision.</param>
        /// <param name="modifiedOn">Date when the item's last revision was created.</param>
        public static MvcHtmlString RevisionSection(this HtmlHelper htmlHelper, string createdBy, DateTime? createdOn, string modifiedBy = null, DateTime? modifiedOn = null)
        {
            var result = new StringBuilder();

            result.AppendLine("<div class=\"grid revision\">");
            result.AppendLine("<div class=\"row\">");
            // Created
            if (!string.IsNullOrWhiteSpace(createdBy) || createdOn.HasValue)
            {
                result.AppendLine("<div class=\"col col2\">");
                result.AppendFormat("<div class=\"title\">{0}</div>", Labels.CreatedBy);
                // A missing name is shown as the not-available label; a whitespace name is encoded
                // and shown as it is.
                result.AppendFormat("<div class=\"field\">{0}", HttpUtility.HtmlEncode(createdBy ?? Labels.NotAvailable));
                if (createdOn.HasValue)
                {
                    // The date is formatted with the current culture's default DateTime format.
                    result.AppendFormat("<br />({0})", createdOn);
                }
                result.AppendLine("</div>");
                result.AppendLine("</div>");
            }

            // Modified
            if (!string.IsNullOrWhiteSpace(modifiedBy) || modifiedOn.HasValue)
            {
                result.AppendLine("<div class=\"col col2\">");
                result.AppendFormat("<div class=\"title\">{0}</div>", Labels.LastModifiedBy);
                // The same fallback and encoding rules apply as for the creator.
                result.AppendFormat("<div class=\"field\">{0}", HttpUtility.HtmlEncode(modifiedBy ?? Labels.NotAvailable));
                if (modifiedOn.HasValue)
                {
                    result.AppendFormat("<br />({0})", modifiedOn);
                }
                result.AppendLine("</div>");
                result.AppendLine("</div>");
            }

            result.AppendLine("</div>");
            result.AppendLine("</div>");
            return MvcHtmlString.Create(result.ToString());
        }

        #endregion

        #region Help


        /// <summary>
        /// Display Online help with no sub href 
        /// </summary>
        public static MvcHtmlString SectionHelp(this HtmlHelper htmlHelper)
        {
            return SectionHelp(htmlHelper, null, false, null);
        }

        /// <summary>
        /// Display Online help with sub href will be currentAction 
        /// at Mvc.Site/OnlineHelp/API/1.2/Survey/SurveyEditor#currentaction
        /// </summary>
        public static MvcHtmlString SectionHelp(this HtmlHelper htmlHelper, string currentAction)
        {
            return SectionHelp(htmlHelper, currentAction, false, null);
        }

        /// <summary>
        /// Display Online help to upsub directory in main guide 
        /// at Mvc.Site/OnlineHelp/API/1.2/#appName
        /// </summary>
        public static MvcHtmlString SectionHelp(this HtmlHelper htmlHelper, string currentAction, string appName)
        {
            return SectionHelp(htmlHelper, currentAction, false, appName);
        }

        /// <summary>
        /// Display Online help with no sub href 
        /// </summary>
        public static MvcHtmlString SectionHelp(this HtmlHelper htmlHelper, bool featureOnlyOnCC)
        {
            return SectionHelp(htmlHelper, null, featureOnlyOnCC, null);
        }

        /// <summary>
        /// Display Online help with sub htm HelpDocumentationActions
        /// </summary>
        public static MvcHtmlString SectionHelp(this HtmlHelper htmlHelper, HelpDocumentationActions currentActionType, bool featureOnlyOnCC)
        {
            // The enum member name becomes the action anchor.
            return SectionHelp(htmlHelper, currentActionType.ToString(), featureOnlyOnCC, null);
        }

        /// <summary>
        /// Display Online help
        /// </summary>
        /// <param name="htmlHelper">Html helper</param>
        /// <param name="currentAction">current Action</param>
        /// <param name="featureOnlyOnCC">is Feature only required in Inventory Management</param>
        public static MvcHtmlString SectionHelp(this HtmlHelper htmlHelper, string currentAction, bool featureOnlyOnCC, string appName)
        {
            var result = new StringBuilder();

            // Stays false when the feature is not limited, so the check below passes.
            bool isCCMode = false;

            if (featureOnlyOnCC)
            {
                // Reads the session's mode flags only when the feature is limited to that mode.
                isCCMode = Context.Current.Session.HasFlag(ApplicationMode.CommandCenterActive);
            }

            // With featureOnlyOnCC set, help shows only in command center mode; without it,
            // help always shows. When it does not show, the method returns an empty string.
            if (featureOnlyOnCC == isCCMode)
            {
                var link = OnlineHelpHelper.GetPopupHelpLink(htmlHelper, currentAction, appName);

                result = GetLogicHelpHtml(htmlHelper, link);
            }
            return MvcHtmlString.Create(result.ToString());
        }
        #endregion

        #region LogicHelp

        /// <summary>
        /// Used to display logic help icon in the page
        /// </summary>
        public static MvcHtmlString SectionLogicHelp(this HtmlHelper htmlHelper, bool add, bool advance, bool skip, bool branchRule = false)
        {
            var link = OnlineHelpHelper.GetLogicOnlineHelpLink(htmlHelper, add, advance, skip, branchRule);

            return MvcHtmlString.Create(GetLogicHelpHtml(htmlHelper, link).ToString());
        }

        /// <summary>
        /// Used to display logic help icon in the page
        /// </summary>
        public static MvcHtmlString SectionLogicActionHelp(this HtmlHelper htmlHelper, QuestionActionType actionType)
        {
            var link = OnlineHelpHelper.GetLogicActionOnlineHelpLink(htmlHelper, actionType);

            return MvcHtmlString.Create(GetLogicHelpHtml(htmlHelper, link).ToString());
        }

        public static MvcHtmlString GetPageActionHelpLink(this HtmlHelper htmlHelper, string helpLinkActionName)
        {
            // Returns the helper's string as raw HTML without encoding.
            return MvcHtmlString.Create(OnlineHelpHelper.GetPageActionHelpLink(helpLinkActionName));
        }

        private static StringBuilder GetLogicHelpHtml(this HtmlHelper htmlHelper, string link)
        {
            var result = new StringBuilder();
            result.AppendLine("<div class=\"help titleHelp\">");
            // The link goes into the href without attribute encoding, so the OnlineHelpHelper
            // links must already be valid attribute text. The help page opens in a new tab.
            result.AppendFormat("<a href=\"{0}\" target=\"_blank\" title=\"{1}\" >", link, Titles.Help);
            result.Append(IconsHelpers.RenderIcon(htmlHelper, "question-circle", "", "", IconStyle.None));
            result.AppendLine("</a>");
            result.AppendLine("</div>");

            return result;
        }
        #endregion
    }
}
