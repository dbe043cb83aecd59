/*
 * View model for a case assignment rule, built either empty or from a stored rule entity plus a
 * survey id. The entity's JSON rule text becomes a skip-logic object, and the raw text is kept
 * alongside it.
 */
using Evsano.API.Entities;
using Evsano.Data.SurveyDataModel;
using Evsano.Model.SAT.Converters;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using Torrira.SAT.DAL.Entities;

namespace A4Survey.Areas.Survey.Models
{
    public class CaseAssignmentRuleModel
    {
        public CaseAssignmentRuleModel()
        {
            Priority = 0;
        }

        public CaseAssignmentRuleModel(CaseAssignmentRule car, int surveyId)
        {
            RuleId = car.Id;
            // An id of zero marks an unsaved rule: it is flagged as new, gets priority 0 and is
            // always active whatever the entity says.
            NewAction = RuleId == 0;
            Name = car.Name;
            UserId = car.OfflineUserId;
            Priority = RuleId == 0 ? 0 : car.Priority;
            Active = NewAction || car.Active;
            JsonSkipLogicConverter jsonSkipLogicConverter = new JsonSkipLogicConverter(null);
            ISkipLogic skipLogic;
            // Null or empty rule text gives a fresh SkipLogic instead of being deserialized.
            if (!string.IsNullOrEmpty(car.Rule))
            {
                skipLogic = JsonConvert.DeserializeObject<ISkipLogic>(car.Rule, jsonSkipLogicConverter);
            }
            else
            {
                ISkipLogic temp = new SkipLogic();
                skipLogic = temp;
            }
            Rule = skipLogic;
            // The raw text is kept as given, so it stays null or empty when Rule is a fresh
            // SkipLogic.
            RuleJSON = car.Rule;
            SurveyId = surveyId;
        }

        public int RuleId { get; set; }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public string Name { get; set; }
        public int? UserId { get; set; }
        public int Priority { get; set; }

        public ISkipLogic Rule { get; set; }
        public string RuleJSON { get; set; }
        public bool Active { get; set; }
        public bool NewAction { get; set; }

        public int SurveyId { get; set; }
    }
}
