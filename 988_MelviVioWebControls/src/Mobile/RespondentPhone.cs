/*
 * Renders a text input of type tel and stores the posted text as a phone system answer. For
 * display, a posted value wins; otherwise the current respondent's stored phone is shown.
 */
namespace MelviVio.Web.Controls.Mobile;

using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using System.Web.UI;

public class RespondentPhone : BaseTextControl
{
    protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
    {
        base.RenderAttributes(htmlWriter, variable);
        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "tel");
    }

    protected override Answer GetAnswerFromForm(IVariable variable)
    {
        // A null variable yields a null answer.
        if (variable == null)
            return null;

        var answer = new SystemAnswer(variable.Id, variable.Name, Provider.CurrentMatrix, SystemAnswerType.Phone);
        var formValue = GetFormValue(GetValidControlName(variable));
        if (!string.IsNullOrEmpty(formValue))
        {
            // Empty input leaves the answer without mentions.
            answer.AddMention(formValue);
        }
        return answer;
    }


    protected override Answer GetAnswerForRender(IVariable variable)
    {
        var answer = (SystemAnswer)GetAnswerFromForm(variable);
        // If the form gave nothing and there is no current respondent, the empty answer is
        // returned as is, or null when the variable was null.
        if (answer == null || answer.IsEmpty)
        {
            if (Provider.CurrentRespondent != null)
            {
                answer = new SystemAnswer(variable.Id, variable.Name, SystemAnswerType.Phone, Provider.CurrentMatrix,
                    Provider.CurrentRespondent.Phone);
            }
        }

        return answer;
    }


}
