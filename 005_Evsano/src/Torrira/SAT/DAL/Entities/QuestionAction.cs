/*
 * Defines the abstract base for question actions: its stored fields, a keyed name/value property
 * bag, and the two-way links to its child properties and its single execution condition. Assigning
 * either link runs a fixup, so the other side's back-reference stays in step with no extra calls
 * from the caller. The named-property helpers read and write entries in the Properties collection
 * by name. Subclasses must supply the copy and reference-replacement members. The execution
 * condition and property classes call these when a deep copy reaches an action.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Model;


using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[DataContract]
	public abstract class QuestionAction : IQuestionAction
	{
		#region Primitive Properties
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[DataMember]
		public virtual int Id
		{
			get;
			set;
		}
	
		/// <summary>
		/// Plain backing field with no side effects; each QuestionActionProperty copies this value
		/// when it is attached to the action.
		/// </summary>
		[DataMember]
		private int _version;
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		public virtual int Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[DataMember]
		public virtual int Position
		{
			get;
			set;
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[DataMember]
		public virtual byte ActionType
		{
			get;
			set;
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[DataMember]
		public virtual string Condition
		{
			get;
			set;
		}

		#endregion
		#region Navigation Properties
	
		[DataMember]
		private ICollection<QuestionActionProperty> _properties;
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		public virtual ICollection<QuestionActionProperty> Properties
		{
			get
			{
				// The collection is created lazily, so Properties is never null on read, and the
				// fixup handler is attached before any item can be added.
				if (_properties == null)
				{
					var newCollection = new FixupCollection<QuestionActionProperty>();
					newCollection.CollectionChanged += FixupProperties;
					_properties = newCollection;
				}
				return _properties;
			}
			set
			{
				// Only FixupCollection instances get the fixup handler; other collection types are
				// stored without one. Items already in an assigned collection are not touched:
				// only later adds and removes rewrite back-references.
				if (!ReferenceEquals(_properties, value))
				{
					var previousValue = _properties as FixupCollection<QuestionActionProperty>;
					if (previousValue != null)
					{
						previousValue.CollectionChanged -= FixupProperties;
					}
					_properties = value;
					var newValue = value as FixupCollection<QuestionActionProperty>;
					if (newValue != null)
					{
						newValue.CollectionChanged += FixupProperties;
					}
				}
			}
		}

		IEnumerable<IQuestionActionProperty> IQuestionAction.Properties
		{
			get => Properties;
			// The value must really be an ICollection<QuestionActionProperty>; any other
			// enumerable throws InvalidCastException here.
			set => Properties = (ICollection<QuestionActionProperty>)value;
		}
	
		[DataMember]
		private QuestionActionExecutionCondition _executionCondition;
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		public virtual QuestionActionExecutionCondition ExecutionCondition
		{
			get
			{
				return _executionCondition;
			}
			set
			{
				if (!ReferenceEquals(_executionCondition, value))
				{
					var previousValue = _executionCondition;
					_executionCondition = value;
					// The field is set before the fixup runs. That way, when the condition's
					// setter calls back into this setter, the ReferenceEquals guard sees no change
					// and the recursion ends.
					FixupExecutionCondition(previousValue);
				}
			}
		}

		IQuestionActionExecutionCondition IQuestionAction.ExecutionCondition
		{
			get { return ExecutionCondition; }
			set { ExecutionCondition = (QuestionActionExecutionCondition)value; }
		}

		#endregion

		#region Association Fixup
	
		private void FixupExecutionCondition(QuestionActionExecutionCondition previousValue)
		{
			// The old condition is detached only if it still points here, so a condition already
			// moved to another action keeps its new owner.
			if (previousValue != null && ReferenceEquals(previousValue.QuestionAction, this))
			{
				previousValue.QuestionAction = null;
			}
	
			if (ExecutionCondition != null)
			{
				ExecutionCondition.QuestionAction = this;
			}
		}

		/// <summary>
		/// Keeps each property's QuestionAction in step with collection changes. When a removed
		/// item's QuestionAction is set to null, its own fixup finds it is no longer in this
		/// collection, so it does not try to remove it a second time.
		/// </summary>
		private void FixupProperties(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (QuestionActionProperty item in e.NewItems)
				{
					item.QuestionAction = this;
				}
			}

			if (e.OldItems != null)
			{
				foreach (QuestionActionProperty item in e.OldItems)
				{
					if (ReferenceEquals(item.QuestionAction, this))
					{
						item.QuestionAction = null;
					}
				}
			}
		}

		#endregion
	
		#region IDuplicatable Members

		public abstract IEntity CreateCopy();
		
		public abstract IEntity CreateCopy(IUnitOfWork unitOfWork);
		public abstract IEntity CreateDeepCopy();

		public abstract IEntity CreateDeepCopy(IUnitOfWork unitOfWork);

		public abstract IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping);
		
		public abstract void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping);
		
		public abstract void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping);

		public abstract void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities);
		#endregion

		#region Helper

		/// <summary>
		/// Equals is not overridden here, so keys stay distinct by reference; unsaved entities that
		/// share an Id, such as several with Id 0, simply share a hash bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return Id;
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		public QuestionActionType Action 
		{
			get
			{
				// Typed view over the stored byte; both directions are plain numeric casts.
				return (QuestionActionType)ActionType;
			}
			set
			{
				ActionType = (byte)value;
			}
		}
		#endregion
	
		#region Dynamic Public Property Support

	        public string GetPropertyValue<TEnum>(TEnum _property) where TEnum : struct
	        {
	            // Enum.GetName returns null for a value that is not a defined member, so the
	            // lookup then searches for a property whose Name is null.
	            return GetPropertyValue(Enum.GetName(typeof(TEnum), _property));
	        }
        
	        /// <summary>
	        /// Returns null when no property has the name. SingleOrDefault throws
	        /// InvalidOperationException if two properties share it.
	        /// </summary>
	        public string GetPropertyValue(string _name)
	        {
	            // try getting existing value
	            IQuestionActionProperty property = Properties.SingleOrDefault(x => x.Name == _name);
	            if (property == null)
	                return null;
	            return property.Value;
	        }

        
	        public IQuestionActionProperty SetPropertyValue<TEnum>(TEnum _property, string _value) where TEnum : struct
	        {
	            return SetPropertyValue(Enum.GetName(typeof(TEnum), _property), _value);
	        }

	        public IQuestionActionProperty SetPropertyValue(string _name, string _value)
	        {
	            // try getting existing value
                IQuestionActionProperty property = Properties.FirstOrDefault(x => x.Name == _name);

	            // if value is null create a new one, else set the value
	            if (property == null)
	            {
	                // The new entry takes the action's current Id; an unsaved action with Id 0
	                // gives it 0.
	                property = new QuestionActionProperty()
	                { 
	                    QuestionActionId = Id,
	                    Name = _name,
	                    Value = _value
	                };
	                // Adding fires FixupProperties, which sets the property's QuestionAction to
	                // this; that fixup then copies Id and Version from the action.
	                Properties.Add((QuestionActionProperty)property);
	            }
	            else
	            {
	                property.Value = _value;
                }
	            return property;
	        }
		#endregion

		/// <summary>
		/// Empty hook for subclasses to add extra source-to-copy pairs during child mapping.
		/// </summary>
		protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
		{
		}
	}
}
