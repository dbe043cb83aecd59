/*
 * Lets the user build the result-code part of the report request kept in session. Codes move from
 * the available grid into a filtered list, and from there into numbered groups together with
 * statistics and question statistics; the groups are shown in a tree. Client Ajax requests carry a
 * string argument that picks a handler. Each handler calls ReportRequesteHelper to change
 * SessionInformation.CurrentReportRequest.Report, then rebinds the grids and the tree. Checked
 * group nodes are copied into SessionInformation.CurrentDestinationGroups by "SetSelectedNodes",
 * and RefreshSelectionTree clears that list after each rebind. Deleting groups renumbers the group
 * references held by custom statistics.
 */
using System;
using System.Web.UI.WebControls;
using static Torrira.Data.Reporting.ObjectType;
using Torrira.Reporting.DataSource;
using Torrira.Reporting.ReportRequest;
using Torrira.Reporting.ReportRequest.xml;
using System.Collections;
using System.Collections.Generic;
using Telerik.Web.UI;
using System.Data;
using ObjectType = Torrira.Data.Reporting.ObjectType;

namespace Torrira.Reporting
{
	public partial class Report_ReportStatisticsResultCode : ReportCreationPage
	{
		#region Object DataSources

		/// <summary>
		/// Protected fields whose names match control IDs in the markup, so ASP.NET binds each
		/// field to its declared data source or control.
		/// </summary>
		protected ObjectDataSource AvailableResultCodeDataSource;
		protected ObjectDataSource FilteredResultCodeDataSource;
		protected ObjectDataSource LanguagesDataSource;
		protected ObjectDataSource StatisticDataSource;
		protected ObjectDataSource VariablesDataSource;
		protected ObjectDataSource QuestionStatisticCreationOperationsDataSource;
		protected ObjectDataSource QuestionStatisticEditionOperationsDataSource;
		protected ObjectDataSource QuestionStatisticOptionsDataSource;
		protected ObjectDataSource QuestionStatistics;
		protected ObjectDataSource SelectedResultCodeDataSource;

		#endregion
		#region Control declarations

		protected RadScriptBlock ScriptManager;
		protected RadAjaxLoadingPanel MainAjaxLoadingPanel;
		protected WaitingPanel WaitingPanel;
		
		protected RadWindowManager RadWindowManager1;
		protected RadWindow CustomStatisticsRadWindow;
		
		protected RadTabStrip StatisticPresentationTabs;
		protected RadAjaxPanel RadAjaxPanelResultCode;
		protected RadMultiPage StatisticPresentationPages;
		protected RadPageView ResultCodes;
		
		protected System.Web.UI.HtmlControls.HtmlGenericControl DataLanguageListDiv;
		protected System.Web.UI.WebControls.Label DataLanguageLabel;
		protected System.Web.UI.WebControls.DropDownList DataLanguageList;
		protected RadGrid grdAvailableResultCodes;
		protected ImageButton btnAddFilteredResultCode;
		protected ImageButton btnRemoveFilteredResultCode;
		protected RadGrid grdFilteredResultCodes;
		protected ImageButton btnAddResultCode;
		protected ImageButton btnAddResultCodeToNewGroup;
		protected RadPageView Statistics;
		protected ImageButton btnAddStatistic;
		protected ImageButton ImageButton1;
		protected RadGrid grdStatistic;
		protected RadPageView QuestionStatisticsPage;
		protected ImageButton ImageButton2;
		protected ImageButton ImageButton3;
		protected RadAjaxPanel RadAjaxPanel1;
		protected RadGrid grdQuestionStatistic;
		protected ImageButton btnRemoveResultCode;
		protected Label labelSelectedItems;
		protected LinkButton linkSelectAll;
		protected LinkButton LinkButton1;
		protected LinkButton lnkMoveUp;
		protected LinkButton lnkMoveDown;
		protected RadAjaxPanel treeSelectedResultCodesAjaxPanel;
		protected RadTreeView treeSelectedResultCodes;

		#endregion
		#region Page Load

