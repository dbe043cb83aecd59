using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web;
using Torrira.SAT.BLL;
using Evsano.Utilities;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Evsano.API.SAT;
using Evsano.Model.EvsanoDatabase;

namespace Torrira.SurveyEngine.Debug
{
	/// <summary>
	/// Debug Page.
	/// </summary>
	public class Debug : DebugPage
	{
		public const string DEBUG_SELECTEDCLIENTID = "selectedClientId";

		protected Repeater RepeaterClient;
		protected Repeater QuestionnaireRepeater;

		#region Properties
		/// <summary>
		/// Gets the selected client id.
		/// </summary>
		/// <value>The selected client id.</value>
		protected int SelectedClientId
		{
			get
			{
				int clientId;
				if (!int.TryParse(Request[DEBUG_SELECTEDCLIENTID], out clientId))
				{
					// A missing or non-numeric client id gives -1, which means no client is
					// selected.
					return -1;
				}
				return clientId;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			//Init the session with every value of a new Session
			if (!IsPostBack)
			{
				//Clear session in entirety
				Session.Clear();
                //Clear the Respondent Context as well by setting a brand new context
				RespondentContext.Current.Clear();
                //reset authentification
                IsDebugUser = true;               
            }
		}
		#endregion

		#region Events
		/// <summary>
		/// Handles the Load event of the Page control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				BindClientList();
				// Questionnaires are listed only for a positive client id.
				if (SelectedClientId > 0)
				{
					BindQuestionnnaireList(SelectedClientId);
				}
			}
			
		}
		#endregion

		#region Methods
		/// <summary>
		/// Binds the client list.
		/// </summary>
		private void BindClientList()
		{
			IEnumerable<Client> clients = Evsano.Data.DataContext.System.GetClients();
			RepeaterClient.DataSource = clients;
			RepeaterClient.DataBind();
		}

		/// <summary>
		/// Binds the questionnnaire list.
		/// </summary>
		/// <param name="clientId">The client id.</param>
		private void BindQuestionnnaireList(int clientId)
		{
			// The context is disposed once the repeater has bound its data.
			using (IQuestionnaireManagementContext context = ContextProvider.GetQuestionnaireManagementContext(clientId, false))
			{
				QuestionnaireRepeater.DataSource = context.GetQuestionnaireListForDropDown();
				QuestionnaireRepeater.DataBind();
			}
		}
		#endregion

		/// <summary>
		/// Gets the encrypted URL.
		/// </summary>
		/// <param name="projectId">The project id.</param>
		/// <returns>System.String.</returns>
		protected string GetEncryptedURL(int projectId)
		{
			// The token depends on the client id in the request, so links built with no client
			// selected use -1.
			return "?st=" + Encrypter.GetEncryptedSurveyToken(SelectedClientId, projectId);
		}
	}
}
