using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;
using Evsano.Data;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.Model.ClientDatabase;
using Torrira.SAT.DAL.Entities;
using Torrira.SAT.DAL.Entities.Builders;
using Torrira.SurveyEngine.Parser;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Resources;

namespace Torrira.SAT.BLL.Facades
{
    /// <summary>
    /// Provides methods to perform CRUD operations for skip logics and helper methods for entities that use skip logic. 
    /// </summary>
    public class SkipLogicFacade : EntityFacade<ISkipLogic>, ISkipLogicFacade
    {
        /// <summary>
        /// Provides methods to perform CRUD operations for skip logics.
        /// </summary>
        /// <param name="_unitOfWork"></param>
        /// <param name="_context"></param>
        public SkipLogicFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context) : base(_unitOfWork, _context) { }

        /// <summary>
        /// Gets a skip logic by its ID.
        /// </summary>
        /// <param name="_id">SkipLogic ID</param>
        /// <returns></returns>
        public override ISkipLogic GetById(int _id)
        {
            return unitOfWork.SkipLogics.FindById(_id);
        }

        /// <summary>
        /// Deletes a skip logic from the database.
        /// </summary>
        /// <param name="entity"></param>
        public override void Delete(ISkipLogic entity)
        {
            if (entity == null)
                return;

            // The conditions are copied to an array first because removing them from the unit of
            // work can change the collection being enumerated.
            foreach (ISkipLogicCondition eachCondition in entity.SkipLogicConditions.ToArray())
                unitOfWork.SkipLogicConditions.Remove(eachCondition);

            unitOfWork.SkipLogics.Remove(entity);
        }

        /// <summary>
        /// Returns variables used in the advanced logic syntax.
        /// </summary>
        /// <param name="syntax">Advanced logic syntax</param>
        /// <returns></returns>
        public IEnumerable<IVariable> GetAdvancedLogicVariables(string syntax)
        {
            // The extractor records every variable name the parser meets, so parsing the syntax is
            // what fills its Variables list; the expression itself is not used further.
            var variableDataProvider = new ParserVariableExtrator(new Torrira.SAT.BLL.DataServices.QuestionnaireImportDataProvider(context, null));

            // The client setting defaults to true, so the legacy parser is used unless the client
            // turns it off.
            bool UseLegacyExpressionParser = DataContext.Current.Configuration.GetClientSetting<bool>("UseLegacyExpressionParser", true);
            var expressionParser = new ExpressionParser(variableDataProvider, UseLegacyExpressionParser);

            var expression = expressionParser.CreateExpression(syntax);

            // Names that do not resolve to a variable in the questionnaire are skipped rather than
            // reported.
            foreach (var variableId in variableDataProvider.Variables)
            {
                var newVariable = context.Variables.GetByName(variableId);

                if (newVariable != null)
                {
                    yield return newVariable;
                }
            }
        }

        /// <summary>
        /// Gets a skip logic condition by its ID.
        /// </summary>
        /// <param name="_skipLogicConditionId"></param>
        /// <returns></returns>
        public ISkipLogicCondition GetSkipLogicConditionById(int _skipLogicConditionId)
        {
            return unitOfWork.SkipLogicConditions.FindById(_skipLogicConditionId);
        }

        /// <summary>
        /// Deletes a skip logic condition from the database.
        /// </summary>
        /// <param name="_skipLogicConditionId"></param>
        public void DeleteSkipLogicCondition(int _skipLogicConditionId)
        {
            var skipLogicCondition = GetSkipLogicConditionById(_skipLogicConditionId);
            if (skipLogicCondition != null)
            {
                unitOfWork.SkipLogicConditions.Remove(skipLogicCondition);
                // The link back to the skip logic is cleared after removal so the condition no
                // longer counts as part of its old skip logic.
                skipLogicCondition.SkipLogic = null;
            }
            else
                throw new ItemNotFoundException(_skipLogicConditionId);
        }