		/// <summary>
		/// All setup runs only on the first GET; postbacks rely on the view state of the grids and
		/// the tree.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!this.IsPostBack)
			{
				ValidateProjectSelection();

				if (SessionInformation.CurrentReportRequest.Report.resultCodeLanguage != null)
				{
					// Restores the stored language first, so the two result-code grids rebind with
					// that language rather than the list's default.
					DataLanguageList.SelectedValue = SessionInformation.CurrentReportRequest.Report.resultCodeLanguage;
					grdFilteredResultCodes.Rebind();
					grdAvailableResultCodes.Rebind();
				}
				// Checks the stored result-code selection against the current filtered dictionary
				// before any grid or the tree binds.
				ReportRequesteHelper.ValidateResultCodeSelection(SessionInformation.CurrentReportRequest, Torrira.Reporting.DataSource.ResultCodes.GetFilteredDictionnary());
				// Runs before RefreshGrids, so the question statistic grid binds after the
				// variable table has been loaded.
				Torrira.Reporting.DataSource.QuestionStatistics.LoadVariableTable();
				grdQuestionStatistic.MasterTableView.NoMasterRecordsText = Translate("QuesitonStatistic_NoRecord");
				RefreshGrids();
				RefreshSelectionTree();
			}
		}
		/// <summary>
		/// Only shows a message when the report has no projects; the page still loads and binds.
		/// </summary>
		private void ValidateProjectSelection()
		{
			if (SessionInformation.CurrentReportRequest.Report.Projects.Count == 0)
			{
				DisplayMessage(RadAjaxPanel1, Translate("NoProjectSelected"));
			}
		}

		#endregion

		#region overrides
		/// <summary>
		/// Points the group logic shared with the base page at the result-code groups of the
		/// current report.
		/// </summary>
		protected override ObjectGroupCollection CurrentGroupContainer
		{
			get { return SessionInformation.CurrentReportRequest.Report.ResultCodeGroups.GroupCollection; }
		}
		/// <summary>
		/// Takes the "Id" column index from the question statistic grid, not from either
		/// result-code grid.
		/// </summary>
		protected override int FilteredIdColumnIndex
		{
			get { return GetColumnIndex("Id", grdQuestionStatistic); }
		}

		#region refresh grid
		/// <summary>
		/// Rebinds all four grids; the selection tree is refreshed separately by
		/// RefreshSelectionTree.
		/// </summary>
		protected void RefreshGrids()
		{
			grdAvailableResultCodes.Rebind();
			grdFilteredResultCodes.Rebind();
			grdStatistic.Rebind();
			grdQuestionStatistic.Rebind();
		}
		#endregion


		#endregion

