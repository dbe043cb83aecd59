/*
 * Builds the fixed markup and server controls for eight user controls, each class deriving from a
 * base user control and filling that base's inherited control fields. When the framework calls
 * FrameworkInitialize, each override runs the base version and then __BuildControlTree.
 * __BuildControlTree adds static HTML as LiteralControl objects, and server controls through
 * IParserAccessor.AddParsedSubObject, in the order they will render. Helper __BuildControl methods
 * create each named control, assign it to its inherited field, set its ID and, where needed,
 * attributes, visibility and click handlers, and nest their own children. A separate factory class
 * has one static method per control class that returns a new instance.
 */
namespace ASP {
  /// <summary>
  /// Renders a header element around a div with ID PageHeaderDiv and CSS class pageHeader. The div
  /// starts with only a whitespace literal, so anything else inside it must be added at run time
  /// through the inherited PageHeaderDiv field.
  /// </summary>
  public class usercontrols_standard_pageheader_ascx : global::Torrira.SurveyEngine.UserControls.PageHeader {
    
    /// <summary>
    /// Static, so all instances of this class share it; the constructor sets it to true on the
    /// first construction in the app domain.
    /// </summary>
    private static bool @__initialized;
    
    /// <summary>
    /// Casts the request's profile to DefaultProfile; if Context.Profile is some other profile
    /// type, the cast throws InvalidCastException.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Returns the request's application instance cast to global_asax; if the instance is of any
    /// other type, the cast throws InvalidCastException.
    /// </summary>
    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public usercontrols_standard_pageheader_ascx() {
            // Ties the control to its app-relative .ascx location, which TemplateControl uses as
            // the base when resolving relative URLs for this control.
            this.AppRelativeVirtualPath = "~/UserControls/Standard/PageHeader.ascx";
            // The body runs only on the first construction of this class; later constructions find
            // the flag already true and skip it.
            if ((@__initialized == false)) {
                @__initialized = true;
            }
    }

    /// <summary>
    /// Get a HtmlGenericControl control that represents the "PageHeaderDiv" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlPageHeaderDiv() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        // The new div is assigned to the inherited PageHeaderDiv field before anything else is
        // set, so base-class code can reach it; the field stays null until FrameworkInitialize has
        // run.
        this.PageHeaderDiv = @__ctrl;
        @__ctrl.ID = "PageHeaderDiv";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "pageHeader");
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        // This newline-and-indent literal is the div's only child, so the div renders with nothing
        // but whitespace inside unless more children are added to it.
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(global::ASP.usercontrols_standard_pageheader_ascx @__ctrl) {
        // Turning view state off here covers the whole user control and its children, so property
        // changes made in code are not carried across postbacks and must be applied again on each
        // request.
        @__ctrl.EnableViewState = false;
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        // Children are added in render order: the opening header text, then the div, then the
        // closing text. That order is what nests the div inside <header> in the output.
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<header>\r\n    "));
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
        @__ctrl1 = this.__BuildControlPageHeaderDiv();
        @__parser.AddParsedSubObject(@__ctrl1);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</header>"));
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        // The base version runs first and then the child tree is built on this same instance; the
        // order in which __BuildControlTree adds children is the order they render in.
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
    }
  }
}
namespace __ASP {
  
  
  /// <summary>
  ///FastObjectFactory_app_web_fkoh4v1n class.
  ///This class provides methods to create objects fast, without reflection.
  ///</summary>
  internal class FastObjectFactory_app_web_fkoh4v1n {
    /// <summary>
    /// The private constructor means the class cannot be instantiated from outside; only its static
    /// methods are meant to be used.
    /// </summary>
    private FastObjectFactory_app_web_fkoh4v1n() {
    }
    /// <summary>
    /// Each Create method calls a constructor directly and returns the control typed as object. No
    /// caching is done, so every call yields a fresh control.
    /// </summary>
    private static object Create_ASP_usercontrols_standard_pageheader_ascx() {
        return new global::ASP.usercontrols_standard_pageheader_ascx();
    }
    private static object Create_ASP_usercontrols_standard_printresponsesbutton_ascx() {
        return new global::ASP.usercontrols_standard_printresponsesbutton_ascx();
    }
    private static object Create_ASP_usercontrols_standard_surveyshortcuts_ascx() {
        return new global::ASP.usercontrols_standard_surveyshortcuts_ascx();
    }
    private static object Create_ASP_usercontrols_standard_pagefooter_ascx() {
        return new global::ASP.usercontrols_standard_pagefooter_ascx();
    }
    private static object Create_ASP_usercontrols_standard_languageselector_ascx() {
        return new global::ASP.usercontrols_standard_languageselector_ascx();
    }
    /// <summary>
    /// Returns a new navigation control. Its buttons are not built by this constructor call; they
    /// are built only when FrameworkInitialize later runs on the instance.
    /// </summary>
    private static object Create_ASP_usercontrols_standard_surveynavigation_ascx() {
        return new global::ASP.usercontrols_standard_surveynavigation_ascx();
    }
    private static object Create_ASP_usercontrols_standard_progressbar_ascx() {
        return new global::ASP.usercontrols_standard_progressbar_ascx();
    }
    private static object Create_ASP_usercontrols_standard_questionblockcontainer_ascx() {
        return new global::ASP.usercontrols_standard_questionblockcontainer_ascx();
    }
  }
}
namespace ASP {
  using System;
  using System.Web;
  using System.Web.Security;
  using System.Web.Caching;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.Profile;
  using System.Web.Configuration;
  using System.Web.Routing;

  
  
