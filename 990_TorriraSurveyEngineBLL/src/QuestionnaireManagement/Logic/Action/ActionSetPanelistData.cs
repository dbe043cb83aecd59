using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Panel;
using Evsano.API.SurveyEngine;
using System.Linq;


namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action {
    public class ActionSetPanelistData : QuestionPanelAction {

        public ActionSetPanelistData(IQuestionAction questionAction) : base(questionAction, typeof(SetPanelistDataProperties)) { }

        public override QuestionActionType GetActionType() {
            return QuestionActionType.SetPanelistData;
        }

        public override void Execute(ActionExecutionSource source) {
            base.Execute(source);
            if (CanExecutePanelAction(source) && IsDefinitionValid() && source.RespondentSession.Respondent is IPanelist) {
                IPanelist currentPanelist = (IPanelist)source.RespondentSession.Respondent;

                // Get required fields
                string[] requiredFields = GetRequiredFields(source);

                // SF Advanced panel module - When a legacy panelist portal user answers a question set panelist properties
                // Even though we ignore properties from the question if values is empty, we have to ignore the update,
                // but still flush old version since we dont want to have holes in our panelist history.
                if (!source.RespondentSession.PanelistVersionCreated) {
                    source.Project.Panel.IncrementPanelistVersion(currentPanelist.PanelistId);
                    source.RespondentSession.PanelistVersionCreated = true;
                }

                GetPanelistInformationFromMapping(source,
                        (propertyName, value) => {
                            if (value != null && (!(value is string) || !string.IsNullOrEmpty(value as string)) || !requiredFields.Contains(propertyName))
                                source.Project.Panel.UpdatePanelistProperty(currentPanelist.PanelistId, propertyName, value);
                        },
                        (definitionId, value) => {
                            source.Project.Panel.UpdatePanelistAttribute(currentPanelist.PanelistId, definitionId, value);
                        });

            }
        }


        protected override bool IsPanelistPropery(string attributeName) {
            return PanelistProperties.Public.Contains(attributeName.Replace(" ", ""), System.StringComparer.OrdinalIgnoreCase);
        }




    }
}
