/*
 * Renders the HTML editor form for a questionnaire logic action that calls a URL, filling every
 * field from an ExecUrlModel. Execute writes the markup strictly top to bottom: an authentication
 * selector and the credential sections that depend on it, then target URL, verb, custom headers,
 * command, request mode, timeout, and finally the "store result" area. Two locals set at the start
 * of Execute, the chosen authentication method and an "inactive" class string, decide which
 * options start selected and which sections start with the "hidden" class. Script functions named
 * in the onchange and onclick handlers live outside this view and change that state in the browser
 * afterwards.
 */
namespace ASP {
    using System;
    
    
    /// <summary>
    /// _Page_Areas_Survey_Views_Questionnaire_Logic__ExecUrlEditor_cshtml
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Logic__ExecUrlEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.ExecUrlModel> {
        
        #line hidden
        
        public _Page_Areas_Survey_Views_Questionnaire_Logic__ExecUrlEditor_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax. Because this is an
        /// explicit cast, reading the property throws InvalidCastException if the running
        /// application instance is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds the whole response in one pass. WriteLiteral emits fixed markup unchanged, while
        /// Write emits model and resource values HTML-encoded, so user-entered text such as a URL
        /// or header block cannot break out of the attribute or element it is placed in.
        /// </summary>
        public override void Execute() {






#line 2 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
 


  // Starts as the "hidden" class and is cleared only further down, when the model is being edited
  // and at least one result variable Id is set. It is written into the class list of the
  // storeResultToExecUrl wrapper, so a new action starts with that wrapper hidden.
  var inactive = "hidden";
  // Read once and reused for two jobs: choosing which authentication option is selected, and
  // deciding whether the Basic and API key credential sections are rendered hidden.
  var authentication = Model.AuthenticationMethod;

#line default
#line hidden
// Sections carrying v-requiredField mark fields the form treats as required; the custom headers
// and command sections further down lack this class.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"section v-requiredField\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 9 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                     Write(Resources.Labels.AuthenticationMethod);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" id=\"authentication-methods\"");

WriteLiteral(" class=\"v-actionProperty icon-tip\"");

// Every editable control carries v-actionProperty plus a data-name matching a model property, so
// its value can be collected by name rather than by position in the markup.
WriteLiteral(" data-name=\"AuthenticationMethod\"");

// The server only sets the initial visibility of the credential sections; when the user picks
// another method, this handler receives the select element and the client script takes over the
// show and hide logic.
WriteLiteral(" onchange=\"authenticationMethodChangedExecUrl(this)\"");

WriteLiteral(">\r\n            <option");

// The option value is the enum member name from ToString, so the value posted back is the text of
// the member, for example "None", not its numeric value. Only the string parts of each tuple end
// up in the markup.
WriteAttribute("value", Tuple.Create(" value=\"", 574), Tuple.Create("\"", 621)
            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 582), Tuple.Create<System.Object, System.Int32>(((Evsano.API.Enums.Security.AuthenticationMethod.None).ToString())
            
            #line default
            #line hidden
, 582), false)
);

WriteLiteral(" ");

#line 11 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                             // Adds the selected attribute only to the option
                                                                                             // matching the model's method. If the model holds a
                                                                                             // method that none of the three options represents,
                                                                                             // nothing is marked and the browser falls back to
                                                                                             // the first option, None.
                                                                                             Write(authentication == Evsano.API.Enums.Security.AuthenticationMethod.None ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral("> ");

#line 11 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                                                      // The visible label comes from the resource file, so
                                                                                                                                                                                                                      // it can be localized independently of the enum
                                                                                                                                                                                                                      // value submitted.
                                                                                                                                                                                                                      Write(Resources.Types.AuthenticationMethodNone);

#line default
#line hidden

WriteLiteral("</option>\r\n            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 789), Tuple.Create("\"", 837)
            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 797), Tuple.Create<System.Object, System.Int32>(((Evsano.API.Enums.Security.AuthenticationMethod.Basic).ToString())
            
            #line default
            #line hidden
, 797), false)
);

WriteLiteral(" ");

