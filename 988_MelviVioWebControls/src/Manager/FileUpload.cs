/*
 * Manages a file upload question: the factory overrides pick the standard or mobile control, and
 * variable creation defers to the single-variable base and then sets every variable of the
 * question to the text data type.
 */
using MelviVio.Web.Controls.Standard;
using Evsano.API.SAT;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Manager
{
	public class FileUpload : SingleVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.FileUpload();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new MelviVio.Web.Controls.Mobile.FileUpload();
        }

        protected override void CreateVariable(IQuestionnaireContext context, IQuestion question)
        {
            base.CreateVariable(context, question);
            foreach (IVariable variable in question.Variables) {
                variable.DataType = (byte)Evsano.API.Enums.VariableDataType.Text;
            }
        }

    }
}
