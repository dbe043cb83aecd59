/*
 * Synchronizes an offline device's reported state into the client database. The device, its
 * respondents and its audio and upload files are each matched by the GUID the app assigned,
 * inserted when not found, and then overwritten field by field. Respondents the device had before
 * but no longer reports get a purge date. All changes are staged in the unit of work and written
 * by one SaveChanges at the end of UpdateOfflineDevice.
 */
using Evsano.Model;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Torrira.Util;
using Evsano.Model.Client;
using Evsano.Framework.Configuration;
using Microsoft.Rest;
using Evsano.Framework.Utilities;
using Evsano.Framework.Security;
using IUnitOfWork = Evsano.Model.Client.IUnitOfWork;

namespace Evsano.Data.Facades
{
    public class OfflineDeviceFacade :  DataContextFacade
    {

        private IUnitOfWork UnitOfWork { get; set; }

        public OfflineDeviceFacade(DataContext context, IUnitOfWork unitOfWork) : base(context)
        {
            UnitOfWork = unitOfWork;
        }


        /// <summary>
        /// Upserts one respondent by its OfflineId GUID, and sets DeviceId only when the row is
        /// new. new Guid throws FormatException if Id is not a GUID string, and Disposition must
        /// have a value.
        /// </summary>
        private Offline_DeviceRespondent UpdateOfflineDeviceRespondent(int deviceId, API.DTO.WebAPI.Definition.OfflineDeviceRespondent respondent)
        {
            Guid respondentGuid = new Guid(respondent.Id);

            Offline_DeviceRespondent offlineRespondent = UnitOfWork.Offline_DeviceRespondent.FirstOrDefault(d => d.OfflineId == respondentGuid);
            if (offlineRespondent == null)
            {
                offlineRespondent = new Offline_DeviceRespondent
                {
                    OfflineId = respondentGuid,
                    DeviceId = deviceId,
                };

                UnitOfWork.Offline_DeviceRespondent.Add(offlineRespondent);
            }

            offlineRespondent.RespondentId = respondent.RespondentId;
            offlineRespondent.SurveyId = respondent.SurveyId;
            offlineRespondent.Disposition = (int)respondent.Disposition.Value;
            offlineRespondent.TimeZone = respondent.TimeZone;

            offlineRespondent.Email = respondent.Email;
            offlineRespondent.Language = respondent.Language;
            offlineRespondent.Phone = respondent.Phone;
            offlineRespondent.FirstAnsweredQuestion = respondent.FirstAnsweredQuestion;
            offlineRespondent.LastAnsweredQuestion = respondent.LastAnsweredQuestion;

            // Without a location, the coordinates are stored as 0 rather than left null.
            if (respondent.Location != null)
            {
                offlineRespondent.Latitude = (double?)respondent.Location.Latitude;
                offlineRespondent.Longitude = (double?)respondent.Location.Longitude;
            }
            else
            {
                offlineRespondent.Latitude = 0;
                offlineRespondent.Longitude = 0;
            }

            offlineRespondent.LastActivity = respondent.LastActivity;
            offlineRespondent.DeletedDate = respondent.DeletedDate;
            offlineRespondent.ModifiedOn = respondent.ModifiedOn;
            offlineRespondent.PurgeDate = respondent.PurgeDate;
            offlineRespondent.StartDate = respondent.StartDate;
            offlineRespondent.SyncedDate = respondent.SyncedDate;

            return offlineRespondent;
        }