  /// <summary>
  /// Renders an aside element around the div ShortcutContainer with class shortcutContainer. Unlike
  /// PageHeaderDiv, this div gets no child at all here, so it renders empty unless code adds to it.
  /// </summary>
  public class usercontrols_standard_surveyshortcuts_ascx : global::Torrira.SurveyEngine.UserControls.SurveyShortcuts {
    
    private static bool @__initialized;
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public usercontrols_standard_surveyshortcuts_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Standard/SurveyShortcuts.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
    }

    /// <summary>
    /// Get a HtmlGenericControl control that represents the "ShortcutContainer" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlShortcutContainer() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        // Assigned to the inherited ShortcutContainer field so that base-class code can reach the
        // div after the tree is built.
        this.ShortcutContainer = @__ctrl;
        @__ctrl.ID = "ShortcutContainer";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "shortcutContainer");
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(global::ASP.usercontrols_standard_surveyshortcuts_ascx @__ctrl) {
        // Same view-state rule as the header control: values set in code on one request do not
        // survive to the next postback.
        @__ctrl.EnableViewState = false;
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<aside>\r\n    "));
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
        @__ctrl1 = this.__BuildControlShortcutContainer();
        @__parser.AddParsedSubObject(@__ctrl1);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</aside>"));
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
    }
  }
}
namespace ASP {
  using System;
  using System.Web;
  using System.Web.Security;
  using System.Web.Caching;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.Profile;
  using System.Web.Configuration;
  using System.Web.Routing;

  
  
  /// <summary>
  /// Renders a footer element holding a div with classes pageFooter and clear, around a Literal
  /// named PageFooterLabel. The div is static text, not a server control, so only the Literal can
  /// be changed from code.
  /// </summary>
  public class usercontrols_standard_pagefooter_ascx : global::Torrira.SurveyEngine.UserControls.PageFooter {
    
    private static bool @__initialized;
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public usercontrols_standard_pagefooter_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Standard/PageFooter.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
    }

    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Get a Literal control that represents the "PageFooterLabel" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Literal __BuildControlPageFooterLabel() {
        global::System.Web.UI.WebControls.Literal @__ctrl;
        // This is a Literal, not a LiteralControl: a server control with an ID, whose Text the
        // base class can set through the inherited PageFooterLabel field. No Text is set here, so
        // it renders nothing until some code assigns one.
        @__ctrl = new global::System.Web.UI.WebControls.Literal();
        this.PageFooterLabel = @__ctrl;
        @__ctrl.ID = "PageFooterLabel";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(global::ASP.usercontrols_standard_pagefooter_ascx @__ctrl) {
        @__ctrl.EnableViewState = false;
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        // The opening footer and div markup is one block of static text, so that div has no server
        // ID and FindControl cannot reach it. The Literal sits between this block and the closing
        // one.
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<footer>\r\n    <div class=\"pageFooter clear\">\r\n        "));
        global::System.Web.UI.WebControls.Literal @__ctrl1;
        @__ctrl1 = this.__BuildControlPageFooterLabel();
        @__parser.AddParsedSubObject(@__ctrl1);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    </div>\r\n</footer>"));
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
    }
  }
}
namespace ASP {
  using System;
  using System.Web;
  using System.Web.Security;
  using System.Web.Caching;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.Profile;
  using System.Web.Configuration;
  using System.Web.Routing;

  
  
