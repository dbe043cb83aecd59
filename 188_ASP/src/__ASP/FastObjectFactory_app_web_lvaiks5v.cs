/*
 * Seven parameterless static methods, each building one Razor view page class with new and
 * returning it typed as object, so every call yields a separate page instance with no shared state
 * between calls.
 */
#pragma warning disable 1591

namespace __ASP
{
    internal class FastObjectFactory_app_web_lvaiks5v
    {
        /// <summary>
        /// The private constructor blocks instances; only the static methods are meant to be used.
        /// </summary>
        private FastObjectFactory_app_web_lvaiks5v()
        {
        }

        private static object Create_ASP__Page_Views_Shared_LibraryBrowser__StructureOptionsPanel_cshtml()
        {
            return new ASP._Page_Views_Shared_LibraryBrowser__StructureOptionsPanel_cshtml();
        }

        private static object Create_ASP__Page_Views_Shared_LibraryBrowser__QuestionsPanel_cshtml()
        {
            return new ASP._Page_Views_Shared_LibraryBrowser__QuestionsPanel_cshtml();
        }

        private static object Create_ASP__Page_Views_Shared_LibraryBrowser__BlocksPanel_cshtml()
        {
            return new ASP._Page_Views_Shared_LibraryBrowser__BlocksPanel_cshtml();
        }

        private static object Create_ASP__Page_Views_Shared_LibraryBrowser__PublicLibraryPanel_cshtml()
        {
            return new ASP._Page_Views_Shared_LibraryBrowser__PublicLibraryPanel_cshtml();
        }

        private static object Create_ASP__Page_Views_Shared_LibraryBrowser__AdvancedSearch_cshtml()
        {
            return new ASP._Page_Views_Shared_LibraryBrowser__AdvancedSearch_cshtml();
        }

        private static object Create_ASP__Page_Views_Shared_LibraryBrowser__MyLibraryPanel_cshtml()
        {
            // The returned page lists categories only when its Model is non-null, and otherwise
            // renders just the header, search box and empty list.
            return new ASP._Page_Views_Shared_LibraryBrowser__MyLibraryPanel_cshtml();
        }

        private static object Create_ASP__Page_Views_Shared_LibraryBrowser__QuestionnairesPanel_cshtml()
        {
            // This page's Execute reads Model.Questionnaires directly, so it expects a non-null
            // Model.
            return new ASP._Page_Views_Shared_LibraryBrowser__QuestionnairesPanel_cshtml();
        }
    }
}
#pragma warning restore 1591
