/*
 * Wraps one question for the preview zone. It records the question's id and block, and renders the
 * standard control's HTML when the question is in the displayed block or when displayBlockId is 0.
 * Other questions get display "none" and an empty rendering.
 */
using Evsano.API.SurveyControls;
using Evsano.API.Entities;
using MelviVio.Web.Controls.Manager;

namespace A4Survey.Models
{
    public class PreviewZoneQuestionModel
    {
        public PreviewZoneQuestionModel(IQuestion question, int displayBlockId, string language)
        {
            Id = question.Id;
            BlockId = question.BlockId;
            QuestionRendering = string.Empty;

            // Example: with displayBlockId 3, a question in block 3 shows, while one in block 5 or
            // with a null BlockId is hidden.
            var display = displayBlockId == 0 || question.BlockId == displayBlockId;
            Display = display ? "block" : "none";

            if (display)
            {
                var questionControl = QuestionTypeManagerFactory.Instance.GetManager(question.Type).GetStandardControl();
                // The control is initialized with a preview data provider before Render is called.
                questionControl.Initialize(new PreviewControlDataProvider(question, language));
                QuestionRendering = questionControl.Render();
            }

        }

        public int Id { get; set; }
        public int? BlockId { get; set; }
        public string Display { get; set; }
        public string QuestionRendering { get; set; }
    }
}
