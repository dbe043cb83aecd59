/*
 * Implements IVariable for the variables that exported skip-logic conditions point to, with only
 * Id, Version and Name public; ExportSkipLogicCondition reads Name through its VariableName
 * member. All other IVariable members are implemented explicitly, so code reaches them only
 * through an IVariable reference. Many of them are plain auto-properties that keep whatever value
 * is assigned, with no checks and no link between related members.
 */
using System;
using System.Collections.Generic;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class ExportSkipLogicConditionVariable : IVariable
    {
        public int Id { get; set; }

        public int Version { get; set; }

        public string Name { get; set; }


        /// <summary>
        /// These enum forms are separate auto-properties, not views over the byte-typed
        /// VariableType and DataType below, so assigning one leaves the other unchanged.
        /// </summary>
        VariableType IVariable.VariableTypeEnum { get; set; }
        VariableDataType IVariable.DataTypeEnum { get; set; }

        int IVariable.CodeWidth => throw new NotImplementedException();

        int IVariable.MaxMentionCompiled => throw new NotImplementedException();

        bool IVariable.IsSecuredTemporaryVariable => throw new NotImplementedException();


        /// <summary>
        /// Assigned values are only stored; nothing here ties QuestionId to Question or
        /// ChoiceListId to ChoiceList.
        /// </summary>
        int IVariable.QuestionId { get; set; }

        byte IVariable.VariableType { get; set; }

        bool IVariable.HasOpenEnd { get; set; }

        int IVariable.MaxMention { get; set; }

        byte IVariable.DataType { get; set; }

        int IVariable.Position { get; set; }

        int? IVariable.ChoiceListId { get; set; }

        int? IVariable.ChoiceListVersion { get; set; }

        IQuestion IVariable.Question { get; set; }

        Entities.IVariableSkipLogic IVariable.SkipLogic { get; set; }

        IEnumerable<Entities.IVariableSetting> IVariable.Settings { get; set; }

        Entities.ILocalizableTextEnumerable<Entities.ITranslatableVariableSetting> IVariable.TranslatableVariableSettings { get; set; }

        Entities.IChoiceList IVariable.ChoiceList { get; set; }


        Entities.IVariableSetting IVariable.AddSetting(Entities.IVariableSettingDefinition definition, string value)
        {
            throw new NotImplementedException();
        }

        Entities.ITranslatableVariableSetting IVariable.AddTranslatableSetting(Entities.IVariableSettingDefinition definition, string language, string text)
        {
            throw new NotImplementedException();
        }

        IEntity IEntity.CreateCopy()
        {
            throw new NotImplementedException();
        }

        IEntity IEntity.CreateDeepCopy()
        {
            throw new NotImplementedException();
        }

        IEnumerable<string> IVariable.GetAllTranslatableSettingNames()
        {
            throw new NotImplementedException();
        }

        IEnumerable<Entities.IVariableSettingDefinition> IVariable.GetAllTranslatableSettings()
        {
            throw new NotImplementedException();
        }

        T IVariable.GetSetting<T>(string name)
        {
            throw new NotImplementedException();
        }

        string IVariable.GetTranslatableSetting(string name, string language)
        {
            throw new NotImplementedException();
        }

        Entities.IVariableSetting IVariable.GetVariableSetting(string name)
        {
            throw new NotImplementedException();
        }

        Entities.ITranslatableVariableSetting IVariable.GetVariableTranslatableSetting(string name, string language)
        {
            throw new NotImplementedException();
        }
    }  
}
