/*
 * Extends the panelist search row with attribute columns held as four parallel sequences, and
 * rebuilds them into PanelistAttributeDTO objects when PanelistAttributes is read, which ToDTO
 * then carries over.
 */
using Evsano.API.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API.Panel
{
    public class FindPanelistWithAttributesDTO : FindPanelistDTO
    {

        [DataTableSearchable]
        public IEnumerable<int > AttributeDefinitionId { get; set; }
        [DataTableSearchable]
        public IEnumerable<string> Name { get; set; }
        [DataTableSearchable]
        public IEnumerable<string> Value { get; set; }
        [DataTableSearchable]
        public IEnumerable<DateTime?> AttributeLastModification { get; set; }
        
        /// <summary>
        /// Zips the four sequences by position and stops at the shortest, e.g. ids [1,2,3] with
        /// names [a,b] give two attributes. A null sequence throws on read, and each read builds a
        /// new list.
        /// </summary>
        public override ICollection<PanelistAttributeDTO> PanelistAttributes
            => AttributeDefinitionId.Zip(Name, (id, name) => new PanelistAttributeDTO
            {
                PanelistId = Id,
                AttributeDefinitionId = id,
                Name = name
            }).Zip(Value, (a, value) => { a.Value = value; return a; })
            .Zip(AttributeLastModification, (a, modified) =>
            {
                a.LastModification = modified;
                return a;
            })
            .ToList();
    }
}
