
/*
 * Internal enum of four gradient directions: top to bottom, bottom to top, left to right and right
 * to left.
 */
namespace Evsano.API.Themes {
    internal enum GradientDirection {
        TopBottom,
        BottomTop,
        LeftRight,
        RightLeft
    }
}