  /// <summary>
  /// Renders only the div LanguageSelectorDiv, with no surrounding markup, and the div starts
  /// hidden.
  /// </summary>
  public class usercontrols_standard_languageselector_ascx : global::Torrira.SurveyEngine.UserControls.LanguageSelector {
    
    private static bool @__initialized;
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public usercontrols_standard_languageselector_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Standard/LanguageSelector.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
    }

    /// <summary>
    /// Get a HtmlGenericControl control that represents the "LanguageSelectorDiv" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlLanguageSelectorDiv() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        this.LanguageSelectorDiv = @__ctrl;
        @__ctrl.ID = "LanguageSelectorDiv";
        // Hidden when built, so the div and anything later added to it emit no HTML at all, not
        // even the tag, until code sets Visible to true.
        @__ctrl.Visible = false;
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(global::ASP.usercontrols_standard_languageselector_ascx @__ctrl) {
        @__ctrl.EnableViewState = false;
        // The div is created before the parser cast. The order of these two steps does not matter,
        // because nothing joins the tree until AddParsedSubObject runs.
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
        @__ctrl1 = this.__BuildControlLanguageSelectorDiv();
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        @__parser.AddParsedSubObject(@__ctrl1);
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
    }
  }
}
namespace ASP {
  using System;
  using System.Web;
  using System.Web.Security;
  using System.Web.Caching;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.Profile;
  using System.Web.Configuration;
  using System.Web.Routing;

  
  
  /// <summary>
  /// Renders a nav element holding the NavigationBar div, which wraps three button containers in
  /// the order Back, Next, Quit. Each container holds a text Button and an ImageButton wired to the
  /// same click handler. All six buttons start hidden, so none renders until some code sets Visible
  /// to true on it.
  /// </summary>
  public class usercontrols_standard_surveynavigation_ascx : global::Torrira.SurveyEngine.UserControls.SurveyNavigation {
    
    private static bool @__initialized;
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public usercontrols_standard_surveynavigation_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Standard/SurveyNavigation.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
    }

