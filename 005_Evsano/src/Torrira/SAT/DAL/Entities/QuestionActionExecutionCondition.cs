/*
 * Execution-condition variant of SkipLogic. It holds a one-to-one link back to a question action
 * and supports shallow and deep copying. A deep copy works in three passes: map the source to a
 * shallow copy, walk the children to add copies of skip-logic conditions and the owning action,
 * then rewire the copy's references through that mapping.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

using Evsano.API.Entities;
using Evsano.API.SAT;


namespace Torrira.SAT.DAL.Entities
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[DataContract]
	public class QuestionActionExecutionCondition : SkipLogic, IQuestionActionExecutionCondition
	{
		#region Navigation Properties
	
		/// <summary>
		/// Not a DataMember, so this link is left out of data-contract serialization.
		/// </summary>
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
					// The field is updated first, so the reverse assignment inside the fixup finds
					// this reference already in place and stops.
					FixupQuestionAction(previousValue);
				}
			}
		}

		IQuestionAction IQuestionActionExecutionCondition.QuestionAction
		{
			get { return this.QuestionAction; }
			set { this.QuestionAction = (QuestionAction)value; }
		}

		#endregion

		#region Association Fixup
	
		private void FixupQuestionAction(QuestionAction previousValue)
		{
			// Mirror of QuestionAction.FixupExecutionCondition: the old action is cleared only if
			// it still points at this condition.
			if (previousValue != null && ReferenceEquals(previousValue.ExecutionCondition, this))
			{
				previousValue.ExecutionCondition = null;
			}
	
			if (this.QuestionAction != null)
			{
				this.QuestionAction.ExecutionCondition = this;
			}
		}

		#endregion

		#region IDuplicatable Members

		public override IEntity CreateCopy()
		{
			return CreateCopy(null);
		}
		
		public override IEntity CreateCopy(IUnitOfWork unitOfWork)
		{
			// A shallow copy of scalar fields only. Id and all links stay at their defaults on the
			// copy.
			var copy = (unitOfWork == null) 
				? new QuestionActionExecutionCondition() 
				: unitOfWork.CreateObject<QuestionActionExecutionCondition>();
			copy.Version = Version;
			copy.Syntax = Syntax;
			copy.ConditionType = ConditionType;
			copy.SyntaxType = SyntaxType;
			copy.QuestionnaireId = QuestionnaireId;
			return copy;
		}

		public override IEntity CreateDeepCopy()
		{
			return CreateDeepCopy(null);
		}

		public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
		{
			IDictionary<IEntity, IEntity> mapping;
			return CreateDeepCopy(unitOfWork, out mapping);
		}

		public override IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
		{
			IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
			// Order matters: the root pair must be in the mapping before children are walked, or a
			// child whose links lead back here would copy this condition a second time.
			var copy = (QuestionActionExecutionCondition)CreateCopy(unitOfWork);
			mapping.Add(this, copy);
			GenerateChildMapping(unitOfWork, mapping);
			copy.ReplaceReferences(this, mapping);
			outMapping = mapping;
			return copy;
		}
		
		public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
		{
			// ToArray takes a snapshot, so recursive mapping that changes this collection cannot
			// break the enumeration.
			foreach (var item in SkipLogicConditions.ToArray())
			{
				// Checking Values as well as keys skips entities that are already copies, so a
				// copy is never copied again.
				if (! mapping.ContainsKey(item) && ! mapping.Values.Contains(item))
				{
					mapping.Add(item, item.CreateCopy(unitOfWork));
					item.GenerateChildMapping(unitOfWork, mapping);
				}
			}
			if (QuestionAction != null && ! mapping.ContainsKey(QuestionAction) && ! mapping.Values.Contains(QuestionAction))
			{
				// The copy's concrete type comes from the QuestionAction subclass's CreateCopy.
				mapping.Add(QuestionAction, QuestionAction.CreateCopy(unitOfWork));
				QuestionAction.GenerateChildMapping(unitOfWork, mapping);
			}
			CustomizeChildMapping(unitOfWork, mapping);
		}
		
		public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
		{
			ReplaceReferences(source, mapping, new HashSet<IEntity>());
		}

		public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
		{
			// The entity is marked before recursing, so a cycle such as condition, action,
			// condition ends at the second visit.
			replacedEntities.Add(this);
			ReplaceMappedReferences(source, mapping, replacedEntities);
			ResetUnmappedReferences(source, mapping);
		}

		private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
		{
			IEntity value;
			var castedSource = (QuestionActionExecutionCondition)source;
			
			// GenerateChildMapping never adds QuestionnaireVersion, so after a plain deep copy
			// this branch is skipped and the reset step below shares the source's version.
			if (castedSource.QuestionnaireVersion != null && mapping.TryGetValue(castedSource.QuestionnaireVersion, out value))
			{
				this.QuestionnaireVersion = (QuestionnaireVersion)value;
				if (!replacedEntities.Contains(value))
				{
					((QuestionnaireVersion)value).ReplaceReferences(castedSource.QuestionnaireVersion, mapping, replacedEntities);
				}
			}

			if (castedSource.QuestionAction != null && mapping.TryGetValue(castedSource.QuestionAction, out value))
			{
				// The setter's fixup also sets the copied action's ExecutionCondition to this
				// copy.
				this.QuestionAction = (QuestionAction)value;
				if (!replacedEntities.Contains(value))
				{
					((QuestionAction)value).ReplaceReferences(castedSource.QuestionAction, mapping, replacedEntities);
				}
			}

			foreach (var item in castedSource.SkipLogicConditions.ToArray())
			{
				if (item != null && mapping.TryGetValue(item, out value))
				{
					// Only mapped conditions are added; a null or unmapped entry in the source
					// leaves nothing in the copy.
					SkipLogicConditions.Add((SkipLogicCondition)value);
					if (!replacedEntities.Contains(value))
					{
						((SkipLogicCondition)value).ReplaceReferences(item, mapping, replacedEntities);
					}
				}
			}
		}
		
		private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
		{
			var castedSource = (QuestionActionExecutionCondition)source;
			
			if (castedSource.QuestionnaireVersion == null || !mapping.ContainsKey(castedSource.QuestionnaireVersion))
			{
				this.QuestionnaireVersion = castedSource.QuestionnaireVersion;
			}

			// Because the link is one-to-one, pointing the copy at an unmapped action moves that
			// action's ExecutionCondition to the copy, which clears the source's link.
			if (castedSource.QuestionAction == null || !mapping.ContainsKey(castedSource.QuestionAction))
			{
				this.QuestionAction = castedSource.QuestionAction;
			}
		}
			
		#endregion

		public override int GetHashCode()
		{
			return Id;
		}

	}
}
