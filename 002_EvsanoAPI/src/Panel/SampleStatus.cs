/*
 * Byte codes for a sample's lifecycle, from Processing 0 to Active 5. Processing is the default
 * zero value.
 */
namespace Evsano.API.Panel
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Status of a sample
    /// </summary>
    public enum SampleStatus : byte
    {
        Processing = 0x0,
        Processed,
        Linking,
        Linked,
        Failed,
        Active
    }
}
