/*
 * Before each view in the SystemNotification area renders, Execute gives it a layout file kept in
 * the Settings area.
 */
namespace ASP {
    /// <summary>
    ///_Page_Areas_SystemNotification_Views__ViewStart_cshtml 的 ViewStartPage 基類別
    ///</summary>
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // A plain cast, so an application object of another type throws
                // InvalidCastException.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        ///執行已編譯之檢視的抽象方法。
        ///</summary>
        public override void Execute() {
            
            #line 1 "..\..\Areas\SystemNotification\Views\_ViewStart.cshtml"
  
    // The "~" makes the path start at the application root.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
