/*
 * Provides serializable in-memory respondent and history objects for test mode. TestRespondent
 * holds its values in plain properties, keeps answers in the order added, and records through the
 * Set...Value methods which of pin, email, phone and appointment were changed. Several members
 * report fixed values and discard writes.
 */
using System;
using System.Collections.Generic;
using Evsano.API;
using Evsano.Data;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.TestMode
{
    [Serializable]
    public class TestRespondentHistory : IRespondentHistory
    {
        /// <summary>
        /// Only AccessDate is set, to the UTC time of construction; every other history value keeps
        /// its type default.
        /// </summary>
        public TestRespondentHistory()
        {
            AccessDate = DateTime.UtcNow;
        }

        public int LogCount { get; set; }
        public DateTime AccessDate { get; set; }
        public DateTime PreviousAccessDate { get; set; }
        public string StartQuestion { get; set; }
        public string LastCompletedQuestion { get; set; }
        public DispositionCode DispositionCode { get; set; }
        public string LastDisplayedQuestionName { get; set; }
        public int DistributionId { get; set; }
    }

    [Serializable]
    public class TestRespondent : ISurveyRespondent
    {
        /// <summary>
        /// Starts active, new and holding a license ticket, with a fresh history object.
        /// </summary>
        public TestRespondent(int _id, string _language)
        {
            Id = _id;
            Language = _language;
            Historic = new TestRespondentHistory();
            IsActive = true;
            IsNew = true;
            HasLicenseTicket = true;
        }

        public virtual int Id { get; set; }
        public virtual string IpAddress { get; set; }
        public virtual string UserAgent { get; set; }
        public virtual string HttpReferrer { get; set; }
        public virtual string Language { get; set; }
        public virtual string TimeZone { get; set; }
        public virtual bool IsActive { get; set; }
        public virtual bool IsNew { get; set; }
        public virtual bool IsBlocked { get; set; }
        public virtual bool IsCompleted { get; set; }
        public virtual int LastCompletedQuestion { get; set; }
        public virtual string LastCompletedQuestionName { get; set; }
        public virtual DispositionCode DispositionCode { get; set; }

        /// <summary>
        /// Writes the same DispositionCode property that the public setter does.
        /// </summary>
        public virtual void SetDispositionCode(DispositionCode dispositionCode)
        {
            DispositionCode = dispositionCode;
        }
        public virtual string ResultCode { get; set; }
        public virtual string Pin { get; set; }
        public virtual string Email { get; set; }
        public virtual string Phone { get; set; }
        public DateTime Appointment { get; set; }
        public virtual IRespondentHistory Historic { get; set; }
        /// <summary>
        /// Always reports one access; assignments are discarded.
        /// </summary>
        public virtual int AccessCount { get { return 1; } set { } }
        public bool HasLicenseTicket { get; set; }
        public bool RetakesSurveyWithoutLicenseTicket { get; set; }
        public int? LicenseAcquiredSession { get; set; }
        public int? SimulationId { get; set; }
        /// <summary>
        /// Always null, with no setter.
        /// </summary>
        public DateTime? ModifiedDate { get { return default(DateTime?); } }
        public int CommandCenterId { get; set; }

        /// <summary>
        /// Answers are appended in call order and CurrentAnswers returns this same list.
        /// </summary>
        private List<Answer> answers = new List<Answer>();
        public IEnumerable<Answer> CurrentAnswers { get { return answers; } }
        public void AddAnswer(Answer answer)
        {
            answers.Add(answer);
        }

        /// <summary>
        /// Assigning Pin directly leaves PinChanged false; only this method raises the flag and
        /// nothing here resets it. Email, phone and appointment follow the same pattern.
        /// </summary>
        public virtual void SetPinValue(string newPin)
        {
            Pin = newPin;
            PinChanged = true;
        }

        public virtual void SetEmailValue(string newEmail)
        {
            Email = newEmail;
            EmailChanged = true;
        }

        /// <summary>
        /// Reads always null and writes are discarded.
        /// </summary>
        public DateTime? AccessExpiration
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public void SetAppointmentValue(DateTime appointment)
        {
            Appointment = appointment;
            AppointmentChanged = true;
        }

        public virtual void SetPhoneValue(string newPhone)
        {
            Phone = newPhone;
            PhoneChanged = true;
        }

        /// <summary>
        /// Private setters mean these flags can only be raised by the Set...Value methods.
        /// </summary>
        public bool PinChanged { get; private set; }
        public bool EmailChanged { get; private set; }
        public bool PhoneChanged { get; private set; }
        public bool AppointmentChanged { get; private set; }
    }
}