#line 12 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                   Write(authentication == Evsano.API.Enums.Security.AuthenticationMethod.Basic ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

// Only the Basic option carries a data-section attribute; the None and ApiKey options have none.
WriteLiteral(" data-section=\"v-basic-auth\">");

#line 12 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                                  // Label text for the Basic option comes from the
                                                                                                                                                                                                  // resources, just like the other two options.
                                                                                                                                                                                                  Write(Resources.Types.AuthenticationMethodBasic);

#line default
#line hidden

WriteLiteral("</option>\r\n            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1034), Tuple.Create("\"", 1083)
            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1042), Tuple.Create<System.Object, System.Int32>(((Evsano.API.Enums.Security.AuthenticationMethod.ApiKey).ToString())
            
            #line default
            #line hidden
, 1042), false)
);

WriteLiteral(" ");

#line 13 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                   Write(authentication == Evsano.API.Enums.Security.AuthenticationMethod.ApiKey ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(" \">");

#line 13 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                             // Label for the API key option; the API key sections
                                                                                                                                                                             // below are shown only when this option matches the
                                                                                                                                                                             // model.
                                                                                                                                                                             Write(Resources.Types.AuthenticationMethodApiKey);

#line default
#line hidden

// Closes the selector and opens the first credential section, for the user name.
WriteLiteral("</option>\r\n        </select>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section v-requiredField username-password ");

#line 19 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                           // The user name section is visible only for Basic
                                                           // authentication. For example, with ApiKey selected
                                                           // the class list becomes "section v-requiredField
                                                           // username-password hidden", and with Basic it ends
                                                           // in an empty string, leaving the section shown.
                                                           Write(authentication == Evsano.API.Enums.Security.AuthenticationMethod.Basic ? string.Empty : "hidden");

#line default
#line hidden

WriteLiteral("\"");

// The fixed id gives this section an element identifier that client script can address directly.
WriteLiteral(" id=\"usernameDiv\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 20 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.UserName);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"Username\"");

WriteLiteral(" class=\"v-actionProperty icon-tip\"");

WriteLiteral(" value=\"");

#line 22 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
// The stored user name is written back into the value attribute, encoded by Write, so editing an
// existing action shows the saved value.
Write(Model.UserName);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" />\r\n    </div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"section v-requiredField username-password ");

#line 25 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                           // Same condition as the user name section, so the
                                                           // user name and password sections are always shown
                                                           // or hidden together.
                                                           Write(authentication == Evsano.API.Enums.Security.AuthenticationMethod.Basic ? string.Empty : "hidden");

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" id=\"passwordDiv\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 26 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.Password);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <input");

// A password-type input masks the stored value on screen, although the value is still present in
// the page source through the value attribute.
WriteLiteral(" type=\"password\"");

// This id is distinct from the other password-like fields on the page, so the visibility toggle
// below has a single input to address.
WriteLiteral(" id=\"passwordWithToggleExecUrl\"");

WriteLiteral(" data-name=\"Password\"");

WriteLiteral(" class=\"v-actionProperty icon-tip\"");

WriteLiteral(" value=\"");

#line 28 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
Write(Model.Password);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" />\r\n        <i");

WriteLiteral(" class=\"fa fa-eye\"");

// Clicking the eye icon calls a client-side function that switches the password field between
// masked and visible; no server round trip is involved.
WriteLiteral(" onclick=\"togglePasswordVisibilityExecUrl();\"");

WriteLiteral(" title=\"Show password\"");

WriteLiteral("></i>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section v-requiredField apikey ");

#line 32 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                              // The API key name, value and location sections all
                                              // test for ApiKey with the same expression, so the
                                              // three always appear or disappear as one group.
                                              Write(authentication == Evsano.API.Enums.Security.AuthenticationMethod.ApiKey ? string.Empty : "hidden");

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" id=\"apiKeyDiv\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 33 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.ApiKeyName);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"ApiKeyName\"");

WriteLiteral(" class=\"v-actionProperty icon-tip\"");

WriteLiteral(" value=\"");

#line 35 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
// Restores the saved API key name on edit; an empty or missing name leaves the box blank.
Write(Model.ApiKeyName);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" />\r\n    </div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"section v-requiredField apikey ");

