/*
 * Holds one column of a survey's respondent layout, with a title, a variable and a position.
 * Setting Survey moves the column between surveys' Offline_LayoutRespondentColumn collections and
 * copies Survey.Id into SurveyId, while setting SurveyId to a different number drops a Survey
 * whose Id no longer matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Evsano.Model.ClientDatabase
{
    [DataContract()]
    public class Offline_LayoutRespondentColumn
    {
    	#region Primitive Properties
    
    	[DataMember()]
    	public virtual int Id
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	private int _surveyId;
    	public virtual int SurveyId
    	{
    		get { return _surveyId; }
    		set
    		{
    			if (_surveyId != value)
    			{
    				// Example: Survey has Id 2 and SurveyId is set to 5; Survey is cleared, which
    				// removes the column from that survey's collection, and SurveyId becomes 5.
    				if (Survey != null && Survey.Id != value)
    				{
    					Survey = null;
    				}
    				_surveyId = value;
    			}
    		}
    	}
    
    	[DataMember()]
    	public virtual string Title
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual string Variable
    	{
    		get;
    		set;
    	}
    
    	[DataMember()]
    	public virtual int Position
    	{
    		get;
    		set;
    	}

    	#endregion
    
    	#region Navigation Properties
    
    	private Survey _survey;
    	public virtual Survey Survey
    	{
    		get { return _survey; }
    		set
    		{
    			if (!ReferenceEquals(_survey, value))
    			{
    				var previousValue = _survey;
    				_survey = value;
    				FixupSurvey(previousValue);
    			}
    		}
    	}

    	#endregion
    
    	#region Association Fixup
    
    	private void FixupSurvey(Survey previousValue)
    	{
    		if (previousValue != null && previousValue.Offline_LayoutRespondentColumn.Contains(this))
    		{
    			previousValue.Offline_LayoutRespondentColumn.Remove(this);
    		}
    
    		if (Survey != null)
    		{
    			if (!Survey.Offline_LayoutRespondentColumn.Contains(this))
    			{
    				Survey.Offline_LayoutRespondentColumn.Add(this);
    			}
    			// Runs after the collection add, so the SurveyId setter sees a matching Survey and
    			// keeps it.
    			if (SurveyId != Survey.Id)
    			{
    				SurveyId = Survey.Id;
    			}
    		}
    	}

    	#endregion
    
    }
}
