/*
 * LongTableRow is a serializable row with an Id, a Code and a Label, followed by twenty-one value
 * and name pairs, Variable0 through Variable20. LongTableRowDict is a string-typed wrapper over
 * DictionaryBase whose indexer and members cast to and from the untyped inner dictionary.
 */
using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Settings
{
    [DataContract]
    public class LongTableRow
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Label { get; set; }
        /// <summary>
        /// Each VariableN sits beside a VariableNName, and the pairs run from 0 to 20 inclusive, so
        /// adding a slot means adding both properties with DataMember.
        /// </summary>
        [DataMember]
        public string Variable0 { get; set; }
        [DataMember]
        public string Variable0Name { get; set; }
        [DataMember]
        public string Variable1 { get; set; }
        [DataMember]
        public string Variable1Name { get; set; }
        [DataMember]
        public string Variable2 { get; set; }
        [DataMember]
        public string Variable2Name { get; set; }
        [DataMember]
        public string Variable3 { get; set; }
        [DataMember]
        public string Variable3Name { get; set; }
        [DataMember]
        public string Variable4 { get; set; }
        [DataMember]
        public string Variable4Name { get; set; }
        [DataMember]
        public string Variable5 { get; set; }
        [DataMember]
        public string Variable5Name { get; set; }
        [DataMember]
        public string Variable6 { get; set; }
        [DataMember]
        public string Variable6Name { get; set; }
        [DataMember]
        public string Variable7 { get; set; }
        [DataMember]
        public string Variable7Name { get; set; }
        [DataMember]
        public string Variable8 { get; set; }
        [DataMember]
        public string Variable8Name { get; set; }
        [DataMember]
        public string Variable9 { get; set; }
        [DataMember]
        public string Variable9Name { get; set; }
        [DataMember]
        public string Variable10 { get; set; }
        [DataMember]
        public string Variable10Name { get; set; }
        [DataMember]
        public string Variable11 { get; set; }
        [DataMember]
        public string Variable11Name { get; set; }
        [DataMember]
        public string Variable12 { get; set; }
        [DataMember]
        public string Variable12Name { get; set; }
        [DataMember]
        public string Variable13 { get; set; }
        [DataMember]
        public string Variable13Name { get; set; }
        [DataMember]
        public string Variable14 { get; set; }
        [DataMember]
        public string Variable14Name { get; set; }
        [DataMember]
        public string Variable15 { get; set; }
        [DataMember]
        public string Variable15Name { get; set; }
        [DataMember]
        public string Variable16 { get; set; }
        [DataMember]
        public string Variable16Name { get; set; }
        [DataMember]
        public string Variable17 { get; set; }
        [DataMember]
        public string Variable17Name { get; set; }
        [DataMember]
        public string Variable18 { get; set; }
        [DataMember]
        public string Variable18Name { get; set; }
        [DataMember]
        public string Variable19 { get; set; }
        [DataMember]
        public string Variable19Name { get; set; }
        [DataMember]
        public string Variable20 { get; set; }
        [DataMember]
        public string Variable20Name { get; set; }
    }

    /// <summary>
    /// Keys and values are strings at this surface, but the inner dictionary is untyped, so Keys
    /// and Values come back as plain ICollection.
    /// </summary>
    [DataContract]
    public class LongTableRowDict : global::System.Collections.DictionaryBase
    {
        /// <summary>
        /// DictionaryBase keeps entries in a Hashtable. Reading a missing key returns null rather
        /// than throwing, and setting a key adds it or overwrites an existing value.
        /// </summary>
        public string this[string key]
        {
            get => (string)Dictionary[key];
            set => Dictionary[key] = value;
        }

        /// <summary>
        /// Enumerating Keys and Values follows Hashtable order, which is not insertion order.
        /// </summary>
        public global::System.Collections.ICollection Keys => Dictionary.Keys;

        public global::System.Collections.ICollection Values => Dictionary.Values;

        /// <summary>
        /// Unlike the indexer setter, Add throws ArgumentException when the key is already present,
        /// and a null key throws in either path.
        /// </summary>
        public void Add(string key, string value)
        {
            Dictionary.Add(key, value);
        }

        /// <summary>
        /// Contains checks keys only, not values.
        /// </summary>
        public bool Contains(string key)
        {
            return Dictionary.Contains(key);
        }

        /// <summary>
        /// Removing a key that is absent does nothing.
        /// </summary>
        public void Remove(string key)
        {
            Dictionary.Remove(key);
        }
    }

}
