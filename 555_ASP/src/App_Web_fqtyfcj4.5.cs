/*
 * Builds, for each instance, the fixed control tree of a user control that shows answer data. The
 * tree is a header holding a title label, then a repeater whose item template writes one block per
 * data item. Each block shows the item's key as text and hands the item's MatrixAnswers value to a
 * nested matrix display control. Static markup is added as literal controls, interleaved with the
 * live controls. FrameworkInitialize starts the whole build, so the tree exists before any data
 * binding runs. A small factory class below can create the control through a static method.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Globalization;
    using Evsano.API;
    using Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls;
    
    
    #line 1 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    #line default
    public class debuggers_answerdebuggercontrols_answersdebugger_ascx : Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls.AnswersDebugger {

        /// <summary>
        /// Static, so every instance shares it: the first constructor call sets it to true and it
        /// stays true for the life of the AppDomain.
        /// </summary>
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode()]
        public debuggers_answerdebuggercontrols_answersdebugger_ascx() {
            // Records where the markup lives, so relative paths used by the control resolve
            // against the control's own folder rather than the page's.
            this.AppRelativeVirtualPath = @"~/Debuggers/AnswerDebuggerControls/AnswersDebugger.ascx";
            if ((debuggers_answerdebuggercontrols_answersdebugger_ascx.__initialized == false)) {
                debuggers_answerdebuggercontrols_answersdebugger_ascx.__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Direct cast, so an InvalidCastException is thrown if the configured profile
                // object is not a DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance {
            get {
                // Same direct cast: it throws if the running application object is not of type
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        #line 14 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
        
        #line default
        #line hidden

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlLabel_AnswerTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            #line 17 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            // Stores the label in the inherited field so the base class can set its text before
            // rendering.
            this.Label_AnswerTitle = @__ctrl;
            #line default
            #line hidden
            // Applies the page theme's skin for Label to this control, and does so before the ID
            // is assigned.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label_AnswerTitle";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.DataBoundLiteralControl __BuildControl__control3() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Two static slots and one bound slot; rendering interleaves them as static 0, bound
            // 0, static 1. With key "Q1", the output is the opening divs, then " Q1", then the
            // closing name div and the opening matrix div.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(2, 1);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "\r\n                \r\n                <div class=\"answer-debugger-variable\">\r\n                    <div class=\"an" +
                    "swer-debugger-variable-name\"> ");
            @__ctrl.SetStaticString(1, "</div>\r\n                    <div class=\"answer-debugger-matrixes\">\r\n                        ");
            // The key is filled in only when DataBind reaches this control; until then the bound
            // slot is empty.
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBind__control3);
            return @__ctrl;
        }

        public void __DataBind__control3(object sender, System.EventArgs e) {
            System.Web.UI.WebControls.RepeaterItem Container;
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            // The control sits inside the repeater's item template, so its binding container is
            // the RepeaterItem holding the current data item.
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            // Reads the "Key" property by reflection and converts it with the current culture. A
            // null key becomes an empty string.
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(System.Web.UI.DataBinder.Eval(Container.DataItem, "Key"), System.Globalization.CultureInfo.CurrentCulture));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private debuggers_answerdebuggercontrols_matrixdisplaycontrol_ascx __BuildControl__control4() {
            debuggers_answerdebuggercontrols_matrixdisplaycontrol_ascx @__ctrl;
            @__ctrl = new debuggers_answerdebuggercontrols_matrixdisplaycontrol_ascx();
            // Lets the nested control build its own child tree against this page before it is
            // added here.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "Matrix";
            #line 27 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBinding__control4);
            #line default
            #line hidden
            return @__ctrl;
        }

        public void __DataBinding__control4(object sender, System.EventArgs e) {
            debuggers_answerdebuggercontrols_matrixdisplaycontrol_ascx @__ctrl;
            @__ctrl = ((debuggers_answerdebuggercontrols_matrixdisplaycontrol_ascx)(sender));
            System.Web.UI.WebControls.RepeaterItem Container;
            // The data item is cast to KeyValuePair<string, MatrixAnswers>, so the repeater's
            // source must enumerate such pairs, for example a Dictionary<string, MatrixAnswers>.
            // Any other item type throws InvalidCastException here, and in the key binding above
            // only the Key property is read.
            Container = ((System.Web.UI.WebControls.RepeaterItem)(@__ctrl.BindingContainer));
            ((Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls.MatrixDisplayControl)(@__ctrl)).Answer = ((System.Collections.Generic.KeyValuePair<string, Evsano.API.MatrixAnswers>)(Container.DataItem)).Value;
        }

        /// <summary>
        /// Runs once per repeater item with that item as the container. The order of the added
        /// children sets the markup order: the opening divs with the key, then the matrix control,
        /// then the closing divs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control2(System.Web.UI.Control __ctrl) {
            #line 22 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            
    System.Web.UI.DataBoundLiteralControl @__ctrl1;
    @__ctrl1 = this.__BuildControl__control3();
    System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
    __parser.AddParsedSubObject(@__ctrl1);

            #line default
            #line hidden
            
            #line 30 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            
    debuggers_answerdebuggercontrols_matrixdisplaycontrol_ascx @__ctrl2;
    @__ctrl2 = this.__BuildControl__control4();
    __parser.AddParsedSubObject(@__ctrl2);

            #line default
            #line hidden
            
            #line 31 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            
    // Closes the matrix div and the variable div that were opened by the static strings of the
    // bound literal.
    __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </div>\r\n                    <div class=\"clear\"></div>\r\n                </div>\r\n            "));

            
            #line default
            #line hidden
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Repeater __BuildControlAnswersRepeater() {
            System.Web.UI.WebControls.Repeater @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Repeater();
            #line 20 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            this.AnswersRepeater = @__ctrl;
            #line default
            #line hidden
            #line 21 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            // Each item the repeater creates calls the build method again, so every item gets
            // fresh, separate child controls.
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control2));
            #line default
            #line hidden
            @__ctrl.ID = "AnswersRepeater";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(debuggers_answerdebuggercontrols_answersdebugger_ascx __ctrl) {
            // With view state off, the repeater does not rebuild its items on postback. DataBind
            // must run on each request for the answers to appear.
            __ctrl.EnableViewState = false;
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 1 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            // Opens the outer container and header divs; the title label is added next, inside the
            // header.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n<div class=\"answer-debugger\">\r\n    <div class=\"answer-debugger-header\">\r\n        "));

            #line default
            #line hidden
            
            #line 14 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            
    System.Web.UI.WebControls.Label @__ctrl1;
    @__ctrl1 = this.__BuildControlLabel_AnswerTitle();
    __parser.AddParsedSubObject(@__ctrl1);

            #line default
            #line hidden
            
            #line 18 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            // Closes the header and opens the main div, whose fixed id "answerdebuggerdiv" is not
            // made unique per instance.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n\r\n    <div id=\"answerdebuggerdiv\" class=\"answer-debugger-main\">\r\n        "));

            #line default
            #line hidden
            
            #line 20 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            
    System.Web.UI.WebControls.Repeater @__ctrl3;
    @__ctrl3 = this.__BuildControlAnswersRepeater();
    __parser.AddParsedSubObject(@__ctrl3);

            #line default
            #line hidden
            
            #line 32 "C:\LandaFen\MelviVio-Backend\Debuggers\AnswerDebuggerControls\AnswersDebugger.ascx"
            // Closes the main div and the outer container opened at the start of the tree.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n\r\n</div>\r\n\r\n\r\n\r\n"));

            #line default
            #line hidden
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base initialization runs first, and only then is this control's tree built, so
            // the children are in place before later lifecycle stages.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
namespace __ASP {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Security;
    
    
    /// <summary>
    /// The private constructor prevents instances; the class only offers a static method that
    /// returns a new answers control, running the constructor and tree build above.
    /// </summary>
    internal class FastObjectFactory_app_web_fqtyfcj4 {

        private FastObjectFactory_app_web_fqtyfcj4() {
        }

        private static object Create_ASP_debuggers_answerdebuggercontrols_answersdebugger_ascx() {
            return new ASP.debuggers_answerdebuggercontrols_answersdebugger_ascx();
        }
    }
}
