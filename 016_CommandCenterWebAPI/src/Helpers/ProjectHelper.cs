using System.Collections.Generic;
using System.Linq;
using Torrira.Data;
using CommandCenter.API.Definition.Settings;
using CommandCenter.WebAPI.Converters;

namespace CommandCenter.WebAPI.Helpers {
	public static class ProjectHelper {
		public static FieldOptions GetProjectOptions(int projectId, int userId) {
			var torriraFieldOption = new FieldOption();
			var ds = new System.Data.DataSet();

			torriraFieldOption.Fill((uint)projectId, userId, ds, "FieldOptions");

			return InstallationConverter.Convert<FieldOptions>(ds);
		}

		/// <summary>
		/// Retrieves a list of private variable names from the project's configuration options,  <seealso cref="GetProjectOptions(int, int)"/>
		/// </summary>
		/// <param name="projectId">The ID of the project from which to retrieve the private variables.</param>
		/// <param name="userId">The ID of the user requesting the private variables.</param>
		/// <returns>A list of private variable names as strings.  Returns an empty list if no private variables are defined.</returns>
		public static IEnumerable<string> GetPrivateVariablesFromProject(int projectId, int userId) {
			var projectOptions = GetProjectOptions(projectId, userId);

			if (string.IsNullOrEmpty(projectOptions.PIIVariables)) {
				return new List<string>();
			}

			return projectOptions.PIIVariables.Split(',');
		}
	}
}