        /// <summary>
        /// Validates the source skip logic and copies it onto the target skip logic.
        /// </summary>
        /// <param name="_targetSkipLogic"></param>
        /// <param name="_sourceSkipLogic"></param>
        /// <param name="_skipType">The type of skip logic to present, when the skip logic is found to be invalid.</param>
        /// <param name="_parentEntityName">The name of the entity using the skip logic, when the skip logic is found to be invalid.</param>
        /// <param name="skipLogicCreator">Action to create/initialize the target skip logic, if it is null. </param>
        /// <returns></returns>
        public ISkipLogic SetSkipLogic(ISkipLogic _targetSkipLogic, ISkipLogic _sourceSkipLogic, Type _skipType, string _parentEntityName, Func<ISkipLogic> skipLogicCreator = null, bool isGridLogic = false)
        {
            // An empty or missing source means "no logic", so any existing target is deleted and
            // null is returned for the caller to store.
            if (_sourceSkipLogic == null || _sourceSkipLogic.IsEmpty())
            {
                if (_targetSkipLogic != null)
                    Delete(_targetSkipLogic);

                return null;
            }

            if (_sourceSkipLogic.SkipLogicSyntaxType.Equals(SkipLogicSyntaxType.Advanced))
            {
                // Advanced syntax is rejected before any validation or copying when the licence
                // lacks the feature, leaving the target unchanged.
                if (!DataContext.Current.License.HasFeature(FeatureType.AdvancedLogic))
                    throw new ApplicationException(Resources.ErrorMessages.LicenseViolation);
            }

            try
            {
                if (_sourceSkipLogic.SkipLogicSyntaxType.Equals(SkipLogicSyntaxType.Normal) &&
                        _sourceSkipLogic.ConditionOperator.Equals(ConditionType.SpecificConditions))
                {
                    // Parsing with a stub that returns an empty condition for every reference
                    // checks only the shape of the syntax; the result is discarded.
                    _ = NormalSkipLogicParser.Parse(_sourceSkipLogic.Syntax, (int id) => EvaluatableSkipLogicCondition.EmptyCondition);

                    // Each single digit is read as a condition number, so "1 and 3" with two
                    // conditions fails because 3 > 2. A two-digit reference such as "12" is read
                    // as 1 and 2.
                    MatchCollection matchReferencedConditions = Regex.Matches(_sourceSkipLogic.Syntax, "\\d");
                    // For scenarios where the reference condition is left out at (conditionalOperator == 3)
                    // we are adding a check for that.
                    int conditionsCount = _sourceSkipLogic.SkipLogicConditions.Count();
                    foreach (var matchCondition in matchReferencedConditions)
                    {
                        if (Convert.ToInt32(((Match)matchCondition).Value) > conditionsCount)
                        {
                            throw new ApplicationException(Resources.ErrorMessages.SkipReferenceCondition);
                        }
                    }
                }

                if (_sourceSkipLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.Advanced)
                {
                    bool UseLegacyExpressionParser = DataContext.Current.Configuration.GetClientSetting<bool>("UseLegacyExpressionParser", true);
                    var expression = new ExpressionParser(new Torrira.SAT.BLL.DataServices.QuestionnaireImportDataProvider(this.context, null), UseLegacyExpressionParser).CreateExpression(_sourceSkipLogic.Syntax);
                    if (!expression.IsValid)
                    {
                        // The parser error code picks the message resource, e.g. code 5 looks up
                        // "LegacyParserErrorCode5".
                        throw new Exception(ErrorMessages.ResourceManager.GetString("LegacyParserErrorCode" + expression.GetErrorCode()));
                    }
                }
            }
            catch (Exception e)
            {
                // Every validation failure, including the licence-free checks above, is rethrown
                // with the owning entity's name and skip type so the caller can say where the
                // invalid logic is.
                throw new SkipLogicSyntaxException(e.Message, _parentEntityName, _skipType, isGridLogic);
            }

            // skipLogicCreator is only called when there is no target, so callers passing a null
            // target must supply it.
            _targetSkipLogic = (_targetSkipLogic ?? skipLogicCreator());
            _targetSkipLogic.ConditionOperator = _sourceSkipLogic.ConditionOperator;
            _targetSkipLogic.Syntax = _sourceSkipLogic.Syntax;
            _targetSkipLogic.SkipLogicSyntaxType = _sourceSkipLogic.SkipLogicSyntaxType;

            // This query is deferred and is evaluated again for each target condition tested
            // below.
            var sourceIds = (_sourceSkipLogic.SkipLogicConditions ?? Enumerable.Empty<ISkipLogicCondition>()).Select(_c => _c.Id);

            //LinkedList provides a significant performance boost over List in this scenario
            //since we are enumerating items from one end and removing from the other end
            //of a collection of potentially 1000s of objects.
            var existingConditionsIds = new LinkedList<int>(
                    (_targetSkipLogic.SkipLogicConditions ?? Enumerable.Empty<ISkipLogicCondition>()).Where(_c => _c.Id != 0
                    && !sourceIds.Contains(_c.Id))
                    .Select(_c => _c.Id)
                );
            // Holds the IDs of target conditions kept by this update; any saved target condition
            // missing from it is deleted at the end.
            var existingIds = new List<int>();

            if (_sourceSkipLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.Normal)
            {
                // Source conditions are matched to target rows in this order: by their own ID,
                // then by reusing a leftover target row, then by adding a new one. This keeps
                // database rows and avoids deleting and inserting them.
                foreach (var condition in _sourceSkipLogic.SkipLogicConditions.ToArray())
                {
                    ISkipLogicCondition existingCondition = null;
                    if (condition.Id != 0)
                    {
                        existingCondition = _targetSkipLogic.UpdateCondition(condition.Id, condition.VariableToEvaluate, condition.Operator, condition.Value);
                    }

                    // A target row whose ID is not in the source is reused, taken from the front
                    // of the list, before any new condition is created.
                    if (existingCondition == null && existingConditionsIds.Count > 0)
                    {
                        existingCondition = _targetSkipLogic.UpdateCondition(existingConditionsIds.First.Value, condition.VariableToEvaluate, condition.Operator, condition.Value);
                        existingConditionsIds.RemoveFirst();
                    }

                    if (existingCondition == null)
                    {
                        existingCondition = _targetSkipLogic.AddCondition(
                            condition.VariableToEvaluate,
                            condition.Operator,
                            condition.Value);
                    }

                    // Newly added conditions have Id 0 until saved, so they never enter
                    // existingIds, and the cleanup below also skips them.
                    if (existingCondition != null && existingCondition.Id != 0)
                    {
                        existingIds.Add(existingCondition.Id);
                    }
                }
            }

            // For advanced syntax no source conditions are copied, so every saved target condition
            // is deleted here.
            foreach (var condition in _targetSkipLogic.SkipLogicConditions.Where(_x => _x.Id != 0 && !existingIds.Contains(_x.Id)).ToArray())
            {
                DeleteSkipLogicCondition(condition.Id);
            }

            return _targetSkipLogic;
        }

