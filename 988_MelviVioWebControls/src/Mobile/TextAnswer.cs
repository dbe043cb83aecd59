/*
 * Mobile text-answer control that adds type="text" to the input only for single-line questions and
 * leaves the short-label hook empty.
 */
using System.Web.UI;
using Evsano.API;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Mobile
{
    public class TextAnswer : BaseTextControl
    {
        protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
        {
            base.RenderAttributes(htmlWriter, variable);

            if (!Provider.GetSetting<bool>("MultiLine"))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            }
        }

        protected override void RenderQuestionShortLabel(HtmlTextWriter htmlWriter)
        {
            //Question short label is rendered in control
        }
    }
}