        /// <summary>
        /// Upserts one file by GUID, then links it to the respondent row whose RespondentId
        /// matches. If none matches, DeviceRespondentId keeps its earlier value. DeviceId is
        /// reassigned on every update, so a file reported by another device moves to that device.
        /// </summary>
        private Offline_DeviceFile UpdateOfflineDeviceFile(int deviceId, API.DTO.WebAPI.Definition.OfflineDeviceFile file)
        {
            Guid fileGuid = new Guid(file.Id);

            Offline_DeviceFile offlineFile = UnitOfWork.Offline_DeviceFile.FirstOrDefault(d => d.OfflineId == fileGuid);
            if (offlineFile == null)
            {
                offlineFile = new Offline_DeviceFile
                {
                    OfflineId = fileGuid,
                    DeviceId = deviceId,
                };

                UnitOfWork.Offline_DeviceFile.Add(offlineFile);
            }

            Offline_DeviceRespondent offlineRespondent = UnitOfWork.Offline_DeviceRespondent.FirstOrDefault(d => d.RespondentId == file.RespondentId);
            if (offlineRespondent != null)
            {
                offlineFile.DeviceRespondentId = offlineRespondent.Id;
            }

            offlineFile.DeviceId = deviceId;
            offlineFile.SurveyId = file.SurveyId;
            offlineFile.RespondentId = file.RespondentId;
            offlineFile.Filename = file.Filename;
            offlineFile.Length = file.Length;
            offlineFile.Matrix = file.Matrix;
            offlineFile.MediaType = file.MediaType;
            offlineFile.Size = file.Size;
            offlineFile.Uploaded = file.Uploaded;
            offlineFile.VariableName = file.VariableName;

            return offlineFile;
        }

        /// <summary>
        /// Handles one device report and records userId as the device's user on each call.
        /// </summary>
        public void UpdateOfflineDevice(int userId, API.DTO.WebAPI.Definition.OfflineDevice device)
        {
            DateTime now = DateTime.Now;

            Guid deviceGuid = new Guid(device.Id);

            Offline_Device offlineDevice = UnitOfWork.Offline_Device.FirstOrDefault(d => d.OfflineId == deviceGuid);
            if (offlineDevice == null)
            {
                offlineDevice = new Offline_Device
                {
                    OfflineId = deviceGuid
                };

                UnitOfWork.Offline_Device.Add(offlineDevice);
            }

            offlineDevice.AppVersion = device.AppVersion;
            offlineDevice.InstallDate = device.InstallDate;
            offlineDevice.LastUpdate = device.LastUpdate;
            offlineDevice.Model = device.Model;
            offlineDevice.OS = (int)device.OS;
            offlineDevice.OSVersion = device.OSVersion;
            offlineDevice.Type = (int)device.Type;
            offlineDevice.UserId = userId;

            // Takes a snapshot of the device's respondents before this sync. Each one the report
            // returns is removed, leaving only those the device no longer lists.
            List<Offline_DeviceRespondent> missingRespondents = offlineDevice.Respondents.ToList();

            foreach (API.DTO.WebAPI.Definition.OfflineDeviceRespondent respondent in device.Respondents)
            {
                Offline_DeviceRespondent offlineRespondent = UpdateOfflineDeviceRespondent(offlineDevice.Id, respondent);
                if (missingRespondents.Contains(offlineRespondent))
                {
                    missingRespondents.Remove(offlineRespondent);
                }
            }

            foreach (API.DTO.WebAPI.Definition.OfflineDeviceFile file in device.AudioFiles)
            {
                UpdateOfflineDeviceFile(offlineDevice.Id, file);
            }

            foreach (API.DTO.WebAPI.Definition.OfflineDeviceFile file in device.FileUploads)
            {
                UpdateOfflineDeviceFile(offlineDevice.Id, file);
            }


            // An existing purge date at or before now is kept; any other gets now. Example: one
            // purged yesterday keeps yesterday, while one with a future or no purge date gets now.
            foreach (Offline_DeviceRespondent missingRespondent in missingRespondents)
            {
                if (missingRespondent.PurgeDate.HasValue && missingRespondent.PurgeDate.Value <= now)
                    continue;

                missingRespondent.PurgeDate = now;
            }

            // Nothing above is persisted until this single save.
            UnitOfWork.SaveChanges();
        }
    }
}
