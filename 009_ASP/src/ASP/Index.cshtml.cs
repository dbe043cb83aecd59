/*
 * Renders the Home index page for a ViewModel. It sets the title and layout, references a script
 * file, and checks an optional CSSLink query value. It then writes a form holding an antiforgery
 * token, a validation summary, hidden inputs, a grid table with its pager and a block of client
 * script. Model values are written into that script so that, once the document is ready, they fill
 * the hidden inputs. The client functions read those inputs to choose checkboxes or radios, skip
 * code columns, and post the table name with every grid reload through the PopulateLookup action.
 * The grid markup itself is written last, inside the form.
 */
namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\Views\Home\Index.cshtml"
    using LongTablesEx.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Home\Index.cshtml"
    using LongTablesEx.Models;
    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;
    
    /// <summary>
    /// A view page typed to ViewModel, so Model inside Execute exposes MaxAnswer, SelectionCount,
    /// CodeField, DefaultCodeSearchField and SessionCashName.
    /// </summary>
    public class _Page_Views_Home_Index_cshtml : System.Web.Mvc.WebViewPage<LongTablesEx.Models.ViewModel>
    {
        public _Page_Views_Home_Index_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax; the cast throws
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page body in document order. Everything written between the form's using
        /// block and its disposal falls inside the form element, including the client script and
        /// the grid.
        /// </summary>
        public override void Execute()
        {
 
            
            #line 5 "..\..\Views\Home\Index.cshtml"
  
    ViewBag.Title = "Home";
    // The layout wraps this page's output as its body, so the grid sits inside the shared page
    // frame.
    Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"script/javascript\"");

// Href resolves the "~" prefix against the application root, so the script path still works when
// the site runs under a virtual directory.
WriteAttribute("src", Tuple.Create(" src=\"", 251), Tuple.Create("\"", 274)
, Tuple.Create(Tuple.Create("", 257), Tuple.Create<System.Object, System.Int32>(Href("~/scripts/home.js")
, 257), false)
);

WriteLiteral("></script>\r\n");

            
            #line 12 "..\..\Views\Home\Index.cshtml"
 // The branch is entered only for a non-null, non-empty CSSLink value, which is then formatted
 // into an @import style rule string.
 if (Request.QueryString["CSSLink"] != null && Request.QueryString["CSSLink"].Length > 0)
    {
        Html.Raw(string.Format("<style type=\"text/css\">@import url(\"{0}\"); </style>", Request.QueryString["CSSLink"]));
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 17 "..\..\Views\Home\Index.cshtml"
     using (Html.BeginForm("Index", "Home", new { id = "mainForm" }))
    {
        // Writes a hidden request-verification field and sets the matching cookie.
        Write(Html.AntiForgeryToken());
        // Passing true excludes property-level errors, so only model-level errors are listed.
        Write(Html.ValidationSummary(true));
// These hidden inputs have ids but no name attribute, so they are not posted with the form. They
// serve as client-side storage that the ready handler fills and the script functions read back by
// id.
WriteLiteral("    <input");

WriteLiteral(" id=\"selectionCount\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n");

WriteLiteral("            <input");

WriteLiteral(" id=\"maxSelection\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n");

WriteLiteral("            <input");

WriteLiteral(" id=\"searchQuery\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n");

WriteLiteral("            <input");

WriteLiteral(" id=\"tableHeight\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n");

WriteLiteral("            <input");

WriteLiteral(" id=\"tableWidth\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n");

WriteLiteral("            <input");

WriteLiteral(" id=\"codefield\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n");

WriteLiteral("            <input");

WriteLiteral(" id=\"DefaultCodeSearchField\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n");

WriteLiteral("            <input");

WriteLiteral(" id=\"TableName\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n");

// The button stays hidden until the ready handler finds a selection count above zero. Clicking it
// calls gridReload, which asks the server for the current selection.
WriteLiteral("            <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"ButtonShowSelection\"");

WriteLiteral(" value=\"Show selection\"");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(" onclick=\"gridReload();\"");

WriteLiteral(" class=\"ShowSelectionButtonStyle\"");

WriteLiteral(" />\r\n");

// The script addresses the grid and its pager by these two ids, so renaming either breaks every
// grid call.
WriteLiteral("            <div>\r\n                <table");

WriteLiteral(" id=\"longTablesGrid\"");

WriteLiteral("></table><div");

WriteLiteral(" id='longTablesGridPager'");

WriteLiteral("></div>\r\n            </div>\r\n");

WriteLiteral("            <script");

WriteLiteral(" type=\"text/javascript\"");

// resizeGrid leaves 20 px more vertical room when the show-selection button is visible. For
// example, a window 800 px high gives a grid height of 680 with the button and 700 without it, and
// a window 1000 px wide gives a width of 960. inputFocusId remembers the last focused input so
// focus can be restored after reloads. tabMode, currentTextBoxId and lastTextBoxId coordinate
// header scrolling on Tab. disable and enable only touch elements that expose a disabled property.
WriteLiteral(">\r\n                function resizeGrid() {\r\n                    if ($(\"#ButtonShowSelecti" +
"on\").css(\"display\") != \"none\") {\r\n                        $(\"#longTablesGrid\").setGridH" +
"eight($(window).height() - 120, true);\r\n                    } else {\r\n                  " +
"      $(\"#longTablesGrid\").setGridHeight($(window).height() - 100, true);\r\n                  " +
"  }\r\n\r\n                    $(\"#longTablesGrid\").setGridWidth($(window).width() - 40, false)" +
";\r\n                }\r\n\r\n                var inputFocusId = \"\";\r\n                var firstE" +
"scape = true;\r\n                var showSelectionFired = false;\r\n                var tabMode =" +
" false;\r\n                var lastTextBoxId = \"\";\r\n                var currentTextBoxId = \"\";\r\n\r\n  " +
"              $.fn.disable = function () {\r\n                    return this.each(function " +
"() {\r\n                        if (typeof this.disabled != \"undefined\") this.disabled = true" +
";\r\n                    });\r\n                };\r\n\r\n                $.fn.enable = function ()" +
" {\r\n                    return this.each(function () {\r\n                        if (typeof" +
" this.disabled != \"undefined\") this.disabled = false;\r\n                    });\r\n             " +
"   };\r\n\r\n                ");

// MaxAnswer and SelectionCount are written without quotes, so they become numeric script literals.
// The code and table-name values are wrapped in single quotes.
WriteLiteral("\r\n                $(document).ready(function () {\r\n                    $(\"#maxSelection\"" +
").val(");

            
            #line 95 "..\..\Views\Home\Index.cshtml"
                 // With MaxAnswer 3, maxSelection holds 3. Later checks of maxSelection > 1 then
                 // render checkboxes; a value of 1 renders radios.
                 Write(Model.MaxAnswer);

            
            #line default
            #line hidden
WriteLiteral(");\r\n                    $(\"#selectionCount\").val(");

            
            #line 96 "..\..\Views\Home\Index.cshtml"
                         Write(Model.SelectionCount);

            
            #line default
            #line hidden
WriteLiteral(");\r\n                    $(\"#codefield\").val(\'");

            
            #line 97 "..\..\Views\Home\Index.cshtml"
                    Write(Model.CodeField);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n                    $(\"#DefaultCodeSearchField\").val(\'");

            
            #line 98 "..\..\Views\Home\Index.cshtml"
                                   Write(Model.DefaultCodeSearchField);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n                    $(\"#TableName\").val(\'");

            
            #line 99 "..\..\Views\Home\Index.cshtml"
                             // The session name stored in TableName is copied to
                             // postData.tablecashname by every reload function before it triggers
                             // the grid.
                             Write(Model.SessionCashName);

            
            #line default
            #line hidden
// After a Tab keydown sets tabMode, the next header scroll clears the flag and moves the body 200
// px right to follow the focused filter box. If the Tab came from the last column's box, the body
// returns to the left edge instead. The refresh button on the pager runs gridReset.
WriteLiteral(@"');

                    $("".ui-jqgrid-hdiv"").scroll(function () {
                        if (tabMode) {
                            tabMode = false;
                            if (currentTextBoxId == lastTextBoxId) {
                                $('#longTablesGrid').closest("".ui-jqgrid-bdiv"").scrollLeft(0);
                                return;
                            }
                            $('#longTablesGrid').closest("".ui-jqgrid-bdiv"").scrollLeft($('#longTablesGrid').closest("".ui-jqgrid-bdiv"").scrollLeft() + 200);
                        }
                    });


                    $(""#longTablesGrid"").jqGrid('navButtonAdd', ""#longTablesGridPager"", {
                        caption: """",
                        title: ""Reload Grid"",
                        buttonicon: ""ui-icon-refresh"",
                        onClickButton: function () {
                            gridReset();
                            //gridRefresh();
                        }
                    });

                    if ($(""#selectionCount"").val() > 0) {
                        $(""#ButtonShowSelection"").show();
                        $(""#ButtonShowSelection"").val(""");

            
            #line 123 "..\..\Views\Home\Index.cshtml"
                                                  // The button caption is looked up in resources under
                                                  // the key "showselection" for the session's
                                                  // language.
                                                  Write(LongTablesResources.GetLabelFromResources(LongTablesSession.Language, "showselection"));

            
            #line default
            #line hidden
// On the grid, Esc calls ProcessKey after 300 ms, Ctrl+Enter calls CheckKeys, Alt+R (82) resets,
// and Ctrl+Left or Ctrl+Right (37/39) change page. Filter boxes are found as "gs_" plus the column
// name, starting at column index 2, and the first of them receives focus. In a filter box, Tab
// arms tabMode, and Ctrl+Enter or Down (40) moves focus to the grid and selects row '1'. Plain
// Enter does nothing, and any other key schedules ProcessKey after 300 ms. The focus handler
// records every focused input except the show-selection button.
WriteLiteral(@""");
                    }

                    $(""#longTablesGrid"").keydown(function (_e) {
                        if (_e.keyCode == 27) {
                            setTimeout(""ProcessKey("" + _e.keyCode + "")"", 300);
                        }
                        if (_e.ctrlKey && _e.keyCode == 13) {
                            CheckKeys(_e);
                        }
                        if (_e.altKey && _e.keyCode == 82) {
                            gridReset();
                        } else if (_e.ctrlKey && _e.keyCode == 37) {
                            navigateLeft();
                        } else if (_e.ctrlKey && _e.keyCode == 39) {
                            navigateRight();
                        }
                    });

                    resizeGrid();
                    var columnNames = $(""#longTablesGrid"").jqGrid('getGridParam', 'colNames');
                    var firstInputId = """";
                    lastTextBoxId = ""gs_"" + columnNames[columnNames.length - 1];

                    for (var i = 2; i < columnNames.length; i++) {
                        if (i == 2) {
                            $(""#gs_"" + columnNames[i]).focus();
                            firstInputId = ""gs_"" + columnNames[i];
                            inputFocusId = firstInputId;
                        }
                        $(""#gs_"" + columnNames[i]).keydown(function (_e) {
                            //9
                            if (_e.keyCode == 9) {
                                currentTextBoxId = this.id;
                                tabMode = true;
                            }
                            if (_e.keyCode == 27) {
                                setTimeout(""ProcessKey("" + _e.keyCode + "")"", 300);
                            }
                            if ((_e.ctrlKey && _e.keyCode == 13) || _e.keyCode == 40) {
                                $(""#"" + this.id).blur();
                                $('#longTablesGrid').focus();
                                $(""#longTablesGrid"").setSelection('1');
                            } else if (_e.keyCode == 13) {
                                return;
                            } else if (_e.ctrlKey && _e.keyCode == 37) {
                                navigateLeft();
                            } else if (_e.ctrlKey && _e.keyCode == 39) {
                                navigateRight();
                            } else if (_e.altKey && _e.keyCode == 82) {
                                gridReset();
                            } else {
                                setTimeout(""ProcessKey("" + _e.keyCode + "")"", 300);
                            }
                        });
                    }

                    $("":input"").focus(function () {
                        if (this.id == ""ButtonShowSelection"") return;
                        inputFocusId = this.id;
                    });

                    //$(""#longTablesGrid"").jqGrid('setFrozenColumns');
                });

                ");

// navigateLeft uses prefix decrement, so the new value is what gets sent: on page 3 the grid
// requests page 2. navigateRight increments the same way.
WriteLiteral("\r\n                $(window).resize(function () {\r\n                    resizeGrid();\r\n    " +
"            });\r\n\r\n                function navigateLeft() {\r\n                    var _pag" +
"e = $(\'#longTablesGrid\').getGridParam(\'page\');\r\n                    $(\"#longTablesGrid\"" +
").jqGrid(\'setGridParam\', { url: \'");

            
            #line 196 "..\..\Views\Home\Index.cshtml"
                                                 // Url.Action is evaluated on the server, so the
                                                 // script holds a fixed PopulateLookup URL.
                                                 Write(Url.Action("PopulateLookup", "Home"));

            
            #line default
            #line hidden
WriteLiteral(@"', page: --_page });
                    var postData = $(""#longTablesGrid"").jqGrid('getGridParam', 'postData');
                    postData.tablecashname = $(""#TableName"").val();
                    $(""#longTablesGrid"").trigger(""reloadGrid"");
                }

                function navigateRight() {
                    var _page = $('#longTablesGrid').getGridParam('page');
                    $(""#longTablesGrid"").jqGrid('setGridParam', { url: '");

            
            #line 203 "..\..\Views\Home\Index.cshtml"
                                                 Write(Url.Action("PopulateLookup", "Home"));

            
            #line default
            #line hidden
WriteLiteral(@"', page: ++_page });
                    var postData = $(""#longTablesGrid"").jqGrid('getGridParam', 'postData');
                    postData.tablecashname = $(""#TableName"").val();
                    $(""#longTablesGrid"").trigger(""reloadGrid"");
                }

                function fireEnter(_rowid) {
                    if ($(""#maxSelection"").val() > 1) {
                        //$(""#CheckBoxSelect"" + _rowid)[0].checked = true;
                        $(""#longTablesGrid input[id="" + ""CheckBoxSelect"" + _rowid + ""]:checkbox"").attr('checked', true);
                        return fireCheckBox($(""#longTablesGrid input[id="" + ""CheckBoxSelect"" + _rowid + ""]:checkbox"")[0]);
                    }
                    else {
                        $(""#longTablesGrid input[id="" + ""RadioSelect"" + _rowid + ""]:radio"").attr('checked', true);
                        return fireRadio($(""#longTablesGrid input[id="" + ""RadioSelect"" + _rowid + ""]:radio"")[0]);
                    }
                }

                function fireSpace(_rowid) {
                    //alert(""You enter a row with id:"" + _rowid);
                }

                function fireLeft(_rowid) {
                }

                function FireRight(_rowid) {
                }

                function fireCheckBox(_object) {
                    var values = getValues(_object.value);
                    if (values.length == 2) {
                        var data = getData(values[1]);
                        SelectionButtonClick(_object, values[0], $('#longTablesGrid').jqGrid('getCell', values[1], 2), $('#longTablesGrid').jqGrid('getCell', values[1], 3), data);
                    }
                }

                function fireRadio(_object) {
                    var values = getValues(_object.value);
                    if (values.length == 2) {
                        var data = getData(values[1]);
                        SelectionButtonClick(_object, values[0], $('#longTablesGrid').jqGrid('getCell', values[1], 2), $('#longTablesGrid').jqGrid('getCell', values[1], 3), data);
                    }
                }

                function firebeforeSearch() {
                    var columnNames = $(""#longTablesGrid"").jqGrid('getGridParam', 'colNames');
                    var searchIsNotCorrect = false;
                    for (var i = 2; i < columnNames.length; i++) {
                        //var value = $(""#gs_"" + columnNames[i]).val();
                        //if(value != """")
                        //searchIsNotCorrect = false;
                    }
                    return searchIsNotCorrect;
                }

                function firegridComplete() {
                    $(""#"" + inputFocusId).focus();
                }

                function firebeforeRequest() {
                }

                function getData(_rowId) {
                    var rowData = $(""#longTablesGrid"").getRowData(_rowId);
                    var columnNames = $(""#longTablesGrid"").jqGrid('getGridParam', 'colNames');
                    var data = """";
                    for (var i = 2; i < columnNames.length; i++) {
                        if (columnNames[i].toUpperCase() != $(""#codefield"").val() && columnNames[i].toUpperCase() != $(""#DefaultCodeSearchField"").val()) {
                            data += ""\"""" + rowData[columnNames[i]].replace(/'/g, ""\\'"").replace(/\""/g, ""\\\"""").replace(/\r\n/g, "" "") + ""\"""";
                            if (i < columnNames.length - 1) {
                                data += "","";
                            }
                        }
                    }
                    return data;
                }

                function getValues(_splitString) {
                    var value = _splitString.replace(/'/g, """");
                    return value.split(',');
                }

                $.selectorFormatter = function (_cellvalue, _options, _rowObject) {
                    if ($(""#maxSelection"").val() > 1) {
                        if (showSelectionFired) {
                            showSelectionFired = false;
                            return ""<input type='checkbox' id='CheckBoxSelect"" + _options.rowId + ""'"" + ""checked=true"" + ""  onclick='fireCheckBox(this);' value=\""'"" + _cellvalue + ""'\""''/>"";
                        } else
                            return ""<input type='checkbox' id='CheckBoxSelect"" + _options.rowId + ""' onclick='fireCheckBox(this);' value=\""'"" + _cellvalue + ""'\""''/>"";
                    } else {
                        if (showSelectionFired) {
                            showSelectionFired = false;
                            return ""<input type='radio' id='RadioSelect"" + _options.rowId + ""'"" + ""checked=true"" + "" name='RadioSelect' onclick='fireRadio(this);' value=\""'"" + _cellvalue + ""'\""''/>"";
                        } else
                            return ""<input type='radio' id='RadioSelect"" + _options.rowId + ""'"" + "" name='RadioSelect' onclick='fireRadio(this);' value=\""'"" + _cellvalue + ""'\""''/>"";
                    }
                };

                function gridReset() {
                    $(""#longTablesGrid"").jqGrid('setGridParam', { url: '");

            
            #line 279 "..\..\Views\Home\Index.cshtml"
                                                 // gridReset returns to page 1 and clears the search
                                                 // flag, field, string, operator and filters in
                                                 // postData. It also blanks every "gs_" filter box,
                                                 // so the next load is unfiltered.
                                                 Write(Url.Action("PopulateLookup", "Home"));

            
            #line default
            #line hidden
WriteLiteral(@"', page: 1, _search: ""false"" });
                    var postData = $(""#longTablesGrid"").jqGrid('getGridParam', 'postData');
                    postData._search = false;
                    postData.searchField = """";
                    postData.searchString = """";
                    postData.tablecashname = $(""#TableName"").val();
                    postData.searchOper = """";
                    postData.filters = """";
                    $(""#longTablesGrid"").trigger(""reloadGrid"");
                    $('input[id*=""gs_""]').val("""");
                    $(""#"" + inputFocusId).focus();
                }

                function gridRefresh() {
                    $(""#longTablesGrid"").jqGrid('setGridParam', { url: '");

            
            #line 292 "..\..\Views\Home\Index.cshtml"
                                                 // gridRefresh keeps the current filters and sets
                                                 // _search to true, adding p=refresh to the URL.
                                                 Write(Url.Action("PopulateLookup", "Home", new { p = "refresh" }));

            
            #line default
            #line hidden
WriteLiteral(@"', page: 1, _search: ""true"" });
                    var postData = $(""#longTablesGrid"").jqGrid('getGridParam', 'postData');
                    postData.tablecashname = $(""#TableName"").val();
                    $(""#longTablesGrid"").trigger(""reloadGrid"");
                    $(""#"" + inputFocusId).focus();
                }

                function gridReload() {
                    $(""#longTablesGrid"").jqGrid('setGridParam', { url: '");

            
            #line 299 "..\..\Views\Home\Index.cshtml"
                                                 // gridReload requests p=selection from page 1. It
                                                 // sets showSelectionFired after triggering the
                                                 // reload, and the formatter reads the flag when it
                                                 // draws rows.
                                                 Write(Url.Action("PopulateLookup", "Home", new { p = "selection" }));

            
            #line default
            #line hidden
WriteLiteral(@"', page: 1, _search: ""true"" });
                    var postData = $(""#longTablesGrid"").jqGrid('getGridParam', 'postData');
                    postData.tablecashname = $(""#TableName"").val();
                    $(""#longTablesGrid"").trigger(""reloadGrid"");
                    $(""#"" + inputFocusId).focus();
                    showSelectionFired = true;
                }
            </script>
");

            
            #line 310 "..\..\Views\Home\Index.cshtml"
              // The grid URL carries SessionCashName as a route value, and the request context is
              // passed along with it. The grid markup lands inside the form, after the script that
              // references it.
              Write(Html.RenderJqGrid(Url.Action("PopulateLookup", "Home", new { SessionCashName = Model.SessionCashName }), Context));

            
            #line default
            #line hidden
            
            #line 310 "..\..\Views\Home\Index.cshtml"
                                                                                                                         
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

        }
    }
}

#pragma warning restore 1591
