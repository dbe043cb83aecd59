/*
 * Loads one respondent of a project using the calling identity's directory client, language and
 * time zone, and reports whether it may be edited. The constructor pads the id to ten digits, so
 * "42" becomes "0000000042", then loads the respondent at once. If no record is found, Respondent
 * is an empty object rather than null.
 */
using Torrira.Data;
using DirectoryServer;
using DirectoryServer.ProjectManagement;
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Converters.Respondents;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Respondents;

namespace CommandCenter.WebAPI.Helpers {
	public class RespondentHelper {
		public DirectoryServerClient Client {
			get;
			private set;
		}
		public string Language {
			get;
			private set;
		}
		public int TimeZone {
			get;
			private set;
		}
		public int ProjectId {
			get;
			private set;
		}
		public string RespondentIdWithLeadingZero {
			get;
			private set;
		}
		public Respondent Respondent {
			get;
			private set;
		}

		/// <summary>
		/// Each read reloads the respondent through IsLocationServer, and it is editable only when
		/// located on the server and not online.
		/// </summary>
		public bool IsRespondentEditable => this.IsLocationServer() && !Respondent.Online;

		public RespondentHelper(AuthenticatedIdentity identity, int projectId, string respondentId) {
			this.Client = identity.DirectoryServerClient;
			this.Language = identity.Language;
			this.TimeZone = identity.TimeZone;
			this.ProjectId = projectId;
			this.RespondentIdWithLeadingZero = respondentId.PadLeft(10, '0');
			this.Respondent = this.GetRespondent();
		}

		private Respondent GetRespondent() {
			var projectContainer = new ProjectContainer(this.Client, (uint)ProjectId);

			// Uses a simple browse, with A4S enabled or not from the project container, and takes
			// only the first returned row.
			var respondent = Respondents.GetRespondent(RespondentIdWithLeadingZero, ProjectId, TimeZone, Language, BrowseDetailsEnum.SimpleBrowse, projectContainer.EnableA4S).GetFirstRow();

			if (respondent == null) {
				return new Respondent();
			}

			return RespondentConverter.Convert(respondent, null);
		}

		private bool IsLocationServer() {
			var respondent = this.GetRespondent();

			// Emptiness is checked on the stored Respondent, while "server" is matched, ignoring
			// case, against the freshly reloaded copy.
			return !string.IsNullOrEmpty(Respondent.Location) && respondent.Location.ToLower() == "server";
		}
	}
}
