/*
 * Collects script names and renders them through System.Web.Optimization. Each name is prefixed
 * with ~/Scripts/ and passed to Scripts.Render, which emits the tags for that bundle or file, in
 * the order of the Add calls.
 */
using System.Collections.Generic;
using System.Text;
using System.Web.Optimization;

namespace Torrira.SurveyEngine.Web.Rendering
{
    public class ScriptBundleResourceRenderer : IResourceRenderer
    {
        #region Constructors

        public ScriptBundleResourceRenderer() { scripts = new List<string>(); }

        #endregion Constructors

        #region Other Members

        private readonly List<string> scripts;

        public void Add(IEnumerable<string> fileNames) { scripts.AddRange(fileNames); }

        public void Add(string fileName) { scripts.Add(fileName); }

        public StringBuilder Render()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string script in scripts)
            {
                // Each name is rendered by its own call, and the HTML is concatenated into the
                // returned builder.
                sb.Append(Scripts.Render("~/Scripts/" + script).ToHtmlString());
            }
            return sb;
        }

        #endregion Other Members
    }
}
