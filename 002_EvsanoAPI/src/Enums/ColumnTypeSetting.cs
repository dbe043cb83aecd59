namespace Evsano.API.Enums
{
    /// <summary>
    /// Names of the type settings a grid column can carry (the keys of Column.TypeSettings).
    /// </summary>
    public enum ColumnTypeSetting
    {
        EliminateChoicesIfVariablesAnswered,
        EliminateChoicesIfVariablesNotAnswered
    }
}
