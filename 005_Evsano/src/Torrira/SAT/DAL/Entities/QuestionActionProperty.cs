/*
 * Stores one name/value entry for a question action, together with its foreign key, version and
 * navigation link. The setters and the fixup keep QuestionActionId, Version and membership in the
 * action's Properties collection consistent with the QuestionAction reference. The copy members
 * follow the same map-then-rewire deep-copy scheme as the other entities, with no children of its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

using Evsano.API.Entities;
using Evsano.API.SAT;


namespace Torrira.SAT.DAL.Entities
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[DataContract]
	public class QuestionActionProperty : IQuestionActionProperty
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
				if (_version != value)
				{
					// A version that differs from the attached action's version detaches the entry
					// before the new value is stored.
					if (QuestionAction != null && QuestionAction.Version != value)
					{
						QuestionAction = null;
					}
					_version = value;
				}
			}
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[DataMember]
		public virtual string Name
		{
			get;
			set;
		}
	
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[DataMember]
		public virtual string Value
		{
			get;
			set;
		}
	
		[DataMember]
		private int _questionActionId;
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		public virtual int QuestionActionId
		{
			get
			{
				return _questionActionId;
			}
			set
			{
				if (_questionActionId != value)
				{
					// If the entry is attached to action 7 and QuestionActionId is set to 9,
					// QuestionAction becomes null first, which removes the entry from action 7's
					// Properties; then 9 is stored.
					if (QuestionAction != null && QuestionAction.Id != value)
					{
						QuestionAction = null;
					}
					_questionActionId = value;
				}
			}
		}

		#endregion
		#region Navigation Properties
	
		private QuestionAction _questionAction;
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		public virtual QuestionAction QuestionAction
		{
			get
			{
				return _questionAction;
			}
			set
			{
				if (!ReferenceEquals(_questionAction, value))
				{
					var previousValue = _questionAction;
					_questionAction = value;
					FixupQuestionAction(previousValue);
				}
			}
		}

		IQuestionAction IQuestionActionProperty.QuestionAction
		{
			get { return this.QuestionAction; }
			set { this.QuestionAction = (QuestionAction)value; }
		}

		#endregion

		#region Association Fixup
	
		private void FixupQuestionAction(QuestionAction previousValue)
		{
			// The Contains guard stops a second removal when this fixup runs because the
			// collection itself removed the entry.
			if (previousValue != null && previousValue.Properties.Contains(this))
			{
				previousValue.Properties.Remove(this);
			}
	
			if (QuestionAction != null)
			{
				// The entry is added only if missing. An add fires FixupProperties, whose
				// assignment of the same action is ignored by the ReferenceEquals check.
				if (!QuestionAction.Properties.Contains(this))
				{
					QuestionAction.Properties.Add(this);
				}
				if (QuestionActionId != QuestionAction.Id)
				{
					// The value written here always equals the action's own Id and Version, so
					// these setters never hit their detach branches.
					QuestionActionId = QuestionAction.Id;
				}
				if (Version != QuestionAction.Version)
				{
					Version = QuestionAction.Version;
				}
			}
		}

		#endregion
	
		#region IDuplicatable Members

		public virtual IEntity CreateCopy()
		{
			return CreateCopy(null);
		}
		
		public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
		{
			// Copies the foreign key but not Id or the navigation link; while no link is set,
			// setting Version cannot detach anything.
			var copy = (unitOfWork == null) 
				? new QuestionActionProperty() 
				: unitOfWork.CreateObject<QuestionActionProperty>();
			copy.Version = Version;
			copy.Name = Name;
			copy.Value = Value;
			copy.QuestionActionId = QuestionActionId;
			return copy;
		}

		public virtual IEntity CreateDeepCopy()
		{
			return CreateDeepCopy(null);
		}

		public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
		{
			IDictionary<IEntity, IEntity> mapping;
			return CreateDeepCopy(unitOfWork, out mapping);
		}

		public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
		{
			IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
			var copy = (QuestionActionProperty)CreateCopy(unitOfWork);
			mapping.Add(this, copy);
			GenerateChildMapping(unitOfWork, mapping);
			copy.ReplaceReferences(this, mapping);
			outMapping = mapping;
			return copy;
		}
		
		public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
		{
			// An entry has no child entities, so only the subclass hook can add mappings.
			CustomizeChildMapping(unitOfWork, mapping);
		}
		
		public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
		{
			ReplaceReferences(source, mapping, new HashSet<IEntity>());
		}

		public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
		{
			replacedEntities.Add(this);
			ReplaceMappedReferences(source, mapping, replacedEntities);
			ResetUnmappedReferences(source, mapping);
		}

		private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
		{
			IEntity value;
			var castedSource = (QuestionActionProperty)source;
			
			if (castedSource.QuestionAction != null && mapping.TryGetValue(castedSource.QuestionAction, out value))
			{
				// Attaching to the copied action adds this entry to that copy's Properties and
				// re-syncs QuestionActionId and Version from it.
				this.QuestionAction = (QuestionAction)value;
				if (!replacedEntities.Contains(value))
				{
					((QuestionAction)value).ReplaceReferences(castedSource.QuestionAction, mapping, replacedEntities);
				}
			}

		}
		
		private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
		{
			var castedSource = (QuestionActionProperty)source;
			
			// In a deep copy of a lone entry the action is not mapped, so the copy is attached to
			// the source's own action and joins its Properties collection.
			if (castedSource.QuestionAction == null || !mapping.ContainsKey(castedSource.QuestionAction))
			{
				this.QuestionAction = castedSource.QuestionAction;
			}
		}
			
		#endregion

		/// <summary>
		/// Equals is not overridden here, so keys stay distinct by reference; equal Ids only
		/// collide in hash buckets.
		/// </summary>
		public override int GetHashCode()
		{
			return Id;
		}

		protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
		{
		}
	}
}
