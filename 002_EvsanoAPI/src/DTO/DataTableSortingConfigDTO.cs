/*
 * Names the sort column and whether the sort runs ascending.
 */
namespace Evsano.API.DTO
{
    public class DataTableSortingConfigDTO
    {
        public string Column { get; set; }

        public bool Ascending { get; set; }
    }
}
