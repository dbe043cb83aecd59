using Evsano.API.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using MelviVio.Web.Controls.Grids;

namespace MelviVio.Web.Controls
{
    /// <summary>
    /// Static helpers that map grid cells to answer variables and build their names.
    /// </summary>
    public class GridSettings
    {
        /// <summary>
        /// Gets the <see cref="IVariable"/> associated to this <see cref="Column"/>'s cell and given <see cref="VariableRow"/>. 
        /// Returns null if the requested row does not contain this column type or the variable is not found.
        /// </summary>
        public static IVariable GetCellVariable(VariableRow row, Column column, IEnumerable<IVariable> variables)
        {
            // Any null argument gives null. Names are compared ignoring case, and the first match
            // wins. The column position indexes into the row's variable names.
            return (row == null || column == null || variables == null) ?
                null : variables.FirstOrDefault(v => string.Equals(v.Name, row.VariableNames[column.Position], StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// For example, question "Q1", column 2, row 3 gives "Q1_B3".
        /// </summary>
        public static string GenerateVariableName(string _questionName, int _columnPosition, int _rowPosition)
        {
            return string.Format("{0}_{1}{2}", _questionName, GenerateColumnCode(_columnPosition), _rowPosition);
        }

        private static string GenerateColumnCode(int _columnPosition)
        {
            // Bijective base-26 letters: 1 gives "A" and 28 gives "AB" (28/26 = 1 gives "A", 28%26
            // = 2 gives "B"). Position 0 gives an empty code.
            return (_columnPosition == 0) ? ("") : (GenerateColumnCode(_columnPosition / 26) + ((char)(64 + (_columnPosition % 26))));
        }
    }
}
