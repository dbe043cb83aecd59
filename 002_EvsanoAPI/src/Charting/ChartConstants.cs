/*
 * Supplies one shared palette of chart colors, built once when the static class is initialized.
 */
using System.Drawing;

namespace Evsano.API.Charting
{
    public static class ChartConstants
    {
        /// <summary>
        /// Sixteen entries, each parsed from an HTML hex string by ColorTranslator.FromHtml; an
        /// index of 16 or more throws IndexOutOfRangeException, so a series index must be reduced
        /// below 16 before lookup.
        /// </summary>
        public static readonly Color[] Colors = new Color[]
        {
            ColorTranslator.FromHtml("#9BC33E"), ColorTranslator.FromHtml("#5985A3"), ColorTranslator.FromHtml("#C65848"), ColorTranslator.FromHtml("#9258AC"), ColorTranslator.FromHtml("#13B368"), ColorTranslator.FromHtml("#287BBF"), ColorTranslator.FromHtml("#CB4A3D"), ColorTranslator.FromHtml("#5E3C99"), ColorTranslator.FromHtml("#7AC843"),
            ColorTranslator.FromHtml("#6cace0"), ColorTranslator.FromHtml("#6befb2"), ColorTranslator.FromHtml("#c2e6a8"), ColorTranslator.FromHtml("#9b7ecd"), ColorTranslator.FromHtml("#e29992"), ColorTranslator.FromHtml("#E66101"), ColorTranslator.FromHtml("#feb580")
        };
    }
}
