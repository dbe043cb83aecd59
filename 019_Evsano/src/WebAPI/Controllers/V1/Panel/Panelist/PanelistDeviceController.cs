/*
 * Handles panelist device registration by email in three GET steps that each take a device ID and
 * an email. Registration creates an activation code for a new device and email pair and emails it,
 * or re-sends or reports status for an existing pair. Confirmation activates the pair when the
 * code matches and then retrieves its platform associations. Associations maps the pair's stored
 * associations into the API result. All data access goes through one device-user facade taken from
 * the current data context.
 */
using System;
using System.Collections.Generic;
using Evsano.WebAPI.Helpers;
using Evsano.WebAPI.Filters;
using Evsano.Data;
using Evsano.Data.Facades;
using Evsano.Model;
using Evsano.Model.EvsanoDatabase;
using Evsano.API.WebAPI.Definition.Panel.Panelist;
using Evsano.API.WebAPI.Results;
using System.Web.Http;
using System.Web.Http.Description;
using System.Linq;
using Evsano.Utilities;
using Evsano.API.Enums;

namespace Evsano.WebAPI.Controllers.V1.Panel.Panelist
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class PanelistDeviceController : BaseApiController
    {
        private DeviceUserFacade deviceUserFacade;
        public PanelistDeviceController()
        {
            // The facade is fetched once per controller instance and shared by all three actions.
            deviceUserFacade = DataContext.Current.DeviceUser;
        }

        [HttpGet]
        [MasterEndPoint]
        public DeviceRegistrationResult Registration(string deviceId, string email, bool resend = false)
        {
            DeviceRegistrationResult result = new DeviceRegistrationResult();

            try
            {
                // A null result means no registration exists yet for this device and email pair.
                DeviceUser deviceUser = deviceUserFacade.DeviceRegistration(deviceId, email);
                if (deviceUser == null)
                {
                    string activationCode = Helper.GenerateRandomKey(8, true, "");
                    // The code is stored before the email is sent, so Confirmation can later match
                    // it against what the user received.
                    deviceUserFacade.CreateDeviceRegistration(deviceId, email, activationCode);
                    EmailHelper.SendEmailForDeviceRegistration(activationCode, deviceId, email);
                    result.registrationStatus = DeviceRegistrationCode.ActivationEmailSent;
                }
                else
                {
                    // For status 0, resend=true re-sends the stored code rather than generating a
                    // new one. Without resend the call returns AlreadyRegistered, and any non-zero
                    // status returns PendindEmailConfirmation.
                    if (deviceUser.Status == 0)
                    {
                        if (resend)
                        {
                            EmailHelper.SendEmailForDeviceRegistration(deviceUser.ActivationCode, deviceId, email);
                            result.registrationStatus = DeviceRegistrationCode.ActivationEmailSent;
                        }
                        else
                        {
                            result.registrationStatus = DeviceRegistrationCode.AlreadyRegistered;
                        }
                    }
                    else
                    {
                        result.registrationStatus = DeviceRegistrationCode.PendindEmailConfirmation;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from lookup, creation or email sending ends up as Failed instead
                // of reaching the caller.
                result.registrationStatus = DeviceRegistrationCode.Failed;
            }
            return result;
        }

        [HttpGet]
        [MasterEndPoint]
        public DeviceConfirmationResult Confirmation(string activationCode, string deviceId, string email)
        {
            // Failed is the default, and only a successful activation changes it.
            DeviceConfirmationResult result = new DeviceConfirmationResult() 
            {
                registrationStatus = DeviceConfirmationCode.Failed
            };
            if (deviceUserFacade.ActivateDeviceRegistration(deviceId, email, activationCode))
            {
                result.registrationStatus = DeviceConfirmationCode.Confirmed;
                // Associations are retrieved only after activation succeeds.
                deviceUserFacade.RetrievePlatformAssociations(email, deviceId);
            }
            return result;
        }

        [HttpGet]
        [MasterEndPoint]
        public PanelistAssociationResult Associations(string deviceId, string email)
        {
            IEnumerable<API.Panel.PanelistAssociationDTO> associations = deviceUserFacade.GetDeviceAssociations(deviceId, email);
            // Select is deferred, so the mapping runs when the result is enumerated during
            // serialization.
            PanelistAssociationResult result = new PanelistAssociationResult()
            {
                associations = associations.Select(p => new PanelistAssociation()
                {
                    PanelId = p.PanelId,
                    ClientId = p.ClientId,
                    Platform = p.Platform,
                    Email = p.Email,
                    PanelistId = p.PanelistId,
                    APIKey = p.APIKey,
                })
            };
            return result;
        }
    }
}
