using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Torrira.Reporting
{
	/// <summary>
	///		Summary description for TorriraPageHeader.
	/// </summary>
	public class TorriraPageHeader : UserControl
	{

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so any handlers it wires are attached before
		/// the base raises Init.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion

	}
}
