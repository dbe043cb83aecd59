#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using TelvoTia;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    #line 2 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
    using A4Survey.Areas.Panel.Models;

    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"

    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
    using A4Survey.Helpers;

    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"

    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"

    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"

    #line default
    #line hidden
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Panel/Views/Panelists/Index.cshtml")]
    public class _Page_Areas_Panel_Views_Panelists_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Panel.Models.PanelistsModel>
    {
#line hidden

public _Page_Areas_Panel_Views_Panelists_Index_cshtml()
        {
        }

		protected global_asax ApplicationInstance {
			get {
				return ((global_asax)(Context.ApplicationInstance));
			}
		}
		public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 14 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
 
    DefineSection("scripts", () =>
        {

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 17 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
Write(Scripts.Render(@"~/bundles/panel/panelists"));

#line default
#line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var isSampleEditor = false;\r\n\r\n        var localizableTexts = {\r\n          " +
"  \"Yes\": \"");

            
            #line 28 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Resources.Labels.Yes);

#line default
#line hidden
WriteLiteral("\",\r\n            \"No\": \"");

            
            #line 29 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
      Write(Resources.Labels.No);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Yes\": \"");

            
            #line 30 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.Labels.NotSpecified);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Male\": \"");

            
            #line 31 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
     Write(Resources.Labels.Male);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Female\": \"");

            
            #line 32 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.Labels.Female);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Name\": \"");

            
            #line 33 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
      Write(Resources.Labels.Name);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Save\": \"");

            
            #line 34 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
      Write(Resources.Labels.Save);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Cancel\": \"");

            
            #line 35 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.Labels.Cancel);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Collapse\": \"");

            
            #line 36 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
          Write(Resources.Labels.Collapse);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Expand\": \"");

            
            #line 37 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.Labels.Expand);

#line default
#line hidden
WriteLiteral(" \",\r\n            \"Variable\": \"");

            
            #line 38 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
          Write(Resources.Labels.Variable);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Value\": \"");

            
            #line 39 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Resources.Labels.Value);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Date\": \"");

            
            #line 40 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Resources.Labels.Date);

#line default
#line hidden
WriteLiteral("\",\r\n            \"NumberOfDays\": \"");

            
            #line 41 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           Write(Resources.Labels.NumberofDays);

#line default
#line hidden
WriteLiteral("\"\r\n        }\r\n\r\n        var panelistsLocalizableTexts = {\r\n            \"Anonymi" +
"ze\": \"");

            
            #line 45 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
          Write(Resources.Labels.Anonymize);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Anonymized\": \"");

            
            #line 46 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
             Write(Resources.Labels.Anonymized);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Title\": \"");

            
            #line 47 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
      Write(Resources.Titles.AnonymizeAllPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 48 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Html.Raw(Resources.BlockTexts.AnonymizeAllPanelists));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\":\"");

            
            #line 49 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Html.Raw(Resources.Labels.AnonymizeAllPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CancelButton\": \"");

            
            #line 50 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.Labels.Close);

#line default
#line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 51 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Html.Raw(Resources.InlineTexts.AnonymizeAllPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n            \"History\": \"");

            
            #line 52 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Resources.Labels.History);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Points\": \"");

            
            #line 53 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Resources.Labels.Points);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Edit\": \"");

            
            #line 54 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Html.Raw(Resources.Labels.Edit));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 55 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Html.Raw(Resources.Labels.Delete));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Surveys\": \"");

            
            #line 56 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
          Write(Html.Raw(Resources.Labels.Surveys));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ApplyFilterError\": \"");

            
            #line 57 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
             Write(Resources.ErrorMessages.ApplyFilterError);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Email\": \"");

            
            #line 58 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.Labels.Email);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Phone\": \"");

            
            #line 59 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.Labels.Phone);

#line default
#line hidden
WriteLiteral("\",\r\n            \"FirstName\": \"");

            
            #line 60 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           Write(Html.Raw(Resources.Labels.FirstName));

#line default
#line hidden
WriteLiteral("\",\r\n            \"LastName\": \"");

            
            #line 61 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
          Write(Resources.Labels.LastName);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Groups\": \"");

            
            #line 62 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Resources.Labels.Groups);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Deactivate\": \"");

            
            #line 63 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           Write(Resources.Labels.Deactivate);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Activate\": \"");

            
            #line 64 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Resources.Labels.Activate);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Status\": \"");

            
            #line 65 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.Labels.Status);

