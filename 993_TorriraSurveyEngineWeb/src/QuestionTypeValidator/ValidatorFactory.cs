/*
 * Creates validator instances for question types by class name, caching the resolved Type per
 * question type name so the assembly lookup happens once per name. LoadValidator is only reached
 * on a cache miss; each CreateValidator call then returns a new instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Evsano.API.Entities;
using Evsano.API.SurveyControls;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator;

public class ValidatorFactory
{
    public Dictionary<string, Type> validatorList;

    public ValidatorFactory()
    {
        validatorList = [];
    }

    /// <summary>
    /// Types with no validator class name return null without touching the cache. A null Type is
    /// cached too, so a class that could not be found is not looked up again for that name.
    /// </summary>
    public ISurveyAnswerValidator CreateValidator(IQuestionType _type)
    {
        if (!string.IsNullOrEmpty(_type.ValidatorClassName))
        {
            if (!validatorList.ContainsKey(_type.Name))
            {
                validatorList.Add(_type.Name, LoadValidator(_type));
            }
            Type validator = validatorList[_type.Name];
            if (validator != null)
            {
                return (ISurveyAnswerValidator)Activator.CreateInstance(validator);
            }
        }
        return null;
    }

    /// <summary>
    /// Looks the class name up in the Torrira.SurveyEngine.Web assembly and creates a throwaway
    /// instance to check it. A class that is not found yields null, and one that does not implement
    /// ISurveyAnswerValidator throws.
    /// </summary>
    private Type LoadValidator(IQuestionType _type)
    {
        // Load the assembly
        Assembly executingAssembly = Assembly.Load("Torrira.SurveyEngine.Web");

        // Create an instance of the validator
        object instance = executingAssembly.CreateInstance(_type.ValidatorClassName);

        // Is the class extending the validator interface?
        if (instance != null)
        {
            if (instance is not ISurveyAnswerValidator)
            {
                throw new Exception(
                    string.Format(
                        "Validator defined in type '{0}' does not implement interface ISurveyAnswerValidator",
                        _type.Name));
            }
            return instance.GetType();
        }
        return null;
    }
}
