/*
 * Saves grid questions. Rows and columns arrive as JSON strings in the settings dictionary and
 * become Row and Column objects. SaveRowsAndColumns filters and validates them, normalizes cell
 * variable names and checks them for clashes. It then writes axis skip logic, variables and choice
 * lists in that order. Existing variables and choice lists are captured first, so the later steps
 * can reuse matching items and delete leftovers. The remaining settings go to the base manager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;

using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;

using Evsano.Utilities;

using Resources;

using MelviVio.Web.Controls.Grids;

namespace MelviVio.Web.Controls.Manager
{
	public class GridQuestionManager : BaseQuestionManager
	{
		/// <summary>
		/// Returns the default provider as-is when it is already a GridDataProvider, so it is never
		/// wrapped twice.
		/// </summary>
		public override IControlDataProvider GetDataProvider(IControlDataProvider defaultProvider)
		{
			return defaultProvider as GridDataProvider ?? new GridDataProvider(defaultProvider);
		}

		public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings,
			IDictionary<string, object> translatableSettings, int createdBy)
		{
			// The rename happens before any grid content is saved, so the question already carries
			// the new name when its variables and skip logic are written.
			if (question.Name != name)
				ChangeQuestionName(context, question, name);

			// Grid content is saved only when both keys are present. A single key is ignored,
			// though it is still removed below.
			if (settings.ContainsKey("rows") && settings.ContainsKey("columns"))
			{
				JavaScriptSerializer serializer = new JavaScriptSerializer();
				// Each JSON element goes through Axis into a Row or Column. Null elements stay as
				// null entries and are filtered out in SaveRowsAndColumns. ToArray runs the query
				// once, so the DecodeTranslatableSettings calls below change the same objects that
				// are passed on.
				IEnumerable<Row> newRows = (from row in serializer.Deserialize<IDictionary<string, object>[]>((string)settings["rows"])
										   select row == null ? null : Row.FromAxis(new Axis(row))).ToArray();
				IEnumerable<Column> newColumns = (from column in serializer.Deserialize<IDictionary<string, object>[]>((string)settings["columns"])
												 select column == null ? null : Column.FromAxis(new Axis(column))).ToArray();

				foreach (Row row in newRows)
					if (row != null)
						row.DecodeTranslatableSettings();
				foreach (Column column in newColumns)
					if (column != null)
						column.DecodeTranslatableSettings();

				SaveRowsAndColumns(context, question, language, newRows, newColumns);
			}
			// These keys are removed whether or not grid content was saved, so base.UpdateQuestion
			// never receives them.
			settings.Remove("rows");
			settings.Remove("columns");
			settings.Remove("RandomizationGroupPattern");
			settings.Remove("ColumnRandomizationGroupPattern");
			base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
		}

		#region Grid Processing

		/// <summary>
		/// Validates and normalizes the incoming axes, then saves skip logic, variables and choice
		/// lists. The wrapper's axes are replaced between the variable and choice-list steps.
		/// </summary>
		public virtual void SaveRowsAndColumns(IQuestionnaireContext context, IQuestion question, string language,
			IEnumerable<Row> newRows, IEnumerable<Column> newColumns)
		{
			Row[] rowsToSave = newRows.ToArray();
			Column[] columnsToSave = newColumns.ToArray();

			// Rows are sorted by Position, but columns keep their incoming order. Row
			// VariableNames and choice DisableColumns are indexes into that column order.
			rowsToSave = rowsToSave.Where(row => row != null).OrderBy(row => row.Position).ToArray();
			columnsToSave = columnsToSave.Where(x => x != null).ToArray();

			foreach (var qRow in rowsToSave.OfType<VariableRow>())
			{
				// Blank names are dropped before the count check. With 3 columns and names ["A", "
				// ", "B"], only 2 names remain, so the method throws.
				qRow.VariableNames = (qRow.VariableNames ?? new string[0]).Where(name => !string.IsNullOrWhiteSpace(name)).ToArray();
				if (qRow.VariableNames.Length != columnsToSave.Length)
					throw new Exception("##ErrorMessage_InvalidGridSettings##");
			}

			#region Update Disable column references
			// DisableColumns arrive as indexes into the column array and are turned into those
			// columns' Position values. Indexes past the end are dropped. With column positions
			// [2, 0, 1], DisableColumns [0, 5] becomes [2].
			foreach (var c in columnsToSave.OfType<ChoiceVariableColumn>().Where(col => col != null && col.Choices != null).SelectMany(column => column.Choices.Where(cl => cl != null).Select(choice => new { column, choice })).Where(a => a.choice != null && a.choice.DisableColumns != null).Select(a => a.choice))
				c.DisableColumns = c.DisableColumns.Where(disableIndex => columnsToSave.Length > disableIndex).Select(disableIndex => columnsToSave[disableIndex].Position).ToArray();
			#endregion

			#region Verify Cell Variable Names
			// variablesHandled collects every formatted name used in this grid, across open ends
			// and cells. availableVariableNames holds the names of variables that belong to other
			// questions, so those names are taken.
			var variablesHandled = new HashSet<string>();
			var availableVariableNames = new HashSet<string>(context.Variables.GetAllVariables(false, false, false).Where(q => q.QuestionId != question.Id).Select(q => q.Name));

			foreach (var openEnd in columnsToSave.OfType<ChoiceVariableColumn>().Where(col => col != null && col.Choices != null).SelectMany(column => column.Choices).Where(a => a != null && a.OpenEnd != null).Select(a => a))
			{
				// An open end of type None is cleared, so SaveVariables creates no variable for
				// it.
				if (openEnd.OpenEnd.TypeEnum == GridOpenEndType.None)
				{
					openEnd.OpenEnd = null;
					continue;
				}

				// Open-end names are only checked against each other here. Cell names checked
				// later must also avoid them.
				var formattedVariableName = FormatGridVariableName(openEnd.OpenEnd.VariableName);
				if (variablesHandled.Contains(formattedVariableName))
					throw new ItemAlreadyExistsException(typeof(IVariable), formattedVariableName);
				variablesHandled.Add(formattedVariableName);
			}

			// Each row's names and ids are moved from incoming column order into slots keyed by
			// column Position. With column positions [1, 0] and names ["a", "b"], formattedNames
			// becomes ["B", "A"]. A Position outside 0 to count-1 throws IndexOutOfRangeException.
			foreach (var qRow in rowsToSave.OfType<VariableRow>())
			{
				int index = 0;
				string[] formattedNames = new string[qRow.VariableNames.Length];
				int[] variableIds = new int[qRow.VariableNames.Length];

				foreach (Column col in columnsToSave)
				{
					formattedNames[col.Position] = FormatGridVariableName(qRow.VariableNames[index]);

					// A missing id becomes 0. SaveVariables then matches the cell by name or
					// creates a new variable.
					if (qRow.VariableIds != null)
						variableIds[col.Position] = qRow.VariableIds.Length > index ? qRow.VariableIds[index] : 0;
					else
						variableIds[col.Position] = 0;

					// A cell name that belongs to another question's variable, or was already used
					// anywhere in this grid, throws.
					if (availableVariableNames.Contains(formattedNames[col.Position]) || variablesHandled.Contains(formattedNames[col.Position]))
						throw new ItemAlreadyExistsException(typeof(IVariable), formattedNames[col.Position]);
					variablesHandled.Add(formattedNames[col.Position]);
					index++;
				}

				qRow.VariableNames = formattedNames;
				qRow.VariableIds = variableIds;
				if (qRow.OpenEnd != null && qRow.OpenEnd.TypeEnum == GridOpenEndType.None)
					qRow.OpenEnd = null;
			}
			#endregion

			// This snapshot is taken before any change. The distinct choice lists may include null
			// for variables that have no list.
			IVariable[] existingVariables = question.Variables.ToArray();
			IChoiceList[] existingChoiceLists = existingVariables.Select(v => v.ChoiceList).Distinct().ToArray();
			WritableGridWrapper existingGridWrapper = new WritableGridWrapper(context, question, language);

			// Labels of the first non-merged title row become the column labels, by index and
			// HTML-decoded. Labels beyond the column count are ignored.
			TitleRow titleRow = rowsToSave.OfType<TitleRow>().FirstOrDefault(r => !r.MergeCells);
			if (titleRow != null && titleRow.Labels != null)
			{
				for (int i = 0; i < titleRow.Labels.Length && i < columnsToSave.Length; i++)
					columnsToSave[i].Label = HttpUtility.HtmlDecode(titleRow.Labels[i]);
			}
			// Skip logic runs while the wrapper still exposes the old axes. Old hide-ifs are
			// compared against the new axes to find which ones to delete.
			GenerateAxesSkipLogic(context, question, existingGridWrapper.Columns, columnsToSave);
			GenerateAxesSkipLogic(context, question, existingGridWrapper.Rows, rowsToSave);
			SaveVariables(context, question, language, columnsToSave, rowsToSave, existingVariables);
			// Columns and rows are assigned after SaveVariables. SaveChoiceLists runs last and
			// builds its own GridWrapper to find each column's variables.
			existingGridWrapper.Columns = columnsToSave;
			existingGridWrapper.Rows = rowsToSave;
			SaveChoiceLists(context, question, language, columnsToSave, existingChoiceLists);
		}

		private string FormatGridVariableName(string variableName)
		{
			// "my var" becomes "MY_VAR". A null name throws NullReferenceException.
			return variableName.Replace(" ", "_").ToUpper();
		}

		private void SaveVariables(IQuestionnaireContext context, IQuestion question, string language,
			IEnumerable<Column> newColumns, IEnumerable<Row> newRows, IEnumerable<IVariable> originalVariables)
		{
			// remainingVariables is a pool. Each matched or reused variable is removed from it,
			// and whatever non-system variables remain at the end are deleted.
			IList<IVariable> remainingVariables = originalVariables.Distinct().ToList();

			foreach (var qRow in newRows.OfType<VariableRow>())
			{
				// Open-end variables are created as Question type with Text data.
				SaveOpenEndVariable(qRow.OpenEnd, remainingVariables, name => context.Variables.CreateVariable(question, VariableType.Question, name, VariableDataType.Text, true));
			}

			foreach (var cl in newColumns.OfType<ChoiceVariableColumn>().SelectMany(col =>
			{
				IEnumerable<ColumnChoice> l = col.Choices;
				return l ?? Enumerable.Empty<ColumnChoice>();
			}, (col, c) => c).ToArray())
			{
				SaveOpenEndVariable(cl.OpenEnd, remainingVariables, name => context.Variables.CreateVariable(question, VariableType.Question, name, VariableDataType.Text, true));
			}

			// One variable per cell. A cell is matched by id first, then by case-insensitive name;
			// failing both, a new variable is created.
			foreach (VariableColumn col in newColumns.OfType<VariableColumn>())
			{
				foreach (VariableRow qRow in newRows.OfType<VariableRow>())
				{
					IVariable variable = null;
					// After SaveRowsAndColumns, VariableNames is indexed by column Position, not
					// incoming order.
					string variableName = qRow.VariableNames[col.Position];
					context.Variables.ValidateVariableName(variableName);
					int variableId = qRow.GetVariableId(col.Position);
					if (variableId > 0)
					{
						variable = remainingVariables.FirstOrDefault(v => v.Id == variableId);
						if (variable != null)
						{
							// The PII update is called while variable.Name still holds the old
							// name.
							UpdatePIIVariableName(context, variable, variableName);
							variable.Name = variableName;
						}
					}
					if (variable == null)
						variable = remainingVariables.FirstOrDefault(v => v.Name.Equals(variableName, StringComparison.InvariantCultureIgnoreCase))
								   ?? context.Variables.CreateVariable(question, VariableType.Response, variableName, VariableDataType.Text, true);

					// Removing the variable keeps it from being deleted at the end and from
					// matching another cell.
					remainingVariables.Remove(variable);

					variable.MaxMention = 1;
					variable.HasOpenEnd = false; // could be set by open end save method

					if (col is ChoiceVariableColumn)
					{
						// Checkbox and image selector cells allow one mention per choice, so 5
						// choices give MaxMention 5.
						if (col.ColumnType == ColumnType.CheckBox || col.ColumnType == ColumnType.ImageSelector)
							variable.MaxMention = ((ChoiceVariableColumn)col).Choices.Length;
						variable.VariableTypeEnum = VariableType.Question;
						if (col.ColumnType == ColumnType.ImageSelector)
							variable.DataTypeEnum = VariableDataType.Token;
						else
							variable.DataTypeEnum = VariableDataType.Text;
					}
					else if (col.ColumnType == ColumnType.NumericAnswer || col.ColumnType == ColumnType.StarRating)
					{
						variable.VariableTypeEnum = VariableType.Response;
						variable.DataTypeEnum = VariableDataType.Decimal;
					}
					else if (col.ColumnType == ColumnType.Slider)
					{
						// VariableType changes only when the slider's settings contain VarType;
						// otherwise the current value is kept.
						if (col.TypeSettings.ContainsKey("VarType"))
							variable.VariableType = Convert.ToByte(col.TypeSettings["VarType"]);
						variable.DataTypeEnum = VariableDataType.Decimal;
					}
					else
					{
						variable.VariableTypeEnum = VariableType.Response;
						variable.DataTypeEnum = VariableDataType.Text;
					}

					// Each cell's display logic is looked up by column Position. A missing entry
					// means none.
					ISkipLogic displayIf = qRow.VariableHideIfs != null && qRow.VariableHideIfs.Length > col.Position ? qRow.VariableHideIfs[col.Position] : null;
					if (variable.SkipLogic != null)
					{
						// Existing logic is deleted when the incoming logic is absent or empty,
						// meaning no conditions and blank syntax. continue ends this cell's
						// processing, but the variable has already left the pool, so it is kept.
						if (displayIf == null || (displayIf.SkipLogicConditions.Count() == 0 && string.IsNullOrEmpty(displayIf.Syntax.Trim())))
						{
							context.SkipLogics.Delete(variable.SkipLogic);
							if (displayIf != null)
								qRow.VariableHideIfs[col.Position] = null;
							continue;
						}
					}
					if (displayIf != null)
					{
						// load variable-to-evaluate objects to set the correct question name stored in the skip logic syntax
						foreach (var sc in displayIf.SkipLogicConditions)
							sc.VariableToEvaluate = context.Variables.GetById(sc.VariableToEvaluateId);

						// SetSkipLogic receives the current logic, the incoming one, the logic
						// type, the variable name and a factory for creating new logic. The
						// resulting Id is then copied back into the row's entry.
						context.SkipLogics.SetSkipLogic(variable.SkipLogic, displayIf, typeof(IVariableSkipLogic), variable.Name, () => context.Variables.CreateSkipLogic(variable), true);
						if (variable.SkipLogic != null)
						{
							displayIf.Id = variable.SkipLogic.Id;
							qRow.VariableHideIfs[col.Position] = displayIf;
						}
					}
				}
			}

			// System variables are never deleted.
			var varsToDelete = remainingVariables.Where(v => v.VariableTypeEnum != VariableType.System);
			if (varsToDelete.Count() > 0)
			{
				// The integrity check runs before any variable is deleted.
				context.VerifyQuestionnaireIntegrityBeforeDelete(question.Block.QuestionnaireId, null, new List<int>(), varsToDelete);
				foreach (var v in varsToDelete)
					context.Variables.Delete(v);
			}
		}

		/// <summary>
		/// Reuses a pool variable with the same case-insensitive name, or creates one. Spaces
		/// become underscores only on creation. Either way the variable is marked as having an open
		/// end, and an empty name throws.
		/// </summary>
		private void SaveOpenEndVariable(OpenEndSettings openEnd, IList<IVariable> remainingVariables, Func<string, IVariable> createVariableFunc)
		{
			if (openEnd != null && openEnd.TypeEnum != GridOpenEndType.None)
			{
				if (string.IsNullOrWhiteSpace(openEnd.VariableName))
					throw new ApplicationException(ErrorMessages.EmptyOpenEndVariableName);

				IVariable variable = remainingVariables.FirstOrDefault(_v => _v.Name.Equals(openEnd.VariableName, StringComparison.InvariantCultureIgnoreCase));
				if (variable == null)
				{
					openEnd.VariableName = openEnd.VariableName.Replace(" ", "_");
					variable = createVariableFunc(openEnd.VariableName);
				}
				else
					remainingVariables.Remove(variable);

				variable.HasOpenEnd = true;
			}
		}

		private void SaveChoiceLists(IQuestionnaireContext context, IQuestion question, string language,
			IEnumerable<Column> columns, IEnumerable<IChoiceList> originalChoiceLists)
		{
			// Built after the wrapper's columns were replaced, so it sees the new grid.
			var gridWrapper = new GridWrapper(context, question, language);

			// ensure a unique list of choice lists - I believe this could only happen when "assign choices" is used rather than retyping choices in a grid
			IList<IChoiceList> remainingChoiceLists = originalChoiceLists.Distinct().Except(new IChoiceList[] { null }).ToList();
			// Variable columns pass null and get a null list, so their variables end up with no
			// choice list. Remove(null) does nothing, because nulls were excluded from the pool.
			foreach (Column col in columns)
			{
				var newChoiceList = SaveChoiceList(context, question, language, col as ChoiceVariableColumn);
				remainingChoiceLists.Remove(newChoiceList);

				// assign all existing gridWrapper variables - probably unnecessary, but shouldn't hurt
				foreach (var v in gridWrapper.GetColumnVariables(col))
					v.ChoiceList = newChoiceList;
			}

			// remove all existing choice lists no longer needed
			foreach (IChoiceList unused in remainingChoiceLists)
				context.ChoiceLists.Delete(unused);
		}

		// column == null means it's a variable column
		private IChoiceList SaveChoiceList(IQuestionnaireContext context, IQuestion question, string language, ChoiceVariableColumn column)
		{
			// Stays null when the column is null, has no choices, or its first choice is null. It
			// also stays null when the question has no non-system variables and the column has no
			// stored list.
			IChoiceList choiceList = null;
			if (column != null && column.Choices != null && column.Choices.FirstOrDefault() != null)
			{
				// A stored list is reused only if variables use it. An unused or missing list is
				// replaced by a new one in the current questionnaire version.
				if (column.ChoiceListId.HasValue)
					choiceList = context.ChoiceLists.GetById(column.ChoiceListId.Value);

				if (question.Variables.Count(x => x.VariableTypeEnum != VariableType.System) > 0)
				{
					// create a new choice list if the column doesn't already have one
					if (choiceList == null || choiceList.Variables.Count() == 0)
						choiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);

					if (choiceList != null)
					{
						// Duplicate codes such as 1, 2, 2 throw before any choice is changed.
						if (column.Choices.Select(x => x.Code).Distinct().Count() != column.Choices.Count())
							throw new TorriraTranslatableException(ErrorMessages.ChoiceCodeDuplicate);

						// map column choices to existing choices
						var newColumnChoices = new List<IChoice>(choiceList.Choices);
						// newColumnChoices starts with all existing choices. Each matched choice
						// is removed from it, so what is left is deleted after the loop.
						int i = 0;
						foreach (var choice in column.Choices)
						{
							// Existing choices are matched by Value equal to the incoming Code, so
							// a changed code counts as a new choice.
							IChoice possibleChoice = choiceList.Choices.FirstOrDefault(c => c.Value == choice.Code);

							if (possibleChoice == null)
							{
								// if this is a completely new item
								possibleChoice = choiceList.AddChoice(choice.Code, i);
							}
							else
							{
								// reordering existing choices
								newColumnChoices.Remove(possibleChoice);
								possibleChoice.Value = choice.Code;
							}


							// update all choice property fields
							possibleChoice.Position = i++;
							possibleChoice.SetText(language, HttpUtility.HtmlDecode(choice.Text) ?? string.Empty);
							possibleChoice.Default = choice.Default;
							possibleChoice.Exclusive = choice.Exclusive;
							possibleChoice.Fixed = choice.RandomizationDisabled;
							possibleChoice.Available = true;
							possibleChoice.Visible = choice.Visible;
							possibleChoice.SetTranslatableSetting(language, "ImageUrl", choice.ImageUrl);
							possibleChoice.SetSetting("DisableColumns", choice.DisableColumns);
							possibleChoice.SetSetting("Width", choice.Width);
							// An invalid color is stored as an empty string.
							possibleChoice.SetSetting("Color", Evsano.Utilities.Html.IsColorValid(choice.WebColor) ? choice.WebColor : string.Empty);
							possibleChoice.SetTranslatableSetting(language, "OpenEndColumnLabel", HttpUtility.HtmlDecode(choice.OpenEndColumnLabel));
							possibleChoice.SetSetting("OpenEnd", choice.OpenEnd);

							// Both calls resolve condition variables and then let SetSkipLogic
							// create, update or clear the choice's logic.
							SetChoiceSkipLogic(context, possibleChoice, choice);
							SetChoiceDisplayLogic(context, possibleChoice, choice);
						}

						// delete unused choices from the list
						foreach (var oldChoice in newColumnChoices)
							context.ChoiceLists.DeleteChoice(oldChoice);
					}
				}
			}
			return choiceList;
		}

		/// <summary>
		/// First deletes old hide-ifs whose ids no longer appear on any new axis. For each new
		/// axis, it then resolves condition variables, finds the existing logic and stores the
		/// result of SetSkipLogic back into HideIf.
		/// </summary>
		private void GenerateAxesSkipLogic(IQuestionnaireContext context, IQuestion question, IEnumerable<Axis> originalAxes, IEnumerable<Axis> axes)
		{
			// Ids of 0 are treated as new logic and are never matched. The query is lazy and is
			// re-evaluated for each old axis.
			var hideIFs = axes.Where(x => x.HideIf != null && x.HideIf.Id != 0).Select(x => x.HideIf.Id);

			if (originalAxes != null && originalAxes.Count() > 0)
			{
				foreach (var axis in originalAxes.Where(x => x.HideIf != null && x.HideIf.Id != 0 && !hideIFs.Contains(x.HideIf.Id)).ToArray())
					context.SkipLogics.Delete(axis.HideIf);
			}

			foreach (var axis in axes)
			{
				if (axis.HideIf != null && axis.HideIf.SkipLogicConditions != null)
				{
					// Update the variableIds of the axis logic
					foreach (var c in axis.HideIf.SkipLogicConditions)
					{
						c.VariableToEvaluate = context.Variables.GetById(c.VariableToEvaluateId);
					}
				}

				var skip = axis.AxisQuestionSetting?.SkipLogic;
				if (skip == null && axis.HideIf != null && axis.HideIf.Id != 0)
				{
					// This fallback finds logic by id when the axis has no setting object
					// attached.
					skip = context.SkipLogics.GetById(axis.HideIf.Id) as IQuestionSettingSkipLogic;
				}

				// The HTML-decoded axis label serves as the logic's name.
				axis.HideIf = context.SkipLogics.SetSkipLogic(skip, axis.HideIf, typeof(IQuestionSettingSkipLogic), HttpUtility.HtmlDecode(axis.Label), () => context.Questions.CreateQuestionSettingSkipLogic(question), true);

			}
		}

		/// <summary>
		/// Works like SetChoiceDisplayLogic, but for the choice's hide-if.
		/// </summary>
		private void SetChoiceSkipLogic(IQuestionnaireContext context, IChoice choice, ColumnChoice clientChoice)
		{
			var hideIf = choice.SkipLogic;
			if (clientChoice.HideIf != null && clientChoice.HideIf.SkipLogicConditions != null)
			{
				// Update the variableIds of the axis logic
				foreach (var c in clientChoice.HideIf.SkipLogicConditions)
				{
					c.VariableToEvaluate = context.Variables.GetById(c.VariableToEvaluateId);
				}
			}

			context.SkipLogics.SetSkipLogic(hideIf, clientChoice.HideIf, typeof(IChoiceSkipLogic), HttpUtility.HtmlDecode(clientChoice.Text), () => context.ChoiceLists.CreateChoiceSkipLogic(choice), true);
		}

		private void SetChoiceDisplayLogic(IQuestionnaireContext context, IChoice choice, ColumnChoice clientChoice)
		{
			var displayIf = choice.DisplayLogic;
			if (clientChoice.DisplayIf != null && clientChoice.DisplayIf.SkipLogicConditions != null)
			{
				// Update the variableIds of the axis logic
				foreach (var c in clientChoice.DisplayIf.SkipLogicConditions)
				{
					c.VariableToEvaluate = context.Variables.GetById(c.VariableToEvaluateId);
				}
			}

			context.SkipLogics.SetSkipLogic(displayIf, clientChoice.DisplayIf, typeof(IChoiceDisplayLogic), HttpUtility.HtmlDecode(clientChoice.Text), () => context.ChoiceLists.CreateChoiceDisplayLogic(choice), true);
		}

		/// <summary>
		/// Numbers the grid's variables consecutively from the caller's position, advancing it
		/// through ref. With position 10 and three variables, they get 10, 11 and 12, and position
		/// ends at 13.
		/// </summary>
		protected override void SetQuestionVariablePosition(IQuestion question, ref int position)
		{
			GridDataProvider grid = new GridDataProvider(new DefaultControlDataProvider(question, ""));

			foreach (var v in grid.GetVariables(false, false))
				v.Position = position++;
		}

		#endregion
	}
}