#line 38 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                              Write(authentication == Evsano.API.Enums.Security.AuthenticationMethod.ApiKey ? string.Empty : "hidden");

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" id=\"apiKeyValueDiv\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 39 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.ApiKeyValue);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"ApiKeyValue\"");

WriteLiteral(" class=\"v-actionProperty icon-tip\"");

WriteLiteral(" value=\"");

#line 41 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
// Like the other text inputs, the API key value is written encoded into the value attribute.
Write(Model.ApiKeyValue);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" />\r\n    </div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"section v-requiredField apikey ");

#line 44 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                              Write(authentication == Evsano.API.Enums.Security.AuthenticationMethod.ApiKey ? string.Empty : "hidden");

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" id=\"apiKeyLocationDiv\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 45 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.ApiKeyLocation);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" class=\"v-actionProperty icon-tip\"");

WriteLiteral(" data-name=\"ApiKeyLocation\"");

WriteLiteral(">\r\n            <option");

// Location options follow the same pattern as the authentication options: the enum member name is
// the submitted value, and the resource text is the label.
WriteAttribute("value", Tuple.Create(" value=\"", 2978), Tuple.Create("\"", 3035)
            
            #line 47 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 2986), Tuple.Create<System.Object, System.Int32>(((Evsano.API.Enums.ApiKeyLocation.QueryParams).ToString())
            
            #line default
            #line hidden
, 2986), false)
);

WriteLiteral(" ");

#line 47 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                     // If the model's location equals neither QueryParams
                                                                                     // nor Header, no option is marked and the browser
                                                                                     // shows QueryParams, the first option, as selected.
                                                                                     Write(Model.ApiKeyLocation == Evsano.API.Enums.ApiKeyLocation.QueryParams ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">");

#line 47 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                                                    Write(Resources.Types.ApiKeyLocationQueryParams);

#line default
#line hidden

WriteLiteral("</option>\r\n            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 3169), Tuple.Create("\"", 3224)
            
            #line 48 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 3177), Tuple.Create<System.Object, System.Int32>(((Evsano.API.Enums.ApiKeyLocation.Header).ToString())
            
            #line default
            #line hidden
, 3177), false)
);

WriteLiteral(" ");

#line 48 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                           Write(Model.ApiKeyLocation == Evsano.API.Enums.ApiKeyLocation.Header ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">");

#line 48 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                 Write(Resources.Types.ApiKeyLocationHeader);

#line default
#line hidden

WriteLiteral("</option>\r\n        </select>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"section v-requiredField\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 53 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         // Target URL is a free text field; this view applies no format check to
                         // it.
                         Write(Resources.Labels.TargetUrl);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"TargetUrl\"");

WriteLiteral(" class=\"v-actionProperty icon-tip\"");

WriteLiteral(" value=\"");

#line 55 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
Write(Model.TargetUrl);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" />\r\n    </div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"section v-requiredField\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 58 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.Verb);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" class=\"v-actionProperty icon-tip\"");

WriteLiteral(" data-name=\"Verb\"");

WriteLiteral(">\r\n            <option");

// The verb list offers five fixed HTTP methods. Unlike the other selectors, each option's label is
// the enum member itself, so the user sees text such as "GET" rather than a localized resource
// string.
WriteAttribute("value", Tuple.Create(" value=\"", 3706), Tuple.Create("\"", 3753)
            
            #line 60 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 3714), Tuple.Create<System.Object, System.Int32>(((Evsano.Data.HttpRequestMethod.GET).ToString())
            
            #line default
            #line hidden
, 3714), false)
);

WriteLiteral(" ");

#line 60 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                              // Only the option equal to Model.Verb is marked; a
                                                                              // verb outside these five leaves GET shown as the
                                                                              // browser default.
                                                                              Write(Model.Verb == Evsano.Data.HttpRequestMethod.GET ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">");

#line 60 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                                     Write(Evsano.Data.HttpRequestMethod.GET);

#line default
#line hidden

