using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;

namespace Evsano.API.SAT
{
    /// <summary>
    /// Helper methods for manipulation of items sorting.
    /// </summary>
	public class EntitySortingHelper
	{
		public enum MoveTo
		{
			Over,
			Below
		}

        /// <summary>
        /// Swap Position between to entities.
        /// </summary>
        /// <param name="_firstEntity"></param>
        /// <param name="_secondEntity"></param>
		public static void Swap(ISortableEntity _firstEntity, ISortableEntity _secondEntity)
		{
			int position = _firstEntity.Position;
			_firstEntity.Position = _secondEntity.Position;
			_secondEntity.Position = position;
		}

        /// <summary>
        /// Move an entity to the "move to" entity.
        /// </summary>
        /// <param name="_entity"></param>
        /// <param name="_moveToEntity"></param>
        /// <param name="_moveTo"></param>
		public static void Move(ISortableEntity _entity, ISortableEntity _moveToEntity, MoveTo _moveTo)
		{
			// Entities positioned before the target move down the list, others move up; equal
			// positions fall through to MoveUp.
			if(_entity.Position < _moveToEntity.Position)
			{
				MoveDown(_entity, _moveToEntity, _moveTo);
			}
			else
			{
				MoveUp(_entity, _moveToEntity, _moveTo);
			}
		}

        /// <summary>
        /// Move an entity down.
        /// </summary>
        /// <param name="_entity"></param>
        /// <param name="_moveToEntity"></param>
        /// <param name="_moveTo"></param>
		public static void MoveDown(ISortableEntity _entity, ISortableEntity _moveToEntity, MoveTo _moveTo)
		{
			// Update all entities between _entity and _moveToEntity
			IEnumerable<ISortableEntity> entitiesToMove = _entity.ContainedList.Where(e => e.Position > _entity.Position &&
				((_moveTo == MoveTo.Below && e.Position <= _moveToEntity.Position) ||
				(_moveTo == MoveTo.Over && e.Position < _moveToEntity.Position)));

			// Removing the entity shifts the target up by one, so Over lands one slot above the
			// target's old position. Example: entity 2, target 5, Over gives 4 and Below gives 5.
			int newPosition = _moveTo == MoveTo.Over ? _moveToEntity.Position - 1 : _moveToEntity.Position;

			// Shifting must happen before the entity is written; otherwise its new position would
			// fall inside the range and be shifted too.
			foreach(ISortableEntity entitytoMove in entitiesToMove)
			{
				entitytoMove.Position -= 1;
			}

			_entity.Position = newPosition;
		}

        /// <summary>
        /// Move an entity up.
        /// </summary>
        /// <param name="_entity"></param>
        /// <param name="_moveToEntity"></param>
        /// <param name="_moveTo"></param>
		public static void MoveUp(ISortableEntity _entity, ISortableEntity _moveToEntity, MoveTo _moveTo)
		{
			// Update all entities between _entity and _moveToEntity
			IEnumerable<ISortableEntity> entitiesToMove = _entity.ContainedList.Where(e => e.Position < _entity.Position &&
				((_moveTo == MoveTo.Below && e.Position > _moveToEntity.Position) ||
				(_moveTo == MoveTo.Over && e.Position >= _moveToEntity.Position)));

			// Items between the target and the entity shift down by one, so Over takes the
			// target's old slot and Below takes the slot just after it. Example: entity 6, target
			// 3, Over gives 3 and Below gives 4.
			int newPosition = _moveTo == MoveTo.Over ? _moveToEntity.Position : _moveToEntity.Position + 1;

			foreach(ISortableEntity entitytoMove in entitiesToMove)
			{
				entitytoMove.Position += 1;
			}

			_entity.Position = newPosition;
		}

		/// <summary>
		/// Opens a gap of the given increment after this block item by shifting every sibling
		/// positioned after it.
		/// </summary>
		public static void MoveDownAllUnder(IBlockItem _createUnderBlockItem, int increment = 1)
		{
            foreach (ISortableEntity entitytoMove in _createUnderBlockItem.ContainedList.Where(e => e.Position > _createUnderBlockItem.Position))
                entitytoMove.Position = entitytoMove.Position + increment;
		}

        /// <summary>
        /// Opens one slot directly after this block by shifting every later sibling down by one.
        /// </summary>
        public static void MoveDownAllUnder(IBlock createUnderBlock)
        {
            foreach (ISortableEntity entitytoMove in createUnderBlock.ContainedList.Where(e => e.Position > createUnderBlock.Position))
                entitytoMove.Position += 1;
        }
        
		/// <summary>
		/// Uses &gt;= so the block already at insertPosition also moves, leaving that slot free for
		/// the inserted block.
		/// </summary>
		public static void MoveDownAllUnder(IQuestionnaireVersion questionnaire, int insertPosition)
		{
            foreach (IBlock question in questionnaire.Blocks.Where(e => e.Position >= insertPosition))
                question.Position++;
        }
	}
}