#line default
#line hidden
WriteLiteral("\",\r\n            \"UserName\": \"");

            
            #line 66 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
          Write(Resources.Labels.UserName);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Groups\": \"");

            
            #line 67 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Resources.Labels.Groups);

#line default
#line hidden
WriteLiteral("\",\r\n            \"SearchPanelists\": \"");

            
            #line 68 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
               Write(Html.Raw(Resources.Labels.SearchPanelists));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CreatedOn\": \"");

            
            #line 69 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
             Write(Html.Raw(Resources.Labels.CreatedOn));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmedOn\": \"");

            
            #line 70 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
              Write(Html.Raw(Resources.Labels.ConfirmedOn));

#line default
#line hidden
WriteLiteral("\",\r\n            \"FilteredActionText\": \"");

            
            #line 71 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
               Write(Resources.Labels.Filtered);

#line default
#line hidden
WriteLiteral("\",\r\n            \"SelectedActionText\": \"");

            
            #line 72 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
               Write(Resources.Labels.Selected);

#line default
#line hidden
WriteLiteral("\",\r\n            \"SendConfirmationLink\": \"");

            
            #line 73 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
                Write(Resources.Labels.SendConfirmationLink);

#line default
#line hidden
WriteLiteral("\",\r\n            \"PointTransactions\": \"");

            
            #line 74 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
             Write(Resources.Labels.PointTransactions);

#line default
#line hidden
WriteLiteral("\",\r\n            \"DateOfBirth\": \"");

            
            #line 75 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
          Write(Resources.Labels.DateOfBirth);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Language\": \"");

            
            #line 76 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
          Write(Resources.Labels.Language);

#line default
#line hidden
WriteLiteral("\",\r\n            \"TimeZone\": \"");

            
            #line 77 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
          Write(Resources.Labels.TimeZone);

#line default
#line hidden
WriteLiteral("\",\r\n            \"AddAttributes\": \"");

            
            #line 78 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
             Write(Resources.Labels.AddAttributes);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Gender\": \"");

            
            #line 79 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Resources.Labels.Gender);

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n        var enablePanelistTraceability = ");

            
            #line 81 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
                                    Write(Json.Encode(Model.EnablePanelistTraceability));

#line default
#line hidden
WriteLiteral(";\r\n        var confirmDeletePanelistsResources = {\r\n            \"Title\": \"" +
"");

            
            #line 83 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
      Write(Resources.Titles.DeleteAllPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 84 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.BlockTexts.DeleteAllPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\":\"");

            
            #line 85 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Html.Raw(Resources.Labels.DeleteAllPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 86 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Html.Raw(Resources.InlineTexts.DeleteAllPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeactivatePanelistsResources = {\r\n     " +
