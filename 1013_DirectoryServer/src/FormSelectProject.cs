/*
 * Shows a modal list of projects and returns the id of the one picked. The constructor queries the
 * directory under the root node once per requested type and adds each row's ID and Name as a
 * key/value pair. SelectProjectId shows the form and returns that key, or 0.
 */
using System;
using System.Windows.Forms;
using Torrira.Common.Collections;

namespace DirectoryServer
{
    /// <summary>
    /// Dialog that lists the projects of the given types (and, when a questionnaire id is given,
    /// only those using it) and returns the id the user picks, or 0 when cancelled.
    /// </summary>
    public class FormSelectProject : Form
    {
        private readonly ListBox projects = new ListBox { Dock = DockStyle.Fill };

        private FormSelectProject(DirectoryServerClient client, DirectoryItemType[] types, uint questionnaireId)
        {
            Text = "Select a project";
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(projects);
            Controls.Add(ok);
            AcceptButton = ok;
            projects.DisplayMember = "Value";
            // Questionnaire 7 gives the filter QuestionnaireId=7; 0 gives an empty filter.
            string filter = questionnaireId == 0 ? "" : "QuestionnaireId=" + questionnaireId;
            foreach (DirectoryItemType type in types)
            {
                IVoxDataList list = client.GetDataListFromItemID(client.GetRootNodeId(), VxItemType.TYPE_GROUPACTION,
                    DirectoryServerClient.GetDSKindFromProjectType(type), true,
                    DirectoryServerClient.GetDSTypeFromProjectType(type), filter, null);
                // Rows from every type are appended in order with no de-duplication, so a project
                // found under two types is listed twice.
                for (int i = 0; i < list.RowCount(); i++)
                {
                    projects.Items.Add(new System.Collections.Generic.KeyValuePair<uint, string>(list.GetRowUIntValue(i, "ID"), list.GetRowStringValue(i, "Name")));
                }
            }
        }

        public static uint SelectProjectId(string language, DirectoryServerClient client, DirectoryItemType[] types, uint questionnaireId)
        {
            using (FormSelectProject form = new FormSelectProject(client, types, questionnaireId))
            {
                // Closing the form, or pressing OK with nothing selected, both return 0.
                if (form.ShowDialog() != DialogResult.OK || form.projects.SelectedItem == null)
                {
                    return 0;
                }
                return ((System.Collections.Generic.KeyValuePair<uint, string>)form.projects.SelectedItem).Key;
            }
        }
    }
}
