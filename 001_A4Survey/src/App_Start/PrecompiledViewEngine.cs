using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.WebPages;

namespace A4Survey
{
    /// <summary>
    /// Serves the portal's views from their compiled classes. A class answers for the path that its
    /// PageVirtualPath attribute gives, or else for the path that its name encodes
    /// ("~/Areas/Home/Views/Shared/_Layout.cshtml" is compiled as "_Page_Areas_Home_Views_Shared__Layout_cshtml").
    /// It also serves layouts, view starts and RenderPage calls, as the pages' virtual path factory.
    /// </summary>
    public class PrecompiledViewEngine : VirtualPathProviderViewEngine, IVirtualPathFactory
    {
        private readonly Dictionary<string, Type> byPath = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Type> byName = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public PrecompiledViewEngine(Assembly assembly)
        {
            // The same locations as the Razor view engine, for .cshtml files only.
            AreaViewLocationFormats = new[] { "~/Areas/{2}/Views/{1}/{0}.cshtml", "~/Areas/{2}/Views/Shared/{0}.cshtml" };
            AreaMasterLocationFormats = AreaViewLocationFormats;
            AreaPartialViewLocationFormats = AreaViewLocationFormats;
            ViewLocationFormats = new[] { "~/Views/{1}/{0}.cshtml", "~/Views/Shared/{0}.cshtml" };
            MasterLocationFormats = ViewLocationFormats;
            PartialViewLocationFormats = ViewLocationFormats;
            FileExtensions = new[] { "cshtml" };

            foreach (Type type in assembly.GetTypes().Where(t => typeof(WebPageRenderingBase).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var attribute = type.GetCustomAttribute<PageVirtualPathAttribute>();
                if (attribute != null)
                    byPath[attribute.VirtualPath] = type;
                byName[type.Name] = type;
            }
        }

        private Type Find(string virtualPath)
        {
            Type type;
            if (byPath.TryGetValue(virtualPath, out type))
                return type;
            string name = "_Page_" + virtualPath.TrimStart('~', '/').Replace('/', '_').Replace('.', '_');
            return byName.TryGetValue(name, out type) ? type : null;
        }

        protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
        {
            return Find(virtualPath) != null;
        }

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
        {
            return new PrecompiledView(this, partialPath, null, false);
        }

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
        {
            return new PrecompiledView(this, viewPath, masterPath, true);
        }

        public bool Exists(string virtualPath)
        {
            return Find(virtualPath) != null;
        }

        public object CreateInstance(string virtualPath)
        {
            Type type = Find(virtualPath);
            return type == null ? null : Activator.CreateInstance(type);
        }

        private class PrecompiledView : IView
        {
            private readonly PrecompiledViewEngine engine;
            private readonly string path;
            private readonly string layout;
            private readonly bool runViewStart;

            public PrecompiledView(PrecompiledViewEngine engine, string path, string layout, bool runViewStart)
            {
                this.engine = engine;
                this.path = path;
                this.layout = layout;
                this.runViewStart = runViewStart;
            }

            public void Render(ViewContext viewContext, TextWriter writer)
            {
                var page = (WebViewPage)engine.CreateInstance(path);
                page.VirtualPath = path;
                page.VirtualPathFactory = engine;
                page.ViewContext = viewContext;
                page.ViewData = viewContext.ViewData;
                page.InitHelpers();
                if (!string.IsNullOrEmpty(layout))
                    page.Layout = layout;
                WebPageRenderingBase startPage = runViewStart ? StartPage.GetStartPage(page, "_ViewStart", new[] { "cshtml" }) : null;
                page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, null, null), writer, startPage);
            }
        }
    }
}
