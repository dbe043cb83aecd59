namespace MelviVio.Web.Controls.Standard
{
    using Evsano.API.Entities;

    using System;
    using System.Web;
    using System.Web.UI;

    using MelviVio.Web.Controls.Settings;

    using Evsano.API;

    using Evsano.API.SurveySimulator;

    /// <summary>
    /// Allows multiline and single-line text programming.
    /// </summary>
    public class TextAnswer : BaseTextControl
    {
        /// <summary>
        /// See super class.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        /// <param name="variable">See super class.</param>
        protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
        {
            base.RenderAttributes(htmlWriter, variable);

            // No input type is required for multiline controls.
            if (!this.Provider.GetSetting<bool>(TextControlSettings.MultiLine))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text");  // input type.
            }
        }
    }
}
