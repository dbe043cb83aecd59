/*
 * Codes OnSeparateLine (0) or InTheRecord (1). Each member's Description repeats its name.
 */
namespace Evsano.API.Projects
{
    #region using

    using System.ComponentModel;

    #endregion

    public enum TxtIncludeOpenEnd
    {
        [Description("OnSeparateLine")]
        OnSeparateLine = 0,
        [Description("InTheRecord")]
        InTheRecord
    }
}
