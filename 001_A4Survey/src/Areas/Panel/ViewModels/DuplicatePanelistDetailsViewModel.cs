/*
 * Turns a panelist flagged as a duplicate, together with the panelists it matched, into the title,
 * ids, messages and button flags shown on a duplicate-details view. The constructor computes every
 * value once from the panelist's status and the matched array. The setters let callers change
 * those values afterwards.
 */
using Evsano.API.Panel;
using System.Linq;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class DuplicatePanelistDetailsViewModel
    {
        public DuplicatePanelistDetailsViewModel( PanelistDTO panelist, PanelistDTO[] existingPanelists )
        {
            // Any status other than FileDuplicate, not only PanelDuplicate, gets the
            // panel-duplicates title.
            this.Title = panelist.Status == PanelistStatus.FileDuplicate ? Resources.Titles.FileDuplicates : Resources.Titles.PanelDuplicates;
            this.PanelistId = panelist.Id;
            this.ExistingPanelists = existingPanelists;
            this.ExistingPanelistsCount = ExistingPanelists?.Count() ?? 0;

            // With a null or empty array, the id list, the compare id and both messages stay at
            // their defaults: null, 0, null and null.
            if ( this.ExistingPanelists != null && this.ExistingPanelistsCount > 0 )
            {
                this.ExistingPanelistIds = string.Join( ",", this.ExistingPanelists.Select( p => p.Id ) );
                // The first matched panelist is the one compared first; for example, ids 7 and 9
                // give ExistingPanelistIds "7,9" and PanelistsCompareId 7.
                this.PanelistsCompareId = this.ExistingPanelists.Select( x => x.Id ).FirstOrDefault();
                this.DuplicateMessageTop = this.DuplicateMessageBottom = $"{this.ExistingPanelistsCount} {this.Title}";
            }
            // Navigation between matches appears only when there are at least two. Accept is
            // offered for file duplicates, and accept-as-new and merge for panel duplicates; a
            // panelist with any other status gets none of the three buttons.
            this.NavigationVisible = ExistingPanelistsCount >= 2;
            this.BtnAcceptVisible = panelist.Status == PanelistStatus.FileDuplicate;
            this.BtnAcceptAsNewVisible = panelist.Status == PanelistStatus.PanelDuplicate;
            this.BtnAcceptAsMergeVisible = panelist.Status == PanelistStatus.PanelDuplicate;
        }

        private PanelistDTO[] ExistingPanelists { get; set; }

        public string Title { get; set; }

        public int PanelistId { get; set; }

        public int ExistingPanelistsCount { get; set; }

        public int PanelistsCompareId { get; set; }

        public string ExistingPanelistIds { get; set; }

        public string DuplicateMessageTop { get; set; }

        public string DuplicateMessageBottom { get; set; }

        public bool NavigationVisible { get; set; }

        public bool BtnAcceptVisible { get; set; }

        public bool BtnAcceptAsNewVisible { get; set; }

        public bool BtnAcceptAsMergeVisible { get; set; }
    }
}
