/*
 * Turns one stored panelist version row into the API's version DTO, renaming the key fields and
 * deriving the active flag.
 */
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// The group and sample ToDTO methods in this namespace take other receiver types, so each call
    /// resolves by its receiver.
    /// </summary>
    public static class PanelistVersionMappingExtensions
    {
        /// <summary>
        /// Id is the panelist id and Version is the version row's id, so two versions of panelist
        /// 12 share Id 12 but differ in Version.
        /// </summary>
        public static PanelistVersionDatasDTO ToDTO(this PanelistVersionData panelistVersion)
        {
            // IsActive is true only when Status is 0, so a status of 1 maps to inactive. Gender is
            // a plain numeric cast to the Gender enum.
            return new PanelistVersionDatasDTO
            {
                Id = panelistVersion.PanelistVersionPanelistId,
                Version = panelistVersion.PanelistVersionId,
                IsAnonymized = panelistVersion.IsAnonymized,
                UserName = panelistVersion.UserName,
                PasswordHash = panelistVersion.PasswordHash,
                Gender = (Gender)panelistVersion.Gender,
                IsActive = panelistVersion.Status == 0,
                FirstName = panelistVersion.FirstName,
                LastName = panelistVersion.LastName,
                Email = panelistVersion.Email,
                Phone = panelistVersion.Phone,
                Language = panelistVersion.Language,
                TimeZone = panelistVersion.TimeZone,
                DateOfBirth = panelistVersion.DateOfBirth,
                Groups = panelistVersion.Groups
            };
        }
    }
}
