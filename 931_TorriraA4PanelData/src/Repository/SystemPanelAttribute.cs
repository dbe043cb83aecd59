namespace Torrira.A4Panel.Data.Repository
{
    /// <summary>
    /// Ids of the panelist properties that the attribute repository lists beside the panel's attributes. They are
    /// below zero, so they never meet a stored attribute's id (the portal keeps ids above zero as the panel's own).
    /// </summary>
    public enum SystemPanelAttribute
    {
        Username = -1,
        Firstname = -2,
        Lastname = -3,
        Email = -4,
        Phone = -5,
        Gender = -6,
        DateOfBirth = -7,
        Anonymized = -8,
        Active = -9,
        Points = -10,
        Language = -11,
        TimeZone = -12
    }

    /// <summary>
    /// Ids of the tracing properties of a panelist, listed with the system attributes when the client traces panelists.
    /// </summary>
    public enum TracingPanelAttribute
    {
        CreatedOn = -13,
        ConfirmedOn = -14
    }
}
