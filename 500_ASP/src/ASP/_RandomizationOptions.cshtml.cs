/*
 * Renders the randomization settings of a question as table rows from a
 * QuestionRandomizationModel. It writes a header row with the model's label, then a row for the
 * pattern type. Next come a "group by" row with the group count and a "with" row naming the
 * synchronized question. The last two rows take their class attribute from GroupDisplay and
 * SynchronizedSectionDisplay, so the model's values decide how those rows are styled.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Evsano.Resources;
    using A4Survey.Areas.Survey.Models;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/ControlsStructure/_RandomizationOptions.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_ControlsStructure__RandomizationOptions_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.QuestionRandomizationModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_ControlsStructure__RandomizationOptions_cshtml()
        {
        }
        protected global_asax ApplicationInstance { get => (global_asax)this.Context.ApplicationInstance; }
        public override void Execute()
        {
            this.WriteLiteral("\r\n<tr>\r\n    <th");

            this.WriteLiteral(" colspan=\"2\"");

            this.WriteLiteral(">");
            this.Write(this.Model.Label);
            this.WriteLiteral("</th>\r\n</tr>\r\n\r\n<tr>\r\n    <td>");
            this.Write(Resources.Labels.Type);
            this.WriteLiteral("</td>\r\n    <td>");
            // Pattern is turned into a string with ToString and then encoded by Write.
            this.Write(this.Model.Pattern.ToString());
            this.WriteLiteral("</td>\r\n</tr>\r\n\r\n<tr");

            // WriteAttribute builds class="…" from the prefix, the value and the suffix, and the
            // integers are positions in the view source. The false flag marks GroupDisplay as a
            // non-literal value, so it is encoded. Under Razor's conditional-attribute rule, a
            // null or false value leaves the whole class attribute out.
            this.WriteAttribute("class", Tuple.Create(" class=\"", 241), Tuple.Create("\"", 268)
, Tuple.Create(Tuple.Create("", 249), Tuple.Create<System.Object, System.Int32>(this.Model.GroupDisplay
, 249), false)
);

            this.WriteLiteral(">\r\n    <td>");
            this.Write(Resources.Labels.GroupBy);
            this.WriteLiteral("</td>\r\n    <td>");
            // GroupCount is passed as an object and written in its encoded string form.
            this.Write(this.Model.GroupCount);
            this.WriteLiteral("</td>\r\n</tr>\r\n\r\n<tr");

            // Works like the attribute above, with SynchronizedSectionDisplay as the class for the
            // "with" row.
            this.WriteAttribute("class", Tuple.Create(" class=\"", 356), Tuple.Create("\"", 397)
, Tuple.Create(Tuple.Create("", 364), Tuple.Create<System.Object, System.Int32>(this.Model.SynchronizedSectionDisplay
, 364), false)
);

            this.WriteLiteral(">\r\n    <td>");
            this.Write(Resources.Labels.With);
            this.WriteLiteral("</td>\r\n    <td>");
            // SynchronizedQuestionName is written encoded inside the second cell of the "with"
            // row.
            this.Write(this.Model.SynchronizedQuestionName);
            this.WriteLiteral("</td>\r\n</tr>");
        }
    }
}
#pragma warning restore 1591
