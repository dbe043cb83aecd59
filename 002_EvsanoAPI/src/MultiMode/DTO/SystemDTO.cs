/*
 * System-wide transfer objects: feature settings, users and groups, roles, alias maps, servers and
 * their parameters, languages, and permission sets. UserDTO computes DisplayName from its name
 * parts. UserPermissions, PermissionObject and Permission implement ICloneable. Each Clone builds
 * new objects down the hierarchy, so a caller can change the copy's permission lists without
 * touching the source. PermissionObject.Name resolves marked names through the MultiMode resource
 * manager, and Clone copies that resolved value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Web;
using System.Globalization;

namespace Evsano.API.MultiMode.DTO
{
    /// <summary>
    /// Feature flags and service URLs, passed through as set.
    /// </summary>
    [DataContract()]
    public class SystemSettingsDTO
    {
        #region Properties
        [DataMember]
        public Boolean CAPIEnabled { get; set; }

        [DataMember]
        public Boolean ProntoEnabled { get; set; }

        [DataMember]
        public Boolean ManualEnabled { get; set; }

        [DataMember]
        public Boolean HasTelephonyServers { get; set; }

        [DataMember]
        public Boolean DisplayLoginMultiContextSelector { get; set; }

        [DataMember]
        public Boolean NisFilteringActive { get; set; }

        [DataMember]
        public String ReportingUrl { get; set; }

        [DataMember]
        public String VICUrl { get; set; }

        [DataMember]
        public Boolean GlobalQuotaTrackingByPeriodEnabled { get; set; }
        #endregion
    }

    [DataContract()]
    public class UserDTO
    {
        #region Properties
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public Int32 ContextId { get; set; }

        [DataMember]
        public String Context { get; set; }

        [DataMember]
        public String UserName { get; set; }

        /// <summary>
        /// Falls back to UserName when Firstname is null or empty. Otherwise it title-cases
        /// Firstname in the current culture and appends a title-cased Lastname, but only if
        /// Lastname is non-empty and not ordinally equal to Firstname. For example, "jane"/"doe"
        /// gives "Jane Doe" and "jane"/"jane" gives "Jane". ToTitleCase leaves all-uppercase words
        /// as they are, so "JANE" stays "JANE".
        /// </summary>
        [DataMember]
        public String DisplayName
        {
            get
            {
                var displayName = UserName;

                if (!String.IsNullOrEmpty(this.Firstname))
                {
                    displayName = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Firstname) +
                                  (Firstname != this.Lastname && !String.IsNullOrEmpty(this.Lastname)
                                      ? " " + CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Lastname)
                                      : string.Empty);
                }

                return displayName;
            }
        }

        [DataMember]
        public String Firstname { get; set; }

        [DataMember]
        public String Lastname { get; set; }

        [DataMember]
        public String Title { get; set; }

        [DataMember]
        public String Description { get; set; }

        [DataMember]
        public String Language { get; set; }

        [DataMember]
        public String Email { get; set; }

        [DataMember]
        public Int32 TimeZone { get; set; }

        [DataMember]
        public String TimeZoneName { get; set; }

        [DataMember]
        public String Password { get; set; }

        [DataMember]
        public Boolean Trusted { get; set; }

        [DataMember]
        public String Domain { get; set; }

        [DataMember]
        public Boolean Active { get; set; }

        [DataMember]
        public Boolean MustChangePassword { get; set; }

        [DataMember]
        public Boolean PasswordNeverExpires { get; set; }

        [DataMember]
        public String RemoteAgentPhoneNumber { get; set; }

        [DataMember]
        public Int32? DefaultAudioMonitoringProject { get; set; }

        [DataMember]
        public Boolean IsSystemAdministrator { get; set; }

        [DataMember]
        public Boolean IsSystemUser { get; set; }

        [DataMember]
        public String Token { get; set; }

        [DataMember]
        public String ReportingToken { get; set; }

        [DataMember]
        public Boolean Locked { get; set; }
        #endregion Properties
    }

    [DataContract()]
    public class UserGroupDTO
    {
        #region Properties
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public Int32 ParentId { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public Boolean IsSystemGroup { get; set; }

        [DataMember]
        public Boolean AcuitySync { get; set; }

        [DataMember]
        public IEnumerable<UserDTO> Users { get; set; }
        #endregion Properties
    }

    [DataContract()]
    public class RoleDTO
    {
        #region Properties
        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public Boolean IsSystemRole { get; set; }
        #endregion Properties
    }

    [DataContract()]
    public class UserAliasMapDTO
    {
        #region Properties
        [DataMember()]
        public int AliasId { get; set; }

        [DataMember()]
        public int UserId { get; set; }
        #endregion Properties
    }

    /// <summary>
    /// SrvNo is a string, not a number.
    /// </summary>
    [DataContract()]
    public class ServerDTO
    {
        #region Properties
        [DataMember()]
        public Int32 Id { get; set; }

        [DataMember()]
        public String Name { get; set; }

        [DataMember()]
        public String SrvNo { get; set; }
        #endregion Properties
    }

    [DataContract()]
    public class ServerParameterDTO
    {
        #region Properties
        [DataMember()]
        public String Name { get; set; }

        [DataMember()]
        public String Value { get; set; }
        #endregion Properties
    }

    /// <summary>
    /// Inherits Id, Name and SrvNo from ServerDTO, and both classes carry DataContract, so the base
    /// members are serialized too. PortNumber is a string, and AssociatedProjectCount is nullable.
    /// </summary>
    [DataContract()]
    public class SqlServerDTO : ServerDTO
    {
        #region Properties
        [DataMember()]
        public String SystemDatabaseName { get; set; }

        [DataMember()]
        public String NamedInstance { get; set; }

        [DataMember()]
        public String ServerHostName { get; set; }

        [DataMember()]
        public String PortNumber { get; set; }

        [DataMember()]
        public String UserName { get; set; }

        [DataMember()]
        public String Password { get; set; }

        [DataMember()]
        public Boolean IsWindowsAuthentication { get; set; }

        [DataMember()]
        public Int32? AssociatedProjectCount { get; set; }
        #endregion Properties
    }

    /// <summary>
    /// Basic language information DTO
    /// </summary>
    [DataContract()]
    public class LanguageDTO
    {
        #region Properties
        [DataMember]
        public String Id { get; set; }

        [DataMember]
        public String Code { get; set; }

        [DataMember]
        public String Name { get; set; }
        #endregion Properties
    }

    /// <summary>
    /// Wraps the language list together with a flag, so both are returned in one object.
    /// </summary>
    [DataContract()]
    public class LanguagesDTO
    {
        #region Properties
        [DataMember]
        public IEnumerable<LanguageDTO> AvailableLanguages { get; set; }

        [DataMember]
        public Boolean LangQuestionExists { get; set; }
        #endregion Properties
    }

    /// <summary>
    /// Basic permission information DTO
    /// </summary>
    public class UserPermissions : ICloneable
    {
        #region Properties
        /// <summary>
        ///  Gets or sets a value indicating whether the user is a system administrator.
        /// </summary>
        public bool IsAdministrator { get; set; }

        /// <summary>
        /// A null list stays null in a clone. A non-null list is copied item by item.
        /// </summary>
        public IList<PermissionObject> PermissionObjects { get; set; }
        
        public IDictionary<string, int> TopGroupIds { get; set; }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Builds a copy in which PermissionObjects is a new List of cloned objects, evaluated at
        /// once by ToList. TopGroupIds becomes a new Dictionary. Calling Clone on a string returns
        /// the same string, so the keys are the original strings, which is harmless because strings
        /// are immutable. Null collections are left null in the copy.
        /// </summary>
        public object Clone()
        {
            var newDto = new UserPermissions();
            
            newDto.IsAdministrator = this.IsAdministrator;

            if (this.PermissionObjects != null)
            {
                newDto.PermissionObjects = this.PermissionObjects.Select(x => (PermissionObject)x.Clone()).ToList();
            }

            if (this.TopGroupIds != null)
            {
                newDto.TopGroupIds = this.TopGroupIds.ToDictionary(x => x.Key.Clone().ToString(), x => x.Value);
            }

            return newDto;
        }
        #endregion Methods
    }

    public class PermissionObject : ICloneable
    {
        private String name;

        public int ParentId { get; set; }
        public Int32 Id { get; set; }

        /// <summary>
        /// Any single '#' triggers lookup, unlike Node.Name, which needs "##". Null or whitespace
        /// names are returned unchanged. For "#Key#", every '#' is removed and "Key" is looked up
        /// in the resource manager.
        /// </summary>
        public String Name
        {
            get
            {
                if (String.IsNullOrWhiteSpace(name) || name.IndexOf("#") == -1)
                    return name;

                return Evsano.Resources.MultiMode.ResourceManager.GetString(name.Replace("#", String.Empty));
            }
            set
            {
                name = value;
            }
        }

        public Int32 USMType { get; set; }

        public String TypeName { get; set; }

        public IEnumerable<Permission> Permissions { get; set; }

        /// <summary>
        /// Name is copied through its getter, so the clone stores the already resolved text rather
        /// than the '#' key. Permissions is a lazy Select: the clones are created each time the
        /// copy's Permissions is enumerated, not when Clone runs. The source list must be non-null
        /// for Select.
        /// </summary>
        public object Clone()
        {
            return new PermissionObject
            {
                ParentId = ParentId,
                Id = Id,
                Name = Name,
                USMType = USMType,
                TypeName = TypeName,
                Permissions = Permissions.Select(x => (Permission)x.Clone())
            };
        }
    }

    public class Permission : ICloneable
    {
        public int Value { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Copies both fields into a new instance. Both are immutable values, so the copy shares no
        /// mutable state.
        /// </summary>
        public object Clone()
        {
            return new Permission { Name = Name, Value = Value };
        }
    }
}
