/*
 * Connection test actions in a byte, numbered 0 to 3, with New first.
 */
namespace Evsano.API.Enums
{
    public enum TestConnectionActionTypes : byte
    {
        New = 0,
        Existing = 1,
        ModalPopupView = 2,
        ShowModalPopupView = 3
    }
}