"       \"Title\": \"");

            
            #line 90 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
      Write(Resources.Titles.DeactivateAllPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 91 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.BlockTexts.DeactivateAllPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 92 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Html.Raw(Resources.Labels.DeactivateAllPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 93 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Html.Raw(Resources.InlineTexts.DeactivateAllPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmActivatePanelistsResources = {\r\n       " +
"     \"Title\": \"");

            
            #line 97 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
      Write(Resources.Titles.ActivateAllPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 98 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.BlockTexts.ActivateAllPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 99 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Html.Raw(Resources.Labels.ActivateAllPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 100 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Html.Raw(Resources.InlineTexts.ActivateAllPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteFilterResources = {\r\n            " +
"\"Title\": \"");

            
            #line 104 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
          Write(Resources.Titles.DeleteItems);

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 105 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.BlockTexts.DeleteFilter);

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 106 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
         Write(Resources.Labels.Delete);

#line default
#line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 107 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Html.Raw(Resources.InlineTexts.DeleteItemsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteSelectedPanelistsResources = {\r\n\t    " +
"    \"Title\": \"");

            
            #line 111 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Resources.Titles.DeleteSelectedPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"Message\": \"");

            
            #line 112 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
            Write(Resources.BlockTexts.DeleteSelectedPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"ConfirmButton\":\"");

            
            #line 113 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
             Write(Html.Raw(Resources.Labels.DeleteSelectedPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"CheckBoxText\": \"");

            
            #line 114 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           Write(Html.Raw(Resources.InlineTexts.DeleteSelectedPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeactivateSelectedPanelistsResources = {\r\n" +
"\t        \"Title\": \"");

            
            #line 118 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Resources.Titles.DeactivateSelectedPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"Message\": \"");

            
            #line 119 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
            Write(Resources.BlockTexts.DeactivateSelectedPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"ConfirmButton\": \"");

            
            #line 120 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
               Write(Html.Raw(Resources.Labels.DeactivateSelectedPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"CheckBoxText\": \"");

            
            #line 121 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           Write(Html.Raw(Resources.InlineTexts.DeactivateSelectedPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmActivateSelectedPanelistsResources = {" +
"\r\n\t        \"Title\": \"");

            
            #line 125 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Resources.Titles.ActivateSelectedPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"Message\": \"");

            
            #line 126 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
            Write(Resources.BlockTexts.ActivateSelectedPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"ConfirmButton\": \"");

            
            #line 127 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
              Write(Html.Raw(Resources.Labels.ActivateSelectedPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"CheckBoxText\": \"");

            
            #line 128 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           Write(Html.Raw(Resources.InlineTexts.ActivateSelectedPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmAnonymizeSelectedPanelistsResources = {\r\n" +
"\t        \"Title\": \"");

            
            #line 132 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Resources.Titles.AnonymizeSelectedPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"Message\": \"");

            
            #line 133 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
            Write(Html.Raw(Resources.BlockTexts.AnonymizeSelectedPanelists));

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"ConfirmButton\": \"");

            
            #line 134 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
               Write(Html.Raw(Resources.Labels.AnonymizeSelectedPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"CheckBoxText\": \"");

            
            #line 135 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           Write(Html.Raw(Resources.InlineTexts.AnonymizeSelectedPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteFilteredPanelistsResources = {\r\n\t " +
"       \"Title\": \"");

            
            #line 139 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Resources.Titles.DeleteFilteredPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"Message\": \"");

            
            #line 140 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
            Write(Resources.BlockTexts.DeleteFilteredPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"ConfirmButton\":\"");

            
            #line 141 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
             Write(Html.Raw(Resources.Labels.DeleteFilteredPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"CheckBoxText\": \"");

            
            #line 142 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           Write(Html.Raw(Resources.InlineTexts.DeleteFilteredPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeactivateFilteredPanelistsResources = " +
"{\r\n\t        \"Title\": \"");

            
            #line 146 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Resources.Titles.DeactivateFilteredPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"Message\": \"");

            
            #line 147 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
            Write(Resources.BlockTexts.DeactivateFilteredPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"ConfirmButton\": \"");

            
            #line 148 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
               Write(Html.Raw(Resources.Labels.DeactivateFilteredPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"CheckBoxText\": \"");

            
            #line 149 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           Write(Html.Raw(Resources.InlineTexts.DeactivateFilteredPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmActivateFilteredPanelistsResources = {\r" +
"\n\t        \"Title\": \"");

            
            #line 153 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Resources.Titles.ActivateFilteredPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"Message\": \"");

            
            #line 154 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
            Write(Resources.BlockTexts.ActivateFilteredPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"ConfirmButton\": \"");

            
            #line 155 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
              Write(Html.Raw(Resources.Labels.ActivateFilteredPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"CheckBoxText\": \"");

            
            #line 156 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           Write(Html.Raw(Resources.InlineTexts.ActivateFilteredPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmAnonymizeFilteredPanelistsResources = {" +
"\r\n\t        \"Title\": \"");

            
            #line 160 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Resources.Titles.AnonymizeFilteredPanelists);

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"Message\": \"");

            
            #line 161 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
            Write(Html.Raw(Resources.BlockTexts.AnonymizeFilteredPanelists));

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"ConfirmButton\": \"");

            
            #line 162 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
               Write(Html.Raw(Resources.Labels.AnonymizeFilteredPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\",\r\n\t        \"CheckBoxText\": \"");

            
            #line 163 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           Write(Html.Raw(Resources.InlineTexts.AnonymizeFilteredPanelistsConfirmation));

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var filterLocalizableTexts = {\r\n            \"SaveFi" +
"lterTitle\": \"");

            
            #line 167 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
                     Write(Resources.Titles.SaveFilter);

#line default
#line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var panelistErrorMessages = {\r\n            \"Activit" +
"yOptionError\": \'");

            
            #line 171 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
                               Write(Resources.ErrorMessages.ActionError);

#line default
#line hidden
WriteLiteral("\',\r\n            \"FieldIsRequiredError\": \'");

            
            #line 172 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
                                 Write(Resources.ErrorMessages.RequiredField);

#line default
#line hidden
WriteLiteral("\'\r\n        };\r\n\r\n");

WriteLiteral("        ");

            
            #line 176 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
   Write(SecurityHelper.WriteSecurityJS(Model.CanModify, Model.CanDelete));

#line default
#line hidden
WriteLiteral("\r\n\r\n        var filteredActionDropdown = `<div id=\"filteredActionDropdown\" clas" +
"s=\"filteredActionDropdown\"> ");

            
            #line 179 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
            Write(Html.RenderButtonDropDownWithIcon(new List<ButtonDropDownOptionModel>()
                 {
                   new ButtonDropDownOptionModel(Resources.Labels.Delete,Model.CanDelete, new { @class = "v-toolBarButtonForFilteredRecords", data_action = "delete"}),
                   new ButtonDropDownOptionModel(Resources.Labels.Anonymize,Model.CanModify && Model.CanReadPII, new { @class = "v-toolBarButtonForFilteredRecords", data_action = "anonymize"}),
                   new ButtonDropDownOptionModel(Resources.Labels.Activate,Model.CanModify,new { @class = "v-toolBarButtonForFilteredRecords", data_action = "activate"} ),
                   new ButtonDropDownOptionModel(Resources.Labels.Deactivate,Model.CanModify,new { @class = "v-toolBarButtonForFilteredRecords", data_action = "deactivate"} ),
                   new ButtonDropDownOptionModel(Resources.Labels.Export,Model.CanModify && Model.CanViewExportPanelist, new { @class = "v-toolBarButtonForFilteredRecords", data_action = "export"}),
                   new ButtonDropDownOptionModel(Resources.Labels.SendConfirmationLink,Model.CanModify, new { @class = "v-toolBarButtonForFilteredRecords", data_action = "sendConfirmationLink" }),
                   new ButtonDropDownOptionModel(Resources.Labels.PointTransactions,true, new { @class = "v-toolBarButtonForFilteredRecords", data_action = "pointtransactions" })
                 },
                Resources.Labels.Filtered, "button-group-actions",icon:"filter"));

#line default
#line hidden
WriteLiteral(" </div>`;\r\n\r\n        var selectedActionDropdown = `<div id=\"selectedActionDropdo" +
"wn\" class=\"filteredActionDropdown\"> ");

            
            #line 194 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
            Write(Html.RenderButtonDropDownWithIcon(new List<ButtonDropDownOptionModel>()
                 {
                   new ButtonDropDownOptionModel(Resources.Labels.Delete,Model.CanDelete, new { @class = "v-toolBarButtonForSelectedRecords", data_action = "delete"}),
                   new ButtonDropDownOptionModel(Resources.Labels.Anonymize,Model.CanModify && Model.CanReadPII, new { @class = "v-toolBarButtonForSelectedRecords", data_action = "anonymize"}),
                   new ButtonDropDownOptionModel(Resources.Labels.Activate,Model.CanModify, new { @class = "v-toolBarButtonForSelectedRecords", data_action = "activate"}),
                   new ButtonDropDownOptionModel(Resources.Labels.Deactivate,Model.CanModify, new { @class = "v-toolBarButtonForSelectedRecords", data_action = "deactivate"}),
                   new ButtonDropDownOptionModel(Resources.Labels.Export,Model.CanModify && Model.CanViewExportPanelist,new { @class = "v-toolBarButtonForSelectedRecords", data_action = "export"}),
                   new ButtonDropDownOptionModel(Resources.Labels.SendConfirmationLink,Model.CanModify, new { @class = "v-toolBarButtonForSelectedRecords", data_action = "sendConfirmationLink" }),
                   new ButtonDropDownOptionModel(Resources.Labels.PointTransactions,true, new { @class = "v-toolBarButtonForSelectedRecords", data_action = "pointtransactions" })
                 },
                Resources.Labels.Selected,"button-group-actions",icon:"select"));

#line default
#line hidden
WriteLiteral(" </div>`;\r\n\r\n</script>\r\n");

                
            
            #line 209 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
           
        }
    );