    /// <summary>
    /// Get a Button control that represents the "Back_Button" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Button __BuildControlBack_Button() {
        global::System.Web.UI.WebControls.Button @__ctrl;
        @__ctrl = new global::System.Web.UI.WebControls.Button();
        // Assigned to the inherited Back_Button field first, so the field is already set before
        // the skin and the properties below are applied.
        this.Back_Button = @__ctrl;
        // The page's stylesheet theme is applied before the properties below, so the ID, Text,
        // CssClass and the other values set here win over any skin value for the same property.
        @__ctrl.ApplyStyleSheetSkin(this.Page);
        @__ctrl.ID = "Back_Button";
        @__ctrl.Text = "Back";
        // With UseSubmitBehavior false, the button renders as type=button and posts back through
        // client script, so pressing Enter in the form does not trigger Back. Next, by contrast,
        // keeps submit behavior.
        @__ctrl.UseSubmitBehavior = false;
        @__ctrl.Visible = false;
        @__ctrl.CssClass = "backButton";
        // Removing the handler before adding it keeps it attached only once, even if this method
        // ran twice on the same instance; removing a handler that is not attached does nothing.
        @__ctrl.Click -= new System.EventHandler(this.Back_Button_Click);
        @__ctrl.Click += new System.EventHandler(this.Back_Button_Click);
        return @__ctrl;
    }
    
    /// <summary>
    /// Get a ImageButton control that represents the "Back_ImageButton" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.ImageButton __BuildControlBack_ImageButton() {
        global::System.Web.UI.WebControls.ImageButton @__ctrl;
        @__ctrl = new global::System.Web.UI.WebControls.ImageButton();
        this.Back_ImageButton = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this.Page);
        @__ctrl.ID = "Back_ImageButton";
        // No ImageUrl is set here, so the image button has a source only if a skin or later code
        // supplies one.
        @__ctrl.Visible = false;
        @__ctrl.CssClass = "backButton";
        // Back_Button_Click is bound here as an ImageClickEventHandler and above as an
        // EventHandler. The base class must therefore provide a method that fits both delegate
        // types, for example one taking object and EventArgs, since ImageClickEventArgs derives
        // from EventArgs.
        @__ctrl.Click -= new System.Web.UI.ImageClickEventHandler(this.Back_Button_Click);
        @__ctrl.Click += new System.Web.UI.ImageClickEventHandler(this.Back_Button_Click);
        return @__ctrl;
    }
    
    /// <summary>
    /// Get a HtmlGenericControl control that represents the "Back_Button_Container" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlBack_Button_Container() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        this.Back_Button_Container = @__ctrl;
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "buttonContainer navigationBackButton");
        @__ctrl.ID = "Back_Button_Container";
        // Both Back buttons go into this one div, text button first, with whitespace literals
        // between them. The container itself is not hidden, so it still renders as an empty div
        // while both buttons are invisible.
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
        global::System.Web.UI.WebControls.Button @__ctrl1;
        @__ctrl1 = this.__BuildControlBack_Button();
        @__parser.AddParsedSubObject(@__ctrl1);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
        global::System.Web.UI.WebControls.ImageButton @__ctrl2;
        @__ctrl2 = this.__BuildControlBack_ImageButton();
        @__parser.AddParsedSubObject(@__ctrl2);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            "));
        return @__ctrl;
    }
    
    /// <summary>
    /// Get a Button control that represents the "Next_Button" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Button __BuildControlNext_Button() {
        global::System.Web.UI.WebControls.Button @__ctrl;
        @__ctrl = new global::System.Web.UI.WebControls.Button();
        this.Next_Button = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this.Page);
        @__ctrl.ID = "Next_Button";
        @__ctrl.Text = "Next";
        // Next keeps submit behavior and renders as an input of type submit. Because Back and Quit
        // here render as plain buttons, Next can be the one a browser triggers when Enter is
        // pressed in a field of the form.
        @__ctrl.UseSubmitBehavior = true;
        @__ctrl.Visible = false;
        @__ctrl.CssClass = "nextButton";
        @__ctrl.Click -= new System.EventHandler(this.Next_Button_Click);
        @__ctrl.Click += new System.EventHandler(this.Next_Button_Click);
        return @__ctrl;
    }
    
    /// <summary>
    /// Get a ImageButton control that represents the "Next_ImageButton" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.ImageButton __BuildControlNext_ImageButton() {
        global::System.Web.UI.WebControls.ImageButton @__ctrl;
        @__ctrl = new global::System.Web.UI.WebControls.ImageButton();
        this.Next_ImageButton = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this.Page);
        @__ctrl.ID = "Next_ImageButton";
        @__ctrl.Visible = false;
        @__ctrl.CssClass = "nextButton";
        @__ctrl.Click -= new System.Web.UI.ImageClickEventHandler(this.Next_Button_Click);
        @__ctrl.Click += new System.Web.UI.ImageClickEventHandler(this.Next_Button_Click);
        return @__ctrl;
    }
    
    /// <summary>
    /// Get a HtmlGenericControl control that represents the "Next_Button_Container" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlNext_Button_Container() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        this.Next_Button_Container = @__ctrl;
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "buttonContainer navigationNextButton");
        @__ctrl.ID = "Next_Button_Container";
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
        global::System.Web.UI.WebControls.Button @__ctrl1;
        @__ctrl1 = this.__BuildControlNext_Button();
        @__parser.AddParsedSubObject(@__ctrl1);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
        global::System.Web.UI.WebControls.ImageButton @__ctrl2;
        @__ctrl2 = this.__BuildControlNext_ImageButton();
        @__parser.AddParsedSubObject(@__ctrl2);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            "));
        return @__ctrl;
    }
    
    /// <summary>
    /// Get a Button control that represents the "Quit_Button" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Button __BuildControlQuit_Button() {
        global::System.Web.UI.WebControls.Button @__ctrl;
        @__ctrl = new global::System.Web.UI.WebControls.Button();
        this.Quit_Button = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this.Page);
        @__ctrl.ID = "Quit_Button";
        @__ctrl.Text = "Quit";
        @__ctrl.UseSubmitBehavior = false;
        @__ctrl.Visible = false;
        @__ctrl.CssClass = "quitButton";
        @__ctrl.Click -= new System.EventHandler(this.Quit_Button_Click);
        @__ctrl.Click += new System.EventHandler(this.Quit_Button_Click);
        return @__ctrl;
    }
    
    /// <summary>
    /// Get a ImageButton control that represents the "Quit_ImageButton" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.ImageButton __BuildControlQuit_ImageButton() {
        global::System.Web.UI.WebControls.ImageButton @__ctrl;
        @__ctrl = new global::System.Web.UI.WebControls.ImageButton();
        this.Quit_ImageButton = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this.Page);
        @__ctrl.ID = "Quit_ImageButton";
        @__ctrl.Visible = false;
        @__ctrl.CssClass = "quitButton";
        @__ctrl.Click -= new System.Web.UI.ImageClickEventHandler(this.Quit_Button_Click);
        @__ctrl.Click += new System.Web.UI.ImageClickEventHandler(this.Quit_Button_Click);
        return @__ctrl;
    }
    
    /// <summary>
    /// Get a HtmlGenericControl control that represents the "Quit_Button_Container" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlQuit_Button_Container() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        this.Quit_Button_Container = @__ctrl;
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "buttonContainer navigationQuitButton");
        @__ctrl.ID = "Quit_Button_Container";
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
        global::System.Web.UI.WebControls.Button @__ctrl1;
        @__ctrl1 = this.__BuildControlQuit_Button();
        @__parser.AddParsedSubObject(@__ctrl1);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
        global::System.Web.UI.WebControls.ImageButton @__ctrl2;
        @__ctrl2 = this.__BuildControlQuit_ImageButton();
        @__parser.AddParsedSubObject(@__ctrl2);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            "));
        return @__ctrl;
    }
    
    /// <summary>
    /// Get a HtmlGenericControl control that represents the "NavigationBar" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlNavigationBar() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        // Children are added Back, Next, Quit, so that is their source order in the HTML whichever
        // of them are visible; any other order on screen has to come from CSS.
        this.NavigationBar = @__ctrl;
        @__ctrl.ID = "NavigationBar";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "navigationBar");
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n            "));
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
        @__ctrl1 = this.__BuildControlBack_Button_Container();
        @__parser.AddParsedSubObject(@__ctrl1);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n            "));
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2;
        @__ctrl2 = this.__BuildControlNext_Button_Container();
        @__parser.AddParsedSubObject(@__ctrl2);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n            "));
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3;
        @__ctrl3 = this.__BuildControlQuit_Button_Container();
        @__parser.AddParsedSubObject(@__ctrl3);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n        "));
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(global::ASP.usercontrols_standard_surveynavigation_ascx @__ctrl) {
        @__ctrl.EnableViewState = false;
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        // The outer nav and the navigationBarContainer div are static text, so neither wrapper has
        // a server ID. The div with class clear is written after NavigationBar, inside the
        // wrapper.
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<nav>\r\n    <div class=\"navigationBarContainer\">\r\n        "));
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
        @__ctrl1 = this.__BuildControlNavigationBar();
        @__parser.AddParsedSubObject(@__ctrl1);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        <div class=\"clear\"></div>\r\n    </div>\r\n</nav>"));
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        // All six buttons and their click handlers are created during this call. A click posted
        // back can reach a handler only once this tree exists on the instance.
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
    }
  }
}
namespace ASP {
  using System;
  using System.Web;
  using System.Web.Security;
  using System.Web.Caching;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.Profile;
  using System.Web.Configuration;
  using System.Web.Routing;

  
  
