/*
 * Carries the controller name, action name and panel id that the panel area's main header is built
 * from.
 */
namespace A4Survey.Areas.Panel.Models
{
    public class MainHeaderModel
    {
        public MainHeaderModel(string controller, string action, int panelId)
        {
            this.Controller = controller;
            this.Action = action;
            this.PanelId = panelId;
        }

        public string Controller { get; set; }

        public string Action { get; set; }

        public int PanelId { get; set; }
    }
}
