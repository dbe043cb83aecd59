/*
 * Fixed lists of panelist property names grouped by use, such as system, public and private
 * fields.
 */
using System;

namespace Evsano.API.Panel
{
    public static class PanelistProperties
    {
        public static readonly string[] System = { "UserName", "Password" };
        public static readonly string[] Public = { "FirstName", "LastName", "Email", "Phone", "Gender", "DateOfBirth", "Language", "TimeZone" };
        /// <summary>
        /// The first four entries of Public.
        /// </summary>
        public static readonly string[] Private = { "FirstName", "LastName", "Email", "Phone" };
        /// <summary>
        /// Matches UpdatePrivate except for the extra "Active" entry.
        /// </summary>
        public static readonly string[] ImportPrivate = { "IsAnonymized", "Status", "Resolution", "PanelistImportId", "Panel_Id", "Points", "IsObfuscated", "Active" };
        public static readonly string[] UpdatePrivate = { "IsAnonymized", "Status", "Resolution", "PanelistImportId", "Panel_Id", "Points", "IsObfuscated" };        
        public static readonly string[] PublicForUpdateFromAnswers = { "FirstName", "LastName", "Email", "Gender", "DateOfBirth" };
    }
}
