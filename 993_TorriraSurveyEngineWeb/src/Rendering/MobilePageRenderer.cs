using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Web.UI;
using Evsano.API;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.Web.Rendering
{
    /// <summary>
    /// Render a page in a Jquery mobile format
    /// </summary>
    public class MobilePageRenderer : PageRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MobilePageRenderer" /> class.
        /// </summary>
        /// <param name="page">The page to render</param>
        /// <param name="parent">The parent container</param>
        /// <param name="errors">Errors</param>
        /// <param name="pageAnswers">Answer set</param>
        public MobilePageRenderer(Torrira.SurveyEngine.BLL.QuestionnaireManagement.PageDefinition page, Page parent, System.Collections.Generic.IDictionary<string, System.Collections.Generic.ICollection<Evsano.API.AnswerError>> errors, PageAnswers pageAnswers)
            : base(page, parent, true, errors, pageAnswers)
        {

        }
        /// <summary>
        /// This function renders the meta tags related to the mobile
        /// </summary>
        /// <returns></returns>
        public override string RenderMeta()
        {
            StringBuilder meta = new StringBuilder();

            // Both robots tags are emitted only when the project asks to keep surveys out of
            // search results.
            if (RespondentContext.Current.Project.Settings.PreventSurveyIndexing)
            {
                meta.AppendLine("<meta name=\"robots\" content=\"noindex\" />");
                meta.AppendLine("<meta name=\"robots\" content=\"nofollow\" />");
            }
            // Device OS and OS version are exposed in lowercase meta tags so client scripts can
            // read them.
            meta.AppendFormat("<meta name=\"deviceos\" content=\"{0}\" />", RespondentContext.Current.Session.Device.OS.ToLowerString());
            meta.AppendFormat("<meta name=\"deviceosversion\" content=\"{0}\" />", RespondentContext.Current.Session.Device.OSVersion.ToString().ToLowerInvariant());

            return meta.ToString();
        }
        /// <summary>
        /// Renders the javascript.
        /// </summary>
        /// <returns></returns>
        protected override string RenderJavascript()
        {
            IResourceRenderer jsRenderer = new ScriptBundleResourceRenderer();
            jsRenderer.Add("jquery-1.11.1.min.js");
            jsRenderer.Add("jquery-ui.min.js");
            jsRenderer.Add("default.js");
            jsRenderer.Add("custom-mobile.js");
            // Right-to-left UI cultures get the rtl build of jQuery Mobile; the choice must match
            // the stylesheet picked in RenderCSS.
            jsRenderer.Add(Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? "rtl.jquery.mobile-1.4.0.js" : "jquery.mobile-1.4.0.js");

            jsRenderer.Add("underscore-min.js");
            jsRenderer.Add("imagesloaded.pkgd.js");
            jsRenderer.Add("jquery.ui.touch-punch.min.js");
            jsRenderer.Add("json2.js");
            jsRenderer.Add("expressionEvaluator.js");
            jsRenderer.Add("a4.se.util.js");
            jsRenderer.Add("moment.min.js");

            // The auto-advance script is added only when auto-advance is enabled, keeping it off
            // other pages.
            if (IsAutoAdvanceEnabled())
            {
                jsRenderer.Add("autoadvance.js");
            }

            Evsano.API.Device device = RespondentContext.Current.Session.Device;
            double osVersionNumber = 0;
            // A version that does not parse leaves osVersionNumber at 0 instead of throwing.
            double.TryParse(device.OSVersion, out osVersionNumber);

            // Date helper is needed by mobiscroll plugin
            jsRenderer.Add("a4.date.helper.js");
            jsRenderer.Add("mobiscroll.javascript.min.js");

            // Extra prerequisites are inserted after the core libraries and before the timezone
            // library, so they load in that order.
            RenderJavascriptPrerequisites(jsRenderer);

            // NOTE: Timezone lib is at the end because min version conf load broke the other library defaults
            jsRenderer.Add("moment-timezone-with-data.min.js");

            StringBuilder js = jsRenderer.Render();
            // Button image markup is appended after the bundled script tags.
            RenderButtonImages(js);
            return js.ToString();
        }
        /// <summary>
        /// Renders the CSS.
        /// </summary>
        /// <returns></returns>
        protected override string RenderCSS()
        {
            StyleBundleResourceRenderer cssRenderer = new StyleBundleResourceRenderer();
            // Same right-to-left switch as the scripts; the jQuery Mobile stylesheet comes first
            // so the later sheets can override it.
            cssRenderer.Add(Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? "rtl.jquery.mobile-1.4.0.css" : "jquery.mobile-1.4.0.css");
            cssRenderer.Add("mobile.css");
            cssRenderer.Add("accordion.css");
            cssRenderer.Add("jquery.ui.custom.css");
            cssRenderer.Add("controls.css");
            cssRenderer.Add("font-awesome.min.css");
            cssRenderer.Add("mobiscroll.javascript.min.css");

            return cssRenderer.Render().ToString();
        }
    }
}
