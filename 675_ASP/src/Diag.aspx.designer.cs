using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP {
    
    
    /// <summary>
    /// diag_aspx class.
    /// </summary>
    public class diag_aspx : LongTablesEx.Diag, IRequiresSessionState {

        public diag_aspx()
        {
            AppRelativeVirtualPath = "~/Diag.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
            Request.ValidateInput();
        }

        private void BuildControlTree()
        {
            InitializeCulture();
            IParserAccessor page = this;
            page.AddParsedSubObject(new LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));
            page.AddParsedSubObject(BuildHead());
            page.AddParsedSubObject(new LiteralControl("\r\n<body>\r\n    "));
            page.AddParsedSubObject(BuildForm());
            page.AddParsedSubObject(new LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }

        private HtmlHead BuildHead()
        {
            HtmlHead head = new HtmlHead("head");
            IParserAccessor headAccessor = head;
            headAccessor.AddParsedSubObject(new HtmlTitle());
            return head;
        }

        private HtmlForm BuildForm()
        {
            HtmlForm form = new HtmlForm();
            form1 = form;
            form.ID = "form1";
            IParserAccessor formAccessor = form;
            formAccessor.AddParsedSubObject(new LiteralControl("\r\n    <div>\r\n      <p>Torrira Diagnostic Form: IIS is working with LongTableEx</p>\r\n    </div>\r\n    "));
            return form;
        }
    }
}
