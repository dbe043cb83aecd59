/*
 * Manages block randomization conditions for the current questionnaire version's survey option
 * through the unit of work's BlocksRandomizations repository. Lookups and deletions go straight to
 * the repository, the grid projection is filtered by the context's survey option, and new
 * conditions are built and then attached to that survey option. No method here commits the unit of
 * work, so every change stays pending until the caller saves.
 */
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.Data;
using Torrira.SAT.DAL.Entities;
using Torrira.SAT.DAL.Entities.Builders;
using System.Linq;

namespace Torrira.SAT.BLL.Facades
{
	public class BlockRandomizationFacade : EntityFacade<IBlocksRandomization>, IBlockRandomizationFacade
	{

		#region Constructor

		internal BlockRandomizationFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context)
			: base(_unitOfWork, _context)
		{ }

		#endregion Constructor

		#region IEntityFacade interface

		public override IBlocksRandomization GetById(int _id)
		{
			return unitOfWork.BlocksRandomizations.FindById(_id);
		}

		public override void Delete(IBlocksRandomization _entity)
		{
			// Only marks the condition for removal; the caller saves the unit of work.
			unitOfWork.BlocksRandomizations.Remove(_entity);
		}

		public IBlocksRandomization GetByStartBlockAndEndBlock(int startBlockId, int endBlockId)
		{
			// Matches on either block, not both, so a condition that shares only the start block
			// or only the end block is returned. FirstOrDefault gives null when nothing matches.
			return unitOfWork.BlocksRandomizations.FindWhere(x => (x.StartBlockId == startBlockId) || (x.EndBlockId == endBlockId)).FirstOrDefault();
		}

		#endregion IEntityFacade interface

		#region IBlockRandomizationFacade interface

		public System.Collections.IEnumerable GetBlocksRandomizationForGrid()
		{
			var data = from brc in unitOfWork.BlocksRandomizations.GetQueryable()
					   where brc.SurveyOption.Id == context.QuestionnaireVersion.SurveyOption.Id
					   select new
					   {
						   BlockId = brc.SurveyOptionsId,
						   ConditionId = brc.Id,
						   StartBlockName = brc.StartBlock.Name,
						   StartBlockId = brc.StartBlock.Id,
						   EndBlockName = brc.EndBlock.Name,
						   EndBlockId = brc.EndBlock.Id,
						   PatternType = brc.RandomizationPatternType,
						   brc.SynchronizeWithId
					   };
			// ToList runs the query here, so the anonymous grid rows are materialized before they
			// are returned.
			return data.ToList();
		}

		public IBlocksRandomization AddCondition(IBlock _startBlock, IBlock _endBlock, Evsano.API.Enums.RandomizationPattern _pattern)
		{
			var entityBuilder = new EntityBuilder<IBlocksRandomization, BlocksRandomization>(unitOfWork);
			var blocksRandomization = entityBuilder.Build();
			// The casts to the concrete Block type throw InvalidCastException when another IBlock
			// implementation is passed in.
			blocksRandomization.StartBlock = (Block)_startBlock;
			blocksRandomization.EndBlock = (Block)_endBlock;
			blocksRandomization.RandomizationPattern = _pattern;
			// Attaching the condition to the context's survey option is what ties it to the
			// current questionnaire version.
			context.QuestionnaireVersion.SurveyOption.AddBlocksRandomization(blocksRandomization);
			return blocksRandomization;
		}

		public void DeleteCondition(int _conditionId)
		{
			var item = unitOfWork.BlocksRandomizations.FindById(_conditionId);
			if (item != null)
			{
				unitOfWork.BlocksRandomizations.Remove(item);
			}
			else
			{
				// Unlike Delete, an unknown id is reported with ItemNotFoundException and nothing
				// is removed.
				throw new ItemNotFoundException(_conditionId);
			}
		}

		#endregion IBlockRandomizationFacade interface
	}
}
