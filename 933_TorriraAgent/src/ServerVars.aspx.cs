/*
 * Renders every server variable of the current request as a two-column HTML table, on the first
 * load only and not on postbacks. Page_Load styles the table and adds a shaded, centred header
 * row. It then calls AddRow once for each key of Request.ServerVariables, in the order AllKeys
 * returns them. AddRow builds one bordered row per call and appends it to tVar, which is the only
 * shared state.
 */
using System;

public class ServerVars : System.Web.UI.Page
{
	protected System.Web.UI.HtmlControls.HtmlHead Head1;
	protected System.Web.UI.WebControls.Table tVar;

	protected void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
		{ // This code won't get executed when a postback occurs
			tVar.CellSpacing = 0;
			tVar.CellPadding = 5;
			tVar.BorderStyle  = System.Web.UI.WebControls.BorderStyle.Solid;
			tVar.BorderWidth = 2;
			tVar.BorderColor = System.Drawing.Color.Black;
			tVar.BackColor = System.Drawing.Color.WhiteSmoke;

			AddRow("VARIABLES","VALUES");
			// This row counts as row 0 only because AddRow appends and this is the first row
			// added, so this styling must come after that call.
			tVar.Rows[0].Cells[0].BackColor = System.Drawing.Color.Gainsboro;
			tVar.Rows[0].Cells[1].BackColor = System.Drawing.Color.Gainsboro;
			tVar.Rows[0].Cells[0].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			tVar.Rows[0].Cells[1].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;

			string [] xsKeys = Request.ServerVariables.AllKeys;
			for(int i = 0; i < xsKeys.Length; ++i)
			{
				string xsVal = Request.ServerVariables[xsKeys[i]];
				AddRow(xsKeys[i], xsVal);
			}
		}
	}

	private void AddRow(string _sKey, string _sVal)
	{
		System.Web.UI.WebControls.TableRow Row = null;
		System.Web.UI.WebControls.TableCell Cell1 = null;
		System.Web.UI.WebControls.TableCell Cell2 = null;

		// Create a new row and cells
		Row = new System.Web.UI.WebControls.TableRow();
		Cell1 = new System.Web.UI.WebControls.TableCell();
		// Keys and values are HTML-encoded before they become cell text, so any markup in request
		// data shows as text instead of being rendered.
		Cell1.Text = System.Web.HttpUtility.HtmlEncode(_sKey);
		Cell1.BorderStyle  = System.Web.UI.WebControls.BorderStyle.Solid;
		Cell1.BorderWidth = 1;
		Cell1.BorderColor = System.Drawing.Color.Black;
		Cell1.BackColor = System.Drawing.Color.White;

		Cell2 = new System.Web.UI.WebControls.TableCell();
		Cell2.Text = System.Web.HttpUtility.HtmlEncode(_sVal);
		Cell2.BorderStyle  = System.Web.UI.WebControls.BorderStyle.Solid;
		Cell2.BorderWidth = 1;
		Cell2.BorderColor = System.Drawing.Color.Black;
		Cell2.BackColor = System.Drawing.Color.White;

		// Add the cells to the row
		Row.Cells.AddRange(new System.Web.UI.WebControls.TableCell[]{Cell1,Cell2});

		// Set the row's border style
		Row.BorderStyle=System.Web.UI.WebControls.BorderStyle.Solid;
		Row.BorderWidth=1;
		Row.BorderColor = System.Drawing.Color.Black;

		// Add the row to the control's rows collection
		tVar.Rows.Add(Row);
	}
}