  /// <summary>
  /// Renders a div PrintResponsesButtonContainer holding one PrintResponses_Button, which is
  /// visible from the start. Unlike the other controls here, __BuildControlTree does not set
  /// EnableViewState, so view state stays at its default.
  /// </summary>
  public class usercontrols_standard_printresponsesbutton_ascx : global::Torrira.SurveyEngine.UserControls.Standard.PrintResponsesButton {
    
    private static bool @__initialized;
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public usercontrols_standard_printresponsesbutton_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Standard/PrintResponsesButton.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
    }

    /// <summary>
    /// Get a Button control that represents the "PrintResponses_Button" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.WebControls.Button __BuildControlPrintResponses_Button() {
        global::System.Web.UI.WebControls.Button @__ctrl;
        @__ctrl = new global::System.Web.UI.WebControls.Button();
        this.PrintResponses_Button = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this.Page);
        @__ctrl.ID = "PrintResponses_Button";
        @__ctrl.Text = "PrintResponses";
        // This script runs before the postback. It points the first form's target at a new window
        // so the server's response opens there, then after 500 ms sets the target back to _self so
        // later postbacks stay in the current window. It relies on the button sitting in
        // document.forms[0].
        @__ctrl.OnClientClick = "document.forms[0].target = \'_blank\'; window.setTimeout(function(){ document.forms[0].targ" +
            "et = \'_self\'; }, 500);";
        // Without submit behavior, the postback script is emitted after the OnClientClick code
        // above, so the changed form target is already in place when the form is posted.
        @__ctrl.UseSubmitBehavior = false;
        @__ctrl.CssClass = "printResponsesButton";
        @__ctrl.Click -= new System.EventHandler(this.PrintResponses_Button_Click);
        @__ctrl.Click += new System.EventHandler(this.PrintResponses_Button_Click);
        return @__ctrl;
    }
    
    /// <summary>
    /// Get a HtmlGenericControl control that represents the "PrintResponsesButtonContainer" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlPrintResponsesButtonContainer() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        this.PrintResponsesButtonContainer = @__ctrl;
        @__ctrl.ID = "PrintResponsesButtonContainer";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "printResponsesButtonContainer");
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
        global::System.Web.UI.WebControls.Button @__ctrl1;
        @__ctrl1 = this.__BuildControlPrintResponses_Button();
        @__parser.AddParsedSubObject(@__ctrl1);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(global::ASP.usercontrols_standard_printresponsesbutton_ascx @__ctrl) {
        // Only the container div is added at this level, with no whitespace literal around it.
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
        @__ctrl1 = this.__BuildControlPrintResponsesButtonContainer();
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        @__parser.AddParsedSubObject(@__ctrl1);
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
    }
  }
}
namespace ASP {
  using System;
  using System.Web;
  using System.Web.Security;
  using System.Web.Caching;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.Profile;
  using System.Web.Configuration;
  using System.Web.Routing;

  
  
