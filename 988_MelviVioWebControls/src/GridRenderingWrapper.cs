/*
 * Extends GridWrapper with layout facts used when rendering a grid: whether any row shows a right
 * label or a right-side open end, how often headers repeat, and which leading rows form the
 * header.
 */
using Evsano.API;
using System.Collections.Generic;
using System.Linq;
using MelviVio.Web.Controls.Grids;

namespace MelviVio.Web.Controls
{
    internal class GridRenderingWrapper : GridWrapper
    {
        /// <summary>
        /// Both caches stay null until first read and are then fixed, so later changes to Rows do
        /// not change the cached answers.
        /// </summary>
        private bool? hasRightLabel;
        private bool? hasRightOpenEnds;

        public GridRenderingWrapper(IControlDataProvider provider) : base(provider)
        {
        }

        internal virtual bool HasRightLabel
        {
            get
            {
                if (!hasRightLabel.HasValue)
                {
                    hasRightLabel = Rows.Any(r => !string.IsNullOrWhiteSpace(r.RightLabel));
                }
                return hasRightLabel.Value;
            }
        }

        internal bool HasRightOpenEnds
        {
            get
            {
                if (!hasRightOpenEnds.HasValue)
                {
                    hasRightOpenEnds = Rows.OfType<VariableRow>().Any(r => r.OpenEnd != null && r.OpenEnd.TypeEnum == Evsano.API.Enums.GridOpenEndType.Right);
                }
                return hasRightOpenEnds.Value;
            }
        }

        /// <summary>
        /// A missing RepeatHeader setting gives 0.
        /// </summary>
        internal int RepeatHeaders => Provider.GetSetting<int?>("RepeatHeader").GetValueOrDefault();

        internal virtual IEnumerable<Row> GetHeaderRows()
        {
            // Sorting by Position comes first, so the run stops at the first row in position order
            // that is neither TitleRow nor TextRow.
            return Rows.OrderBy(row => row.Position).TakeWhile(row => row is TitleRow || (row is TextRow));
        }
    }
}
