/*
 * Holds one node of a tree of primary elements: an element href with an optional label role, its
 * sheet position, indent level, labels and child nodes. SetElHrfLabRol and GetElHrfLabRol convert
 * between the two fields and a single "href@role" string. GetPrimaryElementRecursiveByHref walks
 * Children to find a node by href.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace iFile.iFileCore.Classes
{
	public partial class PrimaryElement
	{
		public const char AtTheRate = '@';

		private string _elHref;

		private string _labelRole;

		private int _row;

		private string _column;

		private int _indentLevel;

		private string _labelValue;

		private List<PrimaryElement> _children;

		private string _userLabel;

		private string _serialNote;

		private string _parentElement;

		public string ElHref
		{
			get
			{
				return this._elHref;
			}
			set
			{
				this._elHref = value;
			}
		}

		public string LabelRole
		{
			get
			{
				return this._labelRole;
			}
			set
			{
				this._labelRole = value;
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

		public int IndentLevel
		{
			get
			{
				return this._indentLevel;
			}
			set
			{
				this._indentLevel = value;
			}
		}

		public string LabelValue
		{
			get
			{
				return this._labelValue;
			}
			set
			{
				this._labelValue = value;
			}
		}

		public List<PrimaryElement> Children
		{
			get
			{
				return this._children;
			}
			set
			{
				this._children = value;
			}
		}

		public string UserLabel
		{
			get
			{
				return this._userLabel;
			}
			set
			{
				this._userLabel = value;
			}
		}

		public string SerialNote
		{
			get
			{
				return this._serialNote;
			}
			set
			{
				this._serialNote = value;
			}
		}

		public string ParentElement
		{
			get
			{
				return this._parentElement;
			}
			set
			{
				this._parentElement = value;
			}
		}

		public PrimaryElement()
		{
			this.Children = new List<PrimaryElement>();
		}

		/// <summary>
		/// Shallow copy: the copy shares the same Children list object, so adding or removing
		/// children through either instance affects both.
		/// </summary>
		public static PrimaryElement GetCopy(PrimaryElement src)
		{
			return new PrimaryElement()
			{
				ElHref = src.ElHref,
				LabelRole = src.LabelRole,
				Row = src.Row,
				Column = src.Column,
				IndentLevel = src.IndentLevel,
				LabelValue = src.LabelValue,
				Children = src.Children,
				UserLabel = src.UserLabel,
				SerialNote = src.SerialNote,
				ParentElement = src.ParentElement
			};
		}

		/// <summary>
		/// Text before the first '@' becomes ElHref and the next segment becomes LabelRole. Without
		/// '@' the standard XBRL label role is used, later segments are ignored, and null input
		/// leaves both fields unchanged.
		/// </summary>
		public void SetElHrfLabRol(string s)
		{
			if (s == null)
			{
				return;
			}
			string[] strArrays = s.Split(new char[] { '@' });
			this.ElHref = strArrays[0];
			if (((int)strArrays.Length) <= 1)
			{
				this.LabelRole = "http://www.xbrl.org/2003/role/label";
			}
			else
			{
				this.LabelRole = strArrays[1];
			}
		}

		/// <summary>
		/// Reverse of SetElHrfLabRol: appends '@' and the role only for a non-empty, non-standard
		/// role. Example: ElHref x with role r returns "x@r", and with the standard role returns
		/// "x".
		/// </summary>
		public string GetElHrfLabRol()
		{
			string elHref;
			elHref = ((this.LabelRole == null || this.LabelRole == string.Empty ? false : this.LabelRole != "http://www.xbrl.org/2003/role/label") ? string.Concat(this.ElHref, '@', this.LabelRole) : this.ElHref);
			return elHref;
		}

		/// <summary>
		/// Depth-first, checking a node before its children and returning the first match or null;
		/// pel and every Children list reached must be non-null.
		/// </summary>
		public static PrimaryElement GetPrimaryElementRecursiveByHref(PrimaryElement pel, string findHref)
		{
			if (pel.ElHref != findHref)
			{
				foreach (PrimaryElement current in pel.Children)
				{
					PrimaryElement primaryElement = PrimaryElement.GetPrimaryElementRecursiveByHref(current, findHref);
					if (primaryElement != null)
					{
						return primaryElement;
					}
				}
				return null;
			}
			return pel;
		}
	}
}
