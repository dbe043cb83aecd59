// Stand-in for Microsoft.Web.Administration configuration sections and elements (IIS host, not
// served): each section holds an in-memory collection of elements with named attributes.
using System;
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
    public sealed class Configuration
    {
        private readonly Dictionary<string, ConfigurationSection> sections = new Dictionary<string, ConfigurationSection>(StringComparer.OrdinalIgnoreCase);

        public ConfigurationSection GetSection(string sectionPath)
        {
            ConfigurationSection section;
            // Any section path gives a section here, created empty on first use; the IIS library
            // throws for a section that its configuration schema does not declare.
            if (!sections.TryGetValue(sectionPath, out section))
            {
                section = new ConfigurationSection();
                sections.Add(sectionPath, section);
            }
            return section;
        }
    }

    public sealed class ConfigurationSection
    {
        private readonly ConfigurationElementCollection collection = new ConfigurationElementCollection();

        public ConfigurationElementCollection GetCollection()
        {
            return collection;
        }
    }

    public sealed class ConfigurationElementCollection : List<ConfigurationElement>
    {
        public ConfigurationElement CreateElement(string elementName)
        {
            return new ConfigurationElement(elementName);
        }
    }

    public sealed class ConfigurationElement
    {
        private readonly ConfigurationAttributeCollection attributes = new ConfigurationAttributeCollection();

        public ConfigurationElement(string elementName)
        {
            ElementName = elementName;
        }

        public string ElementName { get; private set; }

        public ConfigurationAttributeCollection Attributes { get { return attributes; } }

        /// <summary>
        /// An attribute never set reads as null here, where IIS gives the schema's default value
        /// for it.
        /// </summary>
        public object this[string attributeName]
        {
            get { return attributes[attributeName].Value; }
            set { attributes[attributeName].Value = value; }
        }
    }

    public sealed class ConfigurationAttribute
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }

    public sealed class ConfigurationAttributeCollection
    {
        private readonly Dictionary<string, ConfigurationAttribute> attributes = new Dictionary<string, ConfigurationAttribute>();

        /// <summary>
        /// An attribute not set yet reads as one with a null value.
        /// </summary>
        public ConfigurationAttribute this[string attributeName]
        {
            get
            {
                ConfigurationAttribute attribute;
                if (!attributes.TryGetValue(attributeName, out attribute))
                {
                    attribute = new ConfigurationAttribute();
                    attribute.Name = attributeName;
                    attributes.Add(attributeName, attribute);
                }
                return attribute;
            }
        }
    }
}
