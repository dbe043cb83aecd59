using Torrira.SurveyEngine.BLL.Context;
using System.Collections.Generic;
using System;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    /// <summary>
    /// Represents blocks and their current matrix.
    /// </summary>
    [Serializable]
    public class RespondentBlocksMatrix
    {
        /// <summary> Initiates a new instance of RespondentBlocksMatrix </summary>
        public RespondentBlocksMatrix()
        {
            // Caches each block's row for this session, so the data store is queried at most once
            // per block.
            blocksMatrix = new Dictionary<int, BlockMatrix>();
        }

        /// <summary> Gets the current matrix for a given block. If a current matrix is not found in the session, the general block matrix is queried. </summary>
        /// <param name="_blockId">The Id of the block.</param>
        /// <returns>The current matrix of the block.</returns>
        public int GetMatrixRow(int _blockId)
        {
            if (!blocksMatrix.ContainsKey(_blockId))
            {
                // A block with no stored matrix starts at row 1.
                var matrix = RespondentContext.Current.Project.Respondents.DataManager.GetBlockMatrix(RespondentContext.Current.Session.RespondentId, _blockId) ?? 1;
                // During initialization the row is reset to 1 but the stored value is kept as the
                // initial row. For a stored 3 the result is BlockMatrix(1, 3), which counts as
                // changed and is written back as 1.
                if (RespondentContext.Current.Session.State != RespondentSessionState.Initializing)
                {
                    blocksMatrix.Add(_blockId, new BlockMatrix(matrix, matrix));
                }
                else
                {
                    blocksMatrix.Add(_blockId, new BlockMatrix(1, matrix));
                }

            }

            return blocksMatrix[_blockId].Row;
        }
        /// <summary> Sets the row in session memory </summary>
        /// <param name="_blockId">Id of the block to set the row for</param>
        /// <param name="_row">Value of the row</param>
        public void SetMatrixRow(int _blockId, int _row)
        {
            if (blocksMatrix.ContainsKey(_blockId))
            {
                blocksMatrix[_blockId].Row = _row;
            }
            else
            {
                // An unseen block is compared against 1, so setting it to 1 does not count as a
                // change.
                blocksMatrix.Add(_blockId, new BlockMatrix(_row, 1));
            }
        }

        /// <summary> Gets all the block Ids whose matrix has been modified. Used to update the DB. </summary>
        public IEnumerable<int> GetModifiedBlockMatrix()
        {
            // Lazily evaluated: changing blocksMatrix while this is being enumerated throws.
            foreach (var blockId in blocksMatrix.Keys)
            {
                if (blocksMatrix[blockId].HasChanged)
                {
                    yield return blockId;
                }
            }
        }

        /// <summary> Clears the history of modified block matrixes </summary>
        public void SetBlockMatrixAsUnmodified(int _blockId)
        {
            // An unknown block id is ignored.
            if (blocksMatrix.ContainsKey(_blockId))
            {
                blocksMatrix[_blockId].SetAsUnmodified();
            }
        }

        private Dictionary<int, BlockMatrix> blocksMatrix;
    }

    /// <summary> Represents the matrix of a block. </summary>
    [Serializable]
    public class BlockMatrix
    {
        /// <summary>
        /// A matrix is changed while its current row differs from the initial row; SetAsUnmodified
        /// makes the two equal again.
        /// </summary>
        public BlockMatrix(int _currentRow, int _initialRow)
        {
            currentRow = _currentRow;
            initialRow = _initialRow;
        }

        /// <summary> Indicates whether the current matrix is different from the matrix on file. </summary>
        public bool HasChanged { get { return !(this.initialRow == this.currentRow); } }
        /// <summary> Gets or sets the current matrix row. </summary>
        public int Row { get { return currentRow; } set { currentRow = value; } }
        /// <summary> Sets the matrix as unmodified </summary>
        public void SetAsUnmodified() { this.initialRow = this.currentRow; }

        private int initialRow;
        private int currentRow;
    }
}