        /// <summary>
        /// Creates a new execution condition for the given question action.
        /// </summary>
        /// <param name="question"></param>
        /// <param name="questionAction"></param>
        /// <returns></returns>
        public IQuestionActionExecutionCondition CreateQuestionActionExecutionCondition(IQuestion question, IQuestionAction questionAction)
        {
            IQuestionActionExecutionCondition condition = new EntityBuilder<IQuestionActionExecutionCondition, QuestionActionExecutionCondition>(unitOfWork).Build();
            condition.QuestionnaireVersion = (question.Block == null ? null : (IQuestionnaireVersion)question.Block.Questionnaire);
            condition.QuestionAction = questionAction;

            return condition;
        }
        /// <summary>
        /// Creates or updates the execution condition of a question action. 
        /// </summary>
        /// <param name="question"></param>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public IQuestionActionExecutionCondition CreateOrUpdateQuestionActionExecutionCondition(IQuestion question, IQuestionAction source, IQuestionAction target)
        {
            // Any action type other than a pre-load action is labelled as a post-answer action.
            string actionLabel = source.GetType() == typeof(QuestionPreLoadAction) ? Labels.PreLoadActions : Labels.PostAnswerActions;
            return (IQuestionActionExecutionCondition)SetSkipLogic(target.ExecutionCondition, source.ExecutionCondition, typeof(IQuestionActionExecutionCondition), actionLabel, () => CreateQuestionActionExecutionCondition(question, target));
        }

