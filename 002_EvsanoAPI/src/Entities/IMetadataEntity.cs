namespace Evsano.API.Entities
{
    /// <summary>
    /// Marks the entities that describe the survey model itself (question types, settings
    /// definitions ...): they are shared by every questionnaire version, so repositories do not
    /// filter them by version.
    /// </summary>
    public interface IMetadataEntity
    {
    }
}
