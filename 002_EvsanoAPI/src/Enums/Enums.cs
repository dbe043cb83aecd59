/*
 * Helpers built on the enums: query operators are turned into SQL operator text and back, question
 * actions are compared only by their action type, and theme element types are sorted into
 * control-specific and grid-specific groups. GetSQLOperator and ConvertFromSQLOperator are
 * inverses for all eight OperatorType values, so an operator survives a round trip through its SQL
 * text.
 */
using System.Collections.Generic;
using Evsano.API.Entities;

namespace Evsano.API.Enums
{
    public static class OperatorTypeMethods
    {
        /// <summary>
        /// Return a string representation of the operator that can be applied directly to a query
        /// </summary>
        /// <param name="operatorType">operator type</param>
        /// <returns>string value of operator type</returns>
        public static string GetSQLOperator(this OperatorType operatorType)
        {
            // Each case maps one operator to the token that goes between the operands, e.g.
            // MoreThanOrEqual gives ">=" and NotLike gives "NOT LIKE".
            switch (operatorType)
            {
                case OperatorType.DifferentThan:
                    return "!=";
                case OperatorType.Equals:
                    return "=";
                case OperatorType.LessThan:
                    return "<";
                case OperatorType.LessThanOrEqual:
                    return "<=";
                case OperatorType.MoreThan:
                    return ">";
                case OperatorType.MoreThanOrEqual:
                    return ">=";
                case OperatorType.Like:
                    return "LIKE";
                case OperatorType.NotLike:
                    return "NOT LIKE";
                // Any value outside the eight listed ones yields an empty string, which
                // ConvertFromSQLOperator maps back to Equals.
                default:
                    return "";
            }
        }
        /// <summary>
        /// Parses operator text with an exact, case-sensitive match against the same tokens
        /// GetSQLOperator emits, so "&lt;=" gives LessThanOrEqual, while "like" or "&lt;&gt;" fall
        /// through to the default.
        /// </summary>
        public static OperatorType ConvertFromSQLOperator(string opr)
        {
            switch (opr)
            {
                case "!=":
                    return OperatorType.DifferentThan;
                case "=":
                    return OperatorType.Equals;
                case "<":
                    return OperatorType.LessThan;
                case "<=":
                    return OperatorType.LessThanOrEqual;
                case ">":
                    return OperatorType.MoreThan;
                case ">=":
                    return OperatorType.MoreThanOrEqual;
                case "LIKE":
                    return OperatorType.Like;
                case "NOT LIKE":
                    return OperatorType.NotLike;
                // Unrecognised text, including a null string, becomes Equals rather than raising
                // an error, so callers cannot tell a parsed "=" from a fallback.
                default:
                    return OperatorType.Equals;
            }
        }
    }

    public class QuestionActionTypeComparer : IEqualityComparer<IQuestionAction>
    {
        public bool Equals(IQuestionAction x, IQuestionAction y)
        {
            // Two actions count as equal when their ActionType matches, whatever their other
            // members hold, so Distinct keeps one action per type.
            return x.ActionType == y.ActionType;
        }

        public int GetHashCode(IQuestionAction qa)
        {
            // Every action hashes to 0, so hash-based collections place all actions in one bucket
            // and decide matches through Equals alone.
            return 0;
        }
    }

    public static class ThemeElementTypeExtensions
    {
        /// <summary>
        /// True for the theme elements belonging to particular answer controls, such as cards,
        /// drag-drop lists, lookup tables, grids, image choices and star ratings.
        /// </summary>
        public static bool IsControlSpecific(this ThemeElementType tet)
        {
            return tet == ThemeElementType.Card
                || tet == ThemeElementType.Bucket
                || tet == ThemeElementType.DragDropChoiceList
                || tet == ThemeElementType.DragDropAnswerList
                || tet == ThemeElementType.DragDropItem
                || tet == ThemeElementType.ChoiceTextHover
                || tet == ThemeElementType.CheckBox
                || tet == ThemeElementType.RadioButton
                || tet == ThemeElementType.LookupTableRow
                || tet == ThemeElementType.LookupTableAlternateRow
                || tet == ThemeElementType.LookupTableColumnHeader
                || tet == ThemeElementType.LookupTableHighlightedAxis
                || tet == ThemeElementType.LookupTableSelectedAxis
                || tet == ThemeElementType.LookupTableItem
                || tet == ThemeElementType.TextArea
                || tet == ThemeElementType.ChoiceList
                || tet == ThemeElementType.ChoiceText
                || tet == ThemeElementType.ChoiceImage
                || tet == ThemeElementType.EditBox
                || tet == ThemeElementType.Grid
                || tet == ThemeElementType.GridRow
                || tet == ThemeElementType.GridAlternateRow
                || tet == ThemeElementType.GridRowHeader
                || tet == ThemeElementType.GridColumnHeader
                || tet == ThemeElementType.GridHighlightedAxis
                || tet == ThemeElementType.GridSelectedAxis
                || tet == ThemeElementType.SelectedImageChoice
                || tet == ThemeElementType.HighlightedImageChoice
                || tet == ThemeElementType.SelectedImageArea
                || tet == ThemeElementType.HighlightedImageArea
                || tet == ThemeElementType.AdvancedSettings
                || tet == ThemeElementType.StarRating
                || tet == ThemeElementType.ImageMapImage;
        }

        /// <summary>
        /// Covers the seven Grid element types, each of which also passes IsControlSpecific, so
        /// this narrows that group to grid controls.
        /// </summary>
        public static bool IsGridpecific(this ThemeElementType tet)
        {
            return tet == ThemeElementType.Grid || tet == ThemeElementType.GridRow || tet == ThemeElementType.GridAlternateRow
                || tet == ThemeElementType.GridColumnHeader || tet == ThemeElementType.GridRowHeader
                || tet == ThemeElementType.GridHighlightedAxis || tet == ThemeElementType.GridSelectedAxis;
        }

    }
}
