/*
 * Loads a phone template from a directory item's page of kind 10015, where the StreamData property
 * holds the whole template as text. That text is a variables section followed by a rules section,
 * and both are read from one StringReader in that order, so the variable parser must run first. An
 * item without the property starts with a lone Default rule. ToString writes the two sections back
 * in the same order, Save stores them inside a modification bracket, and GetCheckSum fingerprints
 * the text so a compile result can be tied to it.
 */
using System.Collections.Generic;
using System.IO;
using Torrira.Common.Collections;

namespace DirectoryServer.PhoneTemplate
{
    public class PhoneTemplate
    {
        /// <summary>
        /// Key within the page-10015 property list that holds the serialized template.
        /// </summary>
        private const string ZALVIZO_PROPERTY_NAME = "StreamData";
        private DirectoryItem directoryItemRef;
        /// <summary>
        /// Holds the raw text as read in the constructor; later edits to rules or variables do not
        /// update it.
        /// </summary>
        private string zalviZo = "";
        private List<PhoneTemplateRule> rules = new List<PhoneTemplateRule>();
        private PhoneTemplateVarCollection variables = new PhoneTemplateVarCollection();

        /// <summary>
        /// Leaves directoryItemRef null; ParseStream builds templates this way, so such a template
        /// has no item to take Name from or to Save to.
        /// </summary>
        public PhoneTemplate()
        {
        }

        public PhoneTemplate(DirectoryItem _item)
        {
            DirectoryServerClient serverClient = _item.GetDirectoryServerClient();
            directoryItemRef = _item;
            // Page kind 10015 is the same one Save writes back to.
            ISortedListEx properties = serverClient.GetItemPageProperties(_item.ID, 10015u);
            if (properties.ContainsKey(ZALVIZO_PROPERTY_NAME))
            {
                zalviZo = properties[ZALVIZO_PROPERTY_NAME].ToString();
                // The variable parser consumes lines until it meets one that is not a number from
                // 1 to 9, and the rule parser then takes everything left with ReadToEnd.
                using (StringReader reader = new StringReader(zalviZo))
                {
                    variables = PhoneTemplateVarCollection.ParseStream(reader);
                    rules = PhoneTemplateRule.ParseStream(reader);
                }
            }
            else
            {
                // Variables keep the constructor's collection, which has an empty variable for
                // each number GetLineNumbers returns.
                rules = PhoneTemplateRule.NewPhoneTemplate();
            }
        }

        public static PhoneTemplate ParseStream(StringReader _streamData)
        {
            PhoneTemplate template = new PhoneTemplate();
            template.variables = PhoneTemplateVarCollection.ParseStream(_streamData);
            template.rules = PhoneTemplateRule.ParseStream(_streamData);
            return template;
        }

        public string Name => directoryItemRef.Name;

        /// <summary>
        /// Checks the last rule first, because ParseStream and NewPhoneTemplate append Default at
        /// the end and AddNewRule inserts at the front; otherwise it searches by name and returns
        /// null if no rule is named Default. An empty rule list makes the index access throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public PhoneTemplateRule Default
        {
            get
            {
                PhoneTemplateRule r = null;
                PhoneTemplateRule rule = rules[rules.Count - 1];

                if (rule.Name == "Default")
                {
                    r = rule;
                }
                else
                {
                    foreach (PhoneTemplateRule item in rules)
                    {
                        if (item.Name == "Default")
                        {
                            r = item;
                            break;
                        }
                    }
                }
                return r;
            }
        }

        public List<PhoneTemplateRule> Rules => rules;

        public PhoneTemplateVarCollection Variables => variables;

        /// <summary>
        /// Variables come first, matching the read order in the constructor and in ParseStream.
        /// </summary>
        public override string ToString()
        {
            string value = "";
            value += variables.GetStream();
            value += PhoneTemplateRule.GetStream(rules);
            return value;
        }

        public string GetStream()
        {
            return ToString();
        }

        /// <summary>
        /// Writes nothing and reports nothing when StartModification returns non-zero;
        /// StopModification sits in finally so the item is released even if the write throws.
        /// </summary>
        public void Save()
        {
            DirectoryServerClient serverClient = directoryItemRef.GetDirectoryServerClient();
            uint id = directoryItemRef.ID;
            uint result = serverClient.StartModification(id);
            if (result == 0)
            {
                try
                {
                    serverClient.SetStringItemPageField(id, 10015u, ZALVIZO_PROPERTY_NAME, GetStream());
                }
                finally
                {
                    serverClient.StopModification(id);
                }
            }
        }

        /// <summary>
        /// Inserting at index 0 makes the new rule the first one the compiler tries, since it walks
        /// the list in order and stops at the first match, and it keeps Default last.
        /// </summary>
        public PhoneTemplateRule AddNewRule(string _name)
        {
            PhoneTemplateRule newRule = new PhoneTemplateRule();
            newRule.Name = _name;
            rules.Insert(0, newRule);
            return newRule;
        }

        /// <summary>
        /// Sum of the UTF-16 code units of the serialized text, so "12" gives 49 + 50 = 99.
        /// Reordering characters gives the same sum, and in the default unchecked context a very
        /// long text wraps rather than throwing.
        /// </summary>
        public int GetCheckSum()
        {
            string value = GetStream();
            int checksum = 0;
            for (int i = 0; i < value.Length; i++)
            {
                checksum += value[i];
            }
            return checksum;
        }
    }
}
