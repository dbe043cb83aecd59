/*
 * Collects a timer question's advanced settings in one pass. These are the variable names that
 * record first click, last click, click count and total time, the back-button and time-format
 * options, and what happens after a timeout. Language-specific texts, namely the action message
 * and the termination message and URL, are read for the given language. The UseS2 flag comes from
 * the questionnaire context rather than from the question.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.Settings;
using System;


namespace A4Survey.Areas.Survey.Models
{
    public class TimerQuestionAdvanceModel
    {
        public TimerQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            // General
            FirstClickVariableName = question.GetSetting<string>("FirstClickVariableName");
            LastClickVariableName = question.GetSetting<string>("LastClickVariableName");
            ClickCountVariableName = question.GetSetting<string>("ClickCountVariableName");
            TotalTimeVariableName = question.GetSetting<string>("TotalTimeVariableName");
            HideBackButton = question.GetSetting<bool>("HideBackButton");
            TimeFormat = question.GetSetting<string>("TimeFormat");
            
            // timeout
            SecondToAction = question.GetSetting<int>("SecondToAction");
            Action = question.GetSetting<TimerAction>("Action");
            ActionMessage = question.GetTranslatableSetting<string>(language, "ActionMessage");
            TerminateSurveyAction = question.GetSetting<TerminationActions>("TerminateSurveyAction");
            TerminateSurveyActionDisposition = question.GetSetting<DispositionCode>("TerminateSurveyActionDisposition");
            TerminateSurveyActionMessage = question.GetTranslatableSetting<string>(language, "TerminateSurveyActionMessage");
            TerminateSurveyActionURL = question.GetTranslatableSetting<string>(language, "TerminateSurveyActionURL");
            
            //Styles
            UseS2 = context.UseS2;
            
        }
        
        public string FirstClickVariableName { get; set; }
        public string LastClickVariableName { get; set; }
        public string ClickCountVariableName { get; set; }
        public string TotalTimeVariableName { get; set; }
        public bool HideBackButton { get; set; }
        public string TimeFormat { get; set; }
        
        // Timeout
        public int SecondToAction { get; set; }
        public TimerAction Action { get; set; }
        public string ActionMessage { get; set; }
        public TerminationActions TerminateSurveyAction { get; set; }
        public DispositionCode TerminateSurveyActionDisposition { get; set; }
        public string TerminateSurveyActionMessage { get; set; }
        public string TerminateSurveyActionURL { get; set; }
        
        //Styles
        public bool UseS2 { get; set; }
    }
}
