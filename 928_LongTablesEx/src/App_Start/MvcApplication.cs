/*
 * Lets the MVC application run views and pages that are compiled into its own assembly instead of
 * files on disk. Application_Start installs CompiledViewEngine as the only view engine and as the
 * virtual path factory, then registers filters and the default route. The engine maps a view path
 * to a compiled WebViewPage class found by reflection and creates a fresh instance for each
 * render. CompiledPageFactory does the same for WebForms handlers. The ASP namespace holds the
 * classes those paths resolve to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.WebPages;

namespace LongTablesEx
{
    /// <summary>The application's start: filters, the default route and its compiled views.</summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            var views = new CompiledViewEngine();
            // With the built-in engines removed, view lookup goes only through the compiled
            // classes.
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(views);
            // Layouts and partials that a page asks for by path are also created through the
            // engine.
            VirtualPathFactoryManager.RegisterVirtualPathFactory(views);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.IgnoreRoute("{resource}.aspx/{*pathInfo}");
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }

    /// <summary>
    /// Serves the views from their compiled classes: "~/Views/Home/Index.cshtml" is the class
    /// "_Page_Views_Home_Index_cshtml" of this assembly.
    /// </summary>
    public class CompiledViewEngine : VirtualPathProviderViewEngine, IVirtualPathFactory
    {
        /// <summary>
        /// Keyed by class name, ignoring case; two such types with the same name make ToDictionary
        /// throw when the engine is built.
        /// </summary>
        private readonly Dictionary<string, Type> pages = typeof(CompiledViewEngine).Assembly.GetTypes()
            .Where(t => typeof(WebViewPage).IsAssignableFrom(t) && !t.IsAbstract)
            .ToDictionary(t => t.Name, StringComparer.OrdinalIgnoreCase);

        public CompiledViewEngine()
        {
            ViewLocationFormats = new[] { "~/Views/{1}/{0}.cshtml", "~/Views/Shared/{0}.cshtml" };
            // Master and partial views are searched in the same two folders as views.
            MasterLocationFormats = PartialViewLocationFormats = ViewLocationFormats;
            FileExtensions = new[] { "cshtml" };
        }

        private Type Find(string virtualPath)
        {
            Type type;
            // "~/Views/Shared/_Layout.cshtml" trims to "Views/Shared/_Layout.cshtml", becomes
            // "Views_Shared__Layout_cshtml", and is looked up as
            // "_Page_Views_Shared__Layout_cshtml".
            return pages.TryGetValue("_Page_" + virtualPath.TrimStart('~', '/').Replace('/', '_').Replace('.', '_'), out type) ? type : null;
        }

        public bool Exists(string virtualPath) => Find(virtualPath) != null;

        /// <summary>
        /// Returns null when no compiled class matches the path.
        /// </summary>
        public object CreateInstance(string virtualPath) => Exists(virtualPath) ? Activator.CreateInstance(Find(virtualPath)) : null;

        /// <summary>
        /// The base engine probes each location format through this, so Home's Index is tried at
        /// ~/Views/Home/Index.cshtml and then in Shared.
        /// </summary>
        protected override bool FileExists(ControllerContext controllerContext, string virtualPath) => Exists(virtualPath);

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath) => new CompiledView(this, partialPath);

        /// <summary>
        /// masterPath is not used; a page names its own layout.
        /// </summary>
        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath) => new CompiledView(this, viewPath);

        private class CompiledView : IView
        {
            private readonly CompiledViewEngine engine;
            private readonly string path;

            public CompiledView(CompiledViewEngine engine, string path)
            {
                this.engine = engine;
                this.path = path;
            }

            public void Render(ViewContext viewContext, TextWriter writer)
            {
                // A new page object per render, so no page state carries over between requests.
                var page = (WebViewPage)engine.CreateInstance(path);
                page.VirtualPath = path;
                page.VirtualPathFactory = engine;
                page.ViewContext = viewContext;
                page.ViewData = viewContext.ViewData;
                // InitHelpers comes after ViewContext is set, because the helpers are built from
                // it.
                page.InitHelpers();
                page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, null, null), writer, null);
            }
        }
    }
}

namespace LongTablesEx
{
    /// <summary>Serves the compiled WebForms pages by path: "~/Diag.aspx" is the class "ASP.diag_aspx".</summary>
    public class CompiledPageFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            // Only the file name counts, matched without regard to case: "/x/Diag.aspx" looks up
            // "ASP.Diag_aspx" and finds "ASP.diag_aspx".
            Type type = typeof(CompiledPageFactory).Assembly.GetType("ASP." + VirtualPathUtility.GetFileName(url).Replace('.', '_'), false, true);
            if (type == null)
                throw new HttpException(404, "The resource cannot be found.");
            return (IHttpHandler)Activator.CreateInstance(type);
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }
    }
}

namespace ASP
{
    /// <summary>The application class that the compiled views name; Global.asax inherits the same MvcApplication.</summary>
    public class global_asax : LongTablesEx.MvcApplication
    {
    }

    /// <summary>The page layout that Index names (~/Views/Shared/_Layout.cshtml).</summary>
    public class _Page_Views_Shared__Layout_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        /// <summary>
        /// Writes the title from ViewBag and puts the calling view's output where RenderBody is.
        /// </summary>
        public override void Execute()
        {
            WriteLiteral("<!DOCTYPE html>\r\n<html>\r\n<head>\r\n<meta charset=\"utf-8\" />\r\n<title>");
            Write(ViewBag.Title);
            WriteLiteral("</title>\r\n</head>\r\n<body>\r\n");
            Write(RenderBody());
            WriteLiteral("\r\n</body>\r\n</html>\r\n");
        }
    }
}
