/*
 * Converts entity randomization definitions into SequenceRandomization settings and finds the one
 * that starts at a given entity. When a definition is synchronized with another randomization,
 * that other one's seed adjustment and pattern are also stored, and its group count replaces the
 * definition's own.
 */
using System.Collections.Generic;
using Evsano.API.Entities;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public class SequenceRandomizations
	{
		private List<SequenceRandomization> sequenceRandomizations;

		public SequenceRandomizations(IEnumerable<IEntitiesRandomization> randomizations)
		{
			sequenceRandomizations = new List<SequenceRandomization>();

			foreach (var r in randomizations)
			{
				var s = new SequenceRandomization
				{
					RandomizationEntityId = r.Id,
					StartEntityId = r.StartEntityId,
					EndEntityId = r.EndEntityId,
					Pattern = r.RandomizationPattern,
					SeedAjustment = r.SeedAjustment ?? r.Id,
					GroupCount = r.GroupCount
				};

				if (r.SynchronizeWithEntitiesRandomization != null)
				{
					s.SynchronizationSeedAjustment = r.SynchronizeWithEntitiesRandomization.SeedAjustment ?? r.SynchronizeWithEntitiesRandomization.Id;
					s.SynchronizationPattern = r.SynchronizeWithEntitiesRandomization.RandomizationPattern;
					s.GroupCount = r.SynchronizeWithEntitiesRandomization.GroupCount;
				}

				sequenceRandomizations.Add(s);
			}
		}

		public SequenceRandomization GetStartRandomization(IEntity _item)
		{
			// Linear scan: when several definitions share a start entity, the first in input order
			// wins. Returns null when none starts at the item.
			foreach (var s in sequenceRandomizations)
			{
				if (s.StartEntityId == _item.Id)
					return s;
			}

			return null;
		}
	}
}
