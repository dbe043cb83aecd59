using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.Panel;
using A4Survey.StateManagement;
using API = Evsano.API;


namespace A4Survey.Areas.Admin.Models
{
    /// <summary>
    /// Form model for an outgoing mail server setting. Field errors come from Validate, which the
    /// MVC model binder calls because the class implements IValidatableObject. Each error is tied
    /// to a member name so it shows next to that field.
    /// </summary>
    public class OutgoingMailEditorModel : IValidatableObject
    {
        public string DefaultOutlookSmtpAddress => "smtp.office365.com";

        public OutgoingMailEditorModel()
        {
        }

        /// <summary>
        /// Copies a stored outgoing configuration into the form. When outgoing is null, only Region
        /// and RegionName are set, and every other member keeps its default.
        /// </summary>
        public OutgoingMailEditorModel(OutgoingMailConfiguration outgoing)
        {
            if (outgoing != null)
            {
                // Exchange Online settings get two adjustments below: a default server address and
                // forced SSL.
                var isOutlookProvider = outgoing.ServerTypeEnum == API.Email.OutgoingServerType.ExchangeOnlineSMTP;
                Id = outgoing.Id;
                ClientId = outgoing.ClientId;

                // The related Client is read only when a ClientId is set, so configurations
                // without a client leave ClientName null.
                if (outgoing.ClientId != null)
                    ClientName = outgoing.Client.Name;

                ServerType = outgoing.ServerTypeEnum;

                // A blank or whitespace address on an Exchange Online setting becomes
                // DefaultOutlookSmtpAddress. Other server types keep the stored value as it is.
                ServerAddress = isOutlookProvider && string.IsNullOrWhiteSpace(outgoing.ServerAddress) ? DefaultOutlookSmtpAddress : outgoing.ServerAddress;

                ServerPort = outgoing.ServerPort;
                // Exchange Online always shows UseSSL as true, whatever is stored. Other types use
                // the stored flag.
                UseSSL = !isOutlookProvider ? outgoing.UseSSL : true;
                Username = outgoing.Username;
                TenantID = outgoing.TenantID;
                Connected = outgoing.Connected;
                LastConnectionDate = outgoing.LastConnectionDate;
                Active = outgoing.Active;
                DefaultConfiguration = outgoing.DefaultConfiguration;
                // Keeps the value as loaded, so after binding it can be compared with a changed
                // DefaultConfiguration.
                PreviousDefaultConfiguration = outgoing.DefaultConfiguration;
                // The form gets the helper's display value, not the stored password itself.
                Password = PasswordHelper.GetPasswordDisplayValue(outgoing.Password);
                DisplayName = outgoing.DisplayName;
                // The address list is joined with one address per line for a multi-line text
                // field. For example, two stored addresses give "a@x" and "b@x" on separate lines.
                SenderEmailAddresses = string.Join(Environment.NewLine, outgoing.SenderEmailAddresses);
                // A null address list counts as 0.
                SenderEmailAddressesCount = outgoing.SenderEmailAddresses?.Count() ?? 0;
                // Both Region and RegionName get the same value. An Amazon SES setting with an SES
                // sub-configuration uses its stored region. Every other case uses the default AWS
                // region.
                Region = RegionName = ServerType == API.Email.OutgoingServerType.AmazonSES && outgoing.AmazonSesOutgoingMailConfiguration != null ? outgoing.AmazonSesOutgoingMailConfiguration.Region : DataContext.Aws.GetDefaultRegion();
            }
            else
            {
                Region = RegionName = DataContext.Aws.GetDefaultRegion();
            }
        }
        public int Id { get; set; }
        public int? ClientId { get; set; }
        public string ClientName { get; set; }
        public string TenantID { get; set; }
        public API.Email.OutgoingServerType ServerType { get; set; }
        public string ServerAddress { get; set; }

