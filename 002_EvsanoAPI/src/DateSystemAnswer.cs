/*
 * Recasts an existing answer as an appointment-type system answer that also carries a date type
 * and date and time format strings.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Newtonsoft.Json;
using System;

namespace Evsano.API {
    public class DateSystemAnswer : SystemAnswer {

        public DateSystemAnswer(Answer answer, string dateType, string dateFormat, string timeFormat)
            : base(answer.VariableId, answer.VariableName, answer.Matrix) {
           
            // Mentions come from the source answer through the protected setter, not from the base
            // constructor.
            Mentions = answer.Mentions;

            Type = SystemAnswerType.Appointment;
            DateType = dateType;
            DateFormat = dateFormat;
            TimeFormat = timeFormat;
        }

        public string DateType { get; set; }

        public string DateFormat { get; set; }

        public string TimeFormat { get; set; }
    }
}
