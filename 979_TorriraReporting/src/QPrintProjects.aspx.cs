/*
 * Lets the user pick one project from a group tree and choose which of its questions to print,
 * keeping every choice in the session's current report request. On first load it sets the radio
 * option from the session and adds default print options. Picking a project, by node click or by
 * an ajax "ProjectTreeSelection|value|text" argument, writes the project into slot 0 of the
 * project list, looks up its questionnaire, resets the question selection to All and rebinds the
 * grid. Grid selection changes, the "UpdateReportRequest" ajax argument and saving all go through
 * SetSelectedQuestions, which compares the grid rows with the stored questions by alias.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telerik.Web.UI;
using Torrira.Data.Reporting;
using Torrira.Reporting.DataSource;
using Torrira.Reporting.GenericReportRequest.xml;
using QPrintOption = Torrira.Reporting.DataSource.QPrintOption;

namespace Torrira.Reporting
{
	public class QPrintProjects : QPrintCreationPage
	{
		/// <summary>
		/// Tree node values start with one of these prefixes. "OG:" does not contain "O:", so a
		/// Contains check on the object prefix tells project nodes from group nodes.
		/// </summary>
		public static string GroupNodePrefix = "OG:";
		public static string ObjectNodePrefix = "O:";
		protected RadAjaxManager MainAjaxManager;
		protected System.Web.UI.WebControls.ObjectDataSource ProjectDataSource;
		protected System.Web.UI.WebControls.ObjectDataSource GroupedProjectsDataSource;
		protected System.Web.UI.WebControls.ObjectDataSource QuestionsDataSource;
		protected RadAjaxLoadingPanel MainAjaxLoadingPanel;
		protected WaitingPanel WaitingPanel;
		protected RadAjaxPanel PageAjaxPanel;
		protected RadSplitter ProjectSplitter;
		protected RadPane ProjectSelectionPane;
		protected RadTreeView GroupTreeView;
		protected RadSplitBar split;
		protected RadPane QuestionsPane;
		protected System.Web.UI.WebControls.Panel panQuestionsOptions;
		protected System.Web.UI.WebControls.RadioButtonList optQuestions;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected RadGrid grdQuestions;
		protected void Page_Load(object sender, EventArgs e)
		{

			// Assigned on every request, postbacks included, not only on the first load.
			AjaxManager = PageAjaxPanel;


			// Only on the first load, so a postback does not overwrite the radio choice the user
			// just made with the value stored in the session.
			if (!IsPostBack)
			{

				InitializeControls();

				((MasterPage)Master).MasterpageBodyTag.Attributes.Add("onBeforeUnload",
									   "return UpdateReportRequest();");
			}
		}

		private void InitializeControls()
		{

			//refresh options
			RefreshQuestionOptions();

			//set default options
			SetDefaultOptions();
		}



		/// <summary>
		/// Copies the grid selection into the session request before the save, then returns true,
		/// so the save is never cancelled here.
		/// </summary>
		public override bool OnBeforeSaveReport(GenericReportRequest.xml.ReportRequest _reportRequest)
		{
			UpdateReportRequest();
			return true;
		}

		protected void GroupTreeView_OnNodeClick(object o, RadTreeNodeEventArgs e)
		{
			// Group nodes are ignored; only project nodes change the request.
			if (((ControlItem)GroupTreeView.SelectedNode).Value.Contains(ObjectNodePrefix))
			{

				ReportLog.Logger.Trace("QPrintProjects GroupTreeView_OnNodeClick Get Questionnaire Id Started! ");

				GenericReportRequest.xml.ReportRequest reportRequest = SessionInformation.CurrentGenericReportRequest;

				//set projects selection in session
				if (reportRequest.Report.Projects.ProjectCollection.Count == 0)
				{
					// Makes sure slot 0 exists, because only the first project entry is used.
					reportRequest.Report.Projects.ProjectCollection.Add();
				}

				// For a value such as "O:42", GetObjectNodeId returns "42", which becomes the id
				// 42.
				reportRequest.Report.Projects.ProjectCollection[0].id = Convert.ToInt32(GetObjectNodeId(((ControlItem)GroupTreeView.SelectedNode).Value));
				reportRequest.Report.Projects.ProjectCollection[0].name = ((ControlItem)GroupTreeView.SelectedNode).Text;

				DateTime startTime = DateTime.Now;


				reportRequest.Report.QPrintRequest.questionnaireID = (int)Manager.DirectoryServerClient.GetProject((uint)reportRequest.Report.Projects.ProjectCollection[0].id).Questionnaire().ID;

				ReportLog.Logger.Trace("QPrintProjects GroupTreeView_OnNodeClick Get Questionnaire Id duration: " + Manager.GetEllapsedTimeString(startTime));
				// The language code is taken from the first row of the first languages table.
				reportRequest.Report.QPrintRequest.AdditionalOptions.languageCode = LanguagesDS.Get().Tables[0].Rows[0]["LanguageCode"] as string;
				// A new project starts with all questions and an empty list, so no aliases from
				// the previous project carry over.
				reportRequest.Report.QPrintRequest.QPQuestions.selection = QuestionsSelection.All;
				reportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection.Clear();

				// The grid is rebound for the new questionnaire, then rows matching stored aliases
				// are marked again.
				grdQuestions.Rebind();
				RefreshQuestionGrid();
			}
		}
		/// <summary>
		/// Only List mode lets the user pick rows. The session is not changed here;
		/// SetSelectedQuestions does that later.
		/// </summary>
		protected void optQuestions_SelectedIndexChanged(object sender, EventArgs e)
		{
			//set property
			if (optQuestions.SelectedValue == QuestionsSelection.List.ToString())
			{
				grdQuestions.Enabled = true;
			}
			else
			{
				grdQuestions.Enabled = false;
			}
		}
		/// <summary>
		/// Selects and expands the tree node of the stored project, if there is one. An id of 0
		/// means no project is stored. Walking up to the root expands each ancestor and clears its
		/// selection, so only the project node stays selected.
		/// </summary>
		private void RefreshSelectedProject()
		{
			int selectedProjectId = 0;

			if (SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Count > 0)
			{
				selectedProjectId = SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection[0].id;
			}

			if (selectedProjectId != 0)
			{
				RadTreeNode selectedItem = GroupTreeView.FindNodeByValue(ObjectNodePrefix + selectedProjectId.ToString());
				if (selectedItem != null)
				{
					selectedItem.Selected = true;
					selectedItem.Expanded = true;
					RadTreeNode node = selectedItem;
					while (node.ParentNode != null)
					{
						node.ParentNode.Expanded = true;
						node.ParentNode.Selected = false;
						node = node.ParentNode;
					}
				}
			}
		}
		/// <summary>
		/// The radio items are matched by the name of the stored selection value.
		/// </summary>
		private void RefreshQuestionOptions()
		{

			//set property
			string qSelectionOption =
					SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.selection.ToString();


			//set values
			optQuestions.SelectedValue = qSelectionOption;


			//set property
			if (optQuestions.SelectedValue == QuestionsSelection.List.ToString())
			{
				grdQuestions.Enabled = true;
			}
			else
			{
				grdQuestions.Enabled = false;
			}
		}
		/// <summary>
		/// Marks the grid rows whose alias column text equals a stored question alias. Only the
		/// first matching row is marked for each alias, and rows are never unselected here.
		/// </summary>
		private void RefreshQuestionGrid()
		{

			//get grid column index
			int columnIndex =
						   grdQuestions.Columns.FindByUniqueName("QuestionAlias").OrderIndex;

			//refresh the selection in a loop
			foreach (QPQuestion currentQQuestion in SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions)
			{
				foreach (GridItem item in grdQuestions.Items)
				{
					if (item.Cells[columnIndex].Text == currentQQuestion.alias)
					{
						item.Selected = true;
						break;
					}
				}
			}

		}
		/// <summary>
		/// Runs after each bind, so selections survive a rebind.
		/// </summary>
		protected void grdQuestions_OnDataBound(object sender, EventArgs e)
		{
			RefreshQuestionGrid();
		}
		protected void grdQuestions_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			SetSelectedQuestions(SessionInformation.CurrentGenericReportRequest);
		}

		/// <summary>
		/// All and ExcludeAllTypeOther only change the selection value and keep the stored list.
		/// List mode updates the list from the grid: selected rows with new aliases are appended,
		/// and unselected rows with stored aliases are removed. Stored aliases with no row in the
		/// grid stay. Example: stored {A,B}; the grid has A selected, B unselected and C selected;
		/// the result is {A,C}.
		/// </summary>
		private void SetSelectedQuestions(GenericReportRequest.xml.ReportRequest _request)
		{
			//get the option selected
			if (optQuestions.SelectedItem.Value == QuestionsSelection.All.ToString())
			{
				_request.Report.QPrintRequest.QPQuestions.selection = QuestionsSelection.All;
			}
			else if (optQuestions.SelectedItem.Value == QuestionsSelection.List.ToString())
			{

				//create a copy of q print questions for finding out addition and deletion
				Dictionary<string, QPQuestion> qPrintQuestions = new Dictionary<string, QPQuestion>();
				foreach (QPQuestion q in _request.Report.QPrintRequest.QPQuestions)
				{
					// Add throws if the stored list holds the same alias twice.
					qPrintQuestions.Add(q.alias, q);
				}

				_request.Report.QPrintRequest.QPQuestions.selection = QuestionsSelection.List;
				int columnIndex = grdQuestions.Columns.FindByUniqueName("QuestionAlias").OrderIndex;

				List<QPQuestion> questionsToRemove = new List<QPQuestion>();

				foreach (GridItem item in grdQuestions.Items)
				{
					if (item.Selected)
					{
						//if this item is not present in previous q print questions add it
						if (!qPrintQuestions.ContainsKey(item.Cells[columnIndex].Text))
						{
							QPQuestion newQuestion =
								 _request.Report.QPrintRequest.QPQuestions.QPQuestionCollection.Add(new QPQuestion());
							newQuestion.alias = item.Cells[columnIndex].Text;
						}
					}
					else
					{
						//if question unselected
						if (qPrintQuestions.ContainsKey(item.Cells[columnIndex].Text))
						{
							questionsToRemove.Add(qPrintQuestions[item.Cells[columnIndex].Text]);
						}
					}
				}

				//remove unselected questions
				foreach (QPQuestion qPQuestion in questionsToRemove)
				{
					// Removals are gathered during the grid loop and applied only after it.
					_request.Report.QPrintRequest.QPQuestions.QPQuestionCollection.Remove(qPQuestion);
				}


			}
			else if (optQuestions.SelectedItem.Value == QuestionsSelection.ExcludeAllTypeOther.ToString())
			{
				_request.Report.QPrintRequest.QPQuestions.selection = QuestionsSelection.ExcludeAllTypeOther;
			}
		}



		/// <summary>
		/// Fills print options from the option table only when both option lists are empty, so a
		/// request that already has options keeps them. Type 1 rows become question options, type 2
		/// rows become choice options, and other types are skipped.
		/// </summary>
		private void SetDefaultOptions()
		{
			GenericReportRequest.xml.ReportRequest _request = SessionInformation.CurrentGenericReportRequest;
			if (_request.Report.QPrintRequest.Options.QuestionOptions.Count == 0 &&
			_request.Report.QPrintRequest.Options.ChoiceOptions.Count == 0)
			{
				DataTable table = QPrintOption.Get().Tables[0];
				foreach (DataRow dr in table.Rows)
				{
					string optionName = dr["QPrintOptionName"] as string;
					int optionTypeId = Convert.ToInt32(dr["QPrintOptionTypeId"]);

					Option opt = new Option();
					opt.name = optionName;

					if (optionTypeId == 1)
					{
						_request.Report.QPrintRequest.Options.
							  QuestionOptions.OptionCollection.Add(opt);
					}
					else if (optionTypeId == 2)
					{
						_request.Report.QPrintRequest.Options.
							  ChoiceOptions.OptionCollection.Add(opt);
					}
				}
			}
		}

		protected void MainAjaxManager_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
		{
			// Only the "UpdateReportRequest" argument is handled; any other argument does nothing.
			if (e.Argument == "UpdateReportRequest")
			{
				UpdateReportRequest();
			}
		}

		private void UpdateReportRequest()
		{
			SetSelectedQuestions(SessionInformation.CurrentGenericReportRequest);
		}



		/// <summary>
		/// Selects and expands the root and expands its first child. RefreshSelectedProject then
		/// moves the selection to the stored project and clears it on the root.
		/// </summary>
		protected void GroupTreeView_DataBound(object sender, EventArgs e)
		{
			if (GroupTreeView.Nodes.Count > 0)
			{
				GroupTreeView.Nodes[0].Selected = true;
				GroupTreeView.Nodes[0].Expanded = true;
				if (GroupTreeView.Nodes[0].Nodes.Count > 0)
				{
					GroupTreeView.Nodes[0].Nodes[0].Expanded = true;
				}

				RefreshSelectedProject();
			}
		}

		protected void GroupTreeView_NodeBound(object sender, RadTreeNodeEventArgs e)
		{
			// Each node is bound from a data row that supplies an icon path and a node type.
			DataRowView item = (DataRowView)e.Node.DataItem;
			e.Node.ImageUrl = item["Icon"].ToString();
			e.Node.Category = item["NodeType"].ToString();
		}
		/// <summary>
		/// Returns null for a group value, otherwise the text after "O:" with spaces trimmed, for
		/// example "O: 17" gives "17".
		/// </summary>
		private static string GetObjectNodeId(string _value)
		{
			if (_value.Contains(GroupNodePrefix))
			{
				return null;
			}
			else
			{
				return _value.Substring(ObjectNodePrefix.Length).Trim();
			}
		}

		private static string GetGroupNodeId(string _value)
		{
			// Strips "OG:" without trimming, for example "OG:5" gives "5".
			return _value.Substring(GroupNodePrefix.Length);
		}

		//Set the project in session and refreshes the questions
		protected void PageAjaxPanel_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
		{
			// The argument has the form "ProjectTreeSelection|value|text". Only the third part is
			// taken as the name, so a name that contains '|' is cut at that character.
			if (e.Argument.Split(new char[] { '|' })[0] == "ProjectTreeSelection")
			{
				//get the values
				string value = e.Argument.Split(new char[] { '|' })[1];
				string text = e.Argument.Split(new char[] { '|' })[2];

				string selectedId = GetObjectNodeId(value);

				if (selectedId == null)
				{
					//dont do anything if this is a group
					return;
				}

				GenericReportRequest.xml.ReportRequest reportRequest = SessionInformation.CurrentGenericReportRequest;

				if (reportRequest.Report.Projects.ProjectCollection.Count == 0)
				{
					reportRequest.Report.Projects.ProjectCollection.Add();
				}

				reportRequest.Report.Projects.ProjectCollection[0].id = Convert.ToInt32(selectedId);
				reportRequest.Report.Projects.ProjectCollection[0].name = text;

				DateTime startTime = DateTime.Now;
				ReportLog.Logger.Trace("QPrintProjects PageAjaxPanel_OnAjaxRequest Get Questionnaire Started ");
				// The questionnaire lookup is logged with its duration.
				DirectoryServer.IVxQuestionnaire quest = Manager.DirectoryServerClient.GetProject((uint)reportRequest.Report.Projects.ProjectCollection[0].id).Questionnaire();
				ReportLog.Logger.Trace("QPrintProjects PageAjaxPanel_OnAjaxRequest Get Questionnaire duration: " + Manager.GetEllapsedTimeString(startTime));

				// With no questionnaire, the id is set to 0, and the language code and question
				// selection are left as they were.
				if (quest == null)
				{
					reportRequest.Report.QPrintRequest.questionnaireID = 0;
				}
				else
				{
					reportRequest.Report.QPrintRequest.questionnaireID = (int)quest.ID;
					reportRequest.Report.QPrintRequest.AdditionalOptions.languageCode = LanguagesDS.Get().Tables[0].Rows[0]["LanguageCode"] as string;
					reportRequest.Report.QPrintRequest.QPQuestions.selection = QuestionsSelection.All;
					reportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection.Clear();
				}
				grdQuestions.Rebind();
				RefreshQuestionGrid();
			}
		}
	}
}
