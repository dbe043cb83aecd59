namespace Evsano.API.Enums
{
    public enum SkipLogicSyntaxType : byte
    {
        /// <summary>
        /// Normal is zero, so a default value uses the normal syntax.
        /// </summary>
        Normal = 0,
        Advanced = 1
    }
}
