#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 1 "..\..\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\_ViewStart.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\_ViewStart.cshtml"
    using Resources;
    
    #line default
    #line hidden
    #line 2 "..\..\Views\Shared\_SharedResources.cshtml"
    using System.Globalization;

#line default
#line hidden
#line 2 "..\..\Views\Shared\_SharedResources.cshtml"
    using A4Survey.Helpers;

#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_SharedResources.cshtml")]
    public class _Page_Views_Shared__SharedResources_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(base.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {


WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var dataTableResources = {\r\n        \"Actions\": \"");

            
            #line 8 "..\..\Views\Shared\_SharedResources.cshtml"
                   Write(Html.Raw(Resources.Labels.Actions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"All\": \"");

            
            #line 9 "..\..\Views\Shared\_SharedResources.cshtml"
             Write(Html.Raw(Resources.Labels.All));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Columns\": \"");

            
            #line 10 "..\..\Views\Shared\_SharedResources.cshtml"
                 Write(Html.Raw(Resources.Labels.Columns));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ContextMenu\": \"");

            
            #line 11 "..\..\Views\Shared\_SharedResources.cshtml"
                    Write(Html.Raw(Resources.Labels.Actions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"EmptyTable\": \"");

            
            #line 12 "..\..\Views\Shared\_SharedResources.cshtml"
                   Write(Html.Raw(Resources.InlineTexts.DataTableEmptyTable));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Info\": \"");

            
            #line 13 "..\..\Views\Shared\_SharedResources.cshtml"
             Write(Html.Raw(Resources.InlineTexts.DataTableInfo));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"InfoEmpty\": \"");

            
            #line 14 "..\..\Views\Shared\_SharedResources.cshtml"
                  Write(Html.Raw(Resources.InlineTexts.DataTableInfoEmpty));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"InfoFiltered\": \"");

            
            #line 15 "..\..\Views\Shared\_SharedResources.cshtml"
                     Write(Html.Raw(Resources.InlineTexts.DataTableInfoFiltered));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"LengthMenu\": \"");

            
            #line 16 "..\..\Views\Shared\_SharedResources.cshtml"
                   Write(Html.Raw(Resources.InlineTexts.DataTableLengthMenu));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"LoadingRecords\": \"");

            
            #line 17 "..\..\Views\Shared\_SharedResources.cshtml"
                       Write(Html.Raw(Resources.Labels.Loading));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NotSelected\": \"");

            
            #line 18 "..\..\Views\Shared\_SharedResources.cshtml"
                    Write(Html.Raw(Resources.Labels.NotSelected));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Processing\": \"");

            
            #line 19 "..\..\Views\Shared\_SharedResources.cshtml"
                    Write(Html.Raw(Resources.Labels.Processing));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Refresh\": \"");

            
            #line 20 "..\..\Views\Shared\_SharedResources.cshtml"
                 Write(Html.Raw(Resources.Labels.Refresh));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Selected\": \"");

            
            #line 21 "..\..\Views\Shared\_SharedResources.cshtml"
                  Write(Html.Raw(Resources.Labels.Selected));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SelectRow\": \"");

            
            #line 22 "..\..\Views\Shared\_SharedResources.cshtml"
                   Write(Html.Raw(Resources.Labels.SelectRow));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SelectAllRows\": \"");

            
            #line 23 "..\..\Views\Shared\_SharedResources.cshtml"
                      Write(Html.Raw(Resources.Labels.SelectAllRows));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SelectedItem\": \"");

            
            #line 24 "..\..\Views\Shared\_SharedResources.cshtml"
                      Write(Html.Raw(Resources.Labels.SelectedItem));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SelectedItems\": \"");

            
            #line 25 "..\..\Views\Shared\_SharedResources.cshtml"
                       Write(Html.Raw(Resources.Labels.SelectedItems));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SelectedItemLimit\": \"");

            
            #line 26 "..\..\Views\Shared\_SharedResources.cshtml"
                       Write(Html.Raw(Resources.Labels.SelectedItemLimit));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SelectedItemsLimit\": \"");

            
            #line 27 "..\..\Views\Shared\_SharedResources.cshtml"
                        Write(Html.Raw(Resources.Labels.SelectedItemsLimit));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ZeroRecords\": \"");

            
            #line 28 "..\..\Views\Shared\_SharedResources.cshtml"
                    Write(Html.Raw(Resources.InlineTexts.DataTableZeroRecords));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"UnexpectedError\": \"");

            
            #line 29 "..\..\Views\Shared\_SharedResources.cshtml"
                         Write(Html.Raw(Resources.ErrorMessages.UnexpectedError));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ToggleAdvancedFilter\": \"");

            
            #line 30 "..\..\Views\Shared\_SharedResources.cshtml"
                             Write(Html.Raw(Resources.Labels.ToggleAdvancedFilter));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ApplyFilter\": \"");

            
            #line 31 "..\..\Views\Shared\_SharedResources.cshtml"
                      Write(Html.Raw(Resources.Labels.ApplyFilter));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ClearFilter\": \"");

            
            #line 32 "..\..\Views\Shared\_SharedResources.cshtml"
                     Write(Html.Raw(Resources.Labels.ClearFilter));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ToggleMultiEdit\": \"");

            
            #line 33 "..\..\Views\Shared\_SharedResources.cshtml"
                        Write(Html.Raw(Resources.Labels.ToggleMultiEdit));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"MultiEdit\": \"");

            
            #line 34 "..\..\Views\Shared\_SharedResources.cshtml"
                   Write(Html.Raw(Resources.Labels.EditMultiple));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SaveChanges\": \"");

            
            #line 35 "..\..\Views\Shared\_SharedResources.cshtml"
                     Write(Html.Raw(Resources.Labels.SaveChanges));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DensityConfortable\": \"");

            
            #line 36 "..\..\Views\Shared\_SharedResources.cshtml"
                           Write(Html.Raw(Resources.Labels.Confortable));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DensityCompact\": \"");

            
            #line 37 "..\..\Views\Shared\_SharedResources.cshtml"
                      Write(Html.Raw(Resources.Labels.Compact));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Density\": \"");

            
            #line 38 "..\..\Views\Shared\_SharedResources.cshtml"
                 Write(Html.Raw(Resources.Labels.Density));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"UnsavedChanges\": \"");

            
            #line 39 "..\..\Views\Shared\_SharedResources.cshtml"
                        Write(Html.Raw(Resources.InlineTexts.UnsavedChanges));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var autoCompleteResources = {\r\n        \"RemoveItem\": \"");

            
            #line 43 "..\..\Views\Shared\_SharedResources.cshtml"
                   Write(Html.Raw(Resources.Labels.RemoveItem));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SelectItem\": \"");

            
            #line 44 "..\..\Views\Shared\_SharedResources.cshtml"
                   Write(Html.Raw(Resources.Labels.SelectItem));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SelectedItem\": \"");

            
            #line 45 "..\..\Views\Shared\_SharedResources.cshtml"
                      Write(Html.Raw(Resources.Labels.SelectedItem));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SelectedItems\": \"");

            
            #line 46 "..\..\Views\Shared\_SharedResources.cshtml"
                       Write(Html.Raw(Resources.Labels.SelectedItems));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"LimitedResultsMessage\": \"");

            
            #line 47 "..\..\Views\Shared\_SharedResources.cshtml"
                          Write(Html.Raw(Resources.InlineTexts.AutoCompleteLimitedResults));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var sharedResources = {\r\n        \"AddImage\": \"");

            
            #line 50 "..\..\Views\Shared\_SharedResources.cshtml"
                Write(Resources.Labels.AddImage);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"EditImageButton\": \"");

            
            #line 51 "..\..\Views\Shared\_SharedResources.cshtml"
                        Write(Resources.Labels.EditImageButton);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Save\": \"");

            
            #line 52 "..\..\Views\Shared\_SharedResources.cshtml"
             Write(Html.Raw(Resources.Labels.Save));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DontSave\": \"");

            
            #line 53 "..\..\Views\Shared\_SharedResources.cshtml"
                 Write(Html.Raw(Resources.Labels.DontSave));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Cancel\": \"");

            
            #line 54 "..\..\Views\Shared\_SharedResources.cshtml"
                 Write(Html.Raw(Resources.Labels.Cancel));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Close\": \"");

            
            #line 55 "..\..\Views\Shared\_SharedResources.cshtml"
                 Write(Html.Raw(Resources.Labels.Close));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Confirm\": \"");

            
            #line 56 "..\..\Views\Shared\_SharedResources.cshtml"
                  Write(Html.Raw(Resources.Labels.Confirm));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Delete\": \"");

            
            #line 57 "..\..\Views\Shared\_SharedResources.cshtml"
                 Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DeleteItem\": \"");

            
            #line 58 "..\..\Views\Shared\_SharedResources.cshtml"
                   Write(Html.Raw(Resources.InlineTexts.DeleteItem));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"No\": \"");

            
            #line 59 "..\..\Views\Shared\_SharedResources.cshtml"
             Write(Html.Raw(Resources.Labels.No));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"None\": \"");

            
            #line 60 "..\..\Views\Shared\_SharedResources.cshtml"
               Write(Html.Raw(Resources.Labels.None));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Yes\": \"");

            
            #line 61 "..\..\Views\Shared\_SharedResources.cshtml"
              Write(Html.Raw(Resources.Labels.Yes));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"From\": \"");

            
            #line 62 "..\..\Views\Shared\_SharedResources.cshtml"
              Write(Html.Raw(Resources.Labels.From));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"To\": \"");

            
            #line 63 "..\..\Views\Shared\_SharedResources.cshtml"
            Write(Html.Raw(Resources.Labels.To));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Search\": \"");

            
            #line 64 "..\..\Views\Shared\_SharedResources.cshtml"
                Write(Html.Raw(Resources.Labels.Search));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"UnexpectedError\": \"");

            
            #line 65 "..\..\Views\Shared\_SharedResources.cshtml"
                         Write(Html.Raw(Resources.ErrorMessages.UnexpectedError));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"AccessNotAuthorized\": \"");

            
            #line 66 "..\..\Views\Shared\_SharedResources.cshtml"
                            Write(Html.Raw(Resources.ErrorMessages.AccessNotAuthorized));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ErrorDetails\": \"");

            
            #line 67 "..\..\Views\Shared\_SharedResources.cshtml"
                     Write(Html.Raw(Resources.Titles.ErrorDetails));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ErrorLogicConditionIsRequired\": \"");

            
            #line 68 "..\..\Views\Shared\_SharedResources.cshtml"
                                     Write(Resources.ErrorMessages.LogicConditionIsRequired);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ErrorLogicEmptyVariable\": \"");

            
            #line 69 "..\..\Views\Shared\_SharedResources.cshtml"
                                Write(Resources.ErrorMessages.LogicEmptyVariable);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ErrorLogicRequired\": \"");

            
            #line 70 "..\..\Views\Shared\_SharedResources.cshtml"
                           Write(Resources.ErrorMessages.LogicRequired);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ErrorLogicValue\": \"");

            
            #line 71 "..\..\Views\Shared\_SharedResources.cshtml"
                         Write(Resources.ErrorMessages.LogicValue);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ErrorLogicVariable\": \"");

            
            #line 72 "..\..\Views\Shared\_SharedResources.cshtml"
                           Write(Resources.ErrorMessages.LogicVariable);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ViewErrorDetails\": \"");

            
            #line 73 "..\..\Views\Shared\_SharedResources.cshtml"
                         Write(Html.Raw(Resources.InlineTexts.ViewErrorDetails));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ReportError\": \"");

            
            #line 74 "..\..\Views\Shared\_SharedResources.cshtml"
                     Write(Html.Raw(Resources.InlineTexts.ReportError));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Collapse\": \"");

            
            #line 75 "..\..\Views\Shared\_SharedResources.cshtml"
                 Write(Html.Raw(Resources.Labels.Collapse));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Expand\": \"");

            
            #line 76 "..\..\Views\Shared\_SharedResources.cshtml"
                Write(Html.Raw(Resources.Labels.Expand));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"OR\": \"");

            
            #line 77 "..\..\Views\Shared\_SharedResources.cshtml"
            Write(Html.Raw(Resources.Labels.Or));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CancelImport\":\"");

            
            #line 78 "..\..\Views\Shared\_SharedResources.cshtml"
                    Write(Html.Raw(Resources.Labels.CancelImport));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"WordImportSurveyStructureAlreadyExisting\": \"");

            
            #line 79 "..\..\Views\Shared\_SharedResources.cshtml"
                                                Write(Html.Raw(Resources.Labels.WordImportSurveyStructureAlreadyExisting));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Warning\": \"");

            
            #line 80 "..\..\Views\Shared\_SharedResources.cshtml"
                 Write(Html.Raw(Resources.Labels.Warning));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n    };\r\n\r\n    var richTextEditorResources = {\r\n        \"ImageFromLibrary\": \"");

            
            #line 83 "..\..\Views\Shared\_SharedResources.cshtml"
                        Write(Html.Raw(Resources.Labels.ImageFromLibrary));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"VideoFromLibrary\": \"");

            
            #line 84 "..\..\Views\Shared\_SharedResources.cshtml"
                        Write(Html.Raw(Resources.Labels.VideoFromLibrary));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"InsertVariable\": \"");

            
            #line 85 "..\..\Views\Shared\_SharedResources.cshtml"
                       Write(Html.Raw(Resources.Labels.InsertVariable));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"EmbedQuestion\": \"");

            
            #line 86 "..\..\Views\Shared\_SharedResources.cshtml"
                       Write(Html.Raw(Resources.Labels.EmbedQuestion));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ViewCode\": \"");

            
            #line 87 "..\..\Views\Shared\_SharedResources.cshtml"
                 Write(Html.Raw(Resources.Labels.ViewCode));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"BrowserVideoSupportError\": \"");

            
            #line 88 "..\..\Views\Shared\_SharedResources.cshtml"
                          Write(Html.Raw(Resources.ErrorMessages.BrowserDoesNotSupportVideos));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SearchVariables\": \"");

            
            #line 89 "..\..\Views\Shared\_SharedResources.cshtml"
                       Write(Html.Raw(Resources.Labels.Search));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NoItemsFound\": \"");

            
            #line 90 "..\..\Views\Shared\_SharedResources.cshtml"
                      Write(Html.Raw(Resources.Labels.NoItemsFound));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var dateFormat = \'");

            
            #line 93 "..\..\Views\Shared\_SharedResources.cshtml"
               Write(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToLower().Replace("yy", "y"));

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\r\n    var confirmOverwriteResources = {\r\n        \"Title\": \"");

            
            #line 96 "..\..\Views\Shared\_SharedResources.cshtml"
            Write(Resources.Titles.OverwriteExistingFile);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Message\": \"");

            
            #line 97 "..\..\Views\Shared\_SharedResources.cshtml"
                Write(Resources.InlineTexts.ConfirmOverwriteFile);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ConfirmButton\": \"");

            
            #line 98 "..\..\Views\Shared\_SharedResources.cshtml"
                     Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CancelButton\": \"");

            
            #line 99 "..\..\Views\Shared\_SharedResources.cshtml"
                     Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CheckBoxText\": \"");

            
            #line 100 "..\..\Views\Shared\_SharedResources.cshtml"
                     Write(Resources.InlineTexts.OverwriteFile);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var confirmDeleteResources = {\r\n        \"Title\": \"");

            
            #line 104 "..\..\Views\Shared\_SharedResources.cshtml"
            Write(Resources.Titles.DeleteTitle);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Titles\": \"");

            
            #line 105 "..\..\Views\Shared\_SharedResources.cshtml"
            Write(Resources.Titles.DeleteTitles);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"MessageGeneric\": \"");

            
            #line 106 "..\..\Views\Shared\_SharedResources.cshtml"
                      Write(Html.Raw(Resources.InlineTexts.ConfirmDeleteMessageGeneric));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"MessageDynamic\": \"");

            
            #line 107 "..\..\Views\Shared\_SharedResources.cshtml"
                      Write(Html.Raw(Resources.InlineTexts.ConfirmDeleteMessageDynamic));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ConfirmButton\": \"");

            
            #line 108 "..\..\Views\Shared\_SharedResources.cshtml"
                     Write(Resources.Labels.Delete);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CancelButton\": \"");

            
            #line 109 "..\..\Views\Shared\_SharedResources.cshtml"
                     Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CheckBoxTextGeneric\": \"");

            
            #line 110 "..\..\Views\Shared\_SharedResources.cshtml"
                         Write(Html.Raw(Resources.InlineTexts.DeleteCheckboxConfirmationGeneric));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CheckBoxTextDynamic\": \"");

            
            #line 111 "..\..\Views\Shared\_SharedResources.cshtml"
                          Write(Html.Raw(Resources.InlineTexts.DeleteCheckboxConfirmationDynamic));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var unsavedChangesResources = {\r\n        \"Title\": \"");

            
            #line 115 "..\..\Views\Shared\_SharedResources.cshtml"
            Write(Resources.Titles.UnsavedChanges);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Message\": \"");

            
            #line 116 "..\..\Views\Shared\_SharedResources.cshtml"
                Write(Resources.InlineTexts.SaveUnsavedChanges);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n    };\r\n\r\n    var iconsCollection = ");

            
            #line 119 "..\..\Views\Shared\_SharedResources.cshtml"
                         Write(IconsHelpers.RenderIconsCollection(Html));

            
            #line default
            #line hidden
WriteLiteral(";\r\n</script>");

        }
    }
}
#pragma warning restore 1591
