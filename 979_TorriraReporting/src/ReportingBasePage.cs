using System;
using System.Globalization;
using System.Web.UI;
using Telerik.Web.UI;

namespace Torrira.Reporting
{
    /// <summary>
    /// Base of the reporting pages: they run in the user's language and translate their texts from
    /// the application's resources. Sign-in is enforced by the forms authentication of Web.config.
    /// </summary>
    public class ReportingBasePage : Page
    {
        public static string Translate(string _resourceKey)
        {
            return SessionInformation.Translate(_resourceKey);
        }

        /// <summary>
        /// The AJAX panel of the page, which sends the page's scripts and alerts back to the client.
        /// </summary>
        protected RadAjaxControl AjaxManager { get; set; }

        /// <summary>
        /// The relative path from the page back to the application root ("" at the root, "../" one
        /// folder down).
        /// </summary>
        public string GetPageRelativePath()
        {
            string path = AppRelativeVirtualPath ?? "~/";
            int depth = path.Split('/').Length - 2;
            return depth > 0 ? string.Concat(System.Linq.Enumerable.Repeat("../", depth)) : string.Empty;
        }

        /// <summary>Runs a script when the page has loaded on the client.</summary>
        protected void AddScript(string _key, string _script)
        {
            ClientScript.RegisterStartupScript(GetType(), _key, _script, true);
        }

        protected void BuildExecuteOnLoadScript(string _script)
        {
            AddScript("ExecuteOnLoad" + _script.GetHashCode(), _script);
        }

        protected void BuildShowAlertOnLoadScript(string _message)
        {
            BuildExecuteOnLoadScript(AlertScript(_message));
        }

        /// <summary>Shows an alert through the given AJAX panel during an AJAX request, else on load.</summary>
        protected void BuildShowAlertOnLoadScript(Control _panel, string _message)
        {
            RadAjaxControl ajax = _panel as RadAjaxControl;
            if (ajax != null && ajax.IsAjaxRequest)
                ajax.ResponseScripts.Add(AlertScript(_message));
            else
                BuildShowAlertOnLoadScript(_message);
        }

        private static string AlertScript(string _message)
        {
            return "alert('" + (_message ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "\\n") + "');";
        }

        protected void BuildShowDefaultAlertOnLoadScript(Control _panel, string _message)
        {
            BuildShowAlertOnLoadScript(_panel, _message);
        }

        /// <summary>Adds a script file to the page, once per key.</summary>
        public void AddJavascriptInclude(string _fileName)
        {
            ClientScript.RegisterClientScriptInclude(GetType(), _fileName, GetPageRelativePath() + "js/" + _fileName);
        }

        public void DisplayMessage(Control _panel, string _message)
        {
            BuildShowAlertOnLoadScript(_panel, _message);
        }

        /// <summary>The first control with the given id under a control, searched depth first.</summary>
        protected static Control FindControlRecursive(Control _root, string _id)
        {
            if (_root == null) return null;
            if (_root.ID == _id) return _root;
            foreach (Control child in _root.Controls)
            {
                Control found = FindControlRecursive(child, _id);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>A control with the given id in the rows of a grid.</summary>
        protected static Control FindGridControl(RadGrid _grid, string _id)
        {
            return FindControlRecursive(_grid, _id);
        }

        /// <summary>The id that a grid cell shows.</summary>
        protected static int GetId(string _cellText)
        {
            return int.Parse(_cellText.Trim(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Shows a message box through the reporting master page; pages without it show nothing.
        /// </summary>
        public void DisplayMessage(string _message)
        {
            MasterPage master = Master as MasterPage;
            if (master != null)
            {
                master.DisplayMessage(_message);
            }
        }

        protected override void InitializeCulture()
        {
            SessionInformation.InitializeCulture();
            base.InitializeCulture();
        }
    }
}
