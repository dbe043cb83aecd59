/*
 * Reads, creates, renames and deletes survey variables, mostly scoped to the questionnaire held by
 * the injected context, using the unit of work's repositories for most queries and a stored
 * procedure for the paged table view. Creation and renaming both check names with
 * ValidateVariableName and store them uppercased. Renaming a question's variables derives the new
 * names from the question name and then saves the context. Deletion removes a variable's skip
 * logic, settings and, when no other variable shares it, its choice list, but only registers these
 * removals on the unit of work. The extraction width helpers read settings through
 * GetVariableSetting, which checks a grid column first, then the variable, then the question.
 */
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Data.DataGrid;
using Evsano.Framework.Utilities;
using Evsano.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Manager;
namespace Torrira.SAT.BLL.Facades
{
    public class VariableFacade : EntityFacade<IVariable>, IVariableFacade
    {
        /// <summary>
        /// Supplies the blank variable instance that CreateVariable fills in; it is set once in the
        /// constructor.
        /// </summary>
        private IEntityBuilder<IVariable> builder;

        public VariableFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context,
                              IEntityBuilder<IVariable> _variableBuilder)
            : base(_unitOfWork, _context)
        {
            this.builder = _variableBuilder;
        }

        /// <summary>
        /// Looks the variable up by primary key directly and ignores the context's questionnaire,
        /// so it can return a variable from another questionnaire.
        /// </summary>
        public override IVariable GetById(int _id)
        {
            return unitOfWork.Variables.FindById(_id);
        }

        /// <summary>
        /// Returns the current questionnaire's variables, excluding page-number questions and
        /// questions with no block, ordered by block position and then question position.
        /// </summary>
        public IEnumerable<IVariable> GetAllVariables(bool onlyWithChoices = false, bool eagerLoad = false, bool onlyActiveVariables = false)
        {
            // With onlyWithChoices set, a variable must have a choice list with at least one
            // visible choice; variables whose only choices are hidden are dropped.
            IQueryable<IVariable> baseQuery = unitOfWork.Variables.GetQueryable()
                .Where(v => v.Question.Block != null
                            && (onlyActiveVariables ? v.Question.Active == true : true) // Apply the active variable filter
                            && v.Question.Block.QuestionnaireId == context.QuestionnaireId
                            && (!onlyWithChoices || (v.ChoiceList != null && v.ChoiceList.Choices.Any(c => c.Visible)))
                            && v.Question.Type.Id != (int)Evsano.Model.SAT.Enums.QuestionTypes.PageNo)
                .OrderBy(v => v.Question.Block.Position)
                .ThenBy(v => v.Question.Position);

            // Eager loading adds the question, block, settings and choice graph to this query, so
            // callers can walk those properties after the array is built.
            if (eagerLoad)
            {
                // The include paths are strings and are not checked when compiling, so renaming a
                // navigation property in the entities needs a matching change here.
                baseQuery = baseQuery.Include("Question")
                    .Include("Question.Type")
                    .Include("Question.Block")
                    .Include("TranslatableVariableSettings")
                    .Include("TranslatableVariableSettings.VariableSettingDefinition")
                    .Include("Settings")
                    .Include("ChoiceList")
                    .Include("ChoiceList.Choices")
                    .Include("ChoiceList.Choices.Texts")
                    .Include("ChoiceList.Choices.ChoiceSettings");
            }
            // ToArray runs the query once here, so the filter flags take effect on this call and
            // not on later enumeration.
            return baseQuery.ToArray();
        }

        /// <summary>
        /// Fills a data-table page from a stored procedure that does the filtering, sorting and
        /// paging on the server against the client's database.
        /// </summary>
        public DataTableResultDTO<VariableDTO> GetVariablesForTable(DataTableParamsDTO tableParams, string language, bool includeSystemVariables = false, bool onlySystem = false, bool onlyOpenEnds = false, bool excludeOffline = true)
        {
            // Only Echo is set here; the helper's result replaces this object once the command has
            // run.
            var result = new DataTableResultDTO<VariableDTO> { Echo = tableParams.Echo };

            // When the grid did not ask for a search, an empty string is passed so the procedure
            // still receives a value for @search.
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;

            // The client unit of work is handed to DataTableHelper for mapping the rows, while the
            // command uses its own connection built from the same client id.
            Evsano.Model.Client.IUnitOfWork unitOfClientwork = Evsano.Data.EFDataManager.Current.GetClientModel(this.unitOfWork.ClientId);

            // Call sproc (returns only the sorted page of business entites corresponding to the schema)
            using (var cn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(this.unitOfWork.ClientId)))
            using (var cmd = new SqlCommand("VX_sp_GetVariablesByPosition", cn))
            {
                // Every parameter name must match what VX_sp_GetVariablesByPosition declares; the
                // sort text and index range come from the table parameters, so only the requested
                // page comes back.
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@iQuestionnaireId", context.QuestionnaireId);
                cmd.Parameters.AddWithValue("@showSystem", includeSystemVariables);
                cmd.Parameters.AddWithValue("@onlySystem", onlySystem);
                cmd.Parameters.AddWithValue("@onlyOpenEnds", onlyOpenEnds);
                cmd.Parameters.AddWithValue("@selected", tableParams.Selected);
                cmd.Parameters.AddWithValue("@excludeSelected", tableParams.ExcludeSelected);
                cmd.Parameters.AddWithValue("@search", search);
                cmd.Parameters.AddWithValue("@sort", tableParams.GetSqlSort());
                cmd.Parameters.AddWithValue("@startIndex", tableParams.GetSqlIndexStart());
                cmd.Parameters.AddWithValue("@endIndex", tableParams.GetSqlIndexEnd());
                cmd.Parameters.AddWithValue("@language", language);

                // The connection must be open before the helper runs the command; both are
                // disposed when the using blocks end.
                cn.Open();
                result = DataTableHelper.ExecuteSQLQuery<VariableDTO>(unitOfClientwork, cmd, tableParams);
            }

