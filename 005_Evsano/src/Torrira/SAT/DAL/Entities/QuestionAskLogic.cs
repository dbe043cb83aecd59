/*
 * Ask-logic variant of SkipLogic with no links of its own beyond those inherited. It follows the
 * same deep-copy scheme as the execution condition: map the source to a shallow copy, add copies
 * of its skip-logic conditions, then rewire the copy through that mapping.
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
	public class QuestionAskLogic : SkipLogic, IQuestionAskLogic
	{
		#region IDuplicatable Members

		public override IEntity CreateCopy()
		{
			return CreateCopy(null);
		}
		
		public override IEntity CreateCopy(IUnitOfWork unitOfWork)
		{
			// Copies scalar fields only; Id, QuestionnaireVersion and the conditions collection
			// are left at their defaults.
			var copy = (unitOfWork == null) 
				? new QuestionAskLogic() 
				: unitOfWork.CreateObject<QuestionAskLogic>();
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
			var copy = (QuestionAskLogic)CreateCopy(unitOfWork);
			// The root must be mapped before GenerateChildMapping runs, so condition links that
			// lead back here reuse this copy rather than making another.
			mapping.Add(this, copy);
			GenerateChildMapping(unitOfWork, mapping);
			copy.ReplaceReferences(this, mapping);
			outMapping = mapping;
			return copy;
		}
		
		public override void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
		{
			foreach (var item in SkipLogicConditions.ToArray())
			{
				// A condition that is already a key or already a copy is skipped, so each source
				// condition is copied once per deep copy.
				if (! mapping.ContainsKey(item) && ! mapping.Values.Contains(item))
				{
					mapping.Add(item, item.CreateCopy(unitOfWork));
					item.GenerateChildMapping(unitOfWork, mapping);
				}
			}
			CustomizeChildMapping(unitOfWork, mapping);
		}
		
		public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
		{
			ReplaceReferences(source, mapping, new HashSet<IEntity>());
		}

		public override void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
		{
			replacedEntities.Add(this);
			ReplaceMappedReferences(source, mapping, replacedEntities);
			ResetUnmappedReferences(source, mapping);
		}

		private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
		{
			IEntity value;
			var castedSource = (QuestionAskLogic)source;
			
			// The mapping is built from conditions only, so this branch runs only when a caller
			// passes in a mapping that contains the version.
			if (castedSource.QuestionnaireVersion != null && mapping.TryGetValue(castedSource.QuestionnaireVersion, out value))
			{
				this.QuestionnaireVersion = (QuestionnaireVersion)value;
				if (!replacedEntities.Contains(value))
				{
					((QuestionnaireVersion)value).ReplaceReferences(castedSource.QuestionnaireVersion, mapping, replacedEntities);
				}
			}

			foreach (var item in castedSource.SkipLogicConditions.ToArray())
			{
				if (item != null && mapping.TryGetValue(item, out value))
				{
					// A source condition that is null or unmapped adds nothing to the copy's
					// collection.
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
			var castedSource = (QuestionAskLogic)source;
			
			if (castedSource.QuestionnaireVersion == null || !mapping.ContainsKey(castedSource.QuestionnaireVersion))
			{
				// The copy shares the source's QuestionnaireVersion, which may be null, whenever
				// that version has no mapped copy.
				this.QuestionnaireVersion = castedSource.QuestionnaireVersion;
			}
		}
			
		#endregion

		/// <summary>
		/// Hashes by Id, so unsaved instances with Id 0 all share a hash bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return Id;
		}

	}
}
