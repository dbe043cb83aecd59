/*
 * Shows a panelist's id and point balance, plus whether the points transactions may be modified.
 */
using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class PanelistPointsViewModel
    {

        public PanelistPointsViewModel()
        {

        }
        /// <summary>
        /// Copies only the id and the points. CanModifyPointsTransactions stays false until it is
        /// set.
        /// </summary>
        public PanelistPointsViewModel(PanelistDTO panelist)
        {
            Id = panelist.Id;
            Points = panelist.Points;
        }
        
        public int Id { get; set; }

        public int Points { get; set; }

        public bool CanModifyPointsTransactions { get; set; }

    }
}
