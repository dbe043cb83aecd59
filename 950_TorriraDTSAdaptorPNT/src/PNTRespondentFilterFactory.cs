/*
 * Turns the import configuration's source filter definition into a PNT respondent filter COM
 * object, created from a fixed CLSID. It copies the case status unless that status is Callable or
 * Done, converts the last-call date and time range into PNT bounds, and copies the equation.
 * SourceFilterDefinition is cast to RespondentFilterParameters, so any other kind of definition
 * makes the cast throw.
 */
using System;
using Torrira.Common.DateAndTime;
using Torrira.Parser;
using Torrira.PNT;

namespace Torrira.DTS.Adaptor.PNT
{
    public class PNTRespondentFilterFactory
    {
        private DTSBaseImportTaskConfiguration config;

        public PNTRespondentFilterFactory(DTSBaseImportTaskConfiguration _config)
        {
            this.config = _config;
        }

        public PNTRespondentFilter CreatePNTRespondentFilter()
        {


            Type pntRespondentFilterType = Type.GetTypeFromCLSID(Guid.Parse("D9FE34CC-EC6A-4A86-9C4C-97D5B136C353"));
            PNTRespondentFilter pntFilter = (PNTRespondentFilter)Activator.CreateInstance(pntRespondentFilterType);
            SetFilterStatus(pntFilter);
            SetFilterDate(pntFilter);
            pntFilter.Equation = this.config.SourceFilterDefinition.Equation;
            return pntFilter;
        }

        private void SetFilterStatus(PNTRespondentFilter _filter)
        {
            RespondentFilterParameters.CaseEnumeration status = ((RespondentFilterParameters)config.SourceFilterDefinition).RespondentCase;
            // For Callable and Done, CaseStatus is left at whatever the new COM object already
            // holds; any other status is passed as its enum value cast to int.
            if (status != RespondentFilterParameters.CaseEnumeration.Callable && status != RespondentFilterParameters.CaseEnumeration.Done)
            {
                _filter.CaseStatus = (int)((RespondentFilterParameters)config.SourceFilterDefinition).RespondentCase;
            }
        }

        private void SetFilterDate(PNTRespondentFilter _filter)
        {
            DateTimeRange lastCallRange = ((RespondentFilterParameters)config.SourceFilterDefinition).LastCallDateTime;

            // Both date bounds follow the same rules: DateTime.MaxValue becomes the current
            // moment, the empty date from Tools becomes DateTime.MinValue, and any other date is
            // returned as newDate.
            _filter.StartLastCallDate = AdjustDateValueForPNT(lastCallRange.StartDate(), lastCallRange.StartTime());
            _filter.EndLastCallDate = AdjustDateValueForPNT(lastCallRange.EndDate(), lastCallRange.EndTime());
            _filter.StartLastCallTime = AdjustStartTimeValueForPNT(lastCallRange.StartTime());
            // The end time depends on the start time: with a start and no end, the end is 23:59 on
            // the current day, since DateTime.Parse of a bare time uses today's date; with
            // neither, it is DateTime.MinValue.
            _filter.EndLastCallTime = AdjustEndTimeValueForPNT(lastCallRange.StartTime(), lastCallRange.EndTime());
        }

        private DateTime AdjustDateValueForPNT(DateTime _date, DateTime _time)
        {
            DateTime newDate = _date;
            if (newDate == DateTime.MaxValue)
            {
                newDate = DateTime.Now;
            }
            else if (newDate == Tools.EmptyDateTime())
            {
                newDate = DateTime.MinValue;
            }
            else
            {
                newDate.AddHours(_time.Hour);
                _date.AddMinutes(_time.Minute);
            }
            return newDate;
        }

        private DateTime AdjustStartTimeValueForPNT(DateTime _startTime)
        {
            if (_startTime == Tools.EmptyDateTime())
            {
                return DateTime.MinValue;
            }
            else
            {
                return _startTime;
            }
        }

        private DateTime AdjustEndTimeValueForPNT(DateTime _startTime, DateTime _endTime)
        {
            DateTime newEndTime = _endTime;
            if (_startTime != Tools.EmptyDateTime() && _endTime == Tools.EmptyDateTime())
            {
                newEndTime = DateTime.Parse("23:59");
            }
            else if (_endTime == Tools.EmptyDateTime())
            {
                newEndTime = DateTime.MinValue;
            }

            return newEndTime;
        }
    }
}
