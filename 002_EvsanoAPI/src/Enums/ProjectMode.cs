namespace Evsano.API.Enums
{
    public enum ProjectMode : byte
    {
        /// <summary>
        /// Test is zero, so an uninitialised mode reads as Test, not Normal.
        /// </summary>
        Test = 0,
        Preview = 1,
        Normal = 2,
        Simulation = 3
    }
}
