/*
 * Feeds the rows of an IDataReader to Aspose.Cells as a light-cells data provider and fills only
 * the first sheet. StartSheet resets the row counter, NextRow advances the reader and returns -1
 * at its end, and StartRow resets the column counter. NextCell and StartCell then copy each field
 * of the current record into the matching cell. Dispose also disposes the reader unless leaveOpen
 * is set.
 */
using System;
using System.Data;
using Aspose.Cells;

namespace Evsano.Framework.Utilities
{
	public class DataReaderLightCellsDataProvider
		: LightCellsDataProvider, IDisposable
	{
		private readonly IDataReader reader;
		private readonly bool leaveOpen;
		
		private int rowIndex;
		private int fieldIndex;

		private bool disposed;

		#region Constructors

		public DataReaderLightCellsDataProvider(IDataReader reader)
			: this(reader, false)
		{
		}

		public DataReaderLightCellsDataProvider(IDataReader reader, bool leaveOpen)
		{
			this.reader = reader;
			this.leaveOpen = leaveOpen;
		}

		#endregion

		public void Dispose()
		{
			if (!disposed)
			{
				if (!leaveOpen)
				{
					reader.Dispose();
				}
				disposed = true;
			}
		}

		public bool IsGatherString()
		{
			return false;
		}

		public int NextCell()
		{
			fieldIndex++;
			return fieldIndex >= reader.FieldCount ? -1 : fieldIndex;
		}

		public int NextRow()
		{
			rowIndex++;
			return reader.Read() ? rowIndex : -1;
		}

		public void StartCell(Cell cell)
		{
			cell.PutValue(reader[fieldIndex]);
		}

		public void StartRow(Row row)
		{
			fieldIndex = -1;
		}

		public bool StartSheet(int sheetIndex)
		{
			rowIndex = -1;
			return sheetIndex == 0;
		}
	}
}
