/*
 * Holds one table column's display position and visibility.
 */
namespace Evsano.API.DTO
{
    public class DataTableColumnConfigDTO
    {
        public int Position { get; set; }

        public bool Visible { get; set; }
    }
}