        /// <summary>
        /// Checks if the two skip logic conditions are equal.
        /// </summary>
        /// <param name="skip1">skip condition 1</param>
        /// <param name="skip2">skip conditino 2</param>
        /// <returns></returns>
        public bool AreSkipLogicEquals(ISkipLogic skip1, ISkipLogic skip2)
        {
            // Null and empty logic count as equal to each other.
            if (skip1 == null || skip1.IsEmpty())
            {
                return skip2 == null || skip2.IsEmpty();
            }

            if (skip2 == null || skip2.IsEmpty() || skip2.SkipLogicSyntaxType != skip1.SkipLogicSyntaxType)
            {
                return false;
            }

            if (skip2.SkipLogicSyntaxType == SkipLogicSyntaxType.Normal)
            {
                if (string.Equals(skip2.Syntax, skip1.Syntax) &&
                    skip2.SkipLogicConditions.Count() == skip1.SkipLogicConditions.Count())
                {
                    var enumerator1 = skip1.SkipLogicConditions.GetEnumerator();
                    var enumerator2 = skip2.SkipLogicConditions.GetEnumerator();

                    // Conditions are compared by position, so the same conditions in another order
                    // count as different. The counts were already checked to match, so both
                    // enumerators end together.
                    while (enumerator1.MoveNext() && enumerator2.MoveNext())
                    {
                        if (enumerator2.Current.Operator != enumerator1.Current.Operator ||
                            enumerator2.Current.VariableToEvaluateId != enumerator1.Current.VariableToEvaluateId ||
                            !string.Equals(enumerator2.Current.Value, enumerator1.Current.Value))
                        {
                            return false;
                        }
                    }

                    return true;
                }

                return false;
            }

            if (skip2.SkipLogicSyntaxType == SkipLogicSyntaxType.Advanced)
            {
                // Advanced logic is compared only by its syntax text, which is case-sensitive and
                // whitespace-sensitive.
                return string.Equals(skip2.Syntax, skip1.Syntax);
            }

            return false;
        }
        /// <summary>
        /// If the logic has changed, this method appends a change log with survey id, change log object type, logic change event type, object id, name of the object the logic is for.
        /// </summary>
        /// <param name="block"></param>
        /// <param name="newLogic"></param>
        public void AddSkipLogicChangeLog(IBlock block, ISkipLogic newLogic)
        {
            // A section with no questionnaire has no survey to log against, so no entry is
            // written.
            if (AreSkipLogicEquals(block.SkipLogic, newLogic) ||
                block.Questionnaire == null)
            {
                return;
            }

            AddSkipLogicSurveyChangeLog(
                block.Questionnaire.Id,
                ChangeLogObjectType.Block,
                GetSkipLogicEventType(block.SkipLogic, newLogic),
                block.Id,
                block.Name);
        }
        /// <summary>
        /// If ask logic has changed, this method appends a change log with survey id, change log object type, logic change event type, object id, name of the object the logic is for.
        /// </summary>
        /// <param name="question"></param>
        /// <param name="newLogic"></param>
        public void AddQuestionAskLogicChangeLog(IQuestion question, ISkipLogic newLogic)
        {
            if (AreSkipLogicEquals(question.AskQuestionLogic, newLogic) ||
                question.Block == null ||
                question.Block.Questionnaire == null)
            {
                return;
            }

            AddSkipLogicSurveyChangeLog(
                question.Block.Questionnaire.Id,
                ChangeLogObjectType.Question,
                GetSkipLogicEventType(question.AskQuestionLogic, newLogic),
                question.Id,
                question.Name,
                logicTypeForDescription: "AskLogic");
        }

        /// <summary>
        /// If skip logic has changed, this method appends a change log with survey id,  change log object type, logic change event type, object id, name of the object the logic is for.
        /// </summary>
        /// <param name="question"></param>
        /// <param name="newLogic"></param>
        public void AddQuestionSkipLogicChangeLog(IQuestion question, ISkipLogic newLogic)
        {
            if (AreSkipLogicEquals(question.SkipQuestionLogic, newLogic) ||
                question.Block == null ||
                question.Block.Questionnaire == null)
            {
                return;
            }

            AddSkipLogicSurveyChangeLog(
                question.Block.Questionnaire.Id,
                ChangeLogObjectType.Question,
                GetSkipLogicEventType(question.SkipQuestionLogic, newLogic),
                question.Id,
                question.Name,
                logicTypeForDescription: "SkipLogic");
        }

        private ChangeLogEventType GetSkipLogicEventType(ISkipLogic originalLogic, ISkipLogic newLogic)
        {
            // A change from empty logic counts as an insert even when the new logic is also empty.
            // Callers avoid that case by returning early when both are equal.
            if (originalLogic == null || originalLogic.IsEmpty())
            {
                return ChangeLogEventType.Insert;
            }

            if (newLogic == null || newLogic.IsEmpty())
            {
                return ChangeLogEventType.Delete;
            }

            return ChangeLogEventType.Update;
        }

        private void AddSkipLogicSurveyChangeLog(int questionnaireId, ChangeLogObjectType objectType, ChangeLogEventType eventType, int id, string name, string logicTypeForDescription="SkipLogic")
        {
            // The key is built as object, logic type, then event, e.g.
            // "ChangeLog_QuestionAskLogicUpdate", because the format places argument 2 before
            // argument 1.
            string logicDescriptionKey = String.Format("ChangeLog_{0}{2}{1}", objectType.ToString(), eventType.ToString(), logicTypeForDescription);
            context.AppendChangeLogWithDescription(
               eventType,
               objectType,
               id,
               name,
               String.Format("##" + logicDescriptionKey + ":{0}##", name));
        }
    }
}
