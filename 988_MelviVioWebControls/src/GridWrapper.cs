/*
 * Builds the rows and columns of a grid question from a control data provider's settings, and maps
 * survey variables to them. Rows are built from the row axes, get label, header and text rows in
 * the version 1 layout, then are randomized, eliminated by answered-variable rules and filtered by
 * hide logic. Columns go through the same steps and also take their labels from the first title
 * row and their choices from the variables' choice lists. Both lists are built on first access and
 * cached until Refresh. Columns read Rows while being built, so rows are always built first.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.ListRandomization;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.Framework.Diagnostic.SurveyEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Logic;

namespace MelviVio.Web.Controls
{
    public class GridWrapper
    {
        /// <summary>
        /// Lazy caches for Rows and Columns; null means not built yet. Refresh resets both.
        /// </summary>
        protected IList<Row> rows;
        protected IList<Column> columns;

        /// <summary>
        /// Wraps the question in a DefaultControlDataProvider that uses the questionnaire theme,
        /// with the same language given for both language arguments.
        /// </summary>
        public GridWrapper(IQuestionnaireContext context, IQuestion question, string language)
            : this(new DefaultControlDataProvider(question, null, context.QuestionnaireVersion.Theme, language, language))
        {

        }

        /// <summary>
        /// The one provider object is exposed through three interfaces, so settings, choices and
        /// data all come from the same source.
        /// </summary>
        public GridWrapper(IControlDataProvider _provider)
        {
            SettingProvider = _provider;
            ChoiceProvider = _provider;
            Provider = _provider;
        }

        public ISettingProvider SettingProvider { get; private set; }
        public IChoiceProvider ChoiceProvider { get; private set; }
        public IControlDataProvider Provider { get; private set; }

        /// <summary>
        /// Grid data providers supply their own grid variable list; any other provider falls back
        /// to its general variable list.
        /// </summary>
        private IEnumerable<IVariable> GetVariables()
        {
            if (Provider is GridDataProvider)
                return ((GridDataProvider)Provider).GetGridVariables(false);
            else
                return Provider.GetVariables(false, false);
        }

        /// <summary>
        /// True for the three grid types named below. For these types, choice columns load their
        /// choices without the per-column elimination and randomization settings.
        /// </summary>
        public bool IsSingleColumnGridType
        {
            get
            {
                string typeName = Provider.GetQuestionTypeName();
                return typeName == "ImageChoiceGrid" || typeName == "ChoiceGrid" || typeName == "StarRatingGrid";
            }
        }

        private IEnumerable<Row> RetrieveRows()
        {
            #region Generate rows from axes

            var gridAxes = Axis.FusionTranslatableSettings(Provider, SettingProvider, "RowSettings", "RowTranslatableSettings");
            // The layout counts as version 1 when any ColumnNames translatable setting exists, or
            // when a row axis of unknown type is found below.
            bool isVersion1 = SettingProvider.GetTranslatableSettings<string>("ColumnNames").ToArray().Length > 0;

            // An unknown row type also switches to version 1, and the row is wrapped as a
            // VariableRow. ToArray runs this side effect before the check below.
            Row[] gridRows = gridAxes.Select(axis => { var row = Row.FromAxis(axis); if (row.RowType == RowType.Unknown) { isVersion1 = true; row = new VariableRow(row); } return row; }).ToArray();

            #endregion

            #region Add labels (this is for version 1 only)

            if (isVersion1)
            {
                // Copies one translatable label list onto the rows in array order. The buffer has
                // one slot per row, so extra labels are dropped and missing ones stay null. For
                // example, 3 rows and 2 labels leave the third row's label null.
                Action<string, Action<Row, string>> setLabels = (settingName, setValue) =>
                {
                    string[] values = new string[gridRows.Count()];
                    SettingProvider.GetTranslatableSettings<string>(settingName).Take(values.Length).ToArray().CopyTo(values, 0);
                    int i = 0;
                    foreach (Row row in gridRows)
                        setValue(row, values[i++]);
                };

                setLabels("RowLeftLabels", (row, value) => row.LeftLabel = value);
                setLabels("RowRightLabels", (rows, value) => rows.RightLabel = value);

                // Choice grids get only a choice-text row at position 0, so every existing row
                // shifts down by one.
                if (Provider.GetQuestionTypeName() == "ChoiceGrid" || Provider.GetQuestionTypeName() == "ImageChoiceGrid")
                {
                    // Add texts extracted from choice lists
                    TextRow textsRow = new TextRow { Position = 0, LeftLabel = Provider.GetTranslatableSetting<string>("ChoiceRowLeftLabelsHeader"), UseChoiceTexts = true };
                    foreach (Row row in gridRows)
                        row.Position++;

                    // DefaultIfEmpty on an empty sequence yields just the given row, which puts it
                    // in front of the existing rows.
                    gridRows = Enumerable.Empty<Row>().DefaultIfEmpty(textsRow).Concat(gridRows).ToArray();
                }
                else
                {
                    // Add a title row containing column headers
                    TitleRow columnHeaders = new TitleRow { Position = 0, LeftLabel = Provider.GetTranslatableSetting<string>("RowLeftLabelsHeader") };
                    // Add texts extracted from choice lists
                    TextRow textsRow = new TextRow { Position = 1, LeftLabel = Provider.GetTranslatableSetting<string>("ChoiceRowLeftLabelsHeader"), UseChoiceTexts = true };
                    // Other grids get a title row at 0 and a text row at 1, so existing rows shift
                    // by two to keep positions unique.
                    foreach (Row row in gridRows)
                        row.Position += 2;

                    gridRows = Enumerable.Empty<Row>().DefaultIfEmpty(columnHeaders).Concat(Enumerable.Empty<Row>().DefaultIfEmpty(textsRow)).Concat(gridRows).ToArray();
                }
            }
            #endregion

            #region Apply row randomization

            // Rows are sorted by position before randomization. The row pattern settings fall back
            // to the question-wide pattern in GetRandomizationPattern.
            gridRows = Provider.Randomize(gridRows.OrderBy(r => r.Position), GetRandomizationPattern("RowRandomizationPattern", "RowRandomizationGroupCount", "RowRandomizationGroupPattern", "RowRandomizationSyncQuestionId", false)).ToArray();

            #endregion

            #region Apply rows elimination

            gridRows = ApplyRowsElimination(gridRows);

            #endregion

            // With UseS2, a row is dropped when its HideIf logic evaluates to true. Rows without
            // HideIf always stay.
            if (Provider.UseS2)
                gridRows = gridRows.Where(row => row.HideIf == null || !Provider.ExecuteLogic(row.HideIf)).ToArray();

            // For each variable row with per-variable hide logic, finds the variable by id first
            // and then by name. Its SkipLogic is cached at the same index and the entry is
            // replaced with a client-side wrapper. Entries whose hide logic is null, whose
            // variable is not found, or whose variable has no SkipLogic stay null in the cache.
            foreach (var varRows in gridRows.Where(x => x.RowType == RowType.Variable && ((VariableRow)x).VariableHideIfs != null))
            {
                var row = (VariableRow)varRows;
                row.CachedVariableHideIfs = new Torrira.SAT.DAL.Entities.SkipLogic[row.VariableHideIfs.Length];
                for (int i = 0; i != row.VariableHideIfs.Length; ++i)
                {
                    IVariable variable = null;
                    if (row.VariableHideIfs[i] != null)
                    {
                        if ((row.VariableIds != null &&
                            (variable = Provider.GetVariables(false, false).FirstOrDefault(x => x.Id == row.VariableIds[i])) != null) ||
                            (row.VariableNames != null && (variable = Provider.GetVariables(false, false).FirstOrDefault(x => x.Name.Equals(row.VariableNames[i]))) != null))
                        {
                            if (variable.SkipLogic != null)
                            {
                                row.CachedVariableHideIfs[i] = variable.SkipLogic;
                                row.VariableHideIfs[i] = new ClientSkipLogic(variable.SkipLogic);
                            }
                        }
                    }
                }
            }
            return gridRows;
        }

        /// <summary>
        /// The first read runs the whole row pipeline. Later reads return the cached list until
        /// Refresh. Assigning always throws.
        /// </summary>
        public virtual IEnumerable<Row> Rows
        {
            get
            {
                if (rows == null)
                    rows = RetrieveRows().ToList();

                return rows;
            }
            set
            {
                throw new InvalidOperationException();
            }
        }

        private IEnumerable<Column> RetrieveColumns()
        {
            Axis[] gridAxes = Axis.FusionTranslatableSettings(Provider, SettingProvider, "ColumnSettings", "ColumnTranslatableSettings");

            #region Apply columns eliminatons

            // Columns are eliminated while still plain axes, before Column objects and labels are
            // created.
            gridAxes = ApplyColumnsElimination(gridAxes);

            #endregion

            // Look for column headers
            TitleRow header = Rows.OfType<TitleRow>().OrderBy(r => r.Position).FirstOrDefault();

            // Each column gets a setting provider scoped to itself. Its label is the header label
            // at the column's position, or null when the header has fewer labels.
            Column[] gridColumns = gridAxes.Select(axis =>
            {
                Column column = Column.FromAxis(axis);
                column.SettingProvider = new ColumnSettingProvider(SettingProvider, column);
                if (header != null)
                    column.Label = header.Labels.ElementAtOrDefault(column.Position);

                return column;
            }).ToArray();

            // Same HideIf filter as for rows: a column is removed only when its logic evaluates to
            // true.
            if (Provider.UseS2)
                gridColumns = gridColumns.Where(column => column.HideIf == null || !Provider.ExecuteLogic(column.HideIf)).ToArray();

            return gridColumns;
        }

        /// <summary>
        /// Gets all the columns.
        /// </summary>
        public virtual IEnumerable<Column> Columns
        {
            get
            {
                if (columns == null)
                {
                    // The list is stored before choices are attached. Choice loading reads only
                    // Rows, so it does not re-enter this getter.
                    columns = RetrieveColumns().ToList();
                    foreach (var column in columns.OfType<ChoiceVariableColumn>())
                    {

                        // The column's choice list is the first one found among the variables in
                        // its position across the variable rows.
                        IChoiceList choiceList = GetColumnVariables(column).Where(v => v.ChoiceList != null).Select(v => v.ChoiceList).FirstOrDefault();
                        if (choiceList != null)
                        {
                            column.ChoiceListId = choiceList.Id;
                            // Single-column grid types ask for the plain choice list. Other types
                            // pass the column's elimination settings and the question's
                            // randomization settings, and a null result becomes an empty list.
                            column.Choices = (IsSingleColumnGridType ?
                                ((Evsano.API.IChoiceProvider)Provider).GetChoices(choiceList.Id)
                                :
                                (Provider.GetChoices(choiceList.Id, column.GetColumnTypeSettingValue<string>("EliminateChoicesIfVariablesAnswered"), column.GetColumnTypeSettingValue<string>("EliminateChoicesIfVariablesNotAnswered"), column.GetColumnTypeSettingValue<string>("EliminationExcludedFields"), Provider.GetSetting<byte?>("RandomizationPattern"), Provider.GetSetting<int?>("RandomizationGroupCount"), Provider.GetSetting<byte?>("RandomizationGroupPattern"), Provider.GetSetting<int?>("RandomizationSynchronizedQuestionId"))
                                ?? Enumerable.Empty<IChoice>())).Select(choice => new ColumnChoice(ChoiceProvider, choice)).ToArray();
                        }
                        else
                        {
                            // Choice columns with no choice list get an empty array, so callers
                            // never see null Choices from this path.
                            column.Choices = new ColumnChoice[0];
                        }
                    }
                    // Columns are randomized last, after their choices are set, using renderer
                    // order instead of the rows' original custom order.
                    columns = Provider.Randomize(columns, GetRandomizationPattern("ColumnRandomizationPattern", "ColumnRandomizationGroupCount", "ColumnRandomizationGroupPattern", "ColumnRandomizationSyncQuestionId", true)).ToArray();
                }
                return columns;
            }
            set
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Enumerating both properties forces the lazy builds, rows before columns.
        /// </summary>
        protected void Load()
        {
            foreach (var row in Rows) { }
            foreach (var column in Columns) { }
        }

        /// <summary>
        /// Builds the randomization options for rows or columns. A missing specific pattern falls
        /// back to the general RandomizationPattern setting, then to 0. The group count is read
        /// from Provider while the other values come from SettingProvider.
        /// </summary>
        private RandomizationOptions GetRandomizationPattern(string patternSetting, string groupSetting, string groupPatternSetting, string syncWithIdSetting, bool isColumnRandomization)
        {
            RandomizationOptions rndOptions = new RandomizationOptions
            {
                Pattern = (RandomizationPattern)(SettingProvider.GetSetting<byte?>(patternSetting) ?? SettingProvider.GetSetting<byte?>("RandomizationPattern") ?? 0),
                GroupCount = Provider.GetSetting<int?>(groupSetting),
                GroupPattern = (RandomizationPattern)(SettingProvider.GetSetting<byte?>(groupPatternSetting) ?? 0),
                SeedAjustment = Provider.GetQuestionId(),
                RandomizationType = isColumnRandomization ? RandomizationType.RendererOrder : RandomizationType.OriginalCustomOrder
            };

            // A synchronized pattern seeds with the synced question's id, from the specific
            // setting or else the general one, so both questions shuffle alike. Otherwise the seed
            // is this question's id.
            if (rndOptions.Pattern == RandomizationPattern.Synchronized)
                rndOptions.SeedAjustment = SettingProvider.GetSetting<int?>(syncWithIdSetting) ?? SettingProvider.GetSetting<int>("RandomizationSynchronizedQuestionId");

            if (Tracer.IsEnabled && rndOptions.Pattern != RandomizationPattern.None)
                Tracer.Add(new RandomizationTrace(Provider.GetQuestionId(), Provider.GetQuestionName(), rndOptions.Pattern, isColumnRandomization ? RandomizationTrace.TraceType.Columns : RandomizationTrace.TraceType.Rows));

            return rndOptions;
        }

        /// <summary>
        /// Gets the column corresponding to the variable.
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <returns></returns>
        public VariableColumn FindColumnOfVariable(IVariable variable)
        {
            // Uses the first variable row that lists the name, ignoring case, and its index in
            // that row becomes the column position. If no column has that position it returns null
            // without checking later rows.
            if (variable != null)
                foreach (VariableRow row in Rows.OfType<VariableRow>())
                {
                    int index = Array.FindIndex(row.VariableNames, name => string.Equals(name, variable.Name, StringComparison.InvariantCultureIgnoreCase));
                    if (index != -1)
                        return Columns.OfType<VariableColumn>().FirstOrDefault(c => c.Position == index) ?? (VariableColumn)Columns.OfType<ChoiceVariableColumn>().FirstOrDefault(c => c.Position == index);
                }
            return null;
        }

        /// <summary>
        /// Gets the row corresponding to the variable.
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <returns></returns>
        public VariableRow FindRowOfVariable(IVariable variable)
        {
            // A row matches when the variable is its open-end variable or one of its cell
            // variables, ignoring case.
            if (variable != null)
                return Rows.OfType<VariableRow>().FirstOrDefault(r => (r.OpenEnd != null && string.Equals(variable.Name, r.OpenEnd.VariableName, StringComparison.InvariantCultureIgnoreCase)) || r.VariableNames.Any(name => string.Equals(name, variable.Name, StringComparison.InvariantCultureIgnoreCase)));
            return null;
        }

        /// <summary>
        /// Gets the choice column to which the variable is attached.
        /// </summary>
        /// <param name="variable"></param>
        /// <returns></returns>
        public ColumnChoice FindChoiceColumnOfVariable(IVariable variable)
        {
            // Returns the choice, not the column, whose open-end variable has this name. Columns
            // with null Choices are skipped.
            if (variable != null)
                return Columns.OfType<ChoiceVariableColumn>().SelectMany(col => col.Choices ?? Enumerable.Empty<ColumnChoice>(), (col, choice) => new { col, choice }).Where(a => (a.choice.OpenEnd != null && string.Equals(variable.Name, a.choice.OpenEnd.VariableName, StringComparison.InvariantCultureIgnoreCase))).Select(a => a.choice).FirstOrDefault();
            return null;
        }

        public int? FindChoiceListIdForColumn(Column column)
        {
            // Only choice columns have a choice list id. It comes from the first variable in the
            // column that has one.
            if (column is ChoiceVariableColumn)
                return GetColumnVariables(column).Where(v => v.ChoiceListId.HasValue).Select(v => v.ChoiceListId).FirstOrDefault();
            else
                return null;
        }

        /// <summary>
        /// Maps the row's names to question variables in the row's order, ignoring case, and drops
        /// names with no match. SingleOrDefault throws if two variables share a name ignoring case.
        /// </summary>
        public IEnumerable<IVariable> GetRowVariables(VariableRow row)
        {
            if (row == null)
                return Enumerable.Empty<IVariable>();

            var questionVariables = GetVariables();
            return row.VariableNames.Select(name => questionVariables.SingleOrDefault(v => string.Equals(v.Name, name, StringComparison.InvariantCultureIgnoreCase))).Where(variable => variable != null);
        }


        /// <summary>
        /// Takes the name at column.Position in every variable row, so each such row needs a name
        /// at that index. The result is lazy, and unmatched names are skipped.
        /// </summary>
        public IEnumerable<IVariable> GetColumnVariables(Column column)
        {
            var questionVariables = GetVariables();

            return Rows.OfType<VariableRow>().Select(r => new { variable = questionVariables.SingleOrDefault(v => string.Equals(v.Name, r.VariableNames[column.Position], StringComparison.InvariantCultureIgnoreCase)), r }).Where(a => a.variable != null).Select(a => a.variable);
        }

        /// <summary>
        /// Gets the variable placed at the intersection of the specified row and column.
        /// </summary>
        /// <returns></returns>
        public IVariable GetVariable(VariableRow row, Column column)
        {
            var questionVariables = GetVariables();
            return Rows.OfType<VariableRow>()
                .Select(r => new { variable = questionVariables.SingleOrDefault(v => string.Equals(v.Name, r.VariableNames[column.Position], StringComparison.InvariantCultureIgnoreCase) && row.VariableNames.Contains(v.Name)), r })
                .Where(a => a.variable != null)
                .Select(a => a.variable)
                .FirstOrDefault();
        }

        /// <summary>
        /// positionForElimination gives each axis an index in the same order as axes, and null
        /// makes that axis immune. The setting lists are 1-based, hence position + 1. An axis is
        /// kept when it is excluded, or when it is not in the if-answered set and, if an
        /// if-not-answered set exists, it is in that set.
        /// </summary>
        private T[] ApplyAxesElimination<T>(IEnumerable<T> axes, int?[] positionForElimination, string ifAnsweredSetting, string ifNotAnswered, string excluded, bool isColumn) where T : Axis
        {
            int[] excludedPositions = GetExcludedPositions(excluded);

            IEnumerable<int> ifAnswered = Provider.GetEliminationPosition((Provider.GetSetting<string>(ifAnsweredSetting) ?? string.Empty).Split(','));
            IEnumerable<int> ifNotAnsweredIndexes = Provider.GetEliminationPosition((Provider.GetSetting<string>(ifNotAnswered) ?? string.Empty).Split(','));

            // With neither elimination set from the provider, every axis is kept unchanged.
            if (ifAnswered == null && ifNotAnsweredIndexes == null) { return axes.ToArray(); }
            IList<T> elimimatedAxes = new List<T>();

            int i = 0;
            foreach (T ta in axes)
            {
                Axis a = ta;
                int? position = positionForElimination[i];
                // For example, position 2 is checked as 3. If the if-answered set holds 3, the
                // axis is removed unless the excluded list holds 3. If the if-not-answered set is
                // {1, 2}, the axis is also removed.
                if (!position.HasValue || excludedPositions == null || excludedPositions.Contains(position.Value + 1) || ((ifAnswered == null || !ifAnswered.Contains(position.Value + 1)) && (ifNotAnsweredIndexes == null || ifNotAnsweredIndexes.Contains(position.Value + 1))))
                    elimimatedAxes.Add((T)a);
                ++i;
            }
            if (Tracer.IsEnabled)
            {
                Tracer.Add(new EliminationTrace(Provider.GetQuestionId(), Provider.GetQuestionName(), isColumn ? Evsano.Framework.Diagnostic.SurveyEngine.EliminationTrace.TraceType.Columns : Evsano.Framework.Diagnostic.SurveyEngine.EliminationTrace.TraceType.Rows)
                {
                    ItemExcluded = excludedPositions != null ? excludedPositions.Select(item => item.ToString()).ToArray() : null,
                    ItemEliminated = ifAnswered != null ? ifAnswered.Select(item => item.ToString()).ToArray() : null,
                    ItemKept = ifNotAnsweredIndexes != null ? ifNotAnsweredIndexes.Select(item => item.ToString()).ToArray() : null
                });
            }
            return elimimatedAxes.ToArray();
        }

        /// <summary>
        /// Parses a comma-separated setting into integers and skips entries that do not parse. For
        /// example, "1,x,3" gives [1, 3], and a missing setting gives an empty array. The shared
        /// outNum works because Where and Select handle each element in turn.
        /// </summary>
        private int[] GetExcludedPositions(string excludedSettingName)
        {
            int outNum = 0;
            return (Provider.GetSetting<string>(excludedSettingName) ?? string.Empty).Split(',').Where(numString => int.TryParse(numString, out outNum)).Select(numString => outNum).ToArray();
        }

        private Axis[] ApplyColumnsElimination(Axis[] axes)
        {
            // A column's elimination index is simply its position.
            axes = ApplyAxesElimination(axes, axes.Select(axis => (int?)axis.Position).ToArray(), "ColumnEliminationIfVariablesAnswered", "ColumnEliminationIfVariablesNotAnswered", "ColumnEliminationExcluded", true);
            return axes;
        }

        private Row[] ApplyRowsElimination(Row[] rows)
        {
            Row[] domRows = null;
            // Row indexes are counted over the question's raw RowSettings when the provider
            // exposes the question, and otherwise over the rows passed in.
            if (Provider is IHasQuestion)
                domRows = ((IHasQuestion)Provider).Question.GetSettings<Dictionary<string, object>>("RowSettings").Select(settings => new { settings, axis = new Axis(settings) }).Select(a => Row.FromAxis(a.axis)).ToArray();
            else
                domRows = rows.Select(axis => Row.FromAxis(axis)).ToArray();
            #region Create eliminatable explicit information based on Row position and assigned variables

            int positionCounter = 0;
            // Only variable rows get a running index, and other rows get null so they are never
            // eliminated. For example, types [Text, Variable, Variable] give [null, 0, 1].
            int?[] allPositionForElimination = domRows.Select(row => row.RowType == RowType.Variable ? (int?)positionCounter++ : null).ToArray();
            // Each row looks up its index by its Position, so rows keep their index after
            // randomization. A position past the end gets null and the row is kept.
            int?[] positionForElimination = rows.Select(axis => axis.Position < allPositionForElimination.Length ? allPositionForElimination[axis.Position] : null).ToArray();
            rows = ApplyAxesElimination(rows, positionForElimination, "RowEliminationIfVariablesAnswered", "RowEliminationIfVariablesNotAnswered", "RowEliminationExcluded", false);
            return rows;
            #endregion
        }

        /// <summary>
        /// Clears both caches, so the next read of Rows or Columns rebuilds them from the provider.
        /// </summary>
        public void Refresh()
        {
            columns = null;
            rows = null;
        }
    }
}
