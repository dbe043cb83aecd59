/*
 * Writes a grid question's rows and columns back through the questionnaire context, adding that
 * ability to GridWrapper. The public constructor checks whether the question is stored in an older
 * layout, marked by ColumnNames entries or by rows without a RowType key. If it is, a wrapper is
 * loaded and then saved for every questionnaire language. Assigning Rows or Columns rewrites the
 * axis settings for the current language, renumbers positions from zero and remaps the other
 * languages' translated entries to the new positions. Save rewrites the existing axes in place and
 * deletes skip logics that are no longer attached. Both paths first clear the legacy label
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.SAT;
using Evsano.API.Entities;
using MelviVio.Web.Controls.Grids;
using Evsano.API;

namespace MelviVio.Web.Controls
{
    public class WritableGridWrapper : GridWrapper
    {
        /// <summary>
        /// The same context and question the base was built from; the setters and Save write
        /// through these.
        /// </summary>
        protected IQuestionnaireContext context;
        protected IQuestion question;

        public WritableGridWrapper(IQuestionnaireContext context, IQuestion question, string language) : this(context, question, language, true)
        {
        }

        /// <summary>
        /// Passing false stops the per-language wrappers made by UpgradeGridVersion from detecting
        /// the old layout again and recursing before anything has been saved.
        /// </summary>
        private WritableGridWrapper(IQuestionnaireContext context, IQuestion question, string language, bool upgradeIfNeeded)
            : base(context, question, language)
        {
            this.context = context;
            this.question = question;
            if (upgradeIfNeeded && IsVersion1(context,question))
            {
                UpgradeGridVersion(context, question);
            }
        }

        private static bool IsVersion1(IQuestionnaireContext context, IQuestion question)
        {
            // The check always reads the survey's default language, whichever language this
            // wrapper was opened for.
            var provider = new DefaultControlDataProvider(question, context.QuestionnaireVersion.SurveyOption.DefaultLanguage);

            var columnNames = provider.GetTranslatableSettings<String>("ColumnNames").ToArray();

            if (columnNames != null && columnNames.Length > 0)
                return true;

            // An axis counts as old-style when its merged RowSettings and RowTranslatableSettings
            // have no RowType key.
            if (Axis.FusionTranslatableSettings(provider, provider, "RowSettings", "RowTranslatableSettings").Any(axis => !axis.AxisSettings.ContainsKey("RowType")))
                return true;

            return false;
        }

        private static void UpgradeGridVersion(IQuestionnaireContext context, IQuestion question)
        {
            // Every language is loaded before any is saved, so no wrapper reads data that another
            // wrapper's Save has already rewritten, such as the language-independent RowSettings
            // and ColumnSettings.
            var loadedLangWrappers = context.QuestionnaireVersion.Languages.Select(x => new WritableGridWrapper(context, question, x.Language, false)).ToArray();

            foreach (var loadedLang in loadedLangWrappers)
                loadedLang.Load();

            foreach (var loadedLang in loadedLangWrappers)
                loadedLang.Save();
        }

        /// <summary>
        /// Matches each new axis to an old one through the new axis's OriginalPosition setting and
        /// reuses the old setting records. It then renumbers the axes 0..n-1 in Position order,
        /// writes them for the current language and finally remaps the other languages' translated
        /// entries.
        /// </summary>
        void SetNewAxis(IEnumerable<Axis> newAxes, IEnumerable<Axis> oldAxes, string settingName, string translatableSettingName)
        {
            // Clears the legacy label settings just as Save does, so the old layout is not left
            // beside the new one.
            if (question.Type.GetSettingDefinition("RowLeftLabels") != null)
                context.Questions.SetTranslatableSettings(question, SettingProvider.Language, "RowLeftLabels", Enumerable.Empty<ITranslatableQuestionSetting>());

            if (question.Type.GetSettingDefinition("RowRightLabels") != null)
                context.Questions.SetTranslatableSettings(question, SettingProvider.Language, "RowRightLabels", Enumerable.Empty<ITranslatableQuestionSetting>());

            if (question.Type.GetSettingDefinition("ColumnNames") != null)
                context.Questions.SetTranslatableSettings(question, SettingProvider.Language, "ColumnNames", Enumerable.Empty<ITranslatableQuestionSetting>());

            if (question.Type.GetSettingDefinition("RowLeftLabelsHeader") != null)
                context.Questions.SetTranslatableSetting(question, SettingProvider.Language, "RowLeftLabelsHeader", (String)null);

            if (question.Type.GetSettingDefinition("ChoiceRowLeftLabelsHeader") != null)
                context.Questions.SetTranslatableSetting(question, SettingProvider.Language, "ChoiceRowLeftLabelsHeader", (String)null);

            // Maps an old position to the new axis that took it over; it stays null when nothing
            // matched, and the other languages are then left untouched. Two new axes naming the
            // same OriginalPosition make Add throw.
            Dictionary<int, Axis> axisPositionMapping = null;
            int i = 0;
            foreach (var newAxis in newAxes.OrderBy(axis => axis.Position))
            {
                // Example: new axes with OriginalPositions 2, none and 0 become positions 0, 1 and
                // 2, the mapping is {2: first, 0: third}, and the middle axis gets fresh setting
                // records.
                var oldAxis = oldAxes.FirstOrDefault(axis => axis.Position == Axis.GetSettingValue<int?>(newAxis.AxisSettings, "OriginalPosition"));
                if (oldAxis != null)
                {
                    axisPositionMapping = axisPositionMapping ?? new Dictionary<int, Axis>();
                    axisPositionMapping.Add(oldAxis.Position, newAxis);
                    newAxis.AxisQuestionSetting = oldAxis.AxisQuestionSetting;
                    newAxis.AxisTranslatableQuestionSetting = oldAxis.AxisTranslatableQuestionSetting;
                }

                // Renumbering comes after the lookup because OriginalPosition is compared against
                // the old numbering.
                newAxis.Position = i++;

                // An unmatched axis gets a new setting record, while a matched one has its reused
                // record's value overwritten.
                if (newAxis.AxisQuestionSetting == null)
                    newAxis.AxisQuestionSetting = question.AddSetting(question.Type.GetSettingDefinition(settingName), (String)newAxis.BuildDatabaseSettingValue());
                else
                    newAxis.AxisQuestionSetting.Value = newAxis.BuildDatabaseSettingValue();

                if (newAxis.AxisTranslatableQuestionSetting == null)
                    newAxis.AxisTranslatableQuestionSetting = question.AddTranslatableSetting(question.Type.GetSettingDefinition(translatableSettingName), SettingProvider.Language, newAxis.BuildDatabaseTranslatableSettingValue());
                else
                    newAxis.AxisTranslatableQuestionSetting.Text = newAxis.BuildDatabaseTranslatableSettingValue();

                // Called only after both setting records exist, so the axis always has records to
                // attach skip logic to.
                newAxis.SaveSkipLogic(context);
            }

            context.Questions.SetSettings(question, settingName, newAxes.Select(axis => axis.AxisQuestionSetting));
            context.Questions.SetTranslatableSettings(question, SettingProvider.Language, translatableSettingName, newAxes.Select(axis => axis.AxisTranslatableQuestionSetting));
            if (axisPositionMapping != null)
            {
                // For every other language, only entries whose stored Position maps to a surviving
                // axis are kept. Each kept entry gets its Position rewritten to the new number and
                // its skip logic set to the axis's HideIf; entries without a Position or without a
                // match are left out of the list written back.
                foreach (var language in context.QuestionnaireVersion.Languages.Select(x => x.Language).Where(x => x != SettingProvider.Language))
                {
                    List<ITranslatableQuestionSetting> transSettings = new List<ITranslatableQuestionSetting>();
                    foreach (var transSetting in question.GetQuestionTranslatableSettings(question.Type.GetSettingDefinition(translatableSettingName), language))
                    {
                        var definition =
                            Axis.Serializer.Deserialize<IDictionary<String, Object>>(transSetting.Text);
                        var position = Axis.GetSettingValue<int?>(definition, "Position");
                        if (position.HasValue && axisPositionMapping.ContainsKey(position.Value))
                        {
                            var axis = axisPositionMapping[position.Value];
                            transSettings.Add(transSetting);
                            // position is an int? compared with an int, so a matched entry is
                            // re-serialized only when its number actually changed.
                            if (position != axis.Position)
                            {
                                Axis.SetSettingValue(definition, "Position", axis.Position);
                                transSetting.Text = Axis.Serializer.Serialize(definition);
                            }

                            if (transSetting.SkipLogic != axis.HideIf)
                                transSetting.SkipLogic = axis.HideIf as IQuestionSettingSkipLogic;
                        }
                    }
                    context.Questions.SetTranslatableSettings(question, language, translatableSettingName, transSettings);
                }
            }

            Refresh();
        }

        public virtual void AddRow(Row row)
        {
            // The new row's Position is set to the current row count, for example 3 when there are
            // three rows, so it sorts last. The Rows setter below then runs SetNewAxis.
            row.Position = Rows.Count();
            Rows = Rows.Concat(new Row[] { row });
        }

        public override IEnumerable<Row> Rows
        {
            set
            {
                // The current Rows from the getter are passed in as the old axes that the new ones
                // are matched against.
                SetNewAxis(value, Rows,"RowSettings", "RowTranslatableSettings");
            }
        }

        public override IEnumerable<Column> Columns
        {
            set
            {
                SetNewAxis(value, Columns, "ColumnSettings", "ColumnTranslatableSettings");
            }
        }

        /// <summary>
        /// Rewrites rows and then columns for the current language, keeping their order and
        /// positions. For each group it notes the skip logics attached beforehand, clears the
        /// links, lets each axis save its own skip logic again and deletes those that end up
        /// unattached.
        /// </summary>
        public void Save()
        {
            if (question.Type.GetSettingDefinition("RowLeftLabels") != null)
                context.Questions.SetTranslatableSettings(question, SettingProvider.Language, "RowLeftLabels", Enumerable.Empty<ITranslatableQuestionSetting>());

            if (question.Type.GetSettingDefinition("RowRightLabels") != null)
                context.Questions.SetTranslatableSettings(question, SettingProvider.Language, "RowRightLabels", Enumerable.Empty<ITranslatableQuestionSetting>());

            if (question.Type.GetSettingDefinition("ColumnNames") != null)
                context.Questions.SetTranslatableSettings(question, SettingProvider.Language, "ColumnNames", Enumerable.Empty<ITranslatableQuestionSetting>());

            if (question.Type.GetSettingDefinition("RowLeftLabelsHeader") != null)
                context.Questions.SetTranslatableSetting(question, SettingProvider.Language, "RowLeftLabelsHeader", (String)null);

            if (question.Type.GetSettingDefinition("ChoiceRowLeftLabelsHeader") != null)
                context.Questions.SetTranslatableSetting(question, SettingProvider.Language, "ChoiceRowLeftLabelsHeader", (String)null);

            // ToArray takes a snapshot before the loop clears SkipLogic; a lazy query would read
            // the cleared values and find nothing to delete.
            IEnumerable<IQuestionSettingSkipLogic> skips = Rows.SelectMany(r => new [] {r.AxisQuestionSetting != null ? r.AxisQuestionSetting.SkipLogic : null, r.AxisTranslatableQuestionSetting != null ? r.AxisTranslatableQuestionSetting.SkipLogic : null}).Where(skip => skip != null).ToArray();

            foreach (var row in Rows)
            {
                if (row.AxisQuestionSetting == null)
                    row.AxisQuestionSetting = question.AddSetting(question.Type.GetSettingDefinition("RowSettings"), (String)row.BuildDatabaseSettingValue());
                else
                    row.AxisQuestionSetting.Value = row.BuildDatabaseSettingValue();

                if (row.AxisTranslatableQuestionSetting == null)
                    row.AxisTranslatableQuestionSetting = question.AddTranslatableSetting(question.Type.GetSettingDefinition("RowTranslatableSettings"), SettingProvider.Language, row.BuildDatabaseTranslatableSettingValue());
                else
                    row.AxisTranslatableQuestionSetting.Text = row.BuildDatabaseTranslatableSettingValue();

                // Both links are cleared before SaveSkipLogic, so only what the axis attaches
                // again survives.
                row.AxisQuestionSetting.SkipLogic = null;
                row.AxisTranslatableQuestionSetting.SkipLogic = null;

                row.SaveSkipLogic(context);
            }

            // Example: a row that had skip logic A and now gets B leaves A unattached, so A is
            // deleted.
            foreach (var skip in skips.Except(Rows.SelectMany(r => new [] {r.AxisQuestionSetting != null ? r.AxisQuestionSetting.SkipLogic : null, r.AxisTranslatableQuestionSetting != null ? r.AxisTranslatableQuestionSetting.SkipLogic : null})))
                context.SkipLogics.Delete(skip);

            // Written after the loop so that records created inside it are included.
            context.Questions.SetSettings(question, "RowSettings", Rows.Select(row => row.AxisQuestionSetting));
            context.Questions.SetTranslatableSettings(question, SettingProvider.Language, "RowTranslatableSettings", Rows.Select(row => row.AxisTranslatableQuestionSetting));

            // A new snapshot is taken for columns, because the one for rows has already been used.
            skips = Columns.SelectMany(c => new [] {c.AxisQuestionSetting != null ? c.AxisQuestionSetting.SkipLogic : null, c.AxisTranslatableQuestionSetting != null ? c.AxisTranslatableQuestionSetting.SkipLogic : null}).Where(skip => skip != null).ToArray();

            foreach (var column in Columns)
            {
                if (column.AxisQuestionSetting == null)
                    column.AxisQuestionSetting = question.AddSetting(question.Type.GetSettingDefinition("ColumnSettings"), column.BuildDatabaseSettingValue());
                else
                    column.AxisQuestionSetting.Value = column.BuildDatabaseSettingValue();

                if (column.AxisTranslatableQuestionSetting == null)
                    column.AxisTranslatableQuestionSetting = question.AddTranslatableSetting(question.Type.GetSettingDefinition("ColumnTranslatableSettings"), SettingProvider.Language, column.BuildDatabaseTranslatableSettingValue());
                else
                    column.AxisTranslatableQuestionSetting.Text = column.BuildDatabaseTranslatableSettingValue();

                column.AxisQuestionSetting.SkipLogic = null;
                column.AxisTranslatableQuestionSetting.SkipLogic = null;

                column.SaveSkipLogic(context);
            }

            foreach (var skip in skips.Except(Columns.SelectMany(c => new [] {c.AxisQuestionSetting != null ? c.AxisQuestionSetting.SkipLogic : null, c.AxisTranslatableQuestionSetting != null ? c.AxisTranslatableQuestionSetting.SkipLogic : null})))
                context.SkipLogics.Delete(skip);

            // Column records are written last, after the column skip logics that were dropped have
            // been deleted.
            context.Questions.SetSettings(question, "ColumnSettings", Columns.Select(column => column.AxisQuestionSetting));
            context.Questions.SetTranslatableSettings(question, SettingProvider.Language, "ColumnTranslatableSettings", Columns.Select(column => column.AxisTranslatableQuestionSetting));
        }
    }
}
