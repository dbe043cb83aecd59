/*
 * Records one completed survey case: the survey's id and name, the respondent id, the completion
 * time and three integer license fields, all exposed as data-contract members.
 */
using System;
using System.Runtime.Serialization;

namespace Evsano.Model.ClientDatabase
{
    [DataContract]
    public class CompletedCase
	{
		[DataMember]
		public virtual int Id {get;set;}

		[DataMember]
		public virtual int SurveyId {get;set;}

		[DataMember]
		public virtual string SurveyName {get;set;}

		[DataMember]
		public virtual int RespondentId {get;set;}

		[DataMember]
		public virtual DateTime CompletedDate {get;set;}

		[DataMember]
		public virtual int LicenseCounterType {get;set;}

		[DataMember]
		public virtual int SurveyLicenseCompletedReason {get;set;}

		[DataMember]
		public virtual int LicenseId {get;set;}

	    public CompletedCase()
	    {
	    }
	}
}