WriteLiteral("</option>\r\n            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 3847), Tuple.Create("\"", 3895)
            
            #line 61 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 3855), Tuple.Create<System.Object, System.Int32>(((Evsano.Data.HttpRequestMethod.POST).ToString())
            
            #line default
            #line hidden
, 3855), false)
);

WriteLiteral(" ");

#line 61 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                Write(Model.Verb == Evsano.Data.HttpRequestMethod.POST ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">");

#line 61 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                       Write(Evsano.Data.HttpRequestMethod.POST);

#line default
#line hidden

WriteLiteral("</option>\r\n            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 3992), Tuple.Create("\"", 4040)
            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4000), Tuple.Create<System.Object, System.Int32>(((Evsano.Data.HttpRequestMethod.PATCH).ToString())
            
            #line default
            #line hidden
, 4000), false)
);

WriteLiteral(" ");

#line 62 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                 Write(Model.Verb == Evsano.Data.HttpRequestMethod.PATCH ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">");

#line 62 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                         Write(Evsano.Data.HttpRequestMethod.PATCH);

#line default
#line hidden

WriteLiteral("</option>\r\n            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 4139), Tuple.Create("\"", 4190)
            
            #line 63 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4147), Tuple.Create<System.Object, System.Int32>(((Evsano.Data.HttpRequestMethod.DELETE).ToString())
            
            #line default
            #line hidden
, 4147), false)
);

WriteLiteral(" ");

#line 63 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                  Write(Model.Verb == Evsano.Data.HttpRequestMethod.DELETE ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">");

#line 63 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                            Write(Evsano.Data.HttpRequestMethod.DELETE);

#line default
#line hidden

WriteLiteral("</option>\r\n            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 4291), Tuple.Create("\"", 4344)
            
            #line 64 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4299), Tuple.Create<System.Object, System.Int32>(((Evsano.Data.HttpRequestMethod.OPTIONS).ToString())
            
            #line default
            #line hidden
, 4299), false)
);

WriteLiteral(" ");

#line 64 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                   Write(Model.Verb == Evsano.Data.HttpRequestMethod.OPTIONS ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">");

#line 64 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                               Write(Evsano.Data.HttpRequestMethod.OPTIONS);

#line default
#line hidden

// The custom headers and command sections omit v-requiredField, so they are the optional text
// blocks of this form.
WriteLiteral("</option>\r\n        </select>\r\n    </div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 67 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.CustomHeaders);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <textarea");

WriteLiteral(" data-name=\"CustomHeaders\"");

WriteLiteral(" class=\"v-actionProperty icon-tip\"");

WriteLiteral(">");

#line 69 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                             // A textarea has no value attribute; the stored
                                                                                                                                             // headers go between the tags instead, and since
                                                                                                                                             // Write encodes them, angle brackets in the text
                                                                                                                                             // stay literal characters.
                                                                                                                                             Write(Model.CustomHeaders);

#line default
#line hidden

WriteLiteral("</textarea>\r\n    </div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 72 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.Command);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <textarea");

WriteLiteral(" data-name=\"Command\"");

WriteLiteral(" class=\"v-actionProperty icon-tip\"");

WriteLiteral(">");

#line 74 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                     // The stored command is written between the textarea
                                                                                                                     // tags the same way as the custom headers.
                                                                                                                     Write(Model.Command);

#line default
#line hidden

WriteLiteral("</textarea>\r\n    </div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"section v-requiredField\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 77 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.RequestMode);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" class=\"v-actionProperty icon-tip\"");

WriteLiteral(" data-name=\"RequestMode\"");

WriteLiteral(">\r\n            <option");

// Request mode chooses between asynchronous and synchronous execution, using the same value and
// selection pattern as the authentication selector.
WriteAttribute("value", Tuple.Create(" value=\"", 4910), Tuple.Create("\"", 4963)
            
            #line 79 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4918), Tuple.Create<System.Object, System.Int32>(((Evsano.API.Enums.RequestMode.Asynchronous).ToString())
            
            #line default
            #line hidden
, 4918), false)
);

WriteLiteral(" ");

#line 79 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                       Write(Model.RequestMode == Evsano.API.Enums.RequestMode.Asynchronous ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">");

#line 79 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                                                      Write(Resources.Types.RequestModeAsynchronous);

