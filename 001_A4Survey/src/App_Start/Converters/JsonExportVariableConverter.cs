/*
 * Reads export variables from JSON into the matching DTSExportVariable subclass. Create inspects
 * the already-parsed JSON object: when IsSystemInfoVariable is true, the Name property selects one
 * of the system-information subclasses, and any other object becomes a plain DTSExportVariable.
 * Each branch turns the JObject back into text and calls JsonConvert.DeserializeObject for the
 * chosen type without passing this converter. The Serialize override writes a skip-logic object
 * shape and hands each condition to JsonSkipLogicConditionConverter.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Evsano.Model.SAT.Converters;
using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Torrira.Business.DataProcessing.Adaptor;

namespace A4Survey.App_Start.Converters
{
    public class JsonExportVariableConverter : JsonCreationConverter<DTSExportVariable>
    {
        /// <summary>
        /// Passes a null IQuestionnaireContext to the base constructor; the cast selects which base
        /// constructor receives the null.
        /// </summary>
        public JsonExportVariableConverter() : base((IQuestionnaireContext)null) { }
        /// <summary>
        /// The concrete type is chosen from the JSON content alone, and objectType is not
        /// consulted.
        /// </summary>
        protected override DTSExportVariable Create(Type objectType, JObject jsonObject)
        {
            DTSExportVariable variable = null;
            // The null check skips objects that lack the property, and GetBoolean then decides
            // whether the value counts as true. Objects without the property, or with it false,
            // take the else branch.
            if (jsonObject["IsSystemInfoVariable"] != null && GetBoolean(jsonObject, "IsSystemInfoVariable"))
            {
                // The explicit string cast yields null when Name is absent, and null matches no
                // case, so such an object falls to the default branch.
                var name = (string)jsonObject["Name"];
                // The JSON text is built once and reused by whichever case is taken.
                var jsonstring = jsonObject.ToString();
                // Names are matched exactly and case-sensitively, so "resTimeZone" and
                // "resDisposition" must keep their lowercase first letter, unlike the names that
                // start with "Res".
                switch (name)
                {
                    case ("SurveyName"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableProjectName>(jsonstring);
                        break;
                    case ("CaseId"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableRecordNo>(jsonstring);
                        break;
                    case ("ResLanguage"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableLanguage>(jsonstring);
                        break;
                    case ("ResPIN"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariablePIN>(jsonstring);
                        break;
                    case ("ResEmail"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableEmail>(jsonstring);
                        break;
                    case ("ResPhone"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariablePhone>(jsonstring);
                        break;
                    case ("resTimeZone"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableTimeZone>(jsonstring);
                        break;
                    // Several JSON names differ from the classes they map to. For example,
                    // LastConnectionDate gives DTSExportVariableLastCallDate and
                    // NumberOfConnections gives DTSExportVariableCallCount, so match on the names,
                    // not the class names, when adding cases.
                    case ("LastConnectionDate"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableLastCallDate>(jsonstring);
                        break;
                    case ("LastConnectionWeek"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableLastCallWeekDay>(jsonstring);
                        break;
                    case ("LastConnectionStartTime"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableLastCallStartTime>(jsonstring);
                        break;
                    case ("ConnectionDurationInSeconds"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableCallDurationInSeconds>(jsonstring);
                        break;
                    case ("ConnectionDurationInMinutes"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableCallDurationInMinutes>(jsonstring);
                        break;
                    case ("LastQuestionFilled"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableLastQuestionFilled>(jsonstring);
                        break;
                    case ("NumberOfConnections"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableCallCount>(jsonstring);
                        break;
                    case ("resDisposition"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableLastCallResult>(jsonstring);
                        break;
                    case ("TotalDurationSec"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableTotalDuration>(jsonstring);
                        break;
                    case ("Device"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableDevice>(jsonstring);
                        break;
                    case ("DeviceOS"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableDeviceOS>(jsonstring);
                        break;
                    case ("DeviceVersion"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableDeviceVersion>(jsonstring);
                        break;
                    case ("DeviceBrowser"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableDeviceBrowser>(jsonstring);
                        break;
                    case ("DeviceBrowserVersion"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableDeviceBrowserVersion>(jsonstring);
                        break;
                    case ("Geolocation"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableGeoLocation>(jsonstring);
                        break;
                    case ("OfflineUser"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableOfflineUser>(jsonstring);
                        break;
                    case ("AppointmentDate"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableAppointmentDate>(jsonstring);
                        break;
                    case ("SurveyLink"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableSurveyLink>(jsonstring);
                        break;
                    case ("AccessExpiration"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableAccessExpiration>(jsonstring);
                        break;
                    case ("ManualDialing"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableManualDialing>(jsonstring);
                        break;
                    case ("CallBackDate"):
                        variable = JsonConvert.DeserializeObject<DTSExportVariableCallBackDate>(jsonstring);
                        break;
                    default:
                        // Any other system variable name, including a missing one, becomes the
                        // general DTSExportSystemInformationVariable.
                        variable = JsonConvert.DeserializeObject<DTSExportSystemInformationVariable>(jsonstring);
                        break;
                }                
            }
            else
            {
                // A non-system variable deserializes to the base type itself.
                variable = JsonConvert.DeserializeObject<DTSExportVariable>(jsonObject.ToString());
            }
            return variable;
        }

        /// <summary>
        /// Writes an object with Id, ConditionType, CustomCondition, SyntaxType and a Conditions
        /// array, taking each value from the object viewed as ISkipLogic. The operator and syntax
        /// type are written as the names returned by ToString.
        /// </summary>
        protected override void Serialize(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A new condition converter is built on each call with the base class's context, and
            // every condition is written through its SerializeForSkipLogic.
            var skipLogicConverter = new JsonSkipLogicConditionConverter(context);
            var skip = value as ISkipLogic;
            writer.WriteStartObject();
            writer.WritePropertyName("Id");
            serializer.Serialize(writer, skip.Id);
            writer.WritePropertyName("ConditionType");
            serializer.Serialize(writer, skip.ConditionOperator.ToString());
            writer.WritePropertyName("CustomCondition");
            serializer.Serialize(writer, skip.Syntax);
            writer.WritePropertyName("SyntaxType");
            serializer.Serialize(writer, skip.SkipLogicSyntaxType.ToString());
            writer.WritePropertyName("Conditions");
            writer.WriteStartArray();
            // The array start and end are written outside this check, so an empty condition list
            // still produces an empty Conditions array.
            if (skip.SkipLogicConditions.Count() > 0)
            {
                foreach (var c in skip.SkipLogicConditions)
                {
                    skipLogicConverter.SerializeForSkipLogic(writer, c, serializer);
                }
            }
            writer.WriteEndArray();
            writer.WriteEndObject();
        }
    }
}