		#region Event
		#region Grid Command
		/// <summary>
		/// Picks a branch by exact argument text. Every branch, and any unmatched argument, ends by
		/// rebinding the grids and the tree.
		/// </summary>
		protected void RadAjaxPanelResultCode_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
		{
			if (e.Argument == "addFilteredResultCode")
			{
				// Each code id is wrapped in single quotes, so code A1 is passed as 'A1' and an
				// empty cell as ''.
				List<string> newRespondentFilters = new List<string>();
				foreach (GridItem item in grdAvailableResultCodes.SelectedItems)
				{
					string val = GetIdValue(grdAvailableResultCodes, item);
					newRespondentFilters.Add("'" + val + "'");
				}
				ReportRequesteHelper.AddResultCodeFilterAcceptedValues(newRespondentFilters, SessionInformation.CurrentReportRequest);
				// The filter change may make earlier selections invalid, so the selection is
				// checked again against the new filtered dictionary.
				ReportRequesteHelper.ValidateResultCodeSelection(SessionInformation.CurrentReportRequest, Torrira.Reporting.DataSource.ResultCodes.GetFilteredDictionnary());
			}
			else if (e.Argument == "removeFilteredResultCode")
			{
				List<string> removeRespondentFilters = new List<string>();
				foreach (GridItem item in grdFilteredResultCodes.SelectedItems)
				{
					string val = GetIdValue(grdFilteredResultCodes, item);
					removeRespondentFilters.Add("'" + val + "'");
				}
				ReportRequesteHelper.RemoveResultCodeFilterAcceptedValues(removeRespondentFilters, SessionInformation.CurrentReportRequest);
				ReportRequesteHelper.ValidateResultCodeSelection(SessionInformation.CurrentReportRequest, Torrira.Reporting.DataSource.ResultCodes.GetFilteredDictionnary());
			}
			else if (e.Argument == "addResultCode")
			{
				// OrderIndex is used as the cell index, so the "CodeText" column's position must
				// match its cell position in each row.
				int cellCodeIdx = grdFilteredResultCodes.Columns.FindByUniqueName("CodeText").OrderIndex;

				foreach (GridItem newItem in grdFilteredResultCodes.SelectedItems)
				{
					// Each selected code is added once to every destination group; for example, 2
					// selected codes and 3 checked groups make 6 AddResultCode calls.
					foreach (int groupNumber in GetDestinationGroupNumbers())
					{
						string resultCodeName = newItem.Cells[cellCodeIdx].Text;
						// The CodeText cell is passed twice, once as the code text and once as the
						// name argument.
						ReportRequesteHelper.AddResultCode(GetIdValue(grdFilteredResultCodes, newItem), newItem.Cells[cellCodeIdx].Text, groupNumber, resultCodeName, SessionInformation.CurrentReportRequest.Report);
						newItem.Selected = false;
					}
				}
			}
			else if (e.Argument == "addGroupResultCode")
			{
				int cellCodeIdx = grdFilteredResultCodes.Columns.FindByUniqueName("CodeText").OrderIndex;
				// All selected codes go into one new group, which is named after the first
				// selected row. With no selection the name is empty and a group number is still
				// requested.
				int groupnumer = GetNextGroupNumber();
				string addingName = grdFilteredResultCodes.SelectedItems.Count > 0 ? grdFilteredResultCodes.SelectedItems[0].Cells[cellCodeIdx].Text : "";

				foreach (GridItem item in grdFilteredResultCodes.SelectedItems)
				{
					ReportRequesteHelper.AddResultCode(GetIdValue(grdFilteredResultCodes, item), item.Cells[cellCodeIdx].Text, groupnumer, addingName, SessionInformation.CurrentReportRequest.Report);
					item.Selected = false;
				}
			}
			else if (e.Argument == "addStatistic")
			{
				// Column positions are looked up by unique name, so reordering grid columns does
				// not break the cell reads below.
				int statisticIdPos = grdStatistic.Columns.FindByUniqueName("StatisticId").OrderIndex;
				int statisticNamePos = grdStatistic.Columns.FindByUniqueName("StatisticName").OrderIndex;
				bool hasDivision = false;
				string statisticCustomID = "";
				string groupStatisticId = "";
				// If any custom statistic is selected while more than one group is checked,
				// nothing is added. hasDivision is set so OpenAndRefreshResultCode shows the
				// too-many-groups alert.
				if (CanAddCustomStatistic(statisticIdPos))
				{
					foreach (GridItem newItem in grdStatistic.SelectedItems)
					{
						foreach (int groupNumber in GetDestinationGroupNumbers())
						{
							string prefix = newItem.Cells[statisticNamePos].Text;

							// The statistic id cell must parse as an int, otherwise int.Parse
							// throws. Any id equal to CustomStatisticDefaultId takes the custom
							// path.
							if (int.Parse(newItem.Cells[statisticIdPos].Text) != ReportRequesteHelper.CustomStatisticDefaultId)
							{
								ReportRequesteHelper.AddStatistic(int.Parse(newItem.Cells[statisticIdPos].Text), newItem.Cells[statisticNamePos].Text, groupNumber, prefix, SessionInformation.CurrentReportRequest.Report);
							}
							else if (int.Parse(newItem.Cells[statisticIdPos].Text) == ReportRequesteHelper.CustomStatisticDefaultId)
							{
								// Only the last custom statistic added keeps its id and group for
								// the dialog; earlier ones in the same request are overwritten.
								statisticCustomID = ReportRequesteHelper.AddCustomStatistic(newItem.Cells[statisticNamePos].Text, groupNumber, prefix, SessionInformation.CurrentReportRequest.Report).id.ToString();
								groupStatisticId = groupNumber.ToString();
								hasDivision = true;
							}
						}
					}
				}
				else
				{
					hasDivision = true;
				}

				// Runs even when nothing was selected; with hasDivision false it does nothing.
				OpenAndRefreshResultCode(hasDivision, statisticCustomID, groupStatisticId);
			}
			else if (e.Argument == "addGroupStatistic")
			{

				int statisticIdPos = grdStatistic.Columns.FindByUniqueName("StatisticId").OrderIndex;
				int statisticNamePos = grdStatistic.Columns.FindByUniqueName("StatisticName").OrderIndex;
				bool hasDivision = false;
				string statisticCustomID = "";
				string groupStatisticId = "";
				// Every selected statistic goes into the same newly numbered group instead of the
				// checked destination groups.
				int groupnumer = GetNextGroupNumber();
				string addingName = grdStatistic.SelectedItems.Count > 0 ? grdStatistic.SelectedItems[0].Cells[statisticNamePos].Text : "";

				foreach (GridItem item in grdStatistic.SelectedItems)
				{
					string prefix = item.Cells[statisticNamePos].Text;

					if (int.Parse(item.Cells[statisticIdPos].Text) != ReportRequesteHelper.CustomStatisticDefaultId)
					{
						ReportRequesteHelper.AddStatistic(int.Parse(item.Cells[statisticIdPos].Text), item.Cells[statisticNamePos].Text, groupnumer, prefix, SessionInformation.CurrentReportRequest.Report);
					}
					else if (int.Parse(item.Cells[statisticIdPos].Text) == ReportRequesteHelper.CustomStatisticDefaultId)
					{
						statisticCustomID = ReportRequesteHelper.AddCustomStatistic(item.Cells[statisticNamePos].Text, groupnumer, prefix, SessionInformation.CurrentReportRequest.Report).id.ToString();
						groupStatisticId = groupnumer.ToString();
						hasDivision = true;
					}
				}

				// The new group is not among the checked groups, so the multi-group alert depends
				// only on the tree's current checks.
				OpenAndRefreshResultCode(hasDivision, statisticCustomID, groupStatisticId);
			}
			else if (e.Argument == "addQuestionStatistic")
			{
				// Question statistics are identified by their integer "Id" cell, not by the code
				// column used for result codes.
				int qidPos = grdQuestionStatistic.Columns.FindByUniqueName("Id").OrderIndex;
				int statisticNamePos = grdQuestionStatistic.Columns.FindByUniqueName("StatisticName").OrderIndex;
				foreach (GridItem newItem in grdQuestionStatistic.SelectedItems)
				{
					foreach (int groupNumber in GetDestinationGroupNumbers())
					{
						String statName = newItem.Cells[statisticNamePos].Text;
						// Same fan-out as result codes: one AddQuestionStatistic call for each
						// selected row and each destination group.
						ReportRequesteHelper.AddQuestionStatistic(int.Parse(newItem.Cells[qidPos].Text), newItem.Cells[statisticNamePos].Text, groupNumber, statName, SessionInformation.CurrentReportRequest.Report);
					}
				}
			}
			else if (e.Argument == "addGroupQuestionStatistic")
			{
				int qidPos = grdQuestionStatistic.Columns.FindByUniqueName("Id").OrderIndex;
				int statisticNamePos = grdQuestionStatistic.Columns.FindByUniqueName("StatisticName").OrderIndex;
				// One new group receives all selected question statistics; addingName is computed
				// but not passed on.
				int groupnumer = GetNextGroupNumber();
				string addingName = grdQuestionStatistic.SelectedItems.Count > 0 ? grdQuestionStatistic.SelectedItems[0].Cells[statisticNamePos].Text : "";

				foreach (GridItem item in grdQuestionStatistic.SelectedItems)
				{
					String statName = item.Cells[statisticNamePos].Text;
					ReportRequesteHelper.AddQuestionStatistic(int.Parse(item.Cells[qidPos].Text), item.Cells[statisticNamePos].Text, groupnumer, statName, SessionInformation.CurrentReportRequest.Report);
				}
			}

			// Rebinding the tree also clears the destination groups, so the client must send the
			// checked nodes again before the next add.
			RefreshGrids();
			RefreshSelectionTree();
		}

