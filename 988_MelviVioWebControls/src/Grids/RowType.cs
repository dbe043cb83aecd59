/*
 * Defines a byte-sized set of grid row kinds, each with a fixed numeric value.
 */
namespace MelviVio.Web.Controls.Grids
{
    public enum RowType : byte
    {
        /// <summary>
        /// Zero, so an unset RowType field defaults to Unknown.
        /// </summary>
        Unknown = 0,
        Title = 1,
        Variable = 2,
        Text = 3,
        Open = 4,
        ContainedResponseTable = 5
    }


}