#line default
#line hidden

WriteLiteral("</option>\r\n            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 5057), Tuple.Create("\"", 5109)
            
            #line 80 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 5065), Tuple.Create<System.Object, System.Int32>(((Evsano.API.Enums.RequestMode.Synchronous).ToString())
            
            #line default
            #line hidden
, 5065), false)
);

WriteLiteral(" ");

#line 80 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                       Write(Model.RequestMode == Evsano.API.Enums.RequestMode.Synchronous ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden

WriteLiteral(">");

#line 80 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                                                     Write(Resources.Types.RequestModeSynchronous);

#line default
#line hidden

WriteLiteral("</option>\r\n        </select>\r\n        <i");

WriteLiteral(" class=\"fa fa-question-circle\"");

WriteLiteral(" title=\"");

#line 82 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
// The tooltip text is taken from the resources and placed in the icon's title attribute, so it
// appears on hover.
Write(Resources.Labels.RequestModeInformation);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral("></i>\r\n    </div>\r\n</div><div");

WriteLiteral(" class=\"section v-requiredField\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 85 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.RequestTimeout);

#line default
#line hidden

WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

#line 87 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
         // Only a positive timeout is echoed back. Zero or a negative value renders the empty
         // branch, leaving the box blank so the "(Min: 1 Max: 60)" placeholder shows. For example,
         // RequestTimeout 30 renders value="30", while 0 renders value="".
         if (Model.RequestTimeout > 0)
        {

#line default
#line hidden

WriteLiteral("            <input");

WriteLiteral(" type=\"number\"");

WriteLiteral(" placeholder=\"(Min: 1 Max: 60)\"");

// The min and max attributes only constrain the browser's number input and its validation; nothing
// in this view enforces the range on submitted data.
WriteLiteral(" min=\"1\"");

WriteLiteral(" max=\"60\"");

WriteLiteral(" data-name=\"RequestTimeout\"");

WriteLiteral(" class=\"v-actionProperty icon-tip v-timeoutLimit\"");

// The timeout is converted to text as the whole value attribute, with the same tuple pattern used
// for the option values.
WriteAttribute("value", Tuple.Create(" value=\"", 6712), Tuple.Create("\"", 6741)
            
            #line 89 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 6720), Tuple.Create<System.Object, System.Int32>(Model.RequestTimeout
            
            #line default
            #line hidden
, 6720), false)
);

WriteLiteral(" style=\"width:23%\"");

// Cancels any keypress whose character code is 46, the period, so a decimal point cannot be typed
// and the timeout stays a whole number.
WriteLiteral(" onkeypress=\"return !(event.charCode == 46)\"");

WriteLiteral(" />\r\n");

#line 90 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
        }
        else
        {

#line default
#line hidden

// The else branch differs from the branch above only in writing an empty value attribute.
WriteLiteral("            <input");

WriteLiteral(" type=\"number\"");

WriteLiteral(" placeholder=\"(Min: 1 Max: 60)\"");

WriteLiteral(" min=\"1\"");

WriteLiteral(" max=\"60\"");

WriteLiteral(" data-name=\"RequestTimeout\"");

WriteLiteral(" class=\"v-actionProperty icon-tip v-timeoutLimit\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" style=\"width:23%\"");

WriteLiteral(" onkeypress=\"return !(event.charCode == 46)\"");

WriteLiteral(" />\r\n");

#line 95 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
        }

#line default
#line hidden

WriteLiteral("    </div>\r\n</div>\r\n");

