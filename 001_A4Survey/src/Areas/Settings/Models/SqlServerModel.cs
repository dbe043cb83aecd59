using Evsano.API.MultiMode.DTO;
using Resources;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// SQL server setting model
    /// </summary>
    public class SqlServerModel
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public SqlServerModel()
        { }

        /// <summary>
        /// DTO to model ctor
        /// </summary>
        /// <param name="dto">SQL server DTO</param>
        public SqlServerModel(SqlServerDTO dto)
        {
            // Copies the server fields one for one. The dto must not be null.
            this.Id = dto.Id;
            this.Name = dto.Name;
            this.SrvNo = dto.SrvNo;
            this.SystemDatabaseName = dto.SystemDatabaseName;
            this.NamedInstance = dto.NamedInstance;
            this.ServerHostName = dto.ServerHostName;
            this.PortNumber = dto.PortNumber;
            this.UserName = dto.UserName;
            this.Password = dto.Password;
            this.IsWindowsAuthentication = dto.IsWindowsAuthentication;
            // A null count and a count of zero both mean no associated projects. For example, 3
            // gives true, while 0 or null gives false.
            this.HasAssociatedProjects = dto.AssociatedProjectCount.HasValue && dto.AssociatedProjectCount.Value > 0;
        }

        /// <summary>
        /// Server identifier
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Unique server name
        /// </summary>        
        public string Name { get; set; }

        /// <summary>
        /// Unique number representing server
        /// </summary>
        public string SrvNo { get; set; }

        /// <summary>
        /// System database name
        /// </summary>
        public string SystemDatabaseName { get; set; }

        /// <summary>
        /// SQL server named instance
        /// </summary>
        public string NamedInstance { get; set; }

        /// <summary>
        /// Database server hostname, this can be an IP address literal, localhost, or a fully qualified DNS
        /// </summary>
        [Required]
        public string ServerHostName { get; set; }

        /// <summary>
        /// Database server port number
        /// </summary>
        public string PortNumber { get; set; }

        /// <summary>
        /// Username used to authenticate transactions to SQL server
        /// </summary>
        [Required]
        public string UserName { get; set; }

        /// <summary>
        /// Password associated with the username used to authenticate transactions to the database server
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Verify password password
        /// </summary>
        public string ConfirmPassword { get; set; }

        /// <summary>
        /// Indicates if Windows authentication is used to connect to database server.  Otherwise, SQL server authentication is used
        /// </summary>
        public bool IsWindowsAuthentication { get; set; }

        /// <summary>
        /// Date this object was created
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        /// <summary>
        /// Date this object was last modified
        /// </summary>
        public DateTime? ModifiedOn { get; set; }

        /// <summary>
        /// Indicates if this database server instance is the primary database server instance used to store system configuration
        /// </summary>
        public bool IsServer01
        {
            get
            {
                // The name is trimmed and compared without regard to case under the current
                // culture, so " SQLServer01 " also matches. Name must not be null here, or the
                // Trim call throws.
                return this.Name.Trim().Equals("sqlserver01", StringComparison.CurrentCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Indicate if this database server is associated with one or more projects
        /// </summary>
        public bool HasAssociatedProjects { get; set; }

        /// <summary>
        /// Validate database server
        /// </summary>
        /// <param name="modelState">Model state dictionary object</param>
        public void ValidateDatabaseServer(ModelStateDictionary modelState)
        {
            //validate the confirm password when the user chose to reset the server's password
            if (!string.IsNullOrEmpty(this.Password) && this.Password != this.ConfirmPassword)
            {
                // The error is keyed to "ConfirmPassword" so that the view shows it beside the
                // confirmation field. A null or empty Password skips the check, which keeps the
                // stored password when the user leaves the field blank.
                modelState.AddModelError("ConfirmPassword", ErrorMessages.PasswordConfirmationDoNotMatch);
            }
        }
    }
}
