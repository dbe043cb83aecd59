/*
 * Collects what a logic banner shows: a list of rule displays with a group title, whether the
 * current user may modify the questionnaire, and whether advanced logic is licensed.
 */
using A4Survey.StateManagement;
using System.Collections.Generic;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.Data;

using A4Survey.Areas.Survey.Models;

namespace TelvoTia.Areas.Survey.Models
{
    public class LogicBannerModel
    {
        public LogicBannerModel(int questionnaireiId)
        {
            SetProperties(questionnaireiId);
        }

        /// <summary>
        /// Assigns the caller's rules, title and separation flag first, then computes the same
        /// permission and license flags as the short constructor.
        /// </summary>
        public LogicBannerModel(int questionnaireiId, IEnumerable<LogicDisplay> rules, string groupTitle, bool showLogicSeparation = false)
        {
            Rules = rules;
            GroupTitle = groupTitle;
            ShowLogicSeparation = showLogicSeparation;
            SetProperties(questionnaireiId);
        }

        /// <summary>
        /// Both constructors call this, so the flags are computed the same way in each case. The
        /// permission check uses the signed-in session user's id against the given questionnaire.
        /// </summary>
        private void SetProperties(int questionnaireiId)
        {
            CanModify = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, questionnaireiId, Context.Current.Session.User.Id);
            HasAdvanceLogicAccess = DataContext.Current.License.HasFeature(FeatureType.AdvancedLogic);
        }

        public string Title { get; set; }

        public IEnumerable<LogicDisplay> Rules { get; set; }
        
        public string GroupTitle { get; set; }

        public bool ShowLogicSeparation { get; set; }

        public bool CanModify { get; set; }

        public bool HasAdvanceLogicAccess { get; set; }
    }
}
