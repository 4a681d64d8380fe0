/*
 * Holds the data gathered for one layout cell: its primary element, dimension hrefs and domain
 * members, period start and end dates, unit and scale, position on the sheet, and its value, rich
 * text, footnote and formula text. It has no logic. Every property is a plain get/set over its
 * backing field, so no value is checked or derived here.
 */
using System;
using System.Collections.Generic;
namespace iFile.iFileCore.Classes
{
	public class LayoutCellProperties
	{
		private PrimaryElement _primaryElement;

		public PrimaryElement PrimaryElement
		{
			get
			{
				return this._primaryElement;
			}
			set
			{
				this._primaryElement = value;
			}
		}

		/// <summary>
		/// Stays null until assigned. The getter hands out the same list, so a caller that adds to
		/// it changes this object.
		/// </summary>
		private List<string> _dimensionHrefs;

		public List<string> DimensionHrefs
		{
			get
			{
				return this._dimensionHrefs;
			}
			set
			{
				this._dimensionHrefs = value;
			}
		}

		private List<DomainElement> _domainElements;

		public List<DomainElement> DomainElements
		{
			get
			{
				return this._domainElements;
			}
			set
			{
				this._domainElements = value;
			}
		}

		/// <summary>
		/// Kept as a separate list from DomainElements. This class does not merge them or check one
		/// against the other.
		/// </summary>
		private List<DomainElement> _typedDomainElements;

		public List<DomainElement> TypedDomainElements
		{
			get
			{
				return this._typedDomainElements;
			}
			set
			{
				this._typedDomainElements = value;
			}
		}

		/// <summary>
		/// Unset dates stay at DateTime.MinValue, since nothing here initialises them.
		/// </summary>
		private DateTime _startDate;

		public DateTime StartDate
		{
			get
			{
				return this._startDate;
			}
			set
			{
				this._startDate = value;
			}
		}

		private DateTime _endDate;

		public DateTime EndDate
		{
			get
			{
				return this._endDate;
			}
			set
			{
				this._endDate = value;
			}
		}

		private string _unit;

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

		private string _scale;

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

		private string _sheetName;

		public string SheetName
		{
			get
			{
				return this._sheetName;
			}
			set
			{
				this._sheetName = value;
			}
		}

		/// <summary>
		/// Position is stored as a column string and an int row. RowNo stays 0 when unset.
		/// </summary>
		private string _colName;

		public string ColName
		{
			get
			{
				return this._colName;
			}
			set
			{
				this._colName = value;
			}
		}

		private int _rowNo;

		public int RowNo
		{
			get
			{
				return this._rowNo;
			}
			set
			{
				this._rowNo = value;
			}
		}

		private string _cellValue;

		public string CellValue
		{
			get
			{
				return this._cellValue;
			}
			set
			{
				this._cellValue = value;
			}
		}

		private string _rangeName;

		public string RangeName
		{
			get
			{
				return this._rangeName;
			}
			set
			{
				this._rangeName = value;
			}
		}

		private string _richText;

		public string RichText
		{
			get
			{
				return this._richText;
			}
			set
			{
				this._richText = value;
			}
		}

		private string _footnoteText;

		public string FootnoteText
		{
			get
			{
				return this._footnoteText;
			}
			set
			{
				this._footnoteText = value;
			}
		}

		private string _formulaText;

		public string FormulaText
		{
			get
			{
				return this._formulaText;
			}
			set
			{
				this._formulaText = value;
			}
		}

		/// <summary>
		/// These flags are independent of Unit and Scale. Nothing here keeps them in step, so
		/// callers must set both.
		/// </summary>
		private bool _hasCustomUnit;

		public bool HasCustomUnit
		{
			get
			{
				return this._hasCustomUnit;
			}
			set
			{
				this._hasCustomUnit = value;
			}
		}

		private bool _hasCustomScale;

		public bool HasCustomScale
		{
			get
			{
				return this._hasCustomScale;
			}
			set
			{
				this._hasCustomScale = value;
			}
		}

		/// <summary>
		/// The footnote id, the FootNote object and FootnoteText are stored side by side, and this
		/// class enforces no link between them.
		/// </summary>
		private string _footnoteId;

		public string footnoteId
		{
			get
			{
				return this._footnoteId;
			}
			set
			{
				this._footnoteId = value;
			}
		}

		private TaxonomyLoader.InstanceFootNote _footNote;

		public TaxonomyLoader.InstanceFootNote FootNote
		{
			get
			{
				return this._footNote;
			}
			set
			{
				this._footNote = value;
			}
		}
	}
}
