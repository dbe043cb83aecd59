namespace Evsano.WebAPI.Converters.Panel
{
    using Evsano.API.Panel;
    using Evsano.API.WebAPI.Results;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;

    /// <summary>
    /// Static class for all Panelist Importation converters.
    /// </summary>
    internal static class PanelistImportationConverter
    {
        /// <summary>
        /// Converts an <see cref="IEnumerable{T}"/> of <see cref="PanelistImportDTO"/> instances to an <see cref="IEnumerable{T}"/> of <see cref="ImportPanelistResult"/> instances.
        /// </summary>
        /// <param name="importations">The <see cref="IEnumerable{T}"/> of <see cref="PanelistImportDTO"/> instances to convert.</param>
        /// <returns>An <see cref="IEnumerable{T}"/> of <see cref="ImportPanelistResult"/> instances.</returns>
        internal static IEnumerable<ImportPanelistResult> ConvertImportationResult(IEnumerable<PanelistImportDTO> importations)
        {
            // A null sequence throws ArgumentNullException here instead of returning null. The
            // projection is lazy, so the source is read each time the result is enumerated.
            return importations.Select(x => new ImportPanelistResult { ImportationId = x.Id, Status = x.Status });
        }
    }
}