        /// <summary>
        /// RangeAttribute treats null as valid, so an empty port passes here. A missing port is
        /// reported by Validate, and only for SMTP.
        /// </summary>
        [Range(0, 65535, ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "RangeValidation")]
        public int? ServerPort { get; set; }
        public bool UseSSL { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public int SenderEmailAddressesCount { get; set; }
        public string SenderEmailAddresses { get; set; }

        public bool? Connected { get; set; }
        public string DisplayName { get; set; }
        public string Region { get; set; }
        public string RegionName { get; set; }
        public string TestFromEmail { get; set; }
        public string TestToEmail { get; set; }

        public string ConnectionStatusDisplay
        {
            get
            {
                // Three-way status: null means never tested (None), false means Failed, true means
                // Succeeded.
                return Connected == null ? Resources.Labels.None : !Connected.Value ? Resources.Labels.Failed : Resources.Labels.Succeeded;
            }
        }
        public DateTime? LastConnectionDate { get; set; }

        public bool Active { get; set; }

        public bool DefaultConfiguration { get; set; }

        public bool PreviousDefaultConfiguration { get; set; }

        /// <summary>
        /// Errors are yielded lazily, one per failed rule. Several can come back for one model.
        /// DisplayName is required for every server type. The remaining rules depend on ServerType,
        /// and any other server type is checked for DisplayName only.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (string.IsNullOrWhiteSpace(DisplayName))
                yield return new ValidationResult(string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.DisplayName), new[] { "DisplayName" });

            // Plain SMTP needs an address and a port.
            if (ServerType == API.Email.OutgoingServerType.SMTP)
            {
                if (string.IsNullOrWhiteSpace(ServerAddress))
                    yield return new ValidationResult(string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.ServerAddress), new[] { "ServerAddress" });

