using Evsano.API.Enums;
using Evsano.API.SurveyControls;
using MelviVio.Web.Controls.Manager;
using Torrira.SAT.DAL.Entities;
using Xunit;

namespace SurveyEngine.Tests
{
    public class QuestionControlTests
    {
        private static Question TextQuestion(string name)
        {
            var question = new Question
            {
                Id = 7,
                Name = name,
                Type = new QuestionType { Name = "TextAnswer", ManagerAssemblyName = "MelviVio.Web.Controls", ManagerClassName = "MelviVio.Web.Controls.Manager.TextAnswer" },
                Block = new Block()
            };
            question.SetText("en", "Your city?");
            question.AddVariable(new Variable { Id = 70, Name = name, VariableTypeEnum = VariableType.Discrete, DataTypeEnum = VariableDataType.Text, MaxMention = 1 });
            return question;
        }

        /// <summary>The designer preview renders a text question as the portal does: manager by type, standard control, preview provider.</summary>
        [Fact]
        public void Preview_renders_a_text_question_as_an_input_named_after_its_variable()
        {
            Question question = TextQuestion("Q1");
            var control = QuestionTypeManagerFactory.Instance.GetManager(question.Type).GetStandardControl();
            control.Initialize(new PreviewControlDataProvider(question, "en"));

            string html = control.Render();

            Assert.Contains("<input", html);
            Assert.Contains("type=\"text\"", html);
            Assert.Contains("Q1", html);
        }
    }
}
