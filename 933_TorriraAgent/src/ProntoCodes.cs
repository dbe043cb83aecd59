namespace Torrira.Agent
{
    /// <summary>
    /// Summary description of ProntoCodes
    /// </summary>
    public struct ProntoCodes
    {
        public uint code;
        public string mapped;
        public System.Collections.Generic.SortedDictionary<string, string> localization;
    }//end public struct ProntoCodes
}//end namespace Torrira.Agent
