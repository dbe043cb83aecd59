/*
 * Reads a grid question's answers back from the posted form and renders shared parts of its HTML
 * table. A lazily built GridRenderingWrapper over the provider supplies the rows and columns, and
 * Initialize discards it so the next access rebuilds it. GetAnswer reads each variable's mention
 * values and open-end text, drops the open end of a variable disabled by a selected choice's
 * DisableColumns, and fills empty row answers with soft-prompt or default mentions. The rendering
 * helpers write column header cells, choice open ends, accessibility headers attributes and
 * background colours, and derived grids supply GetRenderingControl.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Logic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace MelviVio.Web.Controls
{
	internal abstract class BaseGrid : BaseControl
	{
		/// <summary>
		/// Cached wrapper: null until Grid is first read, and set back to null by Initialize.
		/// </summary>
		private GridRenderingWrapper grid;

		protected abstract BaseControl GetRenderingControl(RenderingColumnTypeDataProvider provider);

		public override void Initialize(IControlDataProvider _provider)
		{
			base.Initialize(_provider);
			// Clearing the cache makes Grid rebuild rows and columns from the provider just set,
			// instead of keeping those of an earlier provider.
			grid = null;
		}

		protected GridRenderingWrapper Grid => grid ?? (grid = new GridRenderingWrapper(Provider));

		/// <summary>
		/// A missing setting counts as false. When true, RenderTextCell writes header cells with
		/// scope row and adds no colour.
		/// </summary>
		protected virtual bool InverseRendering => Provider.GetSetting<bool?>("InverseRendering") ?? false;

		protected virtual IEnumerable<Column> Columns => Grid.Columns;

		protected virtual IEnumerable<Row> Rows => Grid.Rows;

		/// <summary>
		/// Gets the variables that are disabled because of the DisableColumns of a selected choice
		/// </summary>
		private IEnumerable<IVariable> GetDisabledVariablesFromForm(VariableRow row)
		{
			// With no row, nothing is disabled. This happens for open-end variables that are not
			// in any row.
			if (row == null)
			{
				return Enumerable.Empty<IVariable>();
			}

			// The array is indexed by column position, so every column's Position must be below
			// the row's VariableNames length.
			var variables = new IVariable[row.VariableNames.Length];
			foreach (Column c in Columns)
			{
				variables[c.Position] = GridSettings.GetCellVariable(row, c, Provider.GetVariables(false, false));
			}
			//Get all the values from the form where a disableColumns choice is chosen
			ICollection<IEnumerable<int>> disabledColumnIndexesList = new LinkedList<IEnumerable<int>>();
			// Choice columns whose Choices is null cannot disable anything and are skipped.
			foreach (ChoiceVariableColumn column in Columns.OfType<ChoiceVariableColumn>().Where(c => c.Choices != null))
			{
				IVariable choiceVariable = variables[column.Position];
				// A missing form value is treated as empty.
				string val = this.GetFormValue(this.GetControlName(choiceVariable)) ?? string.Empty;
				// Pairs each choice with each of its DisableColumns indexes and keeps the pairs
				// whose Code is among the comma-separated posted codes. For example, posted "2,5"
				// and choice "2" disabling [3,4] gives [3,4].
				disabledColumnIndexesList.Add(column.Choices.SelectMany(c => c.DisableColumns, (c, disabled) => new { c, disabled }).
					Join(val.Split(','), a => a.c.Code, a => a, (c, a) => c.disabled).ToList());
			}
			// Maps each disabled column index to the row's variable at that position. Distinct
			// keeps a column that several selected choices disable only once.
			return disabledColumnIndexesList.SelectMany((System.Collections.Generic.IEnumerable<int> columnIndexes) => columnIndexes,
				(System.Collections.Generic.IEnumerable<int> columnIndexes, int columnIndex) => variables[columnIndex]).Distinct();
		}

		public override Answer GetAnswer(IVariable variable)
		{
			VariableRow row = Grid.FindRowOfVariable(variable);
			Answer answer = GetAnswerFromForm(variable, row);

			// Defaults are added only for variables found in a row whose form answer is null or
			// empty.
			if (row != null && (answer == null || answer.IsEmpty))
			{
				// When the answer is optional or only soft-mandatory, the soft-prompt choice fills
				// the gap. Under any other requirement level, only ordinal variables get default
				// mentions.
				if (Provider.AnswerRequired == AnswerRequired.MandatoryExceptSoftChoice ||
				    Provider.AnswerRequired == AnswerRequired.No)
				{
					GetSoftPromptInvisibleMentions(variable, ref answer);
				}
				else if (variable.VariableTypeEnum == VariableType.Ordinal)
				{
					GetDefaultInvisibleMentions(variable, ref answer);
				}
			}
			return answer;
		}

		private Answer GetAnswerFromForm(IVariable variable, VariableRow row)
		{
			if (variable == null)
			{
				return null;
			}
			Answer answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix);

			// The open end is looked for only when the variable sits in a row or is flagged
			// HasOpenEnd.
			if (row != null || variable.HasOpenEnd)
			{
				OpenEndSettings rowOpenEndedVariable;
				// Short-circuiting means a disabled variable gets no open-end mention. A matching
				// row open end is used before a choice open end.
				if ((!GetDisabledVariablesFromForm(row).Contains(variable)) && ((rowOpenEndedVariable = GetRowOpenEndedVariable(variable)) != null ||
					(rowOpenEndedVariable = GetChoiceOpenEndedVariable(variable)) != null))
				{
					string formValueForMention = GetOpenEndValueForMention(variable);

					if (!string.IsNullOrWhiteSpace(formValueForMention))
					{
						// The open-end text is stored under the open end's AnswerCode. Blank text
						// adds no mention.
						answer.AddMention(rowOpenEndedVariable.AnswerCode.ToString(), formValueForMention);
					}
				}
			}

			// The ordinary posted values are added after the open-end mention.
			string[] mentionValues = GetMentionValuesFromForm(variable);
			if (mentionValues != null)
			{
				foreach (string mentionvalue in mentionValues)
				{
					AddMentionToAnswer(variable, answer, mentionvalue);
				}
			}

			return answer;
		}

		protected override Answer GetAnswerFromForm(IVariable variable)
		{
			// Finds the variable's row itself, so callers without a row still get the
			// disabled-column check.
			return GetAnswerFromForm(variable, Grid.FindRowOfVariable(variable));
		}

		protected virtual string[] GetMentionValuesFromForm(IVariable variable)
		{
			string val = GetFormValue(GetControlName(variable));

			if (val != null)
			{
				// Choice-list variables post comma-separated codes: "1,3" becomes two mentions.
				// Other variables keep the whole value as one mention, commas included.
				return variable.ChoiceList == null ? new string[] { val } : val.Split(',');
			}

			return null;
		}

		protected virtual string GetOpenEndValueForMention(IVariable variable)
		{
			return GetFormValue(GetOpenEndControlName(variable));
		}

		protected OpenEndSettings GetRowOpenEndedVariable(IVariable variable)
		{
			// Skips rows whose open end is missing, of type None, or without a variable name. It
			// returns the first remaining one whose VariableName matches, ignoring case.
			return Rows.OfType<VariableRow>().Where(row => row.OpenEnd != null
				&& row.OpenEnd.TypeEnum != GridOpenEndType.None && row.OpenEnd.VariableName != null).Select(row => row.OpenEnd).FirstOrDefault(oe => oe.VariableName.Equals(variable.Name, StringComparison.InvariantCultureIgnoreCase));
		}

		protected OpenEndSettings GetChoiceOpenEndedVariable(IVariable variable)
		{
			// Same search over every choice of every choice column. Columns with null Choices
			// contribute nothing.
			return Columns.OfType<ChoiceVariableColumn>().SelectMany(col => col.Choices ?? Enumerable.Empty<ColumnChoice>(), (col, choice) => new { col, choice })
							  .Where(a => a.choice.OpenEnd != null && a.choice.OpenEnd.TypeEnum != GridOpenEndType.None && a.choice.OpenEnd.VariableName != null)
							  .Select(a => a.choice.OpenEnd).FirstOrDefault(oe => oe.VariableName.Equals(variable.Name, StringComparison.InvariantCultureIgnoreCase));
		}

		protected string GetControlName(IVariable _variable)
		{
			return GetValidControlName(_variable);
		}

		#region Rendering

		/// <summary>
		/// Builds the space-separated ids of the header cells for a cell. For example, with
		/// question Q, row 2 with no merges and no right label, column 1 and an unmerged title row
		/// at position 0, the result is "Q_LeftRowHeader_2 Q_ColumnHeader_0_1". A null row gives
		/// the footer header ids instead.
		/// </summary>
		protected virtual string GetCellHeadersAttribute(Row row = null, Column column = null, IChoice choice = null)
		{
			IList<string> headers = new List<string>();
			string questionName = Provider.GetQuestionName();
			if (row == null)
			{
				headers.Add($"{questionName}_LeftFooterHeader");
				if (Grid.HasRightLabel)
				{
					headers.Add($"{questionName}_RightFooterHeader");
				}
			}
			else
			{
				// Open-end-only rows point at their own header instead of the left and right
				// labels.
				if (row.OpenEnd != null && row.OpenEnd.TypeEnum == GridOpenEndType.OpenEndOnlyRow)
				{
					headers.Add($"{questionName}_OpenEndRowHeader_{row.Position}");
				}
				else
				{
					if (!row.GetRowSettingValue<bool>("MergeLeftLabel"))
					{
						headers.Add($"{questionName}_LeftRowHeader_{row.Position}");
					}
					if (Grid.HasRightLabel)
					{
						if (!row.GetRowSettingValue<bool>("MergeRightLabel"))
						{
							headers.Add($"{questionName}_RightRowHeader_{row.Position}");
						}
					}
				}
			}
			if (column != null)
			{
				//Add question rows
				foreach (var r in grid.Rows.Where((Row r) => (r is TitleRow || r is TextRow) && (row == null || r.Position < row.Position)))
				{
					// A merged header row has a single cell, so its id carries no column position.
					if (r.GetRowSettingValue<bool>("MergeCells"))
					{
						headers.Add($"{questionName}_ColumnHeader_{r.Position}");
					}
					else
					{
						if (column.IsMultipleCellColumnType)
						{
							// Multi-cell columns with a choice list get one header per choice.
							// These ids match the ones RenderTextCell writes for choice cells.
							if (column.ChoiceListId != null && choice != null)
							{
								headers.Add($"{questionName}_ColumnHeader_{r.Position}_{column.Position}_{choice.Position}");
								continue;
							}
						}
						headers.Add($"{questionName}_ColumnHeader_{r.Position}_{column.Position}");
					}
				}
			}
			return string.Join(" ", headers);
		}


		/// <summary>
		/// The default only writes the class. Derived grids can override it to add hide-if logic.
		/// </summary>
		protected virtual void WriteChoiceColumnHideIfLogic(HtmlTextWriter writer, IChoice choiceColumn, string cssClasses)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClasses);
		}

		protected void RenderTextCell(HtmlTextWriter writer, TextRow row, Column column, IChoice choice)
		{
			//Render column of grid row / variable row
			string cssClasses = ConcatCssClasses(InverseRendering ? "gridRowHeader" : "gridColumnHeader", "gridItem");
			// Invisible choices stay in the layout but are marked disabled.
			if (row.UseChoiceTexts && choice != null && !choice.Visible)
			{
				cssClasses = ConcatCssClasses(cssClasses, "disabled");
			}

			writer.AddAttribute("data-column-position", column.Position.ToString());

			bool isSoftPrompt = choice != null && new RenderingColumnTypeDataProvider(Provider, row, column).IsSoftPromptChoice(choice);

			if (choice != null)
			{
				writer.AddAttribute("data-choice-position", choice.Position.ToString());
				if (isSoftPrompt)
				{
					cssClasses = ConcatCssClasses(cssClasses, "softPromptChoice", "softPromptColumn");
				}
				// These ids are the ones GetCellHeadersAttribute refers to from data cells.
				writer.AddAttribute(HtmlTextWriterAttribute.Id, $"{Provider.GetQuestionName()}_ColumnHeader_{row.Position}_{column.Position}_{choice.Position}");
			}
			else
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Id, $"{Provider.GetQuestionName()}_ColumnHeader_{row.Position}_{column.Position}");
			}
			writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClasses);
			writer.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, column, choice));

			if (InverseRendering)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Scope, "row");
			}
			else
			{
				AddColorAttribute(writer, row, column, choice);
				writer.AddAttribute(HtmlTextWriterAttribute.Scope, "col");
			}
			writer.RenderBeginTag(HtmlTextWriterTag.Th);
			if (row.UseChoiceTexts && choice != null)
			{
				writer.Write(Provider.GetChoiceText(choice) ?? string.Empty);
				// The choice image follows the text, except in ImageSelector columns.
				if (column.ColumnType != ColumnType.ImageSelector && !string.IsNullOrWhiteSpace(Provider.GetTranslatableChoiceSetting(choice, "ImageUrl")))
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Src, Provider.GetTranslatableChoiceSetting(choice, "ImageUrl"));
					writer.RenderBeginTag(HtmlTextWriterTag.Img);
					writer.RenderEndTag();
				}

				OpenEndSettings openEnd = choice.GetSetting<OpenEndSettings>("OpenEnd");
				// Choices whose open end is an OpenEndOnlyRow get no inline open end in the
				// header.
				if (openEnd != null && openEnd.TypeEnum != GridOpenEndType.OpenEndOnlyRow)
				{
					string openEndLabel = Provider.GetChoiceTitle(choice);
					// Open-end errors show for mandatory or soft-mandatory questions, and always
					// for the soft-prompt choice.
					bool showOpenEndErrors = Provider.AnswerRequired == AnswerRequired.Yes || Provider.AnswerRequired == AnswerRequired.MandatoryExceptSoftChoice || isSoftPrompt;
					RenderChoiceColumnOpenEnd(writer, openEnd, openEndLabel, column, choice, null, showOpenEndErrors);
				}
			}
			else
			{
				// Falls back to the label at the column's position, then the choice position, or
				// index 0 with no choice. A missing label writes empty text.
				string text = row.Labels.ElementAtOrDefault(column.Position)?.ElementAtOrDefault(choice?.Position ?? 0);
				writer.Write(text ?? string.Empty);
			}
			writer.RenderEndTag();
		}

		protected virtual void RenderChoiceColumnOpenEnd(HtmlTextWriter writer, OpenEndSettings openEnd, string label, Column column = null, IChoice choice = null, ColumnChoice columnChoice = null, bool showErrors = true)
		{
			if (openEnd == null)
			{
				return;
			}

			IVariable variable = Provider.GetVariables(false, false)
				.SingleOrDefault(v => v.Name.Equals(openEnd.VariableName, StringComparison.InvariantCultureIgnoreCase));
			bool isChecked = false;
			// The open end starts open if this column's cell is selected in any row. When both
			// choice and columnChoice are given, the columnChoice check decides.
			if (column != null)
			{
				//If the cell is checked in another row, automatically open the open end of the row
				foreach (var r in Rows)
				{
					// Rows that are not VariableRow are passed as null.
					IVariable cellChoiceVariable = GridSettings.GetCellVariable(r as VariableRow, column, Provider.GetVariables(false, false));
					if (cellChoiceVariable != null)
					{
						var cellVariable = Provider.GetVariables(false, false)
							.SingleOrDefault(v => v.Name.Equals(cellChoiceVariable.Name, StringComparison.InvariantCultureIgnoreCase));

						Answer ans = GetAnswerForRender(cellVariable);
						bool cellIsChecked = false;
						if (choice != null)
						{
							cellIsChecked = IsChoiceSelected(choice, ans);
						}
						if (columnChoice != null)
						{
							cellIsChecked = ans?.GetFirstMentionWithValue(columnChoice.Code) != null;
						}
						if (cellIsChecked)
						{
							isChecked = true;
							break;
						}
					}
				}
			}

			if (variable != null)
			{
				string controlName = GetOpenEndControlName(variable);

				// Without a stored answer, the empty fallback has no first mention, so the open
				// end renders with no current value.
				Mention mention = (GetAnswerForRender(variable) ?? new Answer(variable.Id, variable.Name, Provider.CurrentMatrix)).GetFirstMention();
				string currentOpenEndValue = mention?.OpenEnd;

				RenderOpenEnd(writer, controlName, label, openEnd.TypeEnum, openEnd.MaxLength, openEnd.Width, openEnd.Height, false, currentOpenEndValue, isChecked);
				RenderClearDiv(writer);

				// One skip-logic rule drives both the open end's container and its column header.
				// The last argument is true when DisplayIf should hide rather than disable.
				if (openEnd.DisplayIf != null)
				{
					AddClientSkipLogicDefinition(new ClientSkipLogicDefinition(controlName, new[]
					{
						openEnd.TypeEnum == GridOpenEndType.OpenEndOnlyRow ? GetOpenEndDisplayAsRowName(controlName) : controlName, GetOpenEndDisplayAsColumnName(controlName)
					}, openEnd.DisplayIf, !openEnd.DisplayIfDisableInstead));
				}

				if (showErrors)
				{
					base.RenderErrors(writer, variable, "");
				}
			}
		}

		protected string GetOpenEndDisplayAsRowName(IVariable variable)
		{
			return GetOpenEndDisplayAsRowName(GetOpenEndControlName(variable));
		}
		protected string GetOpenEndDisplayAsRowName(string openEndName)
		{
			return $"{openEndName}_row";
		}

		protected string GetOpenEndDisplayAsColumnName(string openEndName)
		{
			return $"{openEndName}_columnHeader";
		}

		/// <summary>
		/// Each colour helper returns true once it has written a style. This lets the combined
		/// overloads below stop at the first source that has a colour.
		/// </summary>
		protected bool AddColorAttribute(HtmlTextWriter writer, Row row)
		{
			if (row != null && !string.IsNullOrEmpty(row.WebColor))
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, row.WebColor);
				return true;
			}

			return false;
		}

		protected bool AddColorAttribute(HtmlTextWriter writer, Column column)
		{
			if (column != null && !string.IsNullOrEmpty(column.WebColor))
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, column.WebColor);

				return true;
			}
			return false;
		}

		protected bool AddColorAttribute(HtmlTextWriter writer, Row row, Column column)
		{
			// Row colour wins over column colour.
			return AddColorAttribute(writer, row) || AddColorAttribute(writer, column);
		}

		protected bool AddColorAttribute(HtmlTextWriter writer, ColumnChoice choice)
		{
			if (choice != null && choice.Visible && !string.IsNullOrWhiteSpace(choice.WebColor))
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, choice.WebColor);
				return true;
			}

			return false;
		}

		protected bool AddColorAttribute(HtmlTextWriter writer, IChoice choice)
		{
			if (choice != null)
			{
				var color = choice.GetSetting<string>("Color");
				if (choice.Visible && !string.IsNullOrWhiteSpace(color))
				{
					writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, color);
					return true;
				}
			}

			return false;
		}

		protected bool AddColorAttribute(HtmlTextWriter writer, Row row, Column column, ColumnChoice choice)
		{
			// Precedence is row, then a visible choice, then column. For example, a row without
			// WebColor, a visible choice with a colour and a coloured column give the choice's
			// colour.
			return AddColorAttribute(writer, row) || AddColorAttribute(writer, choice) || AddColorAttribute(writer, column);
		}
		protected bool AddColorAttribute(HtmlTextWriter writer, Row row, Column column, IChoice choice)
		{
			return AddColorAttribute(writer, row) || AddColorAttribute(writer, choice) || AddColorAttribute(writer, column);
		}

		/// <summary>
		/// The question-level SoftPromptChoiceCode wins. Only when it is empty is the setting of
		/// the variable's column used.
		/// </summary>
		protected override void GetSoftPromptInvisibleMentions(IVariable variable, ref Answer answer)
		{
			string softPromptChoiceCode = Provider.GetSetting<string>("SoftPromptChoiceCode");
			if (string.IsNullOrEmpty(softPromptChoiceCode))
			{
				VariableColumn column = Grid.FindColumnOfVariable(variable);
				if (column != null)
				{
					softPromptChoiceCode = column.SettingProvider.GetSetting<string>("SoftPromptChoiceCode");
				}
			}
			GetSoftPromptInvisibleMentions(variable, ref answer, softPromptChoiceCode);
		}
		#endregion
	}
}
