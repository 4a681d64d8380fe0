/*
 * Plain data holder for one table cell: its row and column, formula, enumeration values, unit,
 * scale and a format string.
 */
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
	public class TableCell
	{
		private string _xbrlValue;

		private string _formula;

		private int _row;

		private string _column;

		private List<string> _enumValue;

		private string _unit;

		private string _scale;

		/// <summary>
		/// TableFormat reads and writes the _xbrlValue field.
		/// </summary>
		public string TableFormat
		{
			get
			{
				return this._xbrlValue;
			}
			set
			{
				this._xbrlValue = value;
			}
		}

		public string Formula
		{
			get
			{
				return this._formula;
			}
			set
			{
				this._formula = value;
			}
		}

		public int Row
		{
			get
			{
				return this._row;
			}
			set
			{
				this._row = value;
			}
		}

		public string Column
		{
			get
			{
				return this._column;
			}
			set
			{
				this._column = value;
			}
		}

		public List<string> EnumValue
		{
			get
			{
				return this._enumValue;
			}
			set
			{
				this._enumValue = value;
			}
		}

		public string Unit
		{
			get
			{
				return this._unit;
			}
			set
			{
				this._unit = value;
			}
		}

		public string Scale
		{
			get
			{
				return this._scale;
			}
			set
			{
				this._scale = value;
			}
		}

		/// <summary>
		/// Nothing is initialized, so string fields and EnumValue are null and Row is 0 until set.
		/// </summary>
		public TableCell()
		{
		}
	}
}