#line 98 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
 // The Add panel is rendered for a new action, or for an edited action whose three result variable
 // Ids are all null or empty. This is the exact complement of the test below that clears
 // "inactive", so initially the page shows either the Add panel or the result-variable fields,
 // never both.
 if ((!Model.isEditing) || (Model.isEditing && String.IsNullOrEmpty(Model.RequestStatusCodeVariableId) && String.IsNullOrEmpty(Model.RequestResponseVariableId) && String.IsNullOrEmpty(Model.RequestDurationVariableId)))
{

#line default
#line hidden

WriteLiteral("    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

#line 100 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                 Write(Resources.Labels.StoreResultTo);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <div");

// The storeResultVariablesExecUrl id and the add-item classes give client script a hook for the
// Add link, which reveals the result fields in the browser.
WriteLiteral(" class=\"lockOnReadOnly add-item-panel v-addAttributeButton\"");

WriteLiteral(" id=\"storeResultVariablesExecUrl\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"ui-img-link-container h-addAttributeRow\"");

WriteLiteral(">\r\n                    <a");

// The link's title and its visible text come from the same Add resource.
WriteAttribute("title", Tuple.Create(" title=\"", 7655), Tuple.Create("\"", 7684)
            
            #line 103 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
, Tuple.Create(Tuple.Create("", 7663), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Add
            
            #line default
            #line hidden
, 7663), false)
);

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"fa fa-plus lockOnReadOnly\"");

WriteLiteral("></span>\r\n                        <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

#line 105 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                       Write(Resources.Labels.Add);

#line default
#line hidden

WriteLiteral("</span>\r\n                    </a>\r\n                </div>\r\n            </div>" +
"\r\n        </div>\r\n    </div>\r\n");

#line 110 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
}

#line default
#line hidden

WriteLiteral("\r\n");

#line 112 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"

  // Mirrors the condition of the Add panel: when editing and any of the three variable Ids is set,
  // the result fields must start visible. For example, editing with only RequestDurationVariableId
  // set omits the Add panel and renders this wrapper without "hidden".
  if(Model.isEditing)
  {
      if(!(String.IsNullOrEmpty(Model.RequestStatusCodeVariableId)) || !(String.IsNullOrEmpty(Model.RequestResponseVariableId)) || !(String.IsNullOrEmpty(Model.RequestDurationVariableId)))
      {
          inactive = "";
      }
  }

#line default
#line hidden

WriteLiteral("<div");

WriteLiteral(" class=\"section ");

#line 120 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
            // Writes either "hidden" or an empty string into the wrapper's class list, depending
            // on the check above.
            Write(inactive);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" id=\"storeResultToExecUrl\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 122 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.RequestStatusCode);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"text\"");

// Each result input shows the variable's name in value and keeps its Id in data-value, so the
// label the user sees and the identifier stored for the action are kept separate.
WriteLiteral(" id=\"RequestStatusCodeVariableId\"");

WriteLiteral(" data-name=\"RequestStatusCodeVariableId\"");

// The status code and duration inputs are marked v-questionVariable.
WriteLiteral(" class=\"v-actionProperty v-questionVariable icon-tip\"");

WriteLiteral(" value=\"");

#line 124 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
Write(Model.RequestStatusCodeVariableName);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" data-value=\"");

#line 124 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                                                                   Write(Model.RequestStatusCodeVariableId);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 127 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.RequestResponse);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"RequestResponseVariableId\"");

WriteLiteral(" data-name=\"RequestResponseVariableId\"");

// The response input carries v-securedTemporaryVariableFlag in place of the v-questionVariable
// class used by the other two result inputs.
WriteLiteral(" class=\"v-actionProperty v-securedTemporaryVariableFlag icon-tip\"");

WriteLiteral(" value=\"");

#line 129 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
Write(Model.RequestResponseVariableName);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" data-value=\"");

#line 129 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                                                                 Write(Model.RequestResponseVariableId);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

#line 132 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                         Write(Resources.Labels.RequestDuration);

#line default
#line hidden

WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"RequestDurationVariableId\"");

WriteLiteral(" data-name=\"RequestDurationVariableId\"");

WriteLiteral(" class=\"v-actionProperty v-questionVariable icon-tip\"");

WriteLiteral(" value=\"");

#line 134 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
Write(Model.RequestDurationVariableName);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" data-value=\"");

#line 134 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ExecUrlEditor.cshtml"
                                                                                                                                                                                                                               // The duration variable Id goes into data-value,
                                                                                                                                                                                                                               // like the other two result inputs.
                                                                                                                                                                                                                               Write(Model.RequestDurationVariableId);

#line default
#line hidden

WriteLiteral("\"");

// Closes the storeResultToExecUrl wrapper, which ends the form.
WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
