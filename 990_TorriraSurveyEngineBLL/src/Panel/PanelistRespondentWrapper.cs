/*
 * Decorates an existing survey respondent with panel data so it can also be used as a panelist.
 * The panelist id and sample id are fixed at construction, and Points is held locally. Each
 * respondent member forwards its reads and writes to the wrapped respondent, so the wrapper keeps
 * no respondent state of its own. Pin, Email, Phone and Appointment are read-only here and change
 * only through their Set...Value methods. Their ...Changed flags are read back from the inner
 * respondent.
 */
using System;
using System.Collections.Generic;
using Evsano.API.SurveyEngine;
using Evsano.API;
using Evsano.API.Enums;


namespace Torrira.SurveyEngine.BLL.Panel
{
    /// <summary>
    /// Used to wrap a panelist with the survey respondent
    /// </summary>
    public class PanelistRespondentWrapper : ISurveyRespondent, IRespondent, IPanelist
    {
        /// <summary>
        /// Every forwarded member reads this field. A null respondent is accepted by the
        /// constructor and only fails, with NullReferenceException, when a forwarded member is
        /// first used.
        /// </summary>
        private ISurveyRespondent innerRespondent;

        /// <summary>
        /// Keeps a reference to the respondent. Changes made through the wrapper therefore land on
        /// the original object, and changes made to the original show through the wrapper.
        /// </summary>
        public PanelistRespondentWrapper(ISurveyRespondent respondent, int panelistId, int sampleId)
        {
            this.innerRespondent = respondent;
            this.PanelistId = panelistId;
            this.SampleId = sampleId;
        }

        /// <summary>
        /// Only the constructor sets this, so it stays fixed for the wrapper's lifetime. It is
        /// unrelated to Id, which comes from the inner respondent.
        /// </summary>
        public int PanelistId { get; private set; }
        /// <summary>
        /// Points is the only panel value that can be set after construction. It starts as null and
        /// is not passed to the inner respondent.
        /// </summary>
        public int? Points { get; set; }
        public int SampleId { get; private set; }


        /// <summary>
        /// This is a read-write pass-through. For example, setting AccessCount = 3 sets
        /// innerRespondent.AccessCount to 3, and the getter then returns that value.
        /// </summary>
        public int AccessCount
        {
            get { return innerRespondent.AccessCount; }
            set { innerRespondent.AccessCount = value; }
        }

        /// <summary>
        /// The getter has no setter; a new appointment goes through SetAppointmentValue.
        /// </summary>
        public DateTime Appointment
        {
            get { return innerRespondent.Appointment; }
        }

        public int CommandCenterId
        {
            get { return innerRespondent.CommandCenterId; }
        }

        public IEnumerable<Answer> CurrentAnswers
        {
            get { return innerRespondent.CurrentAnswers; }
        }

        public DispositionCode DispositionCode
        {
            get { return innerRespondent.DispositionCode; }
        }

        /// <summary>
        /// The method is virtual, so a subclass can override it; this version only forwards the
        /// code.
        /// </summary>
        public virtual void SetDispositionCode(DispositionCode dispositionCode)
        {
            innerRespondent.SetDispositionCode(dispositionCode);
        }

        public string Email
        {
            get { return innerRespondent.Email; }
        }

        /// <summary>
        /// All three license members are read-write pass-throughs onto the inner respondent.
        /// </summary>
        public bool HasLicenseTicket
        {
            get { return this.innerRespondent.HasLicenseTicket; }
            set { this.innerRespondent.HasLicenseTicket = value; }
        }
        public bool RetakesSurveyWithoutLicenseTicket
        {
            get { return this.innerRespondent.RetakesSurveyWithoutLicenseTicket; }
            set { this.innerRespondent.RetakesSurveyWithoutLicenseTicket = value; }
        }
        public int? LicenseAcquiredSession
        {
            get { return this.innerRespondent.LicenseAcquiredSession; }
            set { this.innerRespondent.LicenseAcquiredSession = value; }
        }

        /// <summary>
        /// The setter replaces the history object on the inner respondent itself.
        /// </summary>
        public IRespondentHistory Historic
        {
            get { return innerRespondent.Historic; }
            set { innerRespondent.Historic = value; }
        }

        public string HttpReferrer
        {
            get { return innerRespondent.HttpReferrer; }
            set { innerRespondent.HttpReferrer = value; }
        }

        public int Id
        {
            get { return innerRespondent.Id; }
        }

        public string IpAddress
        {
            get { return innerRespondent.IpAddress; }
            set { innerRespondent.IpAddress = value; }
        }

        public bool IsActive
        {
            get { return innerRespondent.IsActive; }
        }

        public bool IsBlocked
        {
            get { return innerRespondent.IsBlocked; }
        }

        public bool IsCompleted
        {
            get { return innerRespondent.IsCompleted; }
        }

        public bool IsNew
        {
            get { return innerRespondent.IsNew; }
        }

        public string Language
        {
            get { return innerRespondent.Language; }
            set { innerRespondent.Language = value; }
        }

        public int LastCompletedQuestion
        {
            get { return innerRespondent.LastCompletedQuestion; }
            set { innerRespondent.LastCompletedQuestion = value; }
        }

        public string LastCompletedQuestionName
        {
            get { return innerRespondent.LastCompletedQuestionName; }
            set { innerRespondent.LastCompletedQuestionName = value; }
        }

        public DateTime? ModifiedDate
        {
            get { return innerRespondent.ModifiedDate; }
        }

        public string Phone
        {
            get { return innerRespondent.Phone; }
        }

        /// <summary>
        /// Read-only here; use SetPinValue to change the PIN.
        /// </summary>
        public string Pin
        {
            get { return innerRespondent.Pin; }
        }

        public int? SimulationId
        {
            get { return innerRespondent.SimulationId; }
            set { innerRespondent.SimulationId = value; }
        }

        public string TimeZone
        {
            get { return innerRespondent.TimeZone; }
            set { innerRespondent.TimeZone = value; }
        }

        public string UserAgent
        {
            get { return innerRespondent.UserAgent; }
            set { innerRespondent.UserAgent = value; }
        }

        public DateTime? AccessExpiration
        {
            get { return innerRespondent.AccessExpiration; }
            set { innerRespondent.AccessExpiration = value; }
        }

        /// <summary>
        /// The answer goes to the inner respondent, which is also the object CurrentAnswers reads
        /// from.
        /// </summary>
        public void AddAnswer(Answer answer)
        {
            innerRespondent.AddAnswer(answer);
        }

        public void SetAppointmentValue(DateTime appointment)
        {
            innerRespondent.SetAppointmentValue(appointment);
        }

        public void SetEmailValue(string newEmail)
        {
            innerRespondent.SetEmailValue(newEmail);
        }

        public void SetPhoneValue(string newphone)
        {
            innerRespondent.SetPhoneValue(newphone);
        }

        public void SetPinValue(string newPin)
        {
            innerRespondent.SetPinValue(newPin);
        }

        /// <summary>
        /// These flags are read from the inner respondent, and the wrapper does no change tracking
        /// of its own.
        /// </summary>
        public bool PinChanged
        {
            get { return innerRespondent.PinChanged; }
        }

        public bool EmailChanged
        {
            get { return innerRespondent.EmailChanged; }
        }

        public bool PhoneChanged
        {
            get { return innerRespondent.PhoneChanged; }
        }

        public bool AppointmentChanged
        {
            get { return innerRespondent.AppointmentChanged; }
        }
    }
}
