/*
 * Carries one category's id, owning context id, name and base-category flag; of these, only Name
 * is marked DataTableSearchable.
 */
using System.Linq.Expressions;

using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Evsano.API.Library
{
    public class CategoryDTO  
    {
        public int Id { get; set; }
        public int ContextId { get; set; }
        [DataTableSearchable]
        public string Name { get; set; }
        public bool IsBaseCategory { get; set; }
    }
}
