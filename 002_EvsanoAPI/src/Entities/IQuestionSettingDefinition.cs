/*
 * Models a question setting's name, its Translatable and Exclusive flags and its value type. It
 * also lists, through QuestionTypeSettingDefinitions, the question types that carry the setting.
 */
using System;
using System.Collections.Generic;
using Evsano.API.Enums;

namespace Evsano.API.Entities
{
    public interface IQuestionSettingDefinition : IEntity
    {
        string Name { get; set; }
        bool Translatable { get; set; }
        bool Exclusive { get; set; }
        IEnumerable<IQuestionTypeSettingDefinition> QuestionTypeSettingDefinitions { get; set; }
        QuestionTypeSettingType Type { get; set; }

    }
}
