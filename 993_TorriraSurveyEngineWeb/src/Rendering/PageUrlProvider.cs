/*
 * Builds download URLs for respondent files by placing the file name and token in
 * DownloadFile.ashx's query string and resolving it against the page.
 */
using System.Web.UI;

namespace Torrira.SurveyEngine.Web.Rendering
{
    using Evsano.API;

    public class PageUrlProvider : IUrlProvider
    {
        private readonly Page page;

        public PageUrlProvider(Page page) { this.page = page; }

        public string GetRespondentFileUrl(string fileName, string fileToken) { return page.ResolveUrl(string.Format("~/DownloadFile.ashx?n={0}&t={1}", fileName, fileToken)); }
    }
}
