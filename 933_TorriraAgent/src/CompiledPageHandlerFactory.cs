using System;
using System.Web;
using System.Web.UI;

namespace Torrira.Agent
{
    /// <summary>
    /// Serves the console's compiled pages, which have no .aspx source beside them: the virtual path
    /// gives the class name the page compiler gave it ("~/Login.aspx" is ASP.login_aspx, "~/Sub/A.aspx"
    /// is ASP.sub_a_aspx), and a new instance of that class handles the request. Registered for *.aspx
    /// in Web.config.
    /// </summary>
    public class CompiledPageHandlerFactory : IHttpHandlerFactory
    {
        public virtual IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            Type pageType = GetPageType(context.Request.AppRelativeCurrentExecutionFilePath);
            if (pageType == null)
            {
                throw new HttpException(404, "The page " + url + " does not exist.");
            }
            return (IHttpHandler)Activator.CreateInstance(pageType);
        }

        public virtual void ReleaseHandler(IHttpHandler handler)
        {
        }

        /// <summary>
        /// The compiled page class standing for an application-relative path, or null when there is
        /// none.
        /// </summary>
        public static Type GetPageType(string appRelativePath)
        {
            if (string.IsNullOrEmpty(appRelativePath))
            {
                return null;
            }
            string name = appRelativePath.TrimStart('~', '/').ToLowerInvariant().Replace('/', '_').Replace('.', '_');
            Type pageType = typeof(CompiledPageHandlerFactory).Assembly.GetType("ASP." + name, false, true);
            return pageType != null && typeof(Page).IsAssignableFrom(pageType) ? pageType : null;
        }
    }
}
