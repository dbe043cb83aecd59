/*
 * Button whose grid id is kept in view state and whose button type comes from markup. It builds a
 * TorriraGridHelper in OnInit, but that helper subscribes to nothing for a button, and FilterName
 * always returns an empty string.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using ControlsButton = System.Web.UI.WebControls.Button;

namespace Torrira.Agent.Controls
{
    /// <summary>
    /// Plain button tagged with a grid id and a TorriraGridButtonType.
    /// </summary>
    public class TorriraGridButton : ControlsButton
    {
        private TorriraGridHelper torriraGridHelper;

        [Bindable(false), DefaultValue("")]
        public string TorriraGridId
        {
            // The view-state key includes ClientID, so a stored value is found again only while
            // the control keeps the same ClientID.
            get { return (string)ViewState[this.ClientID + "_TorriraGridId"]; }
            set { ViewState[this.ClientID + "_TorriraGridId"] = value; }
        }

        private TorriraGridButtonType buttonType;

        [PersistenceMode(PersistenceMode.Attribute)]
        public TorriraGridButtonType ButtonType
        {
            get { return buttonType; }
            set { buttonType = value; }
        }

        public string FilterName
        {
            get { return string.Empty; }
        }

        protected override void OnInit(System.EventArgs e)
        {
            torriraGridHelper = new TorriraGridHelper(this);
            base.OnInit(e);
        }
    }
}