            return result;
        }

        /// <summary>
        /// The variable takes the question's name, and it passes through the same validation and
        /// uniqueness check as an explicit name.
        /// </summary>
        public IVariable CreateVariable(IQuestion question, VariableType type)
        {
            return CreateVariable(question, type, question.Name);
        }

        /// <summary>
        /// The name is validated before the uniqueness check so badly formed names fail with the
        /// syntax error rather than a duplicate error.
        /// </summary>
        public IVariable CreateVariable(IQuestion question, VariableType type, string name, VariableDataType dataType = VariableDataType.Text, bool validateUniqueName = true)
        {
            ValidateVariableName(name);

            // The uniqueness check looks only within the context's questionnaire. With
            // validateUniqueName false, callers can create several variables and check names
            // themselves.
            if (validateUniqueName && CheckVariableNameExists(0, name))
            {
                throw new ItemAlreadyExistsException(typeof(IVariable), name);
            }

            // The builder supplies the new entity, and every field that matters is set below;
            // nothing is added to the unit of work here.
            IVariable variable = builder.Build();

            // Names are stored uppercase, so "q1" is saved as "Q1".
            variable.Name = name.ToUpper();
            variable.Question = question;
            // The raw byte column and the enum property are set as a pair so both views of the
            // type agree; ChangeVariableType and ChangeVariableDataType do the same.
            variable.VariableType = (byte)type;
            variable.VariableTypeEnum = type;
            variable.DataType = (byte)dataType;
            variable.DataTypeEnum = dataType;

            return variable;
        }

        /// <summary>
        /// Checks a name without changing the caller's copy: the trim and space-to-underscore
        /// replacement apply only to the local value that is checked.
        /// </summary>
        public void ValidateVariableName(string name)
        {
            // Spaces count as underscores for the check, so "Q 1" is accepted as "Q_1".
            name = name.Trim().Replace(' ', '_');
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                // Underscores are allowed anywhere; the first character must otherwise be a letter
                // and the rest letters or digits. "1ABC" fails on its first character, and "Q-1"
                // fails on the hyphen.
                if (c != '_' && ((i == 0 && !char.IsLetter(c)) || !char.IsLetterOrDigit(c)))
                {
                    // The message is filled with the normalised name, so the user sees underscores
                    // in place of spaces.
                    throw new TorriraTranslatableException(string.Format(Resources.ErrorMessages.VariableInvalidSyntax, name));
                }
            }
        }

        /// <summary>
        /// Returns true when any variable in the context's questionnaire already has this name;
        /// variableId is not used in the lookup.
        /// </summary>
        public bool CheckVariableNameExists(int variableId, string name)
        {
            return GetByName(context.QuestionnaireId, name) != null;
        }

        /// <summary>
        /// Renames in place after checking syntax and a case-insensitive name clash; the change is
        /// left for the caller to save.
        /// </summary>
        public void RenameVariable(IVariable variable, string newName)
        {
            ValidateVariableName(newName);

            // If no variable has the new name, the null falls back to the variable being renamed
            // so the comparison holds. A match that is this same variable is also accepted, so
            // "q1" can be renamed to "Q1".
            if ((unitOfWork.Variables.FindWhere(v => string.Compare(v.Name, newName, StringComparison.InvariantCultureIgnoreCase) == 0).FirstOrDefault() ?? variable) == variable)
            {
                ((Torrira.SAT.DAL.Entities.Variable)variable).Name = newName.ToUpper();
            }
            else
            {
                // Another variable already has the name, compared without regard to case, so the
                // rename is refused before anything changes.
                throw new ItemAlreadyExistsException(typeof(IVariable), newName);
            }
        }

        /// <summary>
        /// Renames every variable under a question to follow a new question name, then saves the
        /// context. A null question makes this a no-op.
        /// </summary>
        public void RenameQuestionUnderlyingVariables(IQuestion question, string newQuestionName, string language)
        {
            if (question != null)
            {
                // The uppercased question name is the prefix for every derived name, for example
                // "sat" becomes "SAT_...".
                newQuestionName = newQuestionName.ToUpper();
                // Grid questions keep their variable names in the grid's rows, so the new names
                // are written to the row objects and saved through the grid manager rather than
                // set on the entities.
                if (question.Type.QuestionTypeGroup.Name == "GridTypes")
                {
                    GridWrapper grid = new GridWrapper(context, question, language);
                    var columns = grid.Columns;

                    // Text and title rows count toward the numbering of open-end names but not
                    // toward the variable row counter.
                    int numberOfTextRows = grid.Rows.OfType<TextRow>().Count() + grid.Rows.OfType<TitleRow>().Count();
                    int rowCount = 1;
                    foreach (var item in grid.Rows.OfType<VariableRow>())
                    {
                        string[] oldNames = item.VariableNames;
                        // The ids must be looked up before the loop below overwrites
                        // VariableNames, because oldNames is that same array; later lookups would
                        // search for names that do not exist yet.
                        if (item.VariableIds == null)
                        {
                            // Only version 0 variables in the question's questionnaire are
                            // matched, so variables with the same names in other versions or
                            // questionnaires are left out.
                            item.VariableIds = unitOfWork.Variables.GetQueryable().Where(v => oldNames.Contains(v.Name) && v.Version == 0 && v.Question.Block.QuestionnaireId == question.Block.QuestionnaireId).Select(v => v.Id).ToArray();
                        }
                        // Column letters start at 'A' for each row and go up by one per variable
                        // in that row.
                        char colCount = 'A';
                        foreach (var item2 in item.VariableNames.Select((x, i) => new { x, i }))
                        {
                            // Names are question, underscore, column letter and row number: for
                            // question "SAT", the second variable row with three columns gives
                            // SAT_A2, SAT_B2 and SAT_C2.
                            var newVarName = string.Concat(newQuestionName, "_", colCount.ToString(), rowCount.ToString());
                            item.VariableNames[item2.i] = newVarName;
                            colCount++;
                        }

                        if (item.OpenEnd != null)
                        {
                            // The open-end number adds the text and title rows to the row counter:
                            // with two text rows, the first variable row's open end becomes
                            // SAT_OE3.
                            item.OpenEnd.VariableName = newQuestionName + "_OE" + (numberOfTextRows + rowCount).ToString();
                        }

                        rowCount++;
                    }

                    // The rows and columns with their changed names are saved through the grid
                    // manager so the grid's stored layout matches the new names.
                    new GridQuestionManager().SaveRowsAndColumns(context, question, language, grid.Rows, grid.Columns);
                }
                else
                {
                    // Question types that are not grids and are not listed below keep their
                    // variable names; the context is still saved.
                    switch (question.Type.Name)
                    {
                        // These types number their variables in the order of the question's
                        // collection: SAT_1, SAT_2 and so on.
                        case "HeatMap":
                        case "CardSort":
                        case "DrillDown":
                        case "TextHighlighter":
                        case "ImageAreaEvaluator":
                        case "Carrousel":
                            int count = 0;
                            foreach (var item in question.Variables)
                            {
                                count++;
                                // Each new name is checked right after it is set, and a clash
                                // throws before SaveChanges is reached.
                                item.Name = newQuestionName + "_" + count.ToString();
                                CheckForVariableUniquenes(item.Name, item.Id);
                            }
                            break;
                        // Lookup-table variables take the column name from their settings, so
                        // column "CITY" gives SAT_CITY; variables with no ColumnName keep their
                        // old name.
                        case "LookupTable":
                            foreach (var item in question.Variables)
                            {
                                string colName = item.GetSetting<string>("ColumnName");
                                if (!string.IsNullOrEmpty(colName))
                                {
                                    item.Name = newQuestionName + "_" + colName;
                                    CheckForVariableUniquenes(item.Name, item.Id);
                                }
                            }
                            break;
                    }
                }

                // Saves the renamed entities; the grid branch has already passed its rows to the
                // grid manager.
                context.SaveChanges();
            }
        }

        /// <summary>
        /// A name clashes if another variable has it, or if a question has it and that question
        /// does not own this variable, both compared without regard to case.
        /// </summary>
        private void CheckForVariableUniquenes(string variableName, int variableId)
        {
            // Because a question may share its name with one of its own variables, that case is
            // allowed, for example a single-variable question whose variable has the question's
            // name.
            if (context.Variables.GetAllVariables().Any(variable => variable.Id != variableId && variable.Name.Equals(variableName, StringComparison.OrdinalIgnoreCase)) ||
                context.Questions.GetAllQuestions().Any(question => question.Name.Equals(variableName, StringComparison.OrdinalIgnoreCase) && !question.Variables.Any(variable => variable.Id == variableId)))
            {
                throw new ItemAlreadyExistsException(typeof(IVariable), variableName);
            }
        }

        /// <summary>
        /// Sets the stored byte and the enum property together so they cannot disagree.
        /// </summary>
        public void ChangeVariableType(IVariable _variable, VariableType _type)
        {
            _variable.VariableType = (byte)_type;
            _variable.VariableTypeEnum = _type;
        }

        /// <summary>
        /// Sets the stored byte and the enum property together, as ChangeVariableType does for the
        /// variable type.
        /// </summary>
        public void ChangeVariableDataType(IVariable _variable, VariableDataType _dataType)
        {
            _variable.DataType = (byte)_dataType;
            _variable.DataTypeEnum = _dataType;
        }

        /// <summary>
        /// Reloads the variable by id and registers the removal of it and its dependants on the
        /// unit of work; nothing is saved here, and an unknown id does nothing.
        /// </summary>
        public override void Delete(IVariable _entity)
        {
            var entity = unitOfWork.Variables.FindById(_entity.Id);
            if (entity != null)
            {
                // Skip logic is removed before the variable so no skip logic entity is left
                // pointing at it.
                DeleteSkipLogic(entity.SkipLogic);

                // A choice list can be shared by several variables; it and its choices' skip logic
                // are removed only when this variable is its sole user.
                if (entity.ChoiceList != null && entity.ChoiceList.Variables.Count() == 1)
                {
                    DeleteChoiceListSkipLogic(entity.ChoiceList);

                    unitOfWork.ChoiceLists.Remove(entity.ChoiceList);
                }

                // Plain and translatable settings are removed before the variable itself.
                DeleteSettings(entity.Settings, entity.TranslatableVariableSettings);

                unitOfWork.Variables.Remove(entity);
            }
        }

        /// <summary>
        /// Conditions are removed before their skip logic. A null skip logic is ignored.
        /// </summary>
        private void DeleteSkipLogic(ISkipLogic _skipLogic)
        {
            if (_skipLogic != null)
            {
                // The conditions are copied to an array first because removing them can change the
                // collection being looped over.
                foreach (var item in _skipLogic.SkipLogicConditions.ToArray())
                {
                    unitOfWork.SkipLogicConditions.Remove(item);
                }

                unitOfWork.SkipLogics.Remove(_skipLogic);
            }
        }

        /// <summary>
        /// Removes the skip logic of each choice in the list; choices with none are skipped inside
        /// DeleteSkipLogic.
        /// </summary>
        private void DeleteChoiceListSkipLogic(IChoiceList choiceList)
        {
            if (choiceList != null)
            {
                foreach (var item in choiceList.Choices)
                {
                    DeleteSkipLogic(item.SkipLogic);
                }
            }
        }

        /// <summary>
        /// Either collection may be null. Translatable settings are removed through the
        /// localizable-text repository, not the variable-settings one.
        /// </summary>
        private void DeleteSettings(IEnumerable<IVariableSetting> settings, IEnumerable<ITranslatableVariableSetting> translatableSettings)
        {
            if (settings != null)
            {
                // Copied to an array before removal so the loop does not run over a collection
                // that removal changes.
                foreach (var item in settings.ToArray())
                {
                    unitOfWork.VariableSettings.Remove(item);
                }
            }

            if (translatableSettings != null)
            {
                foreach (var item in translatableSettings.ToArray())
                {
                    unitOfWork.LocalizableTexts.Remove(item);
                }
            }
        }

        /// <summary>
        /// Takes the questionnaire id from the argument, not the context, and orders by block
        /// position, question position and then variable name.
        /// </summary>
        public IEnumerable<IVariable> GetVariablesOfQuestionnnaire(int questionnaireId)
        {
            return (from v in unitOfWork.Variables.GetQueryable()
                    join q in unitOfWork.BlockItems.OfType<global::Torrira.SAT.DAL.Entities.Question>().AsQueryable() on v.QuestionId equals q.Id
                    where q.Block != null && q.Block.QuestionnaireId == questionnaireId
                    orderby q.Block.Position ascending, q.Position ascending, v.Name ascending
                    select v).ToArray();
        }

        /// <summary>
        /// The optional sort is done in memory with a natural comparer, so within one question "Q2"
        /// comes before "Q10", which plain text ordering would reverse.
        /// </summary>
        public IEnumerable<string> GetVariableNamesByQuestionnnaireId(int questionnaireId, bool sortNames = false)
        {
            IEnumerable<IVariable> variables = GetVariablesOfQuestionnnaire(questionnaireId);

            // The sort touches Question.Block on every variable, and it runs only when the
            // returned sequence is enumerated.
            if (sortNames)
            {
                variables = variables.OrderBy(x => x.Question.Block.Position)
                                    .ThenBy(q => q.Question.Position)
                                    .ThenBy(v => v.Name, new NaturalSortComparer<string>(true));
            }

            return variables.Select(q => q.Name);
        }

        /// <summary>
        /// Matches the name with equality in the query and returns the first hit, or null when the
        /// questionnaire has no such variable.
        /// </summary>
        public IVariable GetByName(int questionnaireId, string name)
        {
            return (from _v in unitOfWork.Variables.GetQueryable()
                    join _q in unitOfWork.BlockItems.OfType<global::Torrira.SAT.DAL.Entities.Question>().AsQueryable() on _v.QuestionId equals _q.Id
                    where _q.Block.QuestionnaireId == questionnaireId && _v.Name == name
                    select _v).FirstOrDefault();
        }

        public IVariable GetByName(string name)
        {
            return GetByName(context.QuestionnaireId, name);
        }

        /// <summary>
        /// Looks up many names in the context's questionnaire at once; names missing from the
        /// questionnaire are just absent from the result.
        /// </summary>
        public IEnumerable<IVariable> GetByName(IEnumerable<string> names)
        {
            // The ReadUncommitted scope lets this read run without waiting on other open
            // transactions, and it can see rows they have not committed yet.
            using (var ts = new TransactionScope(TransactionScopeOption.Required,
                            new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
            {
                // ToArray runs inside the using block so the query actually executes under the
                // scope.
                return (from _v in unitOfWork.Variables.GetQueryable()
                        join _q in unitOfWork.BlockItems.OfType<global::Torrira.SAT.DAL.Entities.Question>().AsQueryable() on _v.QuestionId equals _q.Id
                        where _q.Block.QuestionnaireId == context.QuestionnaireId && names.Contains(_v.Name)
                        select _v).ToArray();
            }
        }

        /// <summary>
        /// An id of 0 matches variables with no questionnaire behind them, through a missing
        /// question, block or questionnaire; any other id must match the questionnaire.
        /// </summary>
        public int? GetQuestionIdByName(int questionnaireId, string name)
        {
            // The match ignores case, and casting to int? makes FirstOrDefault give null rather
            // than 0 when nothing matches.
            return (from v in unitOfWork.Variables.GetQueryable()
                    where string.Compare(v.Name, name, StringComparison.InvariantCultureIgnoreCase) == 0
                    && ((questionnaireId == 0 && (v.Question == null || v.Question.Block == null || v.Question.Block.Questionnaire == null)) || (v.Question != null && v.Question.Block != null && v.Question.Block.Questionnaire != null && v.Question.Block.Questionnaire.Id == questionnaireId))
                    select (int?)v.QuestionId).FirstOrDefault();
        }

        /// <summary>
        /// Projects only the name and question id. When no variable has the id, both the result and
        /// questionId are null.
        /// </summary>
        public string GetName(int variableId, out int? questionId)
        {
            var result = unitOfWork.Variables.GetQueryable()
                             .Where(v => v.Id == variableId)
                             .Select(v => new { v.Name, v.QuestionId }).FirstOrDefault();

            questionId = result == null ? (int?)null : result.QuestionId;
            return result == null ? null : result.Name;
        }

        public IChoiceList GetChoiceListById(int choiceListId)
        {
            // The choice list is reached through a variable that uses it, so a list that no
            // variable references yields null.
            return unitOfWork.Variables.GetQueryable().Where(v => v.ChoiceListId == choiceListId).Select(v => v.ChoiceList).FirstOrDefault();
        }

        /// <summary>
        /// Attaches a new skip logic to the variable and returns it. The variable must be the DAL
        /// Variable entity or the cast throws.
        /// </summary>
        public IVariableSkipLogic CreateSkipLogic(IVariable _variable)
        {
            // The questionnaire version is null when the variable has no question, block or
            // questionnaire, or when that questionnaire is not a QuestionnaireVersion.
            _variable.SkipLogic = new Torrira.SAT.DAL.Entities.VariableSkipLogic()
            {
                Variable = (Torrira.SAT.DAL.Entities.Variable)_variable,
                QuestionnaireVersion = _variable?.Question?.Block?.Questionnaire as Torrira.SAT.DAL.Entities.QuestionnaireVersion
            };
            return _variable.SkipLogic;
        }

        /// <summary>
        /// Definition names are matched without regard to case, so "minvalue" finds "MinValue".
        /// </summary>
        public IVariableSettingDefinition GetSettingDefinition(string name)
        {
            return unitOfWork.VariableSettingDefinitions.FindWhere(s => s.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// Updates the variable's setting if it has one; otherwise adds one only when a definition
        /// with that name exists.
        /// </summary>
        public IVariableSetting SetSetting<T>(IVariable variable, string name, T value)
        {
            var result = variable.GetVariableSetting(name);
            if (result != null)
            {
                result.Value = ConvertSettingValueToString(value);
            }
            else
            {
                // With no matching definition the value is dropped without any error.
                var definition = GetSettingDefinition(name);
                if (definition != null)
                {
                    variable.AddSetting(definition, ConvertSettingValueToString(value));
                }
            }
            return result;
        }

        /// <summary>
        /// Same flow as SetSetting for one language's text, storing null as an empty string.
        /// </summary>
        public ITranslatableVariableSetting SetTranslatableSetting(IVariable variable, string language, string name, string value)
        {
            var result = variable.GetVariableTranslatableSetting(name, language);
            if (result != null)
            {
                result.Text = value ?? string.Empty;
            }
            else
            {
                var definition = GetSettingDefinition(name);
                if (definition != null)
                {
                    variable.AddTranslatableSetting(definition, language, value ?? string.Empty);
                }
            }
            return result;
        }

        /// <summary>
        /// Turns a setting value into its stored text; a null value stays null.
        /// </summary>
        private string ConvertSettingValueToString<T>(T value)
        {
            if (value == null)
            {
                return null;
            }

            // Enums are passed as their Int64 value, so a member with value 3 is stored from 3
            // rather than from its member name.
            if (typeof(T).IsEnum)
            {
                return Serialization.ConvertValueToString(Convert.ToInt64(value));
            }
            else
            {
                return Serialization.ConvertValueToString(value);
            }
        }

        /// <summary>
        /// Returns variables that can be simulated: all frequency-read variables, plus program
        /// variables of heat-map and text-highlighter questions.
        /// </summary>
        public IEnumerable<IVariable> GetSimulableVariables(int questionnaireId)
        {
            return (from v in unitOfWork.Variables.GetQueryable()
                    join q in unitOfWork.BlockItems.OfType<global::Torrira.SAT.DAL.Entities.Question>().AsQueryable() on v.QuestionId equals q.Id
                    where q.Block != null && q.Block.QuestionnaireId == questionnaireId && (v.VariableType == (int)VariableType.FrequencyRead || (v.VariableType == (int)VariableType.Program && (v.Question.Type.Id == (int)Evsano.Model.SAT.Enums.QuestionTypes.HeatMap || v.Question.Type.Id == (int)Evsano.Model.SAT.Enums.QuestionTypes.TextHighlighter)))
                    select v).ToList();
        }

        /// <summary>
        /// Computes the width a variable's code column needs in an extraction. The result is never
        /// smaller than the longest choice value.
        /// </summary>
        public int GetVariableCodeWidthForExtraction(IVariable variable, string language, int defaultMaxWidth = 255)
        {
            int validWidth = 0;
            int variableCodeWidth = 0;

            // Takes the length of the longest choice value, for example 3 for choices "1", "2" and
            // "99X"; it stays 0 when there is no choice list.
            if (variable.ChoiceList != null)
            {
                variableCodeWidth = variable.ChoiceList.Choices
                                        .OrderByDescending(c => c.Value.Length)
                                        .Select(c => c.Value.Length).FirstOrDefault();
            }

            // Star ratings have a fixed width of 4, whatever their settings.
            if (variable.Question.Type.Name == "StarRating")
            {
                validWidth = 4;
            }
            else if (variable.VariableTypeEnum == VariableType.FrequencyRead)
            {
                // Uses at least 1 so a frequency variable without choices still gets a column.
                validWidth = variableCodeWidth > 0 ? variableCodeWidth : 1; // if Choice list does not exist, Width could be zero ( showing Invalid Signs on extraction).
                // An open-end answer code longer than the choice codes widens the column, for
                // example code "9999" against one-digit choices gives 4.
                string answerCode = GetVariableOpenEndAnswerCode(variable, language);
                if ((answerCode != null) && (answerCode.Length > validWidth))
                {
                    validWidth = answerCode.Length;
                }
            }
            else if (variable.DataTypeEnum == VariableDataType.Numeric || variable.Question.Type.Name == "Timer")
            {
                try
                {
                    var minValue = GetVariableSetting<string>(variable, "MinValue") ?? string.Empty;
                    var maxValue = GetVariableSetting<string>(variable, "MaxValue") ?? string.Empty;
                    decimal varMinValue = 0, varMaxValue = 0;

                    // && binds before ||: the width falls back to 20 when MinValue is set but
                    // unreadable, or when MaxValue is missing or unreadable. An empty MinValue
                    // leaves the minimum at 0.
                    if (minValue.Length > 0 && !decimal.TryParse(minValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out varMinValue) ||
                        maxValue.Length == 0 || !decimal.TryParse(maxValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out varMaxValue))
                    {
                        validWidth = 20; // Discrete strings are of bigger length.
                    }
                    else
                    {
                        // Width is the longer digit count of the truncated bounds: Min "-5" and
                        // Max "100.7" give "-5" and "100", so 3.
                        validWidth = Math.Max(Math.Truncate(varMinValue).ToString(System.Globalization.CultureInfo.InvariantCulture).Length, Math.Truncate(varMaxValue).ToString(System.Globalization.CultureInfo.InvariantCulture).Length);
                        validWidth = validWidth == 0 ? 20 : validWidth; // In most cases Min/Max values are not set so Width was very small and showing extension as invalid sign, configured 20.
                    }

                    // Decimals add their count plus one for the point: three integer digits with
                    // two decimals give 3 + 3 = 6.
                    var decimalPlaces = GetVariableSetting<int?>(variable, "NumberOfDecimals") ?? 0;
                    if (decimalPlaces > 0)
                    {
                        validWidth += (decimalPlaces + 1); // Add Dot Width to the total.
                    }
                }
                catch (Exception)
                {
                    // Any failure while reading or converting these settings falls back to width
                    // 20.
                    validWidth = 20;
                }
            }
            else
            {
                try
                {
                    // Other variables use their MaxAnswerLength setting, or defaultMaxWidth when
                    // it is unset or cannot be read.
                    validWidth = GetVariableSetting<int?>(variable, "MaxAnswerLength") ?? defaultMaxWidth;
                }
                catch (Exception)
                {
                    validWidth = defaultMaxWidth;
                }
            }

            // The final width is whichever is larger, the type-based width or the longest choice
            // code.
            return Math.Max(validWidth, variableCodeWidth);
        }

        /// <summary>
        /// Sums the space all of a variable's open-end texts need. Variables without an open end
        /// give 0.
        /// </summary>
        public int GetVariableOpenEndsLength(IVariable variable, string language, int defaultWidth = 255)
        {
            int width = 0;

            if (variable.HasOpenEnd)
            {
                // Each choice with an open end adds its own maximum length, or defaultWidth if
                // unset: limits of 100 and unset give 100 + 255 = 355.
                if ((variable.ChoiceList?.Choices.Count() ?? 0) > 0)
                {
                    width = variable.ChoiceList.Choices
                                .Where(c => c.OpenEnd != OpenEndType.None)
                                .Sum(c => c.OpenEndMaxLength ?? defaultWidth);
                }

                // Grid open ends belong to the variable's row, or else to its choice column, and
                // add to any choice total above.
                if (variable.Question.Type.QuestionTypeGroup.Name == "GridTypes")
                {
                    GridWrapper grid = new GridWrapper(context, variable.Question, language);
                    VariableRow row = grid.FindRowOfVariable(variable);
                    // A row open end takes precedence, and the column is searched only when the
                    // row has none.
                    if (row != null && row.OpenEnd != null)
                    {
                        width += row.OpenEnd.MaxLength ?? defaultWidth;
                    }
                    else
                    {
                        ColumnChoice columnChoice = grid.FindChoiceColumnOfVariable(variable);
                        if (columnChoice != null)
                        {
                            if (columnChoice.OpenEnd != null)
                            {
                                width += columnChoice.OpenEnd.MaxLength ?? defaultWidth;
                            }
                        }
                    }
                }
                else if (variable.Question.Type.Name == "OpenEndAnswer")
                {
                    // Open-end answer questions take their limit from the question's
                    // MaxAnswerLength setting.
                    width += variable.Question.GetSetting<int?>("MaxAnswerLength") ?? defaultWidth;
                }
                else if (variable.Question.Type.Name == "AutoComplete" && variable.Question.GetSetting<bool>("InvalidAsOpenEnd"))
                {
                    // An auto-complete question that stores invalid entries as open ends adds a
                    // default-sized field.
                    width += defaultWidth;
                }
            }

            return width;
        }

        /// <summary>
        /// Finds the answer code that marks an open-end answer, following the same grid, open-end
        /// and auto-complete cases as GetVariableOpenEndsLength. Returns null when the variable has
        /// no open end or no code is found.
        /// </summary>
        public string GetVariableOpenEndAnswerCode(IVariable variable, string language)
        {
            string answerCode = null;

            if (variable.HasOpenEnd)
            {
                // In grids the row's open end is used first, then the choice column's.
                if (variable.Question.Type.QuestionTypeGroup.Name == "GridTypes")
                {
                    GridWrapper grid = new GridWrapper(context, variable.Question, language);
                    VariableRow row = grid.FindRowOfVariable(variable);
                    if (row != null && row.OpenEnd != null)
                    {
                        answerCode = row.OpenEnd.AnswerCode.ToString();
                    }
                    else
                    {
                        ColumnChoice columnChoice = grid.FindChoiceColumnOfVariable(variable);
                        if (columnChoice != null)
                        {
                            if (columnChoice.OpenEnd != null)
                            {
                                answerCode = columnChoice.OpenEnd.AnswerCode.ToString();
                            }
                        }
                    }
                }
                else if (variable.Question.Type.Name == "OpenEndAnswer")
                {
                    // A missing AnswerCode setting gives "0".
                    answerCode = GetVariableSetting<string>(variable, "AnswerCode") ?? "0";
                }
                else if (variable.Question.Type.Name == "AutoComplete" && variable.Question.GetSetting<bool>("InvalidAsOpenEnd"))
                {
                    // Auto-complete reads OpenEndAnswerCode instead, also giving "0" when missing.
                    answerCode = GetVariableSetting<string>(variable, "OpenEndAnswerCode") ?? "0";
                }
            }

            return answerCode;
        }

        /// <summary>
        /// Resolves a setting by precedence: grid column, then the variable, then its question.
        /// </summary>
        public T GetVariableSetting<T>(IVariable variable, string setting, string language = null)
        {
            T value = default;
            if (language == null)
            {
                // With no language given the survey's default language is used; it only affects
                // how the grid is built.
                language = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
            }

            var question = variable.Question;
            // Only grid questions have column-level settings, so other types go straight to the
            // variable.
            if (question.Type.QuestionTypeGroup.Name == "GridTypes")
            {
                var grid = new GridWrapper(context, question, language);
                var column = grid.FindColumnOfVariable(variable);
                if (column != null)
                {
                    value = column.GetColumnTypeSettingValue<T>(setting);
                }
            }

            // A default value means "not set", so an explicit column value of 0, false or null
            // also falls through to the variable and then the question.
            if (EqualityComparer<T>.Default.Equals(value, default))
            {
                value = variable.GetSetting<T>(setting);
                if (EqualityComparer<T>.Default.Equals(value, default))
                {
                    // The question's value is returned as found, even when it is the default too.
                    value = question.GetSetting<T>(setting);
                }
            }

            return value;
        }

        /// <summary>
        /// Builds drop-down items from the current questionnaire's variables, optionally with
        /// chosen system variables first and PII variables removed.
        /// </summary>
        public IEnumerable GetVariablesForDropDown(bool onlyWithChoices = false, IEnumerable<string> systemVariables = null, bool filterPIIs = false)
        {
            // Comparing against a byte keeps the comparison on the stored byte column.
            byte VariableTypeEnum = (byte)VariableType.FrequencyRead;
            var items = GetAllVariables(onlyWithChoices).Select(v => new { Value = v.Name, Text = v.Name, isFrequency = v.VariableType == VariableTypeEnum, hasValidRows = (v.ChoiceList != null && v.ChoiceList.Choices.Any(c => c.Visible)) });

            // System variables are matched by their dollar name and put before the survey
            // variables through Concat.
            if (systemVariables != null && systemVariables.Count() > 0)
            {
                // Display names are resource keys, translated through the labels resource manager.
                items = DataContext.System.GetSystemVariables()
                    .Where(v => systemVariables.Contains(v.DollarName))
                    .Select(v => new { Value = v.DollarName, Text = Resources.Labels.ResourceManager.GetString(v.DisplayName), isFrequency = false, hasValidRows = false }).Concat(items);
            }

            // PII variables are removed only when filtering is asked for, the user lacks PII read
            // rights, and the survey lists PII variables.
            if (filterPIIs && !DataContext.Current.Security.CanReadPII(context.UserId) && !string.IsNullOrEmpty(context.QuestionnaireVersion.SurveyOption.PIIVariables))
            {
                // The PII list is comma-separated and matched exactly against each item's name.
                var piiVariables = context.QuestionnaireVersion.SurveyOption.PIIVariables.Split(',');
                items = items.Where(v => !piiVariables.Contains(v.Value));
            }
            return items;
        }

        /// <summary>
        /// Same items and PII rule as GetVariablesForDropDown, without system variables or the
        /// frequency and valid-row flags.
        /// </summary>
        public IEnumerable GetVariablesForDropDownWithoutDetails(bool onlyWithChoices = false, bool filterPIIs = false)
        {
            var items = GetAllVariables(onlyWithChoices).Select(v => new { Value = v.Name, Text = v.Name });

            if (filterPIIs && !DataContext.Current.Security.CanReadPII(context.UserId) && !string.IsNullOrEmpty(context.QuestionnaireVersion.SurveyOption.PIIVariables))
            {
                var piiVariables = context.QuestionnaireVersion.SurveyOption.PIIVariables.Split(',');
                items = items.Where(v => !piiVariables.Contains(v.Value));
            }
            return items;
        }

        /// <summary>
        /// Returns the names of the current questionnaire's open-end variables in block and
        /// question order.
        /// </summary>
        public IEnumerable<string> GetOpenEndedVariables()
        {
            var variableNames = unitOfWork.Variables.GetQueryable()
                                    .Where(v => v.Question.Block != null && v.Question.Block.QuestionnaireId == context.QuestionnaireId && v.HasOpenEnd)
                                        .OrderBy(v => v.Question.Block.Position)
                                        .ThenBy(v => v.Question.Position)
                                        .Select(v => v.Name).ToArray();
            return variableNames;
        }

        /// <summary>
        /// Builds the groups for the piping editor: survey variables by block, plus fixed system
        /// and distribution variable lists.
        /// </summary>
        public IEnumerable GetVariablesForPipingEditor(bool includeSurvey, bool includeSystem, bool includeDistribution, bool smsDistribution = false)
        {
            var labels = Resources.Labels.ResourceManager;

            var results = new List<ValueLabelGroupDTO<string>>();

            // One group per block, named after the block, listing the variable names in
            // GetAllVariables order.
            if (includeSurvey)
            {
                results.AddRange(GetAllVariables().GroupBy(v => v.Question.Block).Select(g => new ValueLabelGroupDTO<string>
                {
                    Group = g.Key.Name,
                    Items = g.Select(v => new ValueLabelDTO<string>
                    {
                        Value = v.Name,
                        Label = v.Name
                    })
                }));
            }

            // The system group is inserted at index 0 so it comes before the block groups.
            if (includeSystem)
            {
                results.Insert(0, new ValueLabelGroupDTO<string>
                {
                    Group = labels.GetString("SystemVariables"),
                    Items = new[]
                    {
                    new ValueLabelDTO<string> { Value = "$Q", Label = labels.GetString("CaseId")},
                    new ValueLabelDTO<string> { Value = "$EMAIL", Label = labels.GetString("CaseEmail")},
                    new ValueLabelDTO<string> { Value = "$PHONE" , Label = labels.GetString("CasePhone")},
                    new ValueLabelDTO<string> { Value = "$D" , Label = labels.GetString("CurrentDate")},
                    new ValueLabelDTO<string> { Value = "$J" , Label = labels.GetString("CurrentDay")},
                    new ValueLabelDTO<string> { Value = "$H" , Label = labels.GetString("CurrentTime")},
                    new ValueLabelDTO<string> { Value = "$PIN" , Label = labels.GetString("PIN")},
                    new ValueLabelDTO<string> { Value = "$T" , Label = labels.GetString("SessionElapsedTime")},
                    new ValueLabelDTO<string> { Value = "$PNAME" , Label = labels.GetString("SurveyName")},
                    new ValueLabelDTO<string> { Value = "$A" , Label = labels.GetString("ActivityLogCount")},
                    new ValueLabelDTO<string> { Value = "$L" , Label = labels.GetString("RespondentLanguage")},
                    new ValueLabelDTO<string> { Value = "$R" , Label = labels.GetString("DispositionCode")},
                    new ValueLabelDTO<string> { Value = "$DEVICE" , Label = labels.GetString("Device")},
                    new ValueLabelDTO<string> { Value = "$DEVICEOS" , Label = labels.GetString("DeviceOS")},
                    new ValueLabelDTO<string> { Value = "$DEVICEOSVERSION" , Label = labels.GetString("DeviceOSVersion")},
                    new ValueLabelDTO<string> { Value = "$DEVICEBROWSER" , Label = labels.GetString("DeviceBrowser")},
                    new ValueLabelDTO<string> { Value = "$DEVICEBROWSERVERSION" , Label = labels.GetString("DeviceBrowserVersion")},
                    new ValueLabelDTO<string> { Value = "$PANELISTID" , Label = labels.GetString("PanelistId")},
                    new ValueLabelDTO<string> { Value = "$SAMPLEID" , Label = labels.GetString("PanelSampleId")},
                    new ValueLabelDTO<string> { Value = "$DISTRIBUTIONTYPE" , Label = labels.GetString("DistributionType")},
                    new ValueLabelDTO<string> { Value = "$DISTRIBUTIONNAME" , Label = labels.GetString("DistributionName")},
                    new ValueLabelDTO<string> { Value = "$DISTRIBUTIONID" , Label = labels.GetString("DistributionId")},
                    new ValueLabelDTO<string> { Value = "$PANELISTPOINTS" , Label = labels.GetString("PanelistPoints")},
                    new ValueLabelDTO<string> { Value = "$UNSUBSCRIBEURL" , Label = labels.GetString("UnsubscribeURL")},
                    new ValueLabelDTO<string> { Value = "$UNSUBSCRIBEURLPARAMS" , Label = labels.GetString("UnsubscribeURLParams")}
                    }.OrderBy("Label", true)
                });
            }

            // Inserted at index 0 after the system group, so when both are asked for the order is
            // distribution, system, then the blocks.
            if (includeDistribution)
            {
                // For SMS distributions the $PLINK entry is left out of the list.
                results.Insert(0, new ValueLabelGroupDTO<string>
                {
                    Group = Resources.Labels.ResourceManager.GetString("DistributionVariables"),
                    Items = new[]
                    {
                    new ValueLabelDTO<string>{Value="$PNAME",Label=labels.GetString("SurveyName")},
                    new ValueLabelDTO<string>{Value="$PURL",Label=labels.GetString("SurveyURL")},
                    new ValueLabelDTO<string>{Value="$PURLPARAMS",Label=labels.GetString("SurveyURLParams")},
                    new ValueLabelDTO<string>{Value="$PLINK",Label=labels.GetString("SurveyLink")},
                    new ValueLabelDTO<string>{Value="$EMAIL",Label=labels.GetString("CaseEmail")},
                    new ValueLabelDTO<string>{Value="$PHONE",Label=labels.GetString("CasePhone")},
                    new ValueLabelDTO<string>{Value="$CASEID",Label=labels.GetString("CaseId")},
                    new ValueLabelDTO<string>{Value="$PIN",Label=labels.GetString("PIN")},
                    new ValueLabelDTO<string>{Value="$UNSUBSCRIBEURL",Label=labels.GetString("UnsubscribeURL")},
                    new ValueLabelDTO<string>{Value="$UNSUBSCRIBEURLPARAMS",Label=labels.GetString("UnsubscribeURLParams")},
                    new ValueLabelDTO<string>{Value="$ACCESSEXPIRATION", Label=labels.GetString("ExpirationDate")}}.Where(v => !smsDistribution || v.Value != "$PLINK")
                });
            }

            // The groups are returned as an untyped IEnumerable.
            return results;
        }

        /// <summary>
        /// Returns the visible choices of a named variable as value/label pairs in position order.
        /// </summary>
        public IEnumerable<ValueLabelDTO<string>> GetChoicesForDropDown(string name, string language = null)
        {
            if (language == null)
            {
                language = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
            }

            // The variable is looked up only within the context's questionnaire.
            var variable = GetByName(context.QuestionnaireId, name);
            IEnumerable<ValueLabelDTO<string>> choices = null;

            // Returns null, not an empty list, when the variable or its choices are missing.
            if (variable != null && variable.ChoiceList != null && variable.ChoiceList.Choices != null)
            {
                // Labels are the choice text in the chosen language with HTML tags removed, so
                // "<b>Yes</b>" shows as "Yes".
                choices = variable.ChoiceList.Choices
                            .Where(c => c.Visible)
                            .OrderBy(c => c.Position)
                            .Select(c => new ValueLabelDTO<string>(c.Value, Html.StripHtmlTags(c.GetText(language), false, false))).ToList();
            }
            return choices;
        }

        /// <summary>
        /// Choice-type questions can have open ends except image-area selectors and sliders;
        /// drill-downs can too, though they are not in that group.
        /// </summary>
        public bool CanHaveOpenEnd(IVariable variable)
        {
            var questionType = variable.Question.Type.Name;
            return ((variable.Question.Type.QuestionTypeGroup.Name == "ChoiceTypes" && questionType != "ImageAreaSelector" && questionType != "Slider") || questionType == "DrillDown");
        }
    }
}
