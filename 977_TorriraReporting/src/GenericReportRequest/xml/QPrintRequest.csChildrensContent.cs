/*
 * Serialization model for a print request. QPrintRequest is the root: it carries project and
 * questionnaire identifiers as attributes, then Options, QPQuestions, AdditionalOptions and
 * Statistics as child elements, all in the ReportRequest.xsd namespace. Options holds two separate
 * lists of Option elements, QuestionOptions and ChoiceOptions, which share one shape and differ
 * only in the element they sit under. QPQuestions combines a selection attribute with a list of
 * QPQuestion entries, each with an alias, and AdditionalOptions holds output flags as attributes.
 * As elsewhere in this model, value-type attributes are written only once their Specified flag is
 * raised, and child objects are created on first read, so callers never get null but may add empty
 * elements just by reading.
 */
namespace Torrira.Reporting.GenericReportRequest.xml
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;

    /// <summary>
    /// Root object of the print request; its four child objects are created on first access through
    /// their properties.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="QPrintRequest", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class QPrintRequest {
        
        /// <summary>
        /// projectId is written only after the property setter, or reading XML that has the
        /// attribute, has raised __projectIdSpecified. A freshly constructed request leaves it out
        /// instead of sending 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="projectId", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __projectId;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __projectIdSpecified;

        /// <summary>
        /// Written whenever it is non-null; no flag is paired with it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="projectName", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __projectName;

        /// <summary>
        /// Uses the same flag scheme as projectId: questionnaireID="0" is written only if 0 was
        /// assigned through the property.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="questionnaireID", DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __questionnaireID;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __questionnaireIDSpecified;
        
        /// <summary>
        /// The qualified form puts the Options element in the ReportRequest.xsd namespace, like
        /// every child element in this model.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Options", typeof(Options), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Options __Options;
        
        [System.Xml.Serialization.XmlElementAttribute("QPQuestions", typeof(QPQuestions), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public QPQuestions __QPQuestions;
        
        [System.Xml.Serialization.XmlElementAttribute("AdditionalOptions", typeof(AdditionalOptions), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AdditionalOptions __AdditionalOptions;
        
        /// <summary>
        /// Like the other children, this is serialized whenever the field is non-null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Statistics", typeof(Statistics), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Statistics __Statistics;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int projectId
        {
            get
            {
                return this.__projectId;
            }
            // Assigning projectId raises the flag permanently; nothing here clears it. To leave
            // the attribute out again, set __projectIdSpecified to false directly.
            set
            {
                this.__projectId = value;
                this.__projectIdSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string projectName
        {
            get
            {
                return this.__projectName;
            }
            set
            {
                this.__projectName = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int questionnaireID
        {
            get
            {
                return this.__questionnaireID;
            }
            set
            {
                this.__questionnaireID = value;
                this.__questionnaireIDSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Options Options
        {
            // The getter creates an empty Options when none exists, and after that the object is
            // serialized. So code that only inspects Options still adds an empty Options element
            // to the output.
            get
            {
                if((this.__Options == null))
                {
                    this.__Options = new Options();
                }
                return this.__Options;
            }
            // Assigning null removes the element from the output; the next read of the property
            // creates a fresh, empty one.
            set
            {
                this.__Options = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public QPQuestions QPQuestions
        {
            // The same lazy creation applies: reading QPQuestions on a new request yields an empty
            // list and an empty QPQuestions element.
            get
            {
                if((this.__QPQuestions == null))
                {
                    this.__QPQuestions = new QPQuestions();
                }
                return this.__QPQuestions;
            }
            set
            {
                this.__QPQuestions = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public AdditionalOptions AdditionalOptions
        {
            get
            {
                if((this.__AdditionalOptions == null))
                {
                    this.__AdditionalOptions = new AdditionalOptions();
                }
                return this.__AdditionalOptions;
            }
            set
            {
                this.__AdditionalOptions = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Statistics Statistics
        {
            get
            {
                if((this.__Statistics == null))
                {
                    this.__Statistics = new Statistics();
                }
                return this.__Statistics;
            }
            set
            {
                this.__Statistics = value;
            }
        }
    }
    
    /// <summary>
    /// Container for two option lists, each written as its own child element, so question-level and
    /// choice-level options stay apart in the XML.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Options", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class Options {
        
        [System.Xml.Serialization.XmlElementAttribute("QuestionOptions", typeof(QuestionOptions), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public QuestionOptions __QuestionOptions;
        
        [System.Xml.Serialization.XmlElementAttribute("ChoiceOptions", typeof(ChoiceOptions), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ChoiceOptions __ChoiceOptions;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public QuestionOptions QuestionOptions
        {
            get
            {
                if((this.__QuestionOptions == null))
                {
                    this.__QuestionOptions = new QuestionOptions();
                }
                return this.__QuestionOptions;
            }
            set
            {
                this.__QuestionOptions = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ChoiceOptions ChoiceOptions
        {
            get
            {
                if((this.__ChoiceOptions == null))
                {
                    this.__ChoiceOptions = new ChoiceOptions();
                }
                return this.__ChoiceOptions;
            }
            set
            {
                this.__ChoiceOptions = value;
            }
        }
    }
    
    /// <summary>
    /// Wraps a list of Option items written as repeated Option elements; ChoiceOptions below has
    /// the same members and behaviour.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="QuestionOptions", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class QuestionOptions {
        
        /// <summary>
        /// XmlElement on the list field writes each item as an Option sibling directly under
        /// QuestionOptions.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Option", typeof(Option), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public OptionCollection __OptionCollection;
        
        /// <summary>
        /// The COM new-enum identifier makes this the enumeration entry point for COM callers, and
        /// C# foreach also binds to it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.OptionCollection.GetEnumerator();
        }
        
        public Option Add(Option obj)
        {
            // Returns what OptionCollection.Add returns, passed straight back to the caller.
            return(this.OptionCollection.Add(obj));
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Option this[int index]
        {
            get
            {
                // Casts the stored item to Option. The index goes straight to the collection, with
                // no range check in this class.
                return (Option)this.OptionCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count
        {
            get
            {
                return (int)this.OptionCollection.Count;
            }
        }
        
        public void Clear()
        {
            this.OptionCollection.Clear();
        }
        
        /// <summary>
        /// Looks up the item at index and then removes that object from the list. An index outside
        /// the list fails at the lookup, before any change is made.
        /// </summary>
        public Option Remove(int index)
        {
            Option obj = this.OptionCollection[index];
            this.OptionCollection.Remove(obj);
            return(obj);
        }
        
        /// <summary>
        /// The cast to ArrayList lets a value of any type be passed for removal.
        /// </summary>
        public void Remove(object obj)
        {
            ((ArrayList)(this.OptionCollection)).Remove(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public OptionCollection OptionCollection
        {
            // All list members here go through this getter, so a new QuestionOptions has an empty
            // list, a Count of 0, and writes no Option elements.
            get
            {
                if((this.__OptionCollection == null))
                {
                    this.__OptionCollection = new OptionCollection();
                }
                return this.__OptionCollection;
            }
            set
            {
                this.__OptionCollection = value;
            }
        }
    }
    
    /// <summary>
    /// Same members as QuestionOptions; only the parent element name, ChoiceOptions, separates the
    /// two lists of Option entries in the XML.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ChoiceOptions", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class ChoiceOptions {

        /// <summary>
        /// Items are written as Option elements, the same element name used under QuestionOptions.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Option", typeof(Option), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public OptionCollection __OptionCollection;
        
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.OptionCollection.GetEnumerator();
        }
        
        public Option Add(Option obj)
        {
            return(this.OptionCollection.Add(obj));
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Option this[int index]
        {
            get
            {
                return (Option)this.OptionCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count
        {
            get
            {
                return (int)this.OptionCollection.Count;
            }
        }
        
        public void Clear()
        {
            this.OptionCollection.Clear();
        }
        
        /// <summary>
        /// Removal is by the object found at index: fetch first, then remove that instance and
        /// return it.
        /// </summary>
        public Option Remove(int index)
        {
            Option obj = this.OptionCollection[index];
            this.OptionCollection.Remove(obj);
            return(obj);
        }
        
        public void Remove(object obj)
        {
            ((ArrayList)(this.OptionCollection)).Remove(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public OptionCollection OptionCollection
        {
            // Lazily creates the list, so Add, Count and enumeration work on a freshly constructed
            // ChoiceOptions.
            get
            {
                if((this.__OptionCollection == null))
                {
                    this.__OptionCollection = new OptionCollection();
                }
                return this.__OptionCollection;
            }
            set
            {
                this.__OptionCollection = value;
            }
        }
    }
    
    /// <summary>
    /// Question selection: a selection attribute plus a list of QPQuestion entries, with the same
    /// list members as the option wrappers.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="QPQuestions", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class QPQuestions {
        
        /// <summary>
        /// This attribute is written only once the selection setter has run or the attribute was
        /// present when reading.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="selection")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public QuestionsSelection __selection;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __selectionSpecified;

        /// <summary>
        /// Each QPQuestion is written as a QPQuestion sibling under QPQuestions, in list order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("QPQuestion", typeof(QPQuestion), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.torrira.com/ReportRequest.xsd", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public QPQuestionCollection __QPQuestionCollection;
        
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.QPQuestionCollection.GetEnumerator();
        }
        
        public QPQuestion Add(QPQuestion obj)
        {
            return(this.QPQuestionCollection.Add(obj));
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public QPQuestion this[int index]
        {
            get
            {
                return (QPQuestion)this.QPQuestionCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count
        {
            get
            {
                return (int)this.QPQuestionCollection.Count;
            }
        }
        
        public void Clear()
        {
            this.QPQuestionCollection.Clear();
        }
        
        public QPQuestion Remove(int index)
        {
            // The item is fetched by index first; the removal that follows works on this object.
            QPQuestion obj = this.QPQuestionCollection[index];
            this.QPQuestionCollection.Remove(obj);
            return(obj);
        }
        
        public void Remove(object obj)
        {
            ((ArrayList)(this.QPQuestionCollection)).Remove(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public QuestionsSelection selection
        {
            get
            {
                return this.__selection;
            }
            // Even assigning the enum's zero value raises the flag, so selection then appears in
            // the XML.
            set
            {
                this.__selection = value;
                this.__selectionSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public QPQuestionCollection QPQuestionCollection
        {
            // Every list member depends on this getter, so a new QPQuestions reports Count 0
            // instead of failing on a null list.
            get
            {
                if((this.__QPQuestionCollection == null))
                {
                    this.__QPQuestionCollection = new QPQuestionCollection();
                }
                return this.__QPQuestionCollection;
            }
            set
            {
                this.__QPQuestionCollection = value;
            }
        }
    }
    
    /// <summary>
    /// One question entry, identified only by its alias attribute. A null alias writes a QPQuestion
    /// element with no attributes.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="QPQuestion", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class QPQuestion {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="alias", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __alias;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string alias
        {
            get
            {
                return this.__alias;
            }
            set
            {
                this.__alias = value;
            }
        }
    }
    
    /// <summary>
    /// Output flags for the print request, all written as attributes of the AdditionalOptions
    /// element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AdditionalOptions", Namespace="http://www.torrira.com/ReportRequest.xsd")]
    public class AdditionalOptions {
        
        /// <summary>
        /// htmlOption and the four boolean attributes below each pair with a Specified flag.
        /// languageCode and caseFilter have no flag and are written whenever they are non-null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="htmlOption")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public HTMLOption __htmlOption;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __htmlOptionSpecified;

        /// <summary>
        /// The language code is stored and written exactly as given; it is not parsed in this
        /// class.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="languageCode", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __languageCode;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="printScreens", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __printScreens;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __printScreensSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="replaceINT", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __replaceINT;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __replaceINTSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="matrixLines", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __matrixLines;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __matrixLinesSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="respondentBase", DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __respondentBase;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __respondentBaseSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="caseFilter", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __caseFilter;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public HTMLOption htmlOption
        {
            get
            {
                return this.__htmlOption;
            }
            // Raises the flag, so the attribute is written even when htmlOption holds the enum's
            // zero value.
            set
            {
                this.__htmlOption = value;
                this.__htmlOptionSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string languageCode
        {
            get
            {
                return this.__languageCode;
            }
            set
            {
                this.__languageCode = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool printScreens
        {
            get
            {
                return this.__printScreens;
            }
            // printScreens = false writes printScreens="false", while a fresh AdditionalOptions
            // writes nothing for it. replaceINT, matrixLines and respondentBase behave the same
            // way.
            set
            {
                this.__printScreens = value;
                this.__printScreensSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool replaceINT
        {
            get
            {
                return this.__replaceINT;
            }
            set
            {
                this.__replaceINT = value;
                this.__replaceINTSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool matrixLines
        {
            get
            {
                return this.__matrixLines;
            }
            set
            {
                this.__matrixLines = value;
                this.__matrixLinesSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool respondentBase
        {
            get
            {
                return this.__respondentBase;
            }
            set
            {
                this.__respondentBase = value;
                this.__respondentBaseSpecified = true;
            }
        }
        
        /// <summary>
        /// caseFilter is a plain string attribute, stored and written as given with no parsing
        /// here.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string caseFilter
        {
            get
            {
                return this.__caseFilter;
            }
            set
            {
                this.__caseFilter = value;
            }
        }
    }
}
