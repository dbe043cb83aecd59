/*
 * Collects stylesheet names and renders them through System.Web.Optimization. Each name is
 * prefixed with ~/Styles/ and passed to Styles.Render, which emits the link tags for that bundle
 * or file, in the order of the Add calls.
 */
using System.Collections.Generic;
using System.Web.Optimization;
using System.Text;

namespace Torrira.SurveyEngine.Web.Rendering
{
    public class StyleBundleResourceRenderer : IResourceRenderer
    {
        private readonly List<string> styles;

        #region Constructors

        public StyleBundleResourceRenderer() { styles = new List<string>(); }
        #endregion Constructors

        #region Other Members

        public void Add(IEnumerable<string> fileNames) { styles.AddRange(fileNames); }

        public void Add(string fileName) { styles.Add(fileName); }

        public StringBuilder Render()
        {
            var sb = new StringBuilder();
            foreach (string style in styles)
            {
                // Each name is rendered by its own call, and the HTML is concatenated into the
                // returned builder.
                sb.Append(Styles.Render("~/Styles/" + style).ToHtmlString());
            }
            return sb;
        }

        #endregion Other Members
    }
}