                if(ServerPort == null)
                    yield return new ValidationResult(string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.ServerPort), new[] { "ServerPort" });
            }
            else if (ServerType == API.Email.OutgoingServerType.AmazonSES)
            {
                if (string.IsNullOrWhiteSpace(Username))
                    yield return new ValidationResult(string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.UserName), new[] { "UserName" });

                // Null or empty always fails. A whitespace-only password fails only for a new
                // record (Id 0). For example, "   " passes when Id is 5 but fails when Id is 0.
                if (string.IsNullOrEmpty(Password) || (Id == 0 && string.IsNullOrWhiteSpace(Password)))
                    yield return new ValidationResult(string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.Password), new[] { "Password" });
                
                if (string.IsNullOrWhiteSpace(Region))
                    yield return new ValidationResult(string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.Region), new[] { "Region" });
            }
            else if (ServerType == API.Email.OutgoingServerType.ExchangeOnlineSMTP)
            {
                if (string.IsNullOrWhiteSpace(Username))
                    yield return new ValidationResult(string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.UserName), new[] { "UserName" });

                if (string.IsNullOrWhiteSpace(TenantID))
                    yield return new ValidationResult(string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.TenantID), new[] { "TenantID" });
                
                if (string.IsNullOrWhiteSpace(ServerAddress))
                    yield return new ValidationResult(string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.ServerAddress), new[] { "ServerAddress" });
                
                if (string.IsNullOrEmpty(Password) || (Id == 0 && string.IsNullOrWhiteSpace(Password)))
                    yield return new ValidationResult(string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.Password), new[] { "Password" });
            }
        }
    }

    /// <summary>
    /// Form model for an inbound mailbox. Required-field errors are written into the caller's
    /// ModelStateDictionary by ValidateModel, not returned.
    /// </summary>
    public class IncomingMailEditorModel
    {
        public IncomingMailEditorModel()
        {
        }

        /// <summary>
        /// Copies a stored incoming configuration. When incoming is null, every member stays at its
        /// default.
        /// </summary>
        public IncomingMailEditorModel(IncomingMailConfiguration incoming)
        {
            if (incoming != null)
            {
                Id = incoming.Id;
                ClientId = incoming.ClientId;
                ClientName = incoming.Client.Name;
                Inbox = incoming.InboxEmail;

                // The protocol is stored as text. If the text does not parse to a Protocol value,
                // Protocol keeps its default.
                if (Enum.TryParse(incoming.Protocol, out API.Email.Protocol protocol))
                    Protocol = protocol;

                ServerAddress = incoming.ServerAddress;
                ServerPort = incoming.ServerPort;
                UseSSL = incoming.UseSSL;
                Username = incoming.Username;
                Connected = incoming.Connected;
                LastConnectionDate = incoming.LastConnectionDate;
                Active = incoming.Active;
                Password = PasswordHelper.GetPasswordDisplayValue(incoming.Password);
            }
        }

        public int Id { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        [Required]
        public string Inbox { get; set; }
        public API.Email.Protocol Protocol { get; set; }
        [Required]
        public string ServerAddress { get; set; }
        [Required]
        public int ServerPort { get; set; }
        public bool UseSSL { get; set; }
        [Required]
        public string Username { get; set; }
        public string Password { get; set; }

        public bool? Connected { get; set; }
        public string ConnectionStatusDisplay
        {
            get
            {
                return this.Connected == null ? Resources.Labels.None : !this.Connected.Value ? Resources.Labels.Failed : Resources.Labels.Succeeded;
            }
        }
        public DateTime? LastConnectionDate { get; set; }

        public bool Active { get; set; }

        /// <summary>
        /// Checks are independent, so one call can add several errors. The client check applies
        /// only when the current session user is a system administrator.
        /// </summary>
        public void ValidateModel(ModelStateDictionary modelState)
        {
            if (StateManagement.Context.Current.Session.User.IsSysAdmin)
            {
                // A client counts as chosen only when it has both a name and a positive ClientId.
                if (string.IsNullOrEmpty(this.ClientName) || this.ClientId <= 0)
                {
                    modelState.AddModelError("ClientName", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.Customer));
                }
            }

            if (string.IsNullOrEmpty(this.Inbox))
            {
                modelState.AddModelError("Inbox", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.Email));
            }

            if (string.IsNullOrEmpty(this.ServerAddress))
            {
                modelState.AddModelError("ServerAddress", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.ServerAddress));
            }

            // ServerPort is a non-nullable int, so an unset port arrives as 0 and is reported as
            // missing. Negative values fail the same way.
            if (this.ServerPort <= 0)
            {
                modelState.AddModelError("ServerPort", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.ServerPort));
            }

            if (string.IsNullOrEmpty(this.Username))
            {
                modelState.AddModelError("Username", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.UserName));
            }

            // A null or empty password adds a Password error.
            if (string.IsNullOrEmpty(this.Password))
            {
                if (this.Id == 0 || !string.Equals(this.Password, "     "))
                {
                    modelState.AddModelError("Password", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.Password));
                }
            }
        }
    }

    /// <summary>
    /// Form model for an outbound SMS account and its client.
    /// </summary>
    public class OutgoingSMSEditorModel
    {
        public OutgoingSMSEditorModel()
        { }

        /// <summary>
        /// The outgoing settings and the client are copied independently. Client fields are filled
        /// even when outgoing is null, which lets a new account be tied to a client.
        /// </summary>
        public OutgoingSMSEditorModel(OutgoingSMSConfiguration outgoing, Client client)
        {
            if (outgoing != null)
            {
                Id = outgoing.Id;
                AccountType = outgoing.AccountType;
                Number = outgoing.Number;
                Name = outgoing.Name;
                AuthId = outgoing.AuthenticationId;
                AuthToken = outgoing.AuthenticationToken;
                LastConnectionDate = outgoing.LastConnectionDate;
                Active = outgoing.Active;
                TestToNumber = outgoing.TestToNumber;

                // ReplyMessages holds JSON mapping reply types to text. Only the Help entry is
                // read, and a null result or missing key leaves HelpMessage null.
                if (outgoing.ReplyMessages != null)
                {
                    var messageDictionary = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<API.Enums.SMSReplyMessageType, string>>(outgoing.ReplyMessages);

                    if (messageDictionary != null)
                    {
                        if (messageDictionary.ContainsKey(API.Enums.SMSReplyMessageType.Help))
                        {
                            HelpMessage = messageDictionary[API.Enums.SMSReplyMessageType.Help];
                        }
                    }
                }
            }

            if (client != null)
            {
                ClientId = client.Id;
                ClientName = client.Name;
            }
        }

        public int Id { get; set; }
        public int? ClientId { get; set; }
        public string ClientName { get; set; }
        public API.Email.SMSProviderType AccountType { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string AuthId { get; set; }
        public string AuthToken { get; set; }
        public string HelpMessage { get; set; }
        public string TestToNumber { get; set; }

        public bool? Connected { get; set; }
        public string ConnectionStatusDisplay
        {
            get
            {
                return this.Connected == null ? Resources.Labels.None : !this.Connected.Value ? Resources.Labels.Failed : Resources.Labels.Succeeded;
            }
        }
        public DateTime? LastConnectionDate { get; set; }

        public bool Active { get; set; }

        /// <summary>
        /// Adds errors to the given ModelStateDictionary. Name is checked for presence first, and
        /// its length is checked only if it is present.
        /// </summary>
        public void ValidateModel(ModelStateDictionary modelState)
        {
            if (StateManagement.Context.Current.Session.User.IsSysAdmin)
            {
                // For system administrators, a client needs both a name and a positive ClientId.
                if (string.IsNullOrEmpty(ClientName) || ClientId <= 0)
                    modelState.AddModelError("ClientName", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.Customer));
            }

            if (string.IsNullOrEmpty(Name))
            {
                modelState.AddModelError("Name", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.Name));
            }
            else if (AccountType == API.Email.SMSProviderType.Twilio && Name.Length > 11)
            {
                modelState.AddModelError("Name", string.Format(Resources.ErrorMessages.MaxFieldLengthExceeded, Resources.Labels.Name, "11"));
            }

            // AuthToken is required for every account type. AuthId is not checked.
            if (string.IsNullOrEmpty(AuthToken))
            {
                modelState.AddModelError("AuthToken", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.AuthenticationToken));
            }
        }

        /// <summary>
        /// Lists SMS providers to hide from the provider choice.
        /// </summary>
        public IEnumerable<API.Email.SMSProviderType> GetExcludedSMSProviders()
        {
            List<API.Email.SMSProviderType> sMSProviders = new List<API.Email.SMSProviderType>();
            
            // With no current client (ClientId 0), the list is empty.
            if (DataContext.Current.ClientId != 0)
            {
                // Twilio is excluded unless the client's feature-toggle setting is true. A missing
                // setting falls back to false, so Twilio is hidden by default.
                if (!DataContext.Current.Configuration.GetClientSetting(API.Enums.Security.FeatureToggleKey.OutboundTwilliio.ToString(), false))
                    sMSProviders.Add(API.Email.SMSProviderType.Twilio);
            }

            return sMSProviders;
        }
    }

    /// <summary>
    /// Form model for a saved custom export query. Name and Query are required, with messages taken
    /// from the resource file.
    /// </summary>
    public class CustomExportModel
    {
        public CustomExportModel()
        { }

        public CustomExportModel(CustomExportQuery ceq)
        {
            if (ceq != null)
            {
                this.Id = ceq.Id;
                this.Name = ceq.Name;
                this.PanelId = ceq.PanelId;
                this.Query = ceq.Query;
                this.Visible = ceq.Visible;
                // The panel is read only when PanelId is set, so queries without a panel leave
                // PanelName null.
                if(this.PanelId.HasValue)
                    this.PanelName = ceq.Panel.Name;
            }
        }
        public int Id { get; set; }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public string Name { get; set; }

        public string PanelName { get; set; }
        public int? PanelId { get; set; }
        public bool Visible { get; set; }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public string Query { get; set; }
    }
}
