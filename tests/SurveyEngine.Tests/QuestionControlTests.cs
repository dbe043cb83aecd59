/*
 * Builds a text question in memory and checks that the question type manager factory resolves a
 * manager from the type's assembly and class names. That manager's standard control must render
 * the question through the preview data provider. A type whose manager class does not exist must
 * make GetManager throw.
 */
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
            // The manager is located by ManagerAssemblyName and ManagerClassName, so those two
            // values decide which control renders.
            var question = new Question
            {
                Id = 7,
                Name = name,
                Type = new QuestionType { Name = "TextAnswer", ManagerAssemblyName = "MelviVio.Web.Controls", ManagerClassName = "MelviVio.Web.Controls.Manager.TextAnswer" },
                Block = new Block()
            };
            question.SetText("en", "Your city?");
            // The variable shares the question's name, which is why the rendered input is expected
            // to contain Q1.
            question.AddVariable(new Variable { Id = 70, Name = name, VariableTypeEnum = VariableType.Discrete, DataTypeEnum = VariableDataType.Text, MaxMention = 1 });
            return question;
        }

        /// <summary>The designer preview renders a text question as the portal does: manager by type, standard control, preview provider.</summary>
        [Fact]
        public void Preview_renders_a_text_question_as_an_input_named_after_its_variable()
        {
            Question question = TextQuestion("Q1");
            var control = QuestionTypeManagerFactory.Instance.GetManager(question.Type).GetStandardControl();
            // Initialize comes before Render so that the control has its question and the language
            // "en".
            control.Initialize(new PreviewControlDataProvider(question, "en"));

            string html = control.Render();

            Assert.Contains("<input", html);
            Assert.Contains("type=\"text\"", html);
            Assert.Contains("Q1", html);
        }

        /// <summary>A question type whose manager class does not stand in the assembly is refused by name.</summary>
        [Fact]
        public void A_question_type_without_its_manager_class_is_refused_with_the_type_name()
        {
            var type = new QuestionType { Name = "Hologram", ManagerAssemblyName = "MelviVio.Web.Controls", ManagerClassName = "MelviVio.Web.Controls.Manager.Hologram" };

            // ThrowsAny accepts any exception type; only the message, which must contain the
            // quoted type name, is checked.
            var error = Assert.ThrowsAny<System.Exception>(() => QuestionTypeManagerFactory.Instance.GetManager(type));

            Assert.Contains("'Hologram'", error.Message);
        }
    }
}
