using System;
using System.Data;
using Telerik.Web.UI;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Torrira.Reporting
{


	/// <summary>
	/// Find extension step 1
	/// </summary>
	public partial class _Find : ReportingBasePage
	{

		/// <summary>
		/// Handles the Load event of the Page control.
		/// </summary>
		/// <param name="sender">Event source</param>
		/// <param name="e">Event argument for this event</param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.IsPostBack)
			{
				this.CurrentResult = null;
			}
		}

		/// <summary>
		/// Current result table
		/// </summary>
		private object CurrentResult
		{
			set
			{
				Session["_Find.Result"] = value;
			}
			get
			{
				return Session["_Find.Result"];
			}
		}

		/// <summary>
		/// Event handler raised when the search button is clicked.
		/// </summary>
		/// <param name="sender">Event source</param>
		/// <param name="e">Event arguments</param>
		protected void FindButton_Click(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Populate the data
		/// </summary>
		/// <param name="_dt">Result data table</param>
		/// <param name="_id">identifier</param>
		/// <param name="_name">Name</param>
		/// <param name="_description">Description</param>
		/// <param name="_parents">Parents</param>
		/// <param name="_type">Type</param>
		private void FillRow(DataTable _dt, object _id, object _name, object _description, object _parents, object _type)
		{
			DataRow r = _dt.NewRow();
			r[0] = _id;
			r[1] = _name;
			r[2] = _description;
			r[3] = _parents;
			r[4] = _type;
			_dt.Rows.Add(r);
		}
		private string GetParentsPath(object _id, DataTable _table)
		{
			return "";
		}
		/// <summary>
		/// Result grid page index changed event handler
		/// </summary>
		/// <param name="source">Event source</param>
		/// <param name="e">Event arguments</param>
		protected void ResultGrid_PageIndexChanged(System.Object source, Telerik.Web.UI.GridPageChangedEventArgs e)
		{
			this.ResultGrid.DataSource = this.CurrentResult;
		}

		protected void FindAjaxManager_AjaxRequest(object sender, AjaxRequestEventArgs e)
		{
			switch (e.Argument)
			{
				case "Display":

					break;
				case "Import":

					break;
			}
		}
	}

}
