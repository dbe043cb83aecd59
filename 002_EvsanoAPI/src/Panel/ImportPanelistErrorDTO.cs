/*
 * Pairs one import error type with the attribute names it concerns.
 */
using Evsano.API.Panel;
using System.Collections.Generic;

namespace Evsano.API.Panel
{
    public class ImportPanelistErrorDTO
    {
        public ImportPanelistErrorType ErrorType { get; set; }
        public IEnumerable<string> Attributes { get; set; }
    }
}
