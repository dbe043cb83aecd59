/*
 * Builds HTML for form controls and menus as MvcHtmlString: radio and checkbox lists, a color
 * picker, a numeric text box and action dropdowns. The list helpers pass each SelectListItem to
 * Input, which renders an input nested in its label. The *For overloads take the posted name from
 * a lambda through GetInputName, and the checkbox lists look that name up in ModelState to add the
 * validation class. Overloads that take an anonymous object turn it into a dictionary and
 * delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Linq.Expressions;
using A4Survey.Models;
using Resources;

namespace A4Survey.Helpers
{
	public static class InputHelpers
	{
		/// <summary>
		/// Renders one item as an input inside a label, with the id built as name_value (name
		/// "Answers", value "3" gives "Answers_3"). Type, value, id and name are set before
		/// htmlAttributes are merged, and merging keeps existing keys, so callers can add
		/// attributes but not replace these. The same attributes also go on the label. Item text is
		/// HTML-encoded, and appendToDiv wraps the label in a list-item div.
		/// </summary>
		private static string Input(string name, string inputType, SelectListItem listItem, IDictionary<string, object> htmlAttributes, bool appendToDiv = true, string appendToDivClass = null)
		{
			var id = new StringBuilder();
			id.Append(name).Append("_").Append(listItem.Value);

			StringBuilder output = new StringBuilder();

			var inputTag = new TagBuilder("input");
			if (listItem.Selected) inputTag.MergeAttribute("checked", "checked");
			inputTag.MergeAttribute("type", inputType);
			inputTag.MergeAttribute("value", listItem.Value);
			inputTag.MergeAttribute("id", id.ToString());
			inputTag.MergeAttribute("name", name);
			inputTag.MergeAttributes(htmlAttributes);

			var labelTag = new TagBuilder("label");
			labelTag.MergeAttributes(htmlAttributes);
			labelTag.InnerHtml = inputTag.ToString(TagRenderMode.SelfClosing) + HttpUtility.HtmlEncode(listItem.Text);

			if (appendToDiv)
			{
				output.Append($"<div class=\"list-item {appendToDivClass}\">");
			}
			output.Append(labelTag.ToString(TagRenderMode.Normal));
			if (appendToDiv)
			{
				output.Append("</div>");
			}

			return output.ToString();
		}
		/// <summary>
		/// Derives the posted name by cutting the parameter name and its dot from the expression
		/// text: m =&gt; m.Section.Answers gives "Section.Answers". For an instance call such as m
		/// =&gt; m.Name.Trim(), the receiver "m.Name" is used, giving "Name". No template prefix is
		/// added.
		/// </summary>
		private static string GetInputName<TModel, TProperty>(Expression<Func<TModel, TProperty>> expression)
		{
			if (expression.Body.NodeType == ExpressionType.Call)
			{
				return GetInputName((MethodCallExpression)expression.Body).Substring(expression.Parameters[0].Name.Length + 1);
			}

			return expression.Body.ToString().Substring(expression.Parameters[0].Name.Length + 1);
		}

		/// <summary>
		/// Follows chained instance calls through each call's Object and returns the text of the
		/// first receiver that is not itself a call.
		/// </summary>
		private static string GetInputName(MethodCallExpression expression)
		{
			var methodCallExpression = expression.Object as MethodCallExpression;
			if (methodCallExpression != null)
				return GetInputName(methodCallExpression);
			return expression.Object.ToString();
		}

		/// <summary>
		/// Appends the MVC validation class when the field has errors, so "checkbox-list" becomes
		/// "checkbox-list input-validation-error"; otherwise className is returned unchanged.
		/// </summary>
		private static string GetClassNamesWithValidation(HtmlHelper htmlHelper, string inputName, string className)
		{
			if (HasModelErrors(htmlHelper, inputName))
				return string.Format("{0} {1}", className, HtmlHelper.ValidationInputCssClassName);

			return className;
		}

		/// <summary>
		/// Returns true only when ModelState has an entry under exactly this key with at least one
		/// error; a missing key counts as no errors.
		/// </summary>
		private static bool HasModelErrors(HtmlHelper htmlHelper, string inputName)
		{
			ModelState modelState;
			return htmlHelper.ViewData.ModelState.TryGetValue(inputName, out modelState) && modelState.Errors.Count > 0;
		}

		/// <summary>
		/// The wrapper div gets id name and class radio-list. Unlike the checkbox lists, it never
		/// gets a validation class.
		/// </summary>
		public static MvcHtmlString RadioButtonList(this HtmlHelper htmlHelper, string name, IEnumerable<SelectListItem> selectList, IDictionary<string, object> htmlAttributes = null)
		{
			var sb = new StringBuilder();

			sb.AppendFormat(@"<div id=""{0}"" class=""radio-list"">", name);
			foreach (var item in selectList)
			{
				sb.Append(Input(name, "radio", item, htmlAttributes));
			}
			sb.Append("</div>");
			return MvcHtmlString.Create(sb.ToString());
		}


		public static MvcHtmlString RadioButtonListFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, IEnumerable<SelectListItem> selectList, IDictionary<string, object> htmlAttributes, bool addAutoClass = true, string classForWrapper = null, bool appendToDiv = true, string appendToDivClass = null)
		{
			var sb = new StringBuilder();

			var inputName = GetInputName(expression);
			// With addAutoClass true and classForWrapper "wide", the class is "radio-list wide";
			// with false and null, it is empty.
			string classNames = addAutoClass ? "radio-list " : "";
			classNames = classNames + (classForWrapper ?? classForWrapper);
			sb.AppendFormat(@"<div id=""{0}"" class=""{1}"">", inputName, classNames);
			foreach (var item in selectList)
			{
				sb.Append(Input(inputName, "radio", item, htmlAttributes, appendToDiv, appendToDivClass));
			}
			sb.Append("</div>");
			return MvcHtmlString.Create(sb.ToString());
		}
		public static MvcHtmlString CheckBoxList(this HtmlHelper htmlHelper, string name, IEnumerable<SelectListItem> selectList, IDictionary<string, object> htmlAttributes = null)
		{
			StringBuilder sb = new StringBuilder();

			// The wrapper class gains the validation class when ModelState holds errors under
			// name.
			string classNames = GetClassNamesWithValidation(htmlHelper, name, "checkbox-list");
			sb.AppendFormat(@"<div id=""{0}"" class=""{1}"">", name, classNames);
			foreach (var i in selectList)
			{
				sb.Append(Input(name, "checkbox", i, htmlAttributes));
			}
			sb.Append("</div>");
			return MvcHtmlString.Create(sb.ToString());
		}
		public static MvcHtmlString CheckBoxListFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, IEnumerable<SelectListItem> selectList, IDictionary<string, object> htmlAttributes, bool appendSelectAll = false)
		{
			StringBuilder sb = new StringBuilder();

			var inputName = GetInputName(expression);
			// The name derived from the lambda serves both as each input's name and as the
			// ModelState key checked for errors.
			string classNames = GetClassNamesWithValidation(htmlHelper, inputName, "checkbox-list clearfix");
			sb.AppendFormat(@"<div id=""{0}"" class=""{1}"">", inputName, classNames);

			if (appendSelectAll)
			{
				// The select-all checkbox has no name, so the browser does not post it.
				sb.AppendFormat(@"<div class=""checkbox-all""><label><input class=""h-checkAll"" type=""checkbox"">({0})</label></div>", Labels.SelectAll);
			}
			foreach (var item in selectList)
			{
				sb.Append(Input(inputName, "checkbox", item, htmlAttributes));
			}
			sb.Append("</div>");
			return MvcHtmlString.Create(sb.ToString());
		}

		/// <summary>
		/// Builds the items by reflection, reading valuePropertyName and textPropertyName from each
		/// object and converting them to strings. An item is selected when the model collection
		/// holds an element equal to the raw value, so types must match, such as a List&lt;int&gt;
		/// against an int Id. A null model selects nothing. The items are built lazily while the
		/// other overload renders them.
		/// </summary>
		public static MvcHtmlString CheckBoxListFor<TModel, TProperty, T>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, IEnumerable<TProperty>>> expression, IEnumerable<T> availableItems, string valuePropertyName, string textPropertyName, IDictionary<string, object> htmlAttributes = null, bool appendSelectAll = false)
		{
			var modelMetadata = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);
			IEnumerable<TProperty> selectedItems = (IEnumerable<TProperty>)modelMetadata.Model ?? Enumerable.Empty<TProperty>();

			PropertyInfo valueProperty = typeof(T).GetProperty(valuePropertyName);
			PropertyInfo textProperty = typeof(T).GetProperty(textPropertyName);
			var selectList = availableItems.Select(value => new SelectListItem
			{
				Text = Convert.ToString(textProperty.GetValue(value)),
				Value = Convert.ToString(valueProperty.GetValue(value)),
				Selected = (selectedItems != null && selectedItems.Any(x => x.Equals(valueProperty.GetValue(value))))
			});

			return htmlHelper.CheckBoxListFor(expression, selectList, htmlAttributes, appendSelectAll);
		}

		public static MvcHtmlString ColorPicker(this HtmlHelper htmlHelper, string name, string value, object htmlAttributes)
		{
			// AnonymousObjectToHtmlAttributes also turns underscores in names into hyphens.
			return htmlHelper.ColorPicker(name, value, HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
		}

		public static MvcHtmlString ColorPicker(this HtmlHelper htmlHelper, string name, string value, IDictionary<string, object> htmlAttributes = null)
		{
			var input = new TagBuilder("input");
			input.Attributes.Add("name", name);
			// The id is sanitized from the name, so "Theme.Color" becomes "Theme_Color".
			input.Attributes.Add("id", TagBuilder.CreateSanitizedId(name));
			input.Attributes.Add("type", "text");
			// A value of "inherit" renders as an empty box.
			input.Attributes.Add("value", value == "inherit" ? "" : value);
			input.Attributes.Add("autocomplete", "off");
			var inputCssClass = "color-picker v-colorPickerValue";
			if (htmlAttributes != null && htmlAttributes.ContainsKey("class"))
			{
				// The caller's class is appended to the fixed ones, as in "color-picker
				// v-colorPickerValue wide". Because the later merge keeps existing keys, the
				// attributes set here stay as they are.
				inputCssClass = inputCssClass + " " + htmlAttributes["class"]?.ToString();
			}
			input.Attributes.Add("class", inputCssClass);


			input.MergeAttributes(htmlAttributes);

			var sb = new StringBuilder();
			sb.Append("<div class=\"v-colorPicker color-container\">");
			sb.Append(input.ToString(TagRenderMode.SelfClosing));
			sb.Append("<span class=\"color-display v-colorPickerDisplay\"><i></i></span>");
			sb.Append("</div>");
			return MvcHtmlString.Create(sb.ToString());
		}

		public static MvcHtmlString ColorPickerFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, object htmlAttributes)
		{
			return htmlHelper.ColorPickerFor(expression, HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
		}

		public static MvcHtmlString ColorPickerFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, IDictionary<string, object> htmlAttributes = null)
		{
			var propertyName = ExpressionHelper.GetExpressionText(expression);
			// Adds the template prefix, so m => m.Color inside a template prefixed "Theme" posts
			// as "Theme.Color".
			var fullPropertyName = htmlHelper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(propertyName);

			var modelMetadata = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);

			// A null model value becomes an empty string.
			var value = Convert.ToString(modelMetadata.Model);
			return htmlHelper.ColorPicker(fullPropertyName, value, htmlAttributes);
		}


		/// <summary>
		/// Renders an actions dropdown; the whole group is hidden when visible is false or no
		/// option is visible. enableMainButton, as the project questionnaires page names it (the
		/// main button usable when one of its options is), is read as visible is. htmlEncodeText, as the
		/// project simulation page names it, writes the button's label HTML-encoded.
		/// </summary>
		public static MvcHtmlString RenderButtonDropDown(this HtmlHelper helper, IEnumerable<ButtonDropDownOptionModel> options, string label = null, string containerClasses = null, string style = null, bool visible = true, bool enableMainButton = true, bool htmlEncodeText = false)
		{
			string buttonLabel = string.IsNullOrWhiteSpace(label) ? Labels.Actions : label;
			if (htmlEncodeText)
			{
				// Without htmlEncodeText, the label is written as given and may contain markup.
				buttonLabel = helper.Encode(buttonLabel);
			}
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("<div class='button-group dropdown-container {0}' style='{1}'>\n", containerClasses, (visible && enableMainButton && options.Any(o => o.Visible)) ? "display:inline-block" : "display:none");

			sb.AppendFormat("<div class='button dropdown-toggle {0}'>{1} {2}</div>\n", style, buttonLabel, helper.RenderIcon("caret-down", "icon-right"));

			sb.AppendLine("<ul class='dropdown-menu'>");
			// divider starts true, so a divider that leads the menu is hidden. After each option,
			// it records whether that option was hidden or a divider, so a divider right after
			// either is hidden too. For Divider, Edit, Divider, Divider, Delete, the first and
			// fourth items get the hidden class. Hidden items are still written out.
			var divider = true;
			foreach (var option in options)
			{
				var li = new TagBuilder("li");

				li.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(option.HtmlAttributes));
				if (!option.Visible || (option.Divider && divider))
				{
					li.AddCssClass("hidden");
				}
				if (option.ActionLink != null)
					li.InnerHtml = option.ActionLink.ToHtmlString();

				sb.AppendFormat(li.ToString());
				divider = (!option.Visible || option.Divider);
			}
			sb.AppendLine("</ul>");

			sb.AppendLine("</div>");

			return new MvcHtmlString(sb.ToString());
		}

		public static MvcHtmlString NumericTextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, object htmlAttributes = null)
		{
			// Passes the caller's attributes through SectionHelpers.GetHtmlAttributesForNumeric
			// and renders a standard TextBoxFor with the result.
			return htmlHelper.TextBoxFor(expression, SectionHelpers.GetHtmlAttributesForNumeric(htmlHelper, expression, HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes)));
		}

		/// <summary>
		/// Works like RenderButtonDropDown but without enableMainButton or label encoding, and adds
		/// an optional icon before the label. An empty options list hides the whole group.
		/// </summary>
		public static MvcHtmlString RenderButtonDropDownWithIcon(this HtmlHelper helper, IEnumerable<ButtonDropDownOptionModel> options, string label = null, string containerClasses = null, string style = null, bool visible = true, string icon = null)
		{
			string buttonLabel = string.IsNullOrWhiteSpace(label) ? Labels.Actions : label;
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("<div class='button-group dropdown-container {0}' style='{1}'>\n", containerClasses, (visible && options.Any(o => o.Visible)) ? "display:inline-block" : "display:none");

			if (!string.IsNullOrWhiteSpace(icon))
			{
				sb.AppendFormat("<div class='button dropdown-toggle {0}'>{1} {2} {3}</div>\n", style, helper.RenderIcon($"{icon}", "icon-left"), buttonLabel, helper.RenderIcon("caret-down", "icon-right"));
			}
			else
			{
				sb.AppendFormat("<div class='button dropdown-toggle {0}'>{1} {2}</div>\n", style, buttonLabel, helper.RenderIcon("caret-down", "icon-right"));
			}

			sb.AppendLine("<ul class='dropdown-menu'>");
			// Uses the same divider rule as RenderButtonDropDown: a divider at the start, or one
			// after a hidden item or another divider, is hidden.
			var divider = true;
			foreach (var option in options)
			{
				var li = new TagBuilder("li");

				li.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(option.HtmlAttributes));
				if (!option.Visible || (option.Divider && divider))
				{
					li.AddCssClass("hidden");
				}
				if (option.ActionLink != null)
					li.InnerHtml = option.ActionLink.ToHtmlString();

				sb.AppendFormat(li.ToString());
				divider = (!option.Visible || option.Divider);
			}
			sb.AppendLine("</ul>");

			sb.AppendLine("</div>");

			return new MvcHtmlString(sb.ToString());
		}
	}
}
