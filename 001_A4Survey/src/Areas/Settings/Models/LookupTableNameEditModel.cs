/*
 * Loads one entry of a lookup table and splits its row into privacy and visibility flags plus the
 * remaining fields for the form.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Web;
using Evsano.Data;
using Evsano.Model.ClientDatabase;

namespace A4Survey.Areas.Settings.Models
{
    public class LookupTableNameEditModel
    {
        public LookupTableNameEditModel() { }

        public LookupTableNameEditModel(int id, int tableId)
        {
            var data = DataContext.Current.LookupTables.GetLookupTableName(tableId, id);

            // The indexer throws if the loaded row lacks either Internal key.
            string visiblePrivate = data["InternalPrivate"];
            string visible = data["InternalVisible"];
            // Id 0 forces Visible on, whatever the loaded row says.
            if (id == 0) visible = "True";

            // Removing the Internal keys leaves only the editable columns in FormData. Removing a
            // key that is absent does nothing.
            data.Remove("InternalId");
            data.Remove("InternalVisible");
            data.Remove("InternalPrivate");
            data.Remove("InternalRespondent");
            data.Remove("InternalSource");
            data.Remove("InternalSurveyId");
            data.Remove("InternalSurveyName");

            // Each flag compares against "True" exactly, so "true" or null reads as false.
            this.Private = visiblePrivate == "True";
            this.Visible = visible == "True";
            this.Id = id;
            this.TableId = tableId;
            this.FormData = data;
        }

        public int TableId { get; set; }
        public int Id { get; set; }
        public bool CanModify { get; set; }

        public bool Private { get; set; }
        public bool Visible { get; set; }
        public Dictionary<string, string> FormData { get; set; }
        public int[] MergeIds { get; set; }
    }
}
