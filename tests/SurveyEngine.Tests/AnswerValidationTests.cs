/*
 * Checks that the validator factory picks the numeric answer validator by its class name. That
 * validator must report one message code for each kind of out-of-range or unreadable answer, and
 * an unknown class name must give no validator. The interfaces the validator depends on are
 * answered by Fake, a RealProxy that routes every call to a lambda keyed on the member name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Torrira.SurveyEngine.Web.QuestionTypeValidator;
using Xunit;

namespace SurveyEngine.Tests
{
    public class AnswerValidationTests
    {
        /// <summary>Answers an interface's members from a table by member name (else their default).</summary>
        private class Fake<T> : RealProxy
        {
            /// <summary>
            /// Receives the called member's name (property getters appear as get_Name) and its
            /// arguments, and returns the value to hand back.
            /// </summary>
            private readonly Func<string, object[], object> answer;

            private Fake(Func<string, object[], object> answer) : base(typeof(T)) { this.answer = answer; }

            public static T Of(Func<string, object[], object> answer) { return (T)new Fake<T>(answer).GetTransparentProxy(); }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                object value = answer(call.MethodName, call.Args);
                // A null answer for a non-nullable value type is replaced by that type's default,
                // such as 0 or false, so the caller never gets null where a value is required.
                // Void and Nullable<T> keep null.
                if (value == null && returnType.IsValueType && returnType != typeof(void) && Nullable.GetUnderlyingType(returnType) == null)
                    value = Activator.CreateInstance(returnType);
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        [Theory]
        [InlineData(null, "10", "12", MessageCodeType.UpperBoundNotFulfilled)]
        [InlineData("5", null, "3", MessageCodeType.LowerBoundNotFulfilled)]
        [InlineData("1", "10", "12", MessageCodeType.OutOfBounds)]
        [InlineData("1", "10", "a12", MessageCodeType.InvalidNumber)]
        public void ANumericAnswerOutsideItsSettingsGivesTheMessageCodeOfTheBoundItMisses(string min, string max, string value, MessageCodeType expected)
        {
            // A null bound means the setting is absent. Max 10 alone with 12 gives
            // UpperBoundNotFulfilled, and min 5 alone with 3 gives LowerBoundNotFulfilled. With
            // both bounds, 12 gives OutOfBounds, and "a12" gives InvalidNumber.
            var settings = new Dictionary<string, object> { { "MinValue", min }, { "MaxValue", max } };
            var type = Fake<IQuestionType>.Of((name, args) => name == "get_Name" ? "NumericAnswer" : name == "get_ValidatorClassName" ? typeof(NumericAnswerValidator).FullName : null);
            var validator = (BaseAnswerValidator)new ValidatorFactory().CreateValidator(type);
            validator.Provider = Fake<IControlDataProvider>.Of((name, args) => name == "GetDefaultErrorMessage" ? "" : null);
            validator.SettingProvider = Fake<ISettingProvider>.Of((name, args) => name == "GetSetting" && settings.ContainsKey((string)args[0]) ? settings[(string)args[0]] : null);

            var errors = validator.ValidateAnswer(Fake<IVariable>.Of((name, args) => null), new Answer(1, "Q1", 0, value)).ToList();

            // Exactly one error is expected, and it is compared by its integer code.
            Assert.Equal(new[] { (int)expected }, errors.Select(e => (int)e.Code));
        }

        [Fact]
        public void AnUnknownValidatorClassGivesNoValidator()
        {
            var type = Fake<IQuestionType>.Of((name, args) => name == "get_Name" ? "Other" : name == "get_ValidatorClassName" ? "Torrira.SurveyEngine.Web.QuestionTypeValidator.NoSuchValidator" : null);

            // A class name that resolves to no type yields null rather than an exception.
            Assert.Null(new ValidatorFactory().CreateValidator(type));
        }
    }
}
