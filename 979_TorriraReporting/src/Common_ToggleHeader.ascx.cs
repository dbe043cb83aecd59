/*
 * Clickable header: an image and a label that call a client-side TogglePanel script to show or
 * hide the panel named by TogglePanelID. No separate state field exists. The State getter infers
 * it from which image URL the image currently shows, and the State setter swaps both the image and
 * the label text. On the first request, Page_Load applies the default state and attaches the
 * script, so the target ID, URLs and texts must be set before then.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Torrira.Reporting
{
	public class Common_ToggleHeader : System.Web.UI.UserControl
	{
		protected Panel TogglePanel;
		protected Image ToggleImage;
		protected Label ToggleLabel;

		private string	togglePanelID		= "";
		private string	expandImageUrl		= "~/images/expand.jpg";
		private string	collapseImageUrl	= "~/images/collapse.jpg";
		/// <summary>
		/// Default texts are translated once, when the control is constructed.
		/// </summary>
		private string	expandText			= ReportingBasePage.Translate("More");
		private string	collapseText		= ReportingBasePage.Translate("Less");
		/// <summary>
		/// Records that a caller assigned State before Page_Load, so the default Expanded state
		/// does not overwrite it.
		/// </summary>
		private bool	stateSet			= false;

		public enum ToggleState
		{ 
			Expanded,
			Collapsed
		};

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				if (!stateSet)
					State = ToggleState.Expanded;
				// Added only on the first request, using the property values current at that
				// moment.
				ToggleImage.Attributes.Add("onclick", BuildToggleScript());
				ToggleLabel.Attributes.Add("onclick", BuildToggleScript());
			}
		}

		/// <summary>
		/// The argument order is panel ID, image client ID, resolved expand URL, resolved collapse
		/// URL, label client ID, expand text and collapse text.
		/// </summary>
		private string BuildToggleScript()
		{
			return "javascript:TogglePanel('" + TogglePanelID +"', '" + 
				ToggleImage.ClientID + "', '" + 
				this.Page.ResolveUrl(expandImageUrl) + "', '" +
				this.Page.ResolveUrl(collapseImageUrl) + "', '" +
				ToggleLabel.ClientID + "', '" +
				expandText + "', '" +
				collapseText + "');";
		}

		public string CssClass
		{
			get
			{
				return TogglePanel.CssClass;
			}
			set
			{
				TogglePanel.CssClass = value;
			}
		}
		public string TogglePanelID
		{
			get
			{
				return togglePanelID;
			}
			set
			{
				togglePanelID = value;
			}
		}
		public string AlternateText
		{
			get
			{
				return ToggleImage.AlternateText;
			}
			set
			{
				ToggleImage.AlternateText = value;
			}
		}
		public string ExpandImageUrl
		{
			get
			{
				return expandImageUrl;
			}
			set
			{
				expandImageUrl = value;
			}
		}
		public string CollapseImageUrl
		{
			get
			{
				return collapseImageUrl;
			}
			set
			{
				collapseImageUrl = value;
			}
		}
		/// <summary>
		/// Setting both texts to one value keeps the label unchanged whichever way it is toggled.
		/// The getter returns the expand text.
		/// </summary>
		public string Text
		{
			get
			{
				return ExpandText;
			}
			set
			{
				ExpandText = value;
				CollapseText = value;
			}
		}
		/// <summary>
		/// After a change, the setter refreshes the label. A collapsed header shows the expand text
		/// (default "More") and an expanded one shows the collapse text (default "Less").
		/// </summary>
		public string ExpandText
		{
			get
			{
				return expandText;
			}
			set
			{
				expandText = value;
				if (State == ToggleState.Collapsed)
					ToggleLabel.Text = ExpandText;
				else
					ToggleLabel.Text = CollapseText;
			}
		}
		public string CollapseText
		{
			get
			{
				return collapseText;
			}
			set
			{
				collapseText = value;
				if (State == ToggleState.Collapsed)
					ToggleLabel.Text = ExpandText;
				else
					ToggleLabel.Text = CollapseText;
			}
		}
		/// <summary>
		/// The state counts as collapsed when the image shows the expand image. For example,
		/// setting Collapsed puts "~/images/expand.jpg" on the image, which equals expandImageUrl,
		/// so Collapsed is read back. If ExpandImageUrl is changed afterwards, the comparison fails
		/// and Expanded is reported.
		/// </summary>
		public ToggleState State
		{
			get
			{
				if (ToggleImage.ImageUrl == expandImageUrl)
					return ToggleState.Collapsed;
				else
					return ToggleState.Expanded;
			}
			set
			{
				stateSet = true;
				if (value == ToggleState.Collapsed)
				{
					ToggleImage.ImageUrl = expandImageUrl;
					ToggleLabel.Text = expandText;
				}
				else
				{
					ToggleImage.ImageUrl = collapseImageUrl;
					ToggleLabel.Text = collapseText;
				}
			}
		}
	}
}
