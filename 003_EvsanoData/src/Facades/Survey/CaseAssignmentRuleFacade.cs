using Evsano.API.DTO;
using Evsano.Data.DataGrid;
using Evsano.Data.SurveyDataModel;
using Newtonsoft.Json;
using Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torrira.Diagnostic;


namespace Evsano.Data.Facades.Survey
{
    /// <summary>
    ///  Performs data operations for Case Assignment Rules.
    /// </summary>
    public class CaseAssignmentRuleFacade : SurveyDataContextFacade
    {
        private Model.SurveyData.IUnitOfWork UnitOfWork { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="CaseAssignmentRuleFacade"/> class.
        /// </summary>
        /// <param name="context">The data context.</param>
        /// <param name="unitOfWork"></param>
        public CaseAssignmentRuleFacade(DataContext context, Model.SurveyData.IUnitOfWork unitOfWork) : base(context)
        {
            UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Gets all Rules
        /// </summary>
        /// <returns>array of CaseAssignmentRules</returns>
        public IEnumerable<CaseAssignmentRule> GetRules()
        {
            // Rules come back ordered by Priority ascending.
            return UnitOfWork.CaseAssignmentRules
                .Select(c => c)
                .OrderBy(x => x.Priority)
                .ToArray();
        }


        public DataTableResultDTO<Evsano.API.Survey.CaseAssignmentRuleDTO> GetRules(DataTableParamsDTO tableParams)
        {
            var userFaclity = Context.User;
            // Rules are materialized first because user names are looked up per row through the
            // user facade, which the database query cannot do.
            List<Evsano.API.Survey.CaseAssignmentRuleDTO> lists = (from c in UnitOfWork.CaseAssignmentRules
                                 select new Evsano.API.Survey.CaseAssignmentRuleDTO
                                 {
                                     Id = c.Id,
                                     Name = c.Name,
                                     Rule = c.Rule,
                                     Active = c.Active,
                                     Status = (Evsano.API.Enums.CaseAssignmentRuleStatus)c.Status,
                                     OfflineUserId = c.OfflineUserId,
                                     Priority = c.Priority,
                                     CreatedById = c.CreatedBy,
                                     CreatedOn = c.CreationDate,
                                     ModifiedById = c.ModifiedBy,
                                     ModifiedOn = c.ModificationDate,
                                     User= string.Empty
                                 }).ToList();
            foreach (Evsano.API.Survey.CaseAssignmentRuleDTO l in lists)
            {
                int? userId = l.OfflineUserId;
                if (userId.HasValue)
                {
                    l.User = userFaclity.GetUserName(l.OfflineUserId.Value);
                }

                userId = l.CreatedById;
                if (userId.HasValue)
                {
                    l.CreatedBy = userFaclity.GetUserName(l.CreatedById.Value);
                }

                // When the modifier is the creator, the name already looked up for CreatedBy is
                // reused and the second lookup is skipped.
                userId = l.ModifiedById;
                if (userId.HasValue)
                {
                    userId = l.ModifiedById;
                    int? createdById = l.CreatedById;
                    if ((userId.GetValueOrDefault() == createdById.GetValueOrDefault()) && (userId.HasValue == createdById.HasValue))
                    {
                        l.ModifiedBy = l.CreatedBy;
                        continue;
                    }
                }

                userId = l.ModifiedById;
                if (userId.HasValue)
                {
                    l.ModifiedBy = userFaclity.GetUserName(l.ModifiedById.Value);
                }
            }


            // Paging, sorting and filtering run in memory on the full list, with Priority as the
            // sort key.
            return DataTableHelper.GetDataTableResult(tableParams, lists.AsQueryable(), false, "Priority", true);
        }


        /// <summary>
        /// Gets a rule.
        /// </summary>
        /// <param name="id">The Rule ID.</param>
        /// <returns>
        /// Return rule.
        /// </returns>
        public CaseAssignmentRule GetRule(int id)
        {
            return UnitOfWork.CaseAssignmentRules.Where(c => c.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Creates new Rule.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="name">Name of the rule</param>
        /// <param name="offlineUserId"></param>
        /// <param name="priority"></param>
        /// <param name="rule"></param>
        /// <param name="sqlStatement"></param>
        /// <param name="active"></param>
        /// <returns>ID of the new rule.</returns>
        public int CreateCaseAssignmentRule(int userId, string name, int? offlineUserId, int priority, string rule, string sqlStatement, bool active)
        {
            // Check if same rule name exists
            if (CheckRuleExist(0, name))
            {
                // Name uniqueness is checked before insert; the check and the insert are separate
                // steps, not one atomic operation.
                throw new ApplicationException(ErrorMessages.DuplicateName);
            }

            var newRule = new CaseAssignmentRule
            {
                Name = name,
                Rule = rule,
                SQLStatement = sqlStatement,
                OfflineUserId = offlineUserId,
                Priority = priority,
                Status = 0,
                Active = active,
                CreatedBy = userId,
                CreationDate = DateTime.UtcNow,
                ModifiedBy = userId,
                ModificationDate = DateTime.UtcNow
            };

            UnitOfWork.CaseAssignmentRules.Add(newRule);
            // SaveChanges must run before the change log so that newRule.Id holds the
            // database-generated key.
            UnitOfWork.SaveChanges();

            // Insert Change Log for created rule
            Context.ChangeLog.AppendCreationChangeLog(SurveyId, userId, Model.ClientDatabase.ChangeLogObjectType.CaseAssignmentRule, newRule.Id, name);

            return newRule.Id;
        }

        /// <summary>
        /// Update existing Rule.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="id">The Rule id.</param>
        /// <param name="name">Name of the rule.</param>
        /// <param name="offlineUserId"></param>
        /// <param name="priority"></param>
        /// <param name="rule"></param>
        /// <param name="sqlStatement"></param>
        /// <param name="active"></param>
        public virtual void UpdateCaseAssignmentRule(int userId, int id, string name, int? offlineUserId, int priority, string rule, string sqlStatement, bool active)
        {
            var existingRule = GetRule(id);

            // An unknown id is ignored silently: nothing is saved and no change log is written.
            if (existingRule != null)
            {
                // Check if same rule name exists
                if (CheckRuleExist(id, name))
                {
                    throw new ApplicationException(ErrorMessages.DuplicateName);
                }

                // Update rule
                existingRule.Name = name;
                existingRule.OfflineUserId = offlineUserId;
                existingRule.SQLStatement = sqlStatement;
                existingRule.Priority = priority;
                existingRule.Rule = rule;
                existingRule.Active = active;
                existingRule.ModifiedBy = userId;
                existingRule.ModificationDate = DateTime.UtcNow;

                UnitOfWork.SaveChanges();

                // Insert Change Log for updated rule
                Context.ChangeLog.AppendUpdateChangeLog(SurveyId, userId, Model.ClientDatabase.ChangeLogObjectType.CaseAssignmentRule, id, name);
            }
        }


        /// <summary>
        /// Check if Rule Name exists
        /// </summary>
        /// <param name="id">Id of the rule</param>
        /// <param name="name">The new Name.</param>
        /// <returns>Returns true if the Name exists else returns false</returns>
        public bool CheckRuleExist(int id, string name)
        {
            // Names are compared case-insensitively, and the rule with the given id is excluded,
            // so a rule can keep its own name on update; passing 0 checks against every rule.
            return UnitOfWork.CaseAssignmentRules.Where(c => c.Id != id &&
                            c.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).Any();
        }


        /// <summary>
        /// Deletes a case assignment rule.
        /// </summary>
        /// <param name="id">The case assignment rule identifier.</param>
        public virtual void DeleteCaseAssignmentRule(int id)
        {
            // Deleting a missing rule is a no-op, and no change log entry is written for
            // deletions.
            var rule = GetRule(id);
            if (rule != null)
            {
                UnitOfWork.CaseAssignmentRules.Remove(rule);
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Copies rules from a survey parent or a template.
        /// </summary>
        /// <param name="sourceId"></param>
        /// <param name="sourceName">Assigned to changlog, source survey name.</param>
        /// <param name="userId"></param>
        public void CopyRulesFromSurvey(int sourceId, string sourceName, int userId)
        {
            try
            {
                // The copy runs through plain ADO.NET on its own connection, outside the unit of
                // work, so rules already tracked there do not see the copied rows until queried
                // again.
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                {
                    using (SqlCommand command = new SqlCommand("VX_sp_CopyCaseAssignmentRules", conn))
                    {
                        conn.Open();

                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@srcProjectId", sourceId),
                                                                                    new SqlParameter("@destProjectId", SurveyId),
                                                                                    new SqlParameter("@iUserId", userId),
                                                                                });
                        command.ExecuteNonQuery();
                    }

                }

                var survey = Context.Survey.GetSurvey(SurveyId);
                Context.ChangeLog.AppendCopyChangeLog(SurveyId, userId, Model.ClientDatabase.ChangeLogObjectType.CaseAssignmentRule , sourceId, survey.Name, sourceName);

                // Check variables. If they are not copied then remove the rule and if the rule name already exits change the rule name.
                var converter = new Model.SAT.Converters.JsonSkipLogicConverter(null);
                // Variable names come from version 0 of this survey's questionnaire and are
                // matched case-insensitively below.
                var dbVariables = Context.Questionnaire[SurveyId, 0].GetVariables().Select(x => x.Name).ToArray();
                // Check rule name already exits in all case assignment Queries for the survey.
                foreach (var rules in this.GetRules())
                {
                    // An empty Rule is treated as having no conditions, so such a rule is kept.
                    var skipLogic = !string.IsNullOrEmpty(rules.Rule) ? JsonConvert.DeserializeObject<API.Entities.ISkipLogic>(rules.Rule, converter) : null;
                    if(skipLogic != null && skipLogic.SkipLogicConditions != null && skipLogic.SkipLogicConditions.Count() > 0)
                    {
                        foreach (var c in skipLogic.SkipLogicConditions)
                        {
                            var skipLogicDetail = (Torrira.SAT.DAL.Entities.SkipLogicCondition)c;
                            // Conditions on $DISPOSITION, or with no variable name, are not
                            // checked against survey variables.
                            if (skipLogicDetail.VariableToEvaluate != null && !string.IsNullOrEmpty(skipLogicDetail.VariableToEvaluate.Name) && skipLogicDetail.VariableToEvaluate.Name != "$DISPOSITION") //skip $Disposiiton with null value
                            {
                                // A rule that references any variable missing from this survey is
                                // deleted, and the loop stops at the first missing one.
                                if (!dbVariables.Contains(skipLogicDetail.VariableToEvaluate.Name, StringComparer.OrdinalIgnoreCase))
                                {
                                    this.DeleteCaseAssignmentRule(rules.Id);
                                    break;
                                }
                            }
                        }
                    }


                    var isNameChanged = false;
                    // GetRules returned a materialized array, so a rule deleted just above is
                    // still visited here; for it no other rule shares its name, so CheckRuleExist
                    // is false and the rename is skipped.
                    while (CheckRuleExist(rules.Id, rules.Name))
                    {
                        // The name keeps changing until no other rule has it, so a clash with an
                        // already renamed rule is also resolved.
                        rules.Name = API.Utilities.StringHelper.CreateNewName(rules.Name, true);
                        isNameChanged = true;
                    }
                    if (isNameChanged)
                    {
                        // Renaming goes through the normal update path, so each rename writes its
                        // own update change log entry.
                        UpdateCaseAssignmentRule(userId, rules.Id, rules.Name, rules.OfflineUserId, rules.Priority, rules.Rule, rules.SQLStatement, rules.Active);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and rethrown; a failure after the procedure ran leaves the
                // copied rules in place.
                Logger.Error(e);
                throw;
            }
        }
    }
}
