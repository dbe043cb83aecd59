/*
 * In-memory respondent record implementing ISurveyRespondent. Pin, Email, Phone and Appointment
 * can be set from outside the assembly only through the Set...Value methods. Each raises its
 * Changed flag only when the value really differs, so callers can tell which contact fields
 * changed. IsNew and IsCompleted are derived from AccessCount and DispositionCode rather than
 * stored, and a Completed disposition cannot be replaced. Answers passed to AddAnswer build up in
 * a list exposed as CurrentAnswers.
 */
using System;
using System.Collections.Generic;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL
{
    public class RespondentData : ISurveyRespondent
    {
        private int _id;
        private DateTime? modifiedDate;

        private List<Answer> answers = new List<Answer>();

        /// <summary>
        /// Email starts as an empty string; Pin, Phone and the other strings start as null.
        /// </summary>
        public RespondentData()
        {
            Email = string.Empty;
        }

        #region IRespondent Members
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Language { get; set; }
        public string TimeZone { get; set; }

        public bool IsActive { get; set; }

        public bool IsNew
        {
            // AccessCount 0 or 1 counts as new; 2 or more does not.
            get { return AccessCount <= 1; }
        }

        public bool IsBlocked { get; set; }

        public bool IsCompleted
        {
            get { return DispositionCode == DispositionCode.Completed; }
        }

        public int LastCompletedQuestion { get; set; }
        public string LastCompletedQuestionName { get; set; }

        public DispositionCode DispositionCode { get; private set; }
        /// <summary>
        /// Once Completed, DispositionCode stays Completed, but Historic still receives the code
        /// passed in. Setting Partial after Completed leaves DispositionCode at Completed while
        /// Historic.DispositionCode becomes Partial.
        /// </summary>
        public void SetDispositionCode(DispositionCode dispositionCode)
        {
            if (DispositionCode != DispositionCode.Completed) DispositionCode = dispositionCode;
            if (Historic != null)
                Historic.DispositionCode = dispositionCode;
        }
        public string ResultCode
        {
            // The enum's numeric value as text; assignments are discarded.
            get { return ((byte)DispositionCode).ToString(); }
            set { }
        }

        public bool PinChanged { get; private set; }
        public bool EmailChanged { get; private set; }
        public bool PhoneChanged { get; private set; }
        public bool AppointmentChanged { get; private set; }

        public string Pin { get; internal set; }

        public string Email { get; internal set; }

        public string Phone { get; internal set; }

        public DateTime Appointment { get; internal set; }

        public int? SimulationId { get; set; }

        public DateTime? AccessExpiration { get; set; }

        public void SetPinValue(string newPin)
        {
            // String != compares by value, so setting the same text, or null over null, leaves
            // PinChanged unchanged. The same holds for the setters below.
            if (Pin != newPin)
            {
                PinChanged = true;
                Pin = newPin;
            }
        }

        public void SetEmailValue(string newEmail)
        {
            if (Email != newEmail)
            {
                EmailChanged = true;
                Email = newEmail;
            }
        }

        public void SetPhoneValue(string newPhone)
        {
            if (Phone != newPhone)
            {
                PhoneChanged = true;
                Phone = newPhone;
            }
        }

        public void SetAppointmentValue(DateTime appointment)
        {
            if (Appointment != appointment)
            {
                AppointmentChanged = true;
                Appointment = appointment;
            }
        }

        public string IpAddress { get; set; }
        public string UserAgent { get; set; }
        public string HttpReferrer { get; set; }
        public bool HasLicenseTicket { get; set; }
        public bool RetakesSurveyWithoutLicenseTicket { get; set; }
        public int? LicenseAcquiredSession { get; set; }
        public int AccessCount { get; set; }
        public IRespondentHistory Historic { get; set; }
        public int CommandCenterId { get; set; }
        /// <summary>
        /// The first read stamps the current UTC time, and later reads return that same value.
        /// </summary>
        public DateTime? ModifiedDate
        {
            get
            {
                if (!modifiedDate.HasValue)
                {
                    modifiedDate = DateTime.UtcNow;

                }
                return modifiedDate;
            }
        }

        /// <summary>
        /// Exposes the backing list as-is; AddAnswer appends without checking for an existing
        /// answer to the same variable.
        /// </summary>
        public IEnumerable<Answer> CurrentAnswers
        {
            get
            {
                return answers;
            }
        }

        public void AddAnswer(Answer answer)
        {
            this.answers.Add(answer);
        }

        #endregion
    }
}