  /// <summary>
  /// Renders the hidden div ProgressBarDiv followed by a newline. The div stays empty and emits no
  /// HTML until some code sets its Visible to true.
  /// </summary>
  public class usercontrols_standard_progressbar_ascx : global::Torrira.SurveyEngine.UserControls.ProgressBar {
    
    private static bool @__initialized;
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public usercontrols_standard_progressbar_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Standard/ProgressBar.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
    }

    /// <summary>
    /// Get a HtmlGenericControl control that represents the "ProgressBarDiv" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlProgressBarDiv() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        this.ProgressBarDiv = @__ctrl;
        @__ctrl.ID = "ProgressBarDiv";
        @__ctrl.Visible = false;
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(global::ASP.usercontrols_standard_progressbar_ascx @__ctrl) {
        @__ctrl.EnableViewState = false;
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
        @__ctrl1 = this.__BuildControlProgressBarDiv();
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        @__parser.AddParsedSubObject(@__ctrl1);
        // This trailing newline renders even while the div is hidden, because only the div carries
        // Visible false.
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
    }
  }
}
namespace ASP {
  using System;
  using System.Web;
  using System.Web.Security;
  using System.Web.Caching;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.Profile;
  using System.Web.Configuration;
  using System.Web.Routing;

  
  
  /// <summary>
  /// Renders a main element with id maincontent around the div QuestionBlockContainerDiv, class
  /// questionBlock. The id on main is static markup: it appears fixed in the HTML and is not a
  /// server control ID.
  /// </summary>
  public class usercontrols_standard_questionblockcontainer_ascx : global::Torrira.SurveyEngine.UserControls.QuestionBlockContainer {
    
    private static bool @__initialized;
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public usercontrols_standard_questionblockcontainer_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Standard/QuestionBlockContainer.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
    }

    /// <summary>
    /// Get a HtmlGenericControl control that represents the "QuestionBlockContainerDiv" control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlQuestionBlockContainerDiv() {
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
        this.QuestionBlockContainerDiv = @__ctrl;
        @__ctrl.ID = "QuestionBlockContainerDiv";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "questionBlock");
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        // As with the header div, only whitespace is added here, so any other content has to be
        // added to QuestionBlockContainerDiv at run time to appear.
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(global::ASP.usercontrols_standard_questionblockcontainer_ascx @__ctrl) {
        @__ctrl.EnableViewState = false;
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n<main id=\"maincontent\">\r\n    "));
        global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
        @__ctrl1 = this.__BuildControlQuestionBlockContainerDiv();
        @__parser.AddParsedSubObject(@__ctrl1);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</main>"));
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        // Code that reads QuestionBlockContainerDiv must run after this call returns, because the
        // field is assigned only inside __BuildControlTree.
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
    }
  }
}