#line default
#line hidden
WriteLiteral("\r\n");

            
            #line 211 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
Write(Html.HiddenFor(m => m.CanReadPII));

#line default
#line hidden
WriteLiteral("\r\n\r\n");

            
            #line 214 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
 if (Model.PanelName != null)
{

#line default
#line hidden
WriteLiteral("    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 216 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
   Write(Html.Partial("_MainHeader"));

#line default
#line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 219 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
       Write(Html.RenderButtonDropDownWithIcon(
           new List<ButtonDropDownOptionModel>(){
               new ButtonDropDownOptionModel(Resources.Labels.ImportPanelists,Model.CanModify, new { @class = "h-importPanelists" }),
               new ButtonDropDownOptionModel(Resources.Labels.Delete,Model.CanDelete, new { @class = "v-toolBarButtonForApplyOnAllRecords", data_action = "delete"}),
               new ButtonDropDownOptionModel(Resources.Labels.Anonymize,Model.CanModify && Model.CanReadPII, new { @class = "v-toolBarButtonForApplyOnAllRecords", data_action = "anonymize" }),
               new ButtonDropDownOptionModel(Resources.Labels.Activate,Model.CanModify, new { @class = "v-toolBarButtonForApplyOnAllRecords", data_action = "activate" }),
               new ButtonDropDownOptionModel(Resources.Labels.Deactivate,Model.CanModify, new { @class = "v-toolBarButtonForApplyOnAllRecords", data_action = "deactivate" }),
               new ButtonDropDownOptionModel(Resources.Labels.Export,Model.CanModify && Model.CanViewExportPanelist, new { @class = "h-exportPanelist button-export" }),
               new ButtonDropDownOptionModel(Resources.Labels.PointTransactions,true, new { @class = "h-viewPanelPoints" }),
               new ButtonDropDownOptionModel(true,Model.CanModify)
           },
           Resources.Labels.All,
           "button-group-actions",icon:"users"));

#line default
#line hidden
WriteLiteral("\r\n\r\n");

            
            #line 231 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
             if (Model.CanModify)
            {

#line default
#line hidden
WriteLiteral("                <div");

WriteLiteral(" id=\"AddPanelist\"");

WriteLiteral(" class=\"button important h-addPanelist button-new\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"itemLabel\"");

WriteLiteral(">");

            
            #line 233 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
                                                                                                                            Write(Resources.Labels.New);

#line default
#line hidden
WriteLiteral("</span>\r\n                </div>\r\n");

            
            #line 235 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
            }

#line default
#line hidden
WriteLiteral("        </div>\r\n    </div>\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteAttribute("class", Tuple.Create(" class=\"", 13685), Tuple.Create("\"", 13797)
, Tuple.Create(Tuple.Create("", 13693), Tuple.Create("panelistFilter", 13693), true)
, Tuple.Create(Tuple.Create(" ", 13707), Tuple.Create("v-panelistFilter", 13708), true)
, Tuple.Create(Tuple.Create(" ", 13724), Tuple.Create("panelistfilter-left-section", 13725), true)
, Tuple.Create(Tuple.Create(" ", 13752), Tuple.Create<System.Object, System.Int32>(Model.FilterIsMaximized?"":"hideItem", 13753), false)
);

WriteLiteral(">");

            
            #line 238 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
                                                                                                                                                                      Write(Html.Action("panelistFilter"));

#line default
#line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"panelistsTable panelistfilter-right-section\"");

WriteLiteral("></div>\r\n        <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"HasCustomExport\"");

WriteAttribute("value", Tuple.Create(" value=\"", 13962), Tuple.Create("\"", 14003)
, Tuple.Create(Tuple.Create("", 13970), Tuple.Create<System.Object, System.Int32>(Model.HasCustomExport.ToString(), 13970), false)
);

WriteLiteral(" />\r\n    </div>\r\n");

            
            #line 241 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
}
else
{

#line default
#line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"emptyPage\"");

WriteLiteral(">\r\n        <div>");

            
            #line 245 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
        Write(Resources.ErrorMessages.NoPanel);

#line default
#line hidden
WriteLiteral("</div>\r\n        <div>\r\n            <a");

WriteLiteral(" class=\"button primary activate\"");

WriteAttribute("href", Tuple.Create(" href=\"", 14176), Tuple.Create("\"", 14239)
            
            #line 247 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
, Tuple.Create(Tuple.Create("", 14183), Tuple.Create<System.Object, System.Int32>(Url.Action("Index", "Panel", new { tab="Settings"}), 14183), false)
);

WriteLiteral(">");

            
            #line 247 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
                                                                                                                  Write(Resources.Labels.CreatePanel);

#line default
#line hidden
WriteLiteral("</a>\r\n        </div>\r\n    </div>\r\n");

            
            #line 249 "..\..\Areas\Panel\Views\Panelists\Index.cshtml"
}

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