		/// <summary>
		/// Only group nodes are editable (see treeSelectedResultCodes_OnNodeBound), so the node
		/// value always yields a group number here.
		/// </summary>
		protected void treeSelectedResultCodes_HandleNodeEdit(object sender, RadTreeNodeEditEventArgs NodeEvents)
		{
			RadTreeNode oNode = NodeEvents.Node;
			string fieldValue = NodeEvents.Text;
			oNode.Text = fieldValue;
			// The renamed text is written both to the node and to the matching ObjectGroup in the
			// session report, so the name survives the next tree rebind.
			ObjectGroup group = ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.ResultCode, int.Parse(GetGroupNodeId(oNode.Value)), SessionInformation.CurrentReportRequest.Report);
			group.name = fieldValue;
		}

		/// <summary>
		/// Reads the id from the "Code" column of whichever grid is passed in, using the column's
		/// order index as the cell index.
		/// </summary>
		private string GetIdValue(RadGrid _grid, GridItem _gridItem)
		{
			int cellTxtIdx = _grid.Columns.FindByUniqueName("Code").OrderIndex;
			string val = _gridItem.Cells[cellTxtIdx].Text;

			// An empty grid cell renders as "&nbsp;", which is mapped back to an empty id.
			if (val == "&nbsp;")
			{
				return "";
			}
			return val;
		}
		#endregion
		#region Language
		/// <summary>
		/// Stores the choice on the report so Page_Load can restore it, then rebinds the grids; the
		/// tree is not rebound.
		/// </summary>
		protected void DataLanguageList_SelectedIndexChanged(object sender, EventArgs e)
		{
			SessionInformation.CurrentReportRequest.Report.resultCodeLanguage = DataLanguageList.SelectedValue;
			RefreshGrids();
		}
		#endregion

		#region Statistic
		/// <summary>
		/// Returns false as soon as one selected row is the custom statistic while more than one
		/// destination group is checked; normal statistics never block.
		/// </summary>
		private bool CanAddCustomStatistic(int _idPos)
		{
			foreach (GridItem item in grdStatistic.SelectedItems)
			{
				if (int.Parse(item.Cells[_idPos].Text) == ReportRequesteHelper.CustomStatisticDefaultId && GetDestinationGroupNumbers().Count > 1)
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Chooses one of three outcomes for a custom statistic: the too-many-groups alert, an
		/// alert with removal of an incomplete statistic, or opening the custom statistic window.
		/// </summary>
		private void OpenAndRefreshResultCode(bool _hasDivision, string _statisticCustomID, string _groupStatisticId)
		{
			if (_hasDivision)
			{
				// The selected statistics are loaded before the branch; an empty or missing result
				// means there is nothing a custom statistic can be built from.
				DataSet ds = Torrira.Reporting.DataSource.ResultCodes.GetSelectedStatistics();
				if (GetDestinationGroupNumbers().Count > 1)
				{
					string message = Translate("StatisticTooManySelectedGroup");
					// The translated message is put inside double quotes in the script, so a
					// translation that contains a double quote would end the string early.
					RadAjaxPanelResultCode.ResponseScripts.Add("displayAlert(\"" + message + "\")");
				}

				else if (ds == null || ds.Tables[0].Rows.Count == 0)
				{
					// This branch needs _groupStatisticId and _statisticCustomID, which are set
					// only when a custom statistic was actually added.
					string message = Translate("StatisticCannotAddCustomStatistic");
					RadAjaxPanelResultCode.ResponseScripts.Add("displayAlert(\"" + message + "\")");
					ObjectGroup og = ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.ResultCode, int.Parse(_groupStatisticId), SessionInformation.CurrentReportRequest.Report);
					Torrira.Reporting.ReportRequest.xml.CustomStatistic statistics = ReportRequesteHelper.GetCustomStatisticInGroup(int.Parse(_statisticCustomID), og);
					// The custom statistic just added is dropped again if it has no numerator, no
					// denominator or no name.
					if (statistics.numerator.Statistics.Count < 1 || statistics.denominator.Statistics.Count < 1 || String.IsNullOrEmpty(statistics.name))
					{
						ReportRequesteHelper.RemoveCustomStatisticFromGroup(statistics.id, og);
					}
				}
				else
				{
					// Passes the custom statistic id and its group number to the client function
					// that opens the custom statistic window.
					RadAjaxPanelResultCode.ResponseScripts.Add("OpenWinCustomStatistic(" + _statisticCustomID + "," + _groupStatisticId + ");");
				}

			}
		}

		#endregion
		#region Question Statistics
		/// <summary>
		/// Each of the three data source handlers shows the inner exception's message and marks the
		/// exception as handled, so the grid stays on the page instead of the error reaching the
		/// page.
		/// </summary>
		protected void QuestionStatistics_Deleted(object sender, ObjectDataSourceStatusEventArgs _args)
		{
			if (_args.Exception != null)
			{
				DisplayMessage(RadAjaxPanel1, _args.Exception.InnerException.Message);
				_args.ExceptionHandled = true;
			}
		}

		protected void QuestionStatistics_Inserted(object sender, ObjectDataSourceStatusEventArgs _args)
		{
			if (_args.Exception != null)
			{
				DisplayMessage(RadAjaxPanel1, _args.Exception.InnerException.Message);
				_args.ExceptionHandled = true;
			}
		}
		protected void QuestionStatistics_Updated(object sender, ObjectDataSourceStatusEventArgs _args)
		{
			if (_args.Exception != null)
			{
				DisplayMessage(RadAjaxPanel1, _args.Exception.InnerException.Message);
				_args.ExceptionHandled = true;
			}
		}

		/// <summary>
		/// Applies only to rows in edit mode; it sizes the generated text boxes, and MaxLength 1
		/// limits the decimal count to a single digit, 0 to 9.
		/// </summary>
		protected void grdQuestionStatistic_ItemCreated(object sender, GridItemEventArgs e)
		{
			if (e.Item is GridEditableItem && e.Item.IsInEditMode)
			{
				GridEditableItem item = (GridEditableItem)e.Item;

				TextBox statisticName = (TextBox)item["StatisticName"].Controls[0];
				statisticName.Width = Unit.Pixel(100);

				TextBox nbDecimal = (TextBox)item["NbOfDecimals"].Controls[0];
				nbDecimal.Width = Unit.Pixel(25);
				nbDecimal.MaxLength = 1;

				TextBox HighDelimiter = (TextBox)item["HighDelimiter"].Controls[0];
				HighDelimiter.Width = Unit.Pixel(25);

				TextBox LowDelimiter = (TextBox)item["LowDelimiter"].Controls[0];
				LowDelimiter.Width = Unit.Pixel(25);

				// When the Variable editor is not the control with ID "RCB_Variable", it is
				// treated as a DropDownList that posts back on each change and gets a PreRender
				// handler.
				if (item["Variable"].Controls[0].ID != "RCB_Variable")
				{
					DropDownList ddlVariable = (DropDownList)item["Variable"].Controls[0];
					ddlVariable.AutoPostBack = true;
					ddlVariable.PreRender += new EventHandler(DropDownList1_PreRender);
				}
			}
		}

		/// <summary>
		/// Insert needs more than one variable row, edit needs at least one; with exactly one row,
		/// insert is canceled and edit is allowed. Both need at least one project.
		/// </summary>
		protected void QuestionStatisticGrid_ItemCommand(object sender, GridCommandEventArgs e)
		{
			if (e.CommandName == "InitInsert")
			{
				e.Canceled = SessionInformation.CurrentReportRequest.Report.Projects.Count == 0;
				if (!e.Canceled)
				{
					e.Canceled = Torrira.Reporting.DataSource.QuestionStatistics.GetVariables().Rows.Count <= 1;
					if (e.Canceled)
					{
						DisplayMessage(RadAjaxPanel1, Translate("QuestionStatistic_Error_NoVariable"));
					}
				}
				else
				{
					DisplayMessage(RadAjaxPanel1, Translate("NoProjectSelected"));
				}
			}
			else if (e.CommandName == RadGrid.EditSelectedCommandName)
			{
				e.Canceled = SessionInformation.CurrentReportRequest.Report.Projects.Count == 0;
				if (!e.Canceled)
				{
					e.Canceled = Torrira.Reporting.DataSource.QuestionStatistics.GetVariables().Rows.Count == 0;
					if (e.Canceled)
					{
						DisplayMessage(RadAjaxPanel1, Translate("QuestionStatistic_Error_NoVariable"));
					}
				}
				else
				{
					DisplayMessage(RadAjaxPanel1, Translate("NoProjectSelected"));
				}
			}
		}
		#endregion
		#endregion

		#region utils JS
		/// <summary>
		/// Doubles each single quote for use in page script text, so l'été becomes l''été.
		/// </summary>
		protected string TranslateForJS(String _key)
		{
			return SessionInformation.Translate(_key).Replace("'", "''");
		}
		#endregion

		#region selection tree management
		/// <summary>
		/// Handles tree requests: saving checked groups, moving items up or down one step, and a
		/// plain refresh.
		/// </summary>
		protected void treeSelectedResultCodesAjaxPanel_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
		{
			if (e.Argument.StartsWith("SetSelectedNodes"))
			{

				//----------------------------------------------------------
				// set the new list of selected groups from the checked nodes
				//----------------------------------------------------------
				SessionInformation.CurrentDestinationGroups.Clear();
				// The list is cleared first. Checked nodes whose value gives no integer group id
				// are skipped, so only group numbers are kept.
				foreach (RadTreeNode node in treeSelectedResultCodes.CheckedNodes)
				{
					int nodeId = 0;
					if (Int32.TryParse(GetGroupNodeId(node.Value), out nodeId))
					{
						SessionInformation.CurrentDestinationGroups.Add(nodeId);
					}
				}
			}
			else if (e.Argument == "MoveUp")
			{
				List<ObjectGroup> updatedChecked = new List<ObjectGroup>();
				// MoveItemInTree fills updatedChecked with the moved groups; after the rebind
				// those groups are checked again so the user's checks survive the move.
				MoveItemInTree(true, 1, treeSelectedResultCodes, SessionInformation.CurrentReportRequest.Report.ResultCodeGroups.GroupCollection, updatedChecked);
				RefreshSelectionTree();
				CheckedTreeWithGroupsMove(treeSelectedResultCodes, updatedChecked);
			}
			else if (e.Argument == "MoveDown")
			{
				List<ObjectGroup> updatedChecked = new List<ObjectGroup>();
				MoveItemInTree(false, 1, treeSelectedResultCodes, SessionInformation.CurrentReportRequest.Report.ResultCodeGroups.GroupCollection, updatedChecked);
				RefreshSelectionTree();
				CheckedTreeWithGroupsMove(treeSelectedResultCodes, updatedChecked);
			}
			else if (e.Argument == "Refresh")
			{
				RefreshSelectionTree();
			}
		}
		/// <summary>
		/// Rebinding the tree drops the server-side destination group list, so a later add uses
		/// only groups the client sends again.
		/// </summary>
		protected void RefreshSelectionTree()
		{
			this.treeSelectedResultCodes.DataBind();

			SessionInformation.CurrentDestinationGroups.Clear();
		}
		/// <summary>
		/// Each bound row must provide Icon, NodeType and a boolean Valid column; a missing column
		/// or a null Valid makes the cast throw.
		/// </summary>
		protected void treeSelectedResultCodes_OnNodeBound(object sender, RadTreeNodeEventArgs e)
		{
			DataRowView dataRow = (DataRowView)e.Node.DataItem;
			
			e.Node.ImageUrl = dataRow["Icon"].ToString();

			e.Node.Category = dataRow["NodeType"].ToString();
			if (!((bool)dataRow["Valid"]))
			{
				e.Node.CssClass = "TreeNodeDeleted";
			}
			// Only group nodes can be renamed in place, which
			// treeSelectedResultCodes_HandleNodeEdit relies on.
			e.Node.AllowEdit = e.Node.Category == "ObjectGroup";
		}

		/// <summary>
		/// Removes each checked item from its parent group, or deletes each checked group, then
		/// renumbers custom statistic references if any group was deleted.
		/// </summary>
		protected void btnRemoveResultCode_OnClick(object sender, EventArgs e)
		{
			bool delete = false;
			List<int[]> listDestionation = new List<int[]>();
			ObjectGroupCollection _groups = SessionInformation.CurrentReportRequest.Report.ResultCodeGroups.GroupCollection;

			// Records a [number, number] pair for every group not yet marked deleted, before any
			// removal changes the collection.
			AddListDestinationForUpdateGroupInCustomStatistic(listDestionation, _groups);
			
			foreach (RadTreeNode node in treeSelectedResultCodes.CheckedNodes)
			{
				// Child nodes are located through their parent group node; a missing group is
				// skipped silently.
				if (node.Category == "Object" || node.Category == "Statistic" || node.Category == "QuestionStatistic" || node.Category == "CustomStatistic")
				{
					int groupId = int.Parse(GetGroupNodeId(node.ParentNode.Value));
					ObjectGroup groupNode = ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.ResultCode, groupId, SessionInformation.CurrentReportRequest.Report);
					if (groupNode != null)
					{
						if (node.Category == "Object")
						{
							ReportRequesteHelper.RemoveReportObjectFromGroup(GetObjectNodeId(node.Value), groupNode);
						}
						else if (node.Category == "Statistic")
						{
							// Custom statistics that use this statistic are updated before it is
							// removed from the group.
							ReportRequesteHelper.SetCustomStatisticStatusForRemovedStatistic(GetStatisticNodeId(node.Value), groupNode, SessionInformation.CurrentReportRequest.Report);
							ReportRequesteHelper.RemoveStatisticFromGroup(GetStatisticNodeId(node.Value), groupNode);
						}
						else if (node.Category == "QuestionStatistic")
						{
							ReportRequesteHelper.RemoveQuestionStatisticFromGroup(GetQuestionStatisticNodeId(node.Value), groupNode);
						}
						else if (node.Category == "CustomStatistic")
						{
							ReportRequesteHelper.RemoveCustomStatisticFromGroup(int.Parse(ReportCreationPage.GetStatisticCustomNodeId(node.Value)), groupNode);
						}
					}
				}
				else if (node.Category == "ObjectGroup")
				{
					int groupId = int.Parse(GetGroupNodeId(node.Value));
					ObjectGroup groupNode = ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.ResultCode, groupId, SessionInformation.CurrentReportRequest.Report);
					if (groupNode != null)
					{
						// Custom statistics that refer to this group are updated before the group
						// is deleted.
						ReportRequesteHelper.SetCustomStatisticStatusForRemovedGroup(groupNode.number,groupNode, SessionInformation.CurrentReportRequest.Report);
						ReportRequesteHelper.DeleteGroup(SessionInformation.CurrentReportRequest.Report, groupNode);
						SessionInformation.CurrentDestinationGroups.Remove(groupId);
						delete = true;
						// Removes the deleted group's pair from the list; the break ends the loop
						// right away, since continuing to enumerate after List.Remove would throw.
						foreach (int[] destination in listDestionation)
						{
							if(groupNode.number == destination[0])
							{
								listDestionation.Remove(destination);
								break;
							}
							
						}
					}
				}
			}
			// Validation and renumbering run only when at least one whole group was deleted.
			if (delete)
			{
				ReportRequesteHelper.ValidateResultCodeSelection(SessionInformation.CurrentReportRequest, Torrira.Reporting.DataSource.ResultCodes.GetFilteredDictionnary());
				UptadeNumberGroupForCustomStatistic(_groups, listDestionation);
			}
			RefreshSelectionTree();
		}

		/// <summary>
		/// Sets each pair's second slot to its list position, then rewrites custom statistic
		/// references. For example, pairs [1,1],[3,3] become [1,0],[3,1], and a reference to 3
		/// takes the number of _groups[1].
		/// </summary>
		private void UptadeNumberGroupForCustomStatistic(ObjectGroupCollection _groups, List<int[]> _listDestinatios)
		{
			int indexLocation = 0;
			foreach (int[] checkup in _listDestinatios)
			{
				checkup[1] = indexLocation;
				indexLocation++;
			}
			foreach (ObjectGroup group in _groups)
			{
				foreach (CustomStatistic stat in group.customStatistics)
				{
					foreach (int[] checkup in _listDestinatios)
					{
						if (stat.numerator.number == checkup[0])
						{
							stat.numerator.number = _groups[checkup[1]].number;
						}
						if (stat.denominator.number == checkup[0])
						{
							stat.denominator.number = _groups[checkup[1]].number;
						}
					}
				}
			}
		}

		/// <summary>
		/// Both slots start as the group's own number; the second slot is replaced by a list
		/// position later in UptadeNumberGroupForCustomStatistic.
		/// </summary>
		private static void AddListDestinationForUpdateGroupInCustomStatistic(List<int[]> _listDestinatios, ObjectGroupCollection _groups)
		{
			foreach (ObjectGroup group in _groups)
			{
				if (!group.deleted)
				{
					int[] destination = new int[2];
					destination[0] = group.number;
					destination[1] = group.number;
					_listDestinatios.Add(destination);
				}
			}
		}

		/// <summary>
		/// Tells the base page that this page handles result-code objects.
		/// </summary>
		protected override ObjectType.Types CurrentObjectTypeSelection
		{
			get { return ObjectType.Types.ResultCode; }
		}
		#endregion

		#region Drag and Drop handling
		/// <summary>
		/// Drops with no destination node are ignored; otherwise the dragged node, or the selected
		/// nodes, are moved under destNode.
		/// </summary>
		protected void treeSelectedResultCodes_HandleDrop(object sender, RadTreeNodeDragDropEventArgs e)
		{
			RadTreeNode sourceNode = e.SourceDragNode;
			RadTreeNode destNode = e.DestDragNode;
			if (destNode != null)
			{

				IList<RadTreeNode> selectedNodes = sourceNode.TreeView.SelectedNodes;


				// add sourceNode is not selected
				if (selectedNodes.Count <= 1)
				{
					selectedNodes.Add(sourceNode);
				}
				ArrayList selectedNodeList = new ArrayList();
				foreach (RadTreeNode node in selectedNodes)
				{
					// The check uses the dragged node's category for every selected node: when a
					// group is dragged, the children of each selected node are moved, not the
					// nodes themselves.
					if (sourceNode.Category == "ObjectGroup")
					{
						foreach (RadTreeNode childNode in node.Nodes)
						{
							selectedNodeList.Add(childNode);
						}
					}
					else
					{
						selectedNodeList.Add(node);
					}
				}

				MoveReportObjects(destNode, selectedNodeList);

				RefreshSelectionTree();

				// After the rebind the old node objects are gone, so the destination is found
				// again by value; only top-level nodes are searched.
				ExpandNode(destNode.Value);
			}
		}

		private void ExpandNode(string _nodeValue)
		{
			foreach (RadTreeNode node in treeSelectedResultCodes.Nodes)
			{
				if (_nodeValue == node.Value)
				{
					node.Expanded = true;
				}
			}
		}
		#endregion
	}
}
