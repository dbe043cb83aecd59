/*
 * Tracks which admin menu section is active, taking it from the last segment of the current
 * controller's namespace.
 */
using System;
using System.Web.Mvc;

namespace A4Survey.Areas.Admin.Models
{
    public class MenuModel
    {
        /// <summary>
        /// The constructor always overwrites this default.
        /// </summary>
        private string section = "General";

        public MenuModel(ViewContext viewContext)
        {
            SetSection(viewContext.Controller.GetType().Namespace);
        }

        public void SetSection(string controllerNamespace)
        {
            // For example, "A4Survey.Controllers.Admin.Panel" gives "Panel". A namespace without a
            // dot makes LastIndexOf return -1, so the whole string is kept.
            var lastIndex = controllerNamespace.LastIndexOf(".");
            this.section = controllerNamespace.Substring(lastIndex + 1);
        }

        public string GetActiveClass(string section)
        {
            // Returns " active" with a leading space so it can be appended after other class
            // names. Any other section gives an empty string.
            return section == this.section ? " active" : String.Empty;
        }

        public bool IsGeneral
        {
            get { return this.section == "General"; }
        }

        public bool IsDiagnostics
        {
            get { return this.section == "Diagnostics"; }
        }

        public bool IsPanel
        {
            get { return this.section == "Panel"; }
        }

        public bool IsDistributions
        {
            get { return this.section == "Distributions"; }
        }

        public bool IsLicenses
        {
            get { return this.section == "Licensing";  }
        }
    }
}
