/*
 * Looks up questionnaire folder names by id through a directory server client and keeps them in a
 * per-instance dictionary, which GetFolderName fills through GetOrAdd.
 */
using System.Collections.Generic;
using DirectoryServer;

namespace CommandCenter.WebAPI.Helpers {
	public class QuestionnaireFolderNameHelper {
		private readonly DirectoryServerClient directoryServerClient;

		private readonly IDictionary<uint, string> folderNames;


		public QuestionnaireFolderNameHelper(DirectoryServerClient directoryServerClient) {
			this.directoryServerClient = directoryServerClient;
			this.folderNames = new Dictionary<uint, string>();
		}

		public string GetFolderName(uint id) {
			return folderNames.GetOrAdd(id, this.RetrieveFolderName);
		}

		private string RetrieveFolderName(uint id) {
			// Yields null when the directory server returns no item for the id.
			return this.directoryServerClient.GetItem(id)?.Name;
		}
	}
}
