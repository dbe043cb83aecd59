// Stand-in for Swagger-Net (not served): the Swagger 2.0 document model, the filter interfaces and the
// schema registry, with only the members the Command Center (016) and Evsano (019) Web APIs'
// SwaggerConfig and 019's operation filters use (written from those callers). The registry gives each
// type its schema: primitives, enums, arrays and dictionaries inline, other classes as a reference to
// one entry of the document's definitions (their public properties).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Description;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Swagger.Net
{
    public class SwaggerDocument
    {
        public string swagger { get; } = "2.0";
        public Info info { get; set; }
        public string host { get; set; }
        public string basePath { get; set; }
        public IList<string> schemes { get; set; }
        public IDictionary<string, PathItem> paths { get; set; }
        public IDictionary<string, Schema> definitions { get; set; }
        public IDictionary<string, SecurityScheme> securityDefinitions { get; set; }
    }

    public class Info
    {
        public string version { get; set; }
        public string title { get; set; }
        public string description { get; set; }
    }

    public class SecurityScheme
    {
        public string type { get; set; }
        public string description { get; set; }
        public string name { get; set; }
        public string @in { get; set; }
    }

    public class PathItem
    {
        public Operation get { get; set; }
        public Operation put { get; set; }
        public Operation post { get; set; }
        public Operation delete { get; set; }
        public Operation options { get; set; }
        public Operation head { get; set; }
        public Operation patch { get; set; }
    }

    public class Operation
    {
        public IList<string> tags { get; set; }
        public string summary { get; set; }
        public string description { get; set; }
        public string operationId { get; set; }
        public IList<string> consumes { get; set; }
        public IList<string> produces { get; set; }
        public IList<Parameter> parameters { get; set; }
        public IDictionary<string, Response> responses { get; set; }
        public bool? deprecated { get; set; }
        public IList<IDictionary<string, IEnumerable<string>>> security { get; set; }
    }

    /// <summary>What a schema and a non-body parameter share: the type, its format, items and values.</summary>
    public class BaseSchema
    {
        public string type { get; set; }
        public string format { get; set; }
        public Schema items { get; set; }
        public IList<object> @enum { get; set; }
    }

    public class Schema : BaseSchema
    {
        [JsonProperty("$ref")]
        public string @ref { get; set; }
        public IDictionary<string, Schema> properties { get; set; }
        public Schema additionalProperties { get; set; }
        public object example { get; set; }
    }

    public class Parameter : BaseSchema
    {
        public string name { get; set; }
        public string @in { get; set; }
        public string description { get; set; }
        public bool? required { get; set; }
        public Schema schema { get; set; }
    }

    public class Response
    {
        public string description { get; set; }
        public Schema schema { get; set; }
        public IDictionary<string, Header> headers { get; set; }
    }

    public class Header
    {
        public string description { get; set; }
        public string type { get; set; }
        public string format { get; set; }
    }

    public interface IDocumentFilter
    {
        void Apply(SwaggerDocument swaggerDoc, SchemaRegistry schemaRegistry, IApiExplorer apiExplorer);
    }

    public interface IOperationFilter
    {
        void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription);
    }

    public interface ISchemaFilter
    {
        void Apply(Schema schema, SchemaRegistry schemaRegistry, Type type);
    }

    public class SchemaRegistry
    {
        private static readonly Dictionary<Type, string[]> Primitives = new Dictionary<Type, string[]>
        {
            { typeof(short), new[] { "integer", "int32" } }, { typeof(ushort), new[] { "integer", "int32" } },
            { typeof(int), new[] { "integer", "int32" } }, { typeof(uint), new[] { "integer", "int32" } },
            { typeof(long), new[] { "integer", "int64" } }, { typeof(ulong), new[] { "integer", "int64" } },
            { typeof(byte), new[] { "integer", "int32" } }, { typeof(sbyte), new[] { "integer", "int32" } },
            { typeof(float), new[] { "number", "float" } }, { typeof(double), new[] { "number", "double" } },
            { typeof(decimal), new[] { "number", "double" } }, { typeof(bool), new[] { "boolean", null } },
            { typeof(string), new[] { "string", null } }, { typeof(char), new[] { "string", null } },
            { typeof(DateTime), new[] { "string", "date-time" } }, { typeof(DateTimeOffset), new[] { "string", "date-time" } },
            { typeof(TimeSpan), new[] { "string", null } }, { typeof(Guid), new[] { "string", "uuid" } },
            { typeof(byte[]), new[] { "string", "byte" } }, { typeof(Uri), new[] { "string", "uri" } },
        };

        private readonly Application.SwaggerDocsConfig options;

        internal SchemaRegistry(Application.SwaggerDocsConfig options)
        {
            this.options = options;
        }

        /// <summary>The schemas of the classes met so far, by id (the type's name, or full name if asked).</summary>
        public IDictionary<string, Schema> Definitions { get; } = new SortedDictionary<string, Schema>();

        /// <summary>
        /// Swagger-Net runs the configured schema filters on each schema it builds and fills a
        /// schema's required list. This stub runs no ISchemaFilter and has no required list, so
        /// descriptions or examples that filters add never appear.
        /// </summary>
        public Schema GetOrRegister(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            string[] primitive;
            if (Primitives.TryGetValue(type, out primitive))
                return new Schema { type = primitive[0], format = primitive[1] };
            if (type.IsEnum)
                return options.EnumsAsStrings
                    ? new Schema { type = "string", @enum = Enum.GetNames(type).Select(n => (object)(options.CamelCaseEnums ? char.ToLowerInvariant(n[0]) + n.Substring(1) : n)).ToList() }
                    : new Schema { type = "integer", format = "int32", @enum = Enum.GetValues(type).Cast<object>().Select(v => (object)Convert.ToInt64(v)).ToList() };
            Type dictionary = GenericInterface(type, typeof(IDictionary<,>));
            if (dictionary != null || typeof(IDictionary).IsAssignableFrom(type))
                return new Schema { type = "object", additionalProperties = GetOrRegister(dictionary?.GetGenericArguments()[1] ?? typeof(object)) };
            if (typeof(IEnumerable).IsAssignableFrom(type) && !typeof(JToken).IsAssignableFrom(type))
                return new Schema { type = "array", items = GetOrRegister(type.IsArray ? type.GetElementType() : GenericInterface(type, typeof(IEnumerable<>))?.GetGenericArguments()[0] ?? typeof(object)) };
            if (type == typeof(object) || type.IsInterface || typeof(JToken).IsAssignableFrom(type) || typeof(HttpContent).IsAssignableFrom(type))
                return new Schema { type = "object" };

            string id = SchemaId(type);
            if (!Definitions.ContainsKey(id))
            {
                var schema = new Schema { type = "object", properties = new Dictionary<string, Schema>() };
                Definitions[id] = schema; // before its properties: a class may name itself
                var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<JsonIgnoreAttribute>() == null).ToList();
                foreach (PropertyInfo property in properties)
                {
                    if (options.IgnoreIsSpecified && property.Name.EndsWith("Specified") && property.PropertyType == typeof(bool)
                        && properties.Any(p => p.Name + "Specified" == property.Name))
                        continue;
                    // The property's name comes from a JsonProperty attribute or else the CLR
                    // name. Swagger-Net asks the Json.NET contract resolver of the API's
                    // serializer settings instead, so a camel-case resolver renames properties
                    // there but not here.
                    schema.properties[property.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName ?? property.Name] = GetOrRegister(property.PropertyType);
                }
            }
            return new Schema { @ref = "#/definitions/" + id };
        }

        private string SchemaId(Type type)
        {
            string name = options.FullTypeNameIds ? (type.Namespace + "." + type.Name) : type.Name;
            if (!type.IsGenericType) return name;
            return name.Substring(0, name.IndexOf('`')) + "[" + string.Join(",", type.GetGenericArguments().Select(SchemaId)) + "]";
        }

        private static Type GenericInterface(Type type, Type definition)
        {
            return new[] { type }.Concat(type.GetInterfaces())
                .FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == definition);
        }
    }
}
