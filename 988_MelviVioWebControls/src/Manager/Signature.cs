/*
 * Manager for a signature question: it overrides only the standard control, and after the
 * single-variable base creates the question's variables it sets each of them to the text data
 * type.
 */
using MelviVio.Web.Controls.Standard;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Torrira.SurveyEngine.Parser;
using Evsano.Model.SAT.DTO;
using System.Web.Script.Serialization;
using Resources;
using Evsano.Utilities;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Manager
{
	public class Signature : SingleVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.Signature();
        }

        protected override void CreateVariable(IQuestionnaireContext context, IQuestion question)
        {
            base.CreateVariable(context, question);
            foreach (IVariable variable in question.Variables)
            {
                variable.DataType = (byte)VariableDataType.Text;
            }
        }
    }
}
