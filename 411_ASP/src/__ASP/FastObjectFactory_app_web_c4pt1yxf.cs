/*
 * Holds one parameterless static creator per theme-editor control view page. Each creator builds a
 * fresh page instance and hands it back typed as object. The creators share no state and none
 * depends on another, so they can run in any order. Every call yields a new instance, so two calls
 * never return the same page object.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_c4pt1yxf {
        
        /// <summary>
        /// Private, so nothing outside the class can build one; the type serves only as a holder
        /// for its static creators.
        /// </summary>
        private FastObjectFactory_app_web_c4pt1yxf() {
        }
        
        /// <summary>
        /// Every Create_ method follows this same pattern: it calls the page's public parameterless
        /// constructor and returns the result as object. A caller must cast back to the concrete
        /// page or a base type such as WebViewPage before calling Execute.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ElementDisplayLocationControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ElementDisplayLocationControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderStyleControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderStyleControl_cshtml();
        }
        
        /// <summary>
        /// The page built here writes a select with top, middle and bottom options and marks as
        /// selected the one whose value equals Model.Value. A value outside those three leaves no
        /// option marked.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__VerticalAlignControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__VerticalAlignControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderSpecificControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderSpecificControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ButtonDisplayControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ButtonDisplayControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__DimensionControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__DimensionControl_cshtml();
        }
        
        /// <summary>
        /// The padding page renders this width page four times, once per side. It passes a
        /// WidthControlModel with padding-top, padding-right, padding-bottom or padding-left and a
        /// px unit.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__WidthControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__WidthControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ButtonControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ButtonControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ButtonDisplayPositionControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ButtonDisplayPositionControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderWidthControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderWidthControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ColorPickerControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ColorPickerControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BackgroundImageControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BackgroundImageControl_cshtml();
        }
        
        /// <summary>
        /// The padding page returned here is typed to PaddingControlModel. Its Execute reads the
        /// header and width display values, the four side widths and PaddingAll from Model, so a
        /// null model raises NullReferenceException at the first Model access.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__PaddingControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__PaddingControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__MarginControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__MarginControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__FontControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__FontControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__PageHeaderFooterControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__PageHeaderFooterControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__HeightWidthControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__HeightWidthControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__FloatPositionControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__FloatPositionControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderControl_cshtml() {
            return new ASP._Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderControl_cshtml();
        }
    }
}
