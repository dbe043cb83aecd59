namespace Torrira.SurveyEngine.UserControls
{
    public partial class SurveyNavigation
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl NavigationBar;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Back_Button_Container;
        protected System.Web.UI.WebControls.Button Back_Button;
        protected System.Web.UI.WebControls.ImageButton Back_ImageButton;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Next_Button_Container;
        protected System.Web.UI.WebControls.Button Next_Button;
        protected System.Web.UI.WebControls.ImageButton Next_ImageButton;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Quit_Button_Container;
        protected System.Web.UI.WebControls.Button Quit_Button;
        protected System.Web.UI.WebControls.ImageButton Quit_ImageButton;
    }
}
