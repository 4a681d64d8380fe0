/*
 * Represents one entry of a dimension and domain combination by three hrefs (HycHref, DimHref,
 * DomHref), and converts lists of entries to and from one delimited string. In that string,
 * entries are joined by S_DimCom and each entry's parts by S_HycDimDom, in the order HycHref,
 * DimHref, DomHref. HycHref is dropped when empty, and a lone "0" marks an entry whose hrefs are
 * all empty. GetDomainString builds this text and GetDomainList parses it, and the comparison
 * helpers match entries on DimHref and DomHref only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
	public partial class DomainElement
	{
		/// <summary>
		/// Separator between entries in a list string; GetDomainString trims exactly its three
		/// characters off the end.
		/// </summary>
		public static string S_DimCom;

		/// <summary>
		/// Separator between the parts of one entry; both separators go to Regex.Split as patterns,
		/// where colons match literally.
		/// </summary>
		public static string S_HycDimDom;

		private string _dimHref;

		private string _domHref;

		private string _hycHref;

		private string _userLabel;

		private string _labelValue;

		public string DimHref
		{
			get
			{
				return this._dimHref;
			}
			set
			{
				this._dimHref = value;
			}
		}

		public string DomHref
		{
			get
			{
				return this._domHref;
			}
			set
			{
				this._domHref = value;
			}
		}

		public string HycHref
		{
			get
			{
				return this._hycHref;
			}
			set
			{
				this._hycHref = value;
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

		public string StandardLabelValue
		{
			get
			{
				return this.GetLabelValue();
			}
		}

		static DomainElement()
		{
			DomainElement.S_DimCom = ":::";
			DomainElement.S_HycDimDom = "::";
		}

		/// <summary>
		/// HycHref starts empty so the string builders treat it as absent; DimHref and DomHref stay
		/// null.
		/// </summary>
		public DomainElement()
		{
			this.HycHref = string.Empty;
		}

		/// <summary>
		/// With isDomHdr, the first two parts become HycHref and DimHref, and fewer than two parts
		/// makes the indexing throw. Otherwise, three parts fill all hrefs; two fill DimHref and
		/// DomHref with HycHref empty; one fills only DimHref and leaves HycHref null; four or more
		/// set nothing. Example: "d::m" gives DimHref d and DomHref m.
		/// </summary>
		public DomainElement(string val, bool isDomHdr)
		{
			string[] strArrays = Regex.Split(val, DomainElement.S_HycDimDom);
			if (isDomHdr)
			{
				this.HycHref = strArrays[0];
				this.DimHref = strArrays[1];
			}
			else if (((int)strArrays.Length) == 3)
			{
				this.HycHref = strArrays[0];
				this.DimHref = strArrays[1];
				this.DomHref = strArrays[2];
			}
			else if (((int)strArrays.Length) != 2)
			{
				if (((int)strArrays.Length) == 1)
				{
					this.DimHref = strArrays[0];
				}
			}
			else
			{
				this.HycHref = string.Empty;
				this.DimHref = strArrays[0];
				this.DomHref = strArrays[1];
			}
		}

		/// <summary>
		/// Such an all-empty entry is written as "0" and skipped by both comparisons.
		/// </summary>
		public bool IsDomainElementEmpty()
		{
			bool flag = (string.IsNullOrEmpty(this.DimHref) && string.IsNullOrEmpty(this.DomHref) && string.IsNullOrEmpty(this.HycHref));
			return flag;
		}

		/// <summary>
		/// Creates a new TaxonomyManaging on every read and asks for DomHref's label under the
		/// standard XBRL label role.
		/// </summary>
		private string GetLabelValue()
		{
			string labelValue;
			if (!string.IsNullOrEmpty(this.DomHref))
			{
				TaxonomyManaging taxonomyManaging = new TaxonomyManaging();
				labelValue = taxonomyManaging.GetLabelValue(this.DomHref, "http://www.xbrl.org/2003/role/label");
			}
			else
			{
				labelValue = string.Empty;
			}
			return labelValue;
		}

		/// <summary>
		/// Null input yields an empty list. An entry "0" adds an empty element, and two- or
		/// three-part entries are filled as in the constructor. Entries with other part counts,
		/// including an empty input string, add nothing, so later positions shift. Example:
		/// "d::m:::0" gives two elements.
		/// </summary>
		public static List<DomainElement> GetDomainList(string domainStr)
		{
			List<DomainElement> domainElements2 = new List<DomainElement>();
			DomainElement domainElement;
			DomainElement domainElement1;
			if (domainStr != null)
			{
				string[] strArrays = Regex.Split(domainStr, DomainElement.S_DimCom);
				string[] strArrays1 = strArrays;
				for (int i = 0; i < ((int)strArrays1.Length); i++)
				{
					string str = strArrays1[i];
					if (str == "0")
					{
						domainElements2.Add(new DomainElement());
					}
					else
					{
						string[] strArrays2 = Regex.Split(str, DomainElement.S_HycDimDom);
						if (((int)strArrays2.Length) != 3)
						{
							if (((int)strArrays2.Length) == 2)
							{
								try
								{
									domainElement = new DomainElement()
									{
										DimHref = strArrays2[0],
										DomHref = strArrays2[1],
										HycHref = ""
									};
									domainElements2.Add(domainElement);
								}
								catch
								{
								}
							}
						}
						else
						{
							try
							{
								domainElement1 = new DomainElement()
								{
									HycHref = strArrays2[0],
									DimHref = strArrays2[1],
									DomHref = strArrays2[2]
								};
								domainElements2.Add(domainElement1);
							}
							catch
							{
							}
						}
					}
				}
			}
			return domainElements2;
		}

		/// <summary>
		/// Appends each entry plus S_DimCom, then strips the final separator. Example: (Dim d, Dom
		/// m) and an empty element build "d::m:::0:::", returned as "d::m:::0". An empty list
		/// returns an empty string.
		/// </summary>
		public static string GetDomainString(List<DomainElement> domains)
		{
			string str = string.Empty;
			foreach (DomainElement current in domains)
			{
				if (current.IsDomainElementEmpty())
				{
					str = str + "0" + DomainElement.S_DimCom;
				}
				else if (current.HycHref != "")
				{
					string[] hycHref = new string[]
					{
						str,
						current.HycHref,
						DomainElement.S_HycDimDom,
						current.DimHref,
						DomainElement.S_HycDimDom,
						current.DomHref,
						DomainElement.S_DimCom
					};
					str = string.Concat(hycHref);
				}
				else
				{
					string[] dimHref = new string[]
					{
						str,
						current.DimHref,
						DomainElement.S_HycDimDom,
						current.DomHref,
						DomainElement.S_DimCom
					};
					str = string.Concat(dimHref);
				}
			}
			if (str != string.Empty)
			{
				str = str.Substring(0, str.Length - 3);
			}
			return str;
		}

		/// <summary>
		/// Writes one entry without a trailing separator and, unlike the list version, writes no
		/// "0" for an empty element.
		/// </summary>
		public static string GetDomainString(DomainElement domEl)
		{
			string empty;
			string empty1 = string.Empty;
			if (domEl.HycHref != string.Empty)
			{
				string[] hycHref = new string[] { empty1, domEl.HycHref, DomainElement.S_HycDimDom, domEl.DimHref, DomainElement.S_HycDimDom, domEl.DomHref };
				empty = string.Concat(hycHref);
			}
			else
			{
				empty = string.Concat(empty1, domEl.DimHref, DomainElement.S_HycDimDom, domEl.DomHref);
			}
			return empty;
		}

		public override bool Equals(object obj)
		{
			DomainElement domainElement = obj as DomainElement;
			if (domainElement == null)
			{
				return false;
			}
			if ((object)domainElement == (object)this)
			{
				return true;
			}
			return (domainElement.DimHref != this.DimHref || domainElement.DomHref != this.DomHref ? false : domainElement.HycHref == this.HycHref);
		}

		/// <summary>
		/// domPos must be below the parsed count, which excludes skipped entries, or the indexer
		/// throws.
		/// </summary>
		public static DomainElement GetDomainElement(string val, int domPos)
		{
			DomainElement item = DomainElement.GetDomainList(val)[domPos];
			return item;
		}

		/// <summary>
		/// Both null or empty means equal, and one null means unequal. Otherwise counts must match
		/// and each non-empty element of domEl needs some non-empty domElCmp element with the same
		/// DimHref and DomHref. Example: [A, A] against [A, B] returns true, but [A, B] against [A,
		/// A] returns false.
		/// </summary>
		public static bool CompareEqual(List<DomainElement> domEl, List<DomainElement> domElCmp)
		{
			bool flag;
			if ((domEl == null || domEl.Count == 0) && (domElCmp == null || domElCmp.Count == 0))
			{
				return true;
			}
			if (domEl == null || domElCmp == null)
			{
				return false;
			}
			bool flag1 = false;
			if (domEl.Count == domElCmp.Count)
			{
				flag1 = true;
				foreach (DomainElement current in domEl)
				{
					if (current.IsDomainElementEmpty())
					{
						continue;
					}
					bool flag2 = false;
					foreach (DomainElement domainElement in domElCmp)
					{
						if (domainElement.IsDomainElementEmpty() || domainElement.DimHref != current.DimHref || domainElement.DomHref != current.DomHref)
						{
							continue;
						}
						flag2 = true;
						break;
					}
					if (flag2)
					{
						continue;
					}
					flag1 = false;
					break;
				}
				flag = flag1;
			}
			else
			{
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// Both null returns true; any other null or empty list, even two empty lists, returns
		/// false. Each non-empty domElCmp element needs a non-empty match in domElAll on DimHref
		/// and DomHref, and counts are not compared.
		/// </summary>
		public static bool CompareAllSubset(List<DomainElement> domElCmp, List<DomainElement> domElAll)
		{
			bool flag;
			if (domElCmp == null && domElAll == null)
			{
				return true;
			}
			if ((domElCmp == null || domElCmp.Count == 0 || domElAll == null ? false : domElAll.Count != 0))
			{
				if (domElCmp.Count == 0 && domElAll.Count == 0)
				{
					return true;
				}
				bool flag1 = true;
				foreach (DomainElement current in domElCmp)
				{
					if (current.IsDomainElementEmpty())
					{
						continue;
					}
					bool flag2 = false;
					foreach (DomainElement domainElement in domElAll)
					{
						if (domainElement.IsDomainElementEmpty() || domainElement.DimHref != current.DimHref || domainElement.DomHref != current.DomHref)
						{
							continue;
						}
						flag2 = true;
						break;
					}
					if (flag2)
					{
						continue;
					}
					flag1 = false;
					break;
				}
				flag = flag1;
			}
			else
			{
				flag = false;
			}
			return flag;
		}
	}
}
