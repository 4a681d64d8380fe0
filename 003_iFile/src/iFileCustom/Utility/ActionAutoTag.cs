/*
 * Collects the user-defined labels on every worksheet of the open workbook and saves them as
 * per-company tagging rules in an XML rule file. SaveCompanyLabels drives the flow. It first gets
 * a DataSet with one table per labelled sheet, then loads or reuses the CompanyRuleMaster cached
 * in DataStructure.CompanyRuleMasterObject. When a rule list is available, single labels become
 * CompanyRule entries through SetCompanyMasterRules, and labels joined by "|" become
 * AggregationRule entries through CreateAggregateRulesAndCompanymaster, which also rewrites the
 * file. When no list is available, CreateCompanymaster builds one and handles both kinds in a
 * single pass. Both writers update the cache and the file together.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.IO;

using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using TaxonomyLoader;

namespace iFile.iFileCustom.Utility
{
	public partial class ActionAutoTag
	{
		private ProgressPollingCheck4Autotagging ProgressPolling;

		/// <summary>
		/// Walks every worksheet and gathers its domain-member and primary-element user labels
		/// together with the sheet's link title, adding one table per sheet to a shared DataSet.
		/// Any exception is logged rather than thrown, so the caller gets the tables built before
		/// the failure.
		/// </summary>
		public System.Data.DataSet CreateInputDatatableForSaveCompanyLabels(string companyRegNumber)
		{
			SheetEditorBL sheetEdit = new SheetEditorBL();
			iFile.iFileCore.Classes.SheetDetails sheetDetails = null;
			System.Data.DataSet dsSave = new System.Data.DataSet();
			try
			{
				foreach (Microsoft.Office.Interop.Excel.Worksheet worksheet in (Sheets)CommonData._WORKBOOK.Worksheets)
				{
					sheetDetails = sheetEdit.GetSheetDetails(worksheet.Name, true, true);
					UserLabels userLabel = new UserLabels();
					Dictionary<string, List<DomainElement>> sheetUserDefinedDomMemberLabels = userLabel.GetUserDefDomLabel(worksheet);
					List<PrimaryElement> sheetUserDefinedPrimMemberLabels = userLabel.GetUserDefPrimLabel(worksheet);
					string title = GetELRName(sheetDetails);
					CreateDatatableForCompanyLabels(sheetUserDefinedDomMemberLabels, sheetUserDefinedPrimMemberLabels, dsSave, title);
				}
				ActionRemoveDuplicateLabelautoTag actionRemoveDupAutotag = new ActionRemoveDuplicateLabelautoTag();
				actionRemoveDupAutotag.SetDatastoreObject(dsSave);
			}
			catch (Exception ex)
			{
				ApplicationLog.WriteLog(ex);
			}
			return dsSave;
		}

		/// <summary>
		/// Finds the extended link whose RoleUri equals the sheet's ExtendedLink and strips the
		/// title up to and including the first "]", then leading spaces. For example, "[210]
		/// Statement of cash flows" becomes "Statement of cash flows". A title without "]" is kept
		/// whole, because IndexOf gives -1 and the substring starts at 0. Sheets with a null or
		/// empty SheetID get an empty title.
		/// </summary>
		private string GetELRName(iFile.iFileCore.Classes.SheetDetails sht)
		{
			List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> _EXTLINKS = null;
			TaxonomyManaging taxManag = new TaxonomyManaging();
			string title = string.Empty;
			_EXTLINKS = taxManag.GetExtendedLinks(string.Empty);
			if (sht.SheetID != null && sht.SheetID != string.Empty)
			{
				string extLinkName = sht.ExtendedLink;
				TaxonomyLoader.TaxonomyManaging.ExtendedLink extLink = _EXTLINKS.Find((TaxonomyLoader.TaxonomyManaging.ExtendedLink x) => x.RoleUri == extLinkName);
				title = extLink.Title.Substring(extLink.Title.IndexOf("]") + 1);
				title = title.TrimStart();
				// For the "ms" tool language, the title is replaced by the ArLabel of the
				// description whose EngLabel matches the full, unstripped link title. The same "]"
				// stripping is applied, and the English title stays if no description matches.
				if (CommonData._ToolLanguage == "ms" && CommonData._LABELDESC != null && CommonData._LABELDESC.Count > 0)
				{
					List<LabelDescripttion> _descriptions = CommonData._LABELDESC;
					LabelDescripttion desc = _descriptions.Find((LabelDescripttion x) => x.Lang == CommonData._ToolLanguage && x.EngLabel == extLink.Title);
					if (desc != null)
					{
						title = desc.ArLabel.Substring(desc.ArLabel.IndexOf("]") + 1);
						title = title.TrimStart();
					}
				}
			}
			return title;
		}

		/// <summary>
		/// Builds a four-column table from one sheet's labels. Each row holds the user label, the
		/// element id taken from the href, the label value and the sheet title. Rows whose label
		/// role is the XBRL terse label are left out. The table is added to the DataSet only if it
		/// has rows, so sheets without labels add no table and table count can differ from sheet
		/// count.
		/// </summary>
		private void CreateDatatableForCompanyLabels(Dictionary<string, List<DomainElement>> domLbls, List<PrimaryElement> prmLbls, System.Data.DataSet dsAutoMapInput, string title)
		{
			System.Data.DataTable dtLayout = new System.Data.DataTable();
			dtLayout.Columns.AddRange(new DataColumn[4]
			{
				new DataColumn("LineItems"),
				new DataColumn("Tags"),
				new DataColumn("PreferredLabel"),
				new DataColumn("ELRName")
			});
			foreach (KeyValuePair<string, List<DomainElement>> keyValue in domLbls)
			{
				if (keyValue.Value != null)
				{
					// Domain members are filtered on PreferredLabel, while the primary elements
					// below are filtered on LabelRole. Dictionary entries with a null list are
					// skipped.
					foreach (DomainElement domEl in keyValue.Value.FindAll((DomainElement x) => !(x.PreferredLabel == "http://www.xbrl.org/2003/role/terseLabel")))
					{
						dtLayout.Rows.Add(domEl.UserLabel, domEl.DomHref.ElementId(), domEl.LabelValue, title);
					}
				}
			}
			foreach (PrimaryElement prmEl in prmLbls.FindAll((PrimaryElement x) => !(x.LabelRole == "http://www.xbrl.org/2003/role/terseLabel")))
			{
				dtLayout.Rows.Add(prmEl.UserLabel, prmEl.ElHref.ElementId(), prmEl.LabelValue, title);
			}
			if (dtLayout.Rows != null && dtLayout.Rows.Count > 0)
			{
				dsAutoMapInput.Tables.Add(dtLayout);
			}
		}

		/// <summary>
		/// Remembers the active sheet before the work starts so it can be reselected at the end,
		/// after the per-sheet label reading.
		/// </summary>
		public void SaveCompanyLabels(string companyRegNumber)
		{
			Worksheet sheet = null;
			int cellCount = 0;
			if (CommonData._WORKBOOK != null && CommonData._WORKBOOK.ActiveSheet != null)
			{
				sheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
			}
			try
			{
				((_Application)CommonData._WORKBOOK.Application).ScreenUpdating = false;
				System.Data.DataSet dsSave = CreateInputDatatableForSaveCompanyLabels(companyRegNumber);
				if (dsSave != null && dsSave.Tables != null && dsSave.Tables.Count > 0)
				{
					CompanyRuleMaster companyRuleList = null;
					// The rule file is read only when nothing is cached yet; later calls reuse and
					// change the same cached object.
					if (DataStructure.CompanyRuleMasterObject == null)
					{
						string ret = CommonUtil.GetCompanyRuleMasterFileName();
						companyRuleList = ActionXMLSerializer<CompanyRuleMaster>.Load(DataStructure.CompanyRuleFileName, (System.IO.IsolatedStorage.IsolatedStorageFile)null);
						DataStructure.CompanyRuleMasterObject = companyRuleList;
					}
					else
					{
						companyRuleList = DataStructure.CompanyRuleMasterObject;
					}
					if (companyRuleList != null)
					{
						// Companies are matched by registration number. A new company has its
						// single-label rules filled in before it is added to the list.
						CompanyMaster cmpMst = companyRuleList.CompanyMaster.Find((CompanyMaster x) => x.CompanyRegNo == companyRegNumber);
						if (cmpMst == null)
						{
							cmpMst = new CompanyMaster();
							cmpMst.CompanyRegNo = companyRegNumber;
							cmpMst.CompanyName = DataStructure.CompanyName;
							cmpMst.CompanyRules = new List<CompanyRule>();
							SetCompanyMasterRules(cmpMst, dsSave);
							if (cmpMst != null)
							{
								companyRuleList.CompanyMaster.Add(cmpMst);
							}
						}
						else
						{
							SetCompanyMasterRules(cmpMst, dsSave);
						}
						// Runs after the single-label pass for both new and existing companies. It
						// adds the "|" aggregation rules and is the step that writes the rule
						// file.
						CreateAggregateRulesAndCompanymaster(cmpMst, companyRuleList, dsSave, companyRegNumber);
					}
					else
					{
						// Reached when loading gave no rule list; CreateCompanymaster is passed
						// null for both the company and the list, so it builds fresh ones and
						// saves them.
						CreateCompanymaster(null, companyRuleList, dsSave, companyRegNumber);
					}
				}
			}
			catch (Exception ex)
			{
				ApplicationLog.WriteLog(ex);
			}
			finally
			{
				((_Application)CommonData._WORKBOOK.Application).ScreenUpdating = true;
			}
			// Reselects the sheet that was active at the start; any failure here is ignored so it
			// cannot affect the saved rules.
			try
			{
				if (sheet != null && sheet.Name != null)
				{
					((_Worksheet)(((Sheets)CommonData._WORKBOOK.Sheets)[sheet.Name] as Worksheet)).Select();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adds one-to-one rules for rows that carry a single label. New rules copy the Shared flag
		/// of the company's first existing rule, and default to true when there is none.
		/// </summary>
		private void SetCompanyMasterRules(CompanyMaster cmpMst, System.Data.DataSet dsAllSheetsLabelTag)
		{
			bool Shared = true;
			string tag = string.Empty;
			string label = string.Empty;
			if (cmpMst != null && cmpMst.CompanyRules != null && cmpMst.CompanyRules.Count > 0)
			{
				Shared = cmpMst.CompanyRules[0].Shared;
			}
			CompanyRule cmpRules = new CompanyRule();
			foreach (System.Data.DataTable dt in dsAllSheetsLabelTag.Tables)
			{
				foreach (System.Data.DataRow dr in dt.Rows)
				{
					tag = System.Convert.ToString(dr["Tags"]);
					label = System.Convert.ToString(dr["LineItems"]);
					// Before a row's label is considered, CheckDuplicateRuleAndDelete is called
					// for the tag with both "OneToOne" and "Aggregate", so existing rules for that
					// tag are handled first.
					CommonUtil.CheckDuplicateRuleAndDelete(cmpMst, tag, "OneToOne");
					CommonUtil.CheckDuplicateRuleAndDelete(cmpMst, tag, "Aggregate");
					// Labels with several "|" parts are skipped here and left to the aggregation
					// pass. A label with exactly one non-empty part keeps that part, so "Cash|"
					// becomes "Cash".
					if (!string.IsNullOrEmpty(label) && label.IndexOf("|") >= 0)
					{
						string[] arrLabels = label.Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
						if (arrLabels != null && arrLabels.Count() > 1)
						{
							continue;
						}
						if (arrLabels != null && arrLabels.Count() == 1)
						{
							label = arrLabels[0];
						}
					}
					CompanyRule cmpRule = new CompanyRule();
					// A rule is added only when the tag and label are non-empty and the company
					// has no rule with the same tag and label. The label is trimmed when stored,
					// and row_id is the row's index within its own sheet table, not across the
					// whole DataSet.
					if (cmpMst.CompanyRules.Find((CompanyRule x) => x.ElementName == tag && x.Label == label) == null && !string.IsNullOrEmpty(tag) && !string.IsNullOrEmpty(label) && !string.IsNullOrEmpty(label.Trim()))
					{
						cmpRule = new CompanyRule();
						cmpRule.ElementName = tag;
						cmpRule.Label = label.Trim();
						cmpRule.Shared = Shared;
						cmpRule.row_id = dt.Rows.IndexOf(dr);
						cmpMst.CompanyRules.Add(cmpRule);
					}
				}
			}
		}

		/// <summary>
		/// Builds or updates a company entry from all rows in one pass. Single labels become
		/// CompanyRule entries and multi-part labels become AggregationRule entries. The
		/// IsAggregationRuleActive flag comes from the app setting of that name, and a missing or
		/// unparsable value counts as false.
		/// </summary>
		private void CreateCompanymaster(CompanyMaster cmpMst, CompanyRuleMaster companyRuleList, System.Data.DataSet dtSave, string companyRegNumber)
		{
			bool Shared = false;
			bool SharedLabel = true;
			if (cmpMst != null && cmpMst.CompanyRules != null && cmpMst.CompanyRules.Count > 0)
			{
				SharedLabel = cmpMst.CompanyRules[0].Shared;
			}
			if (cmpMst != null && cmpMst.AggregationRules != null && cmpMst.AggregationRules.Count > 0)
			{
				Shared = cmpMst.AggregationRules[0].Shared;
			}
			if (companyRuleList == null)
			{
				companyRuleList = new CompanyRuleMaster();
				companyRuleList.CompanyMaster = new List<CompanyMaster>();
			}
			if (bool.TryParse(ConfigurationManager.AppSettings["IsAggregationRuleActive"], out var result) && result)
			{
				companyRuleList.IsAggregationRuleActive = true;
			}
			else
			{
				companyRuleList.IsAggregationRuleActive = false;
			}
			if (cmpMst == null)
			{
				cmpMst = new CompanyMaster();
				companyRuleList.CompanyMaster.Add(cmpMst);
			}
			cmpMst.CompanyName = DataStructure.CompanyName;
			cmpMst.CompanyRegNo = companyRegNumber;
			if (cmpMst.CompanyRules == null)
			{
				cmpMst.CompanyRules = new List<CompanyRule>();
			}
			CompanyRule cmpRule = null;
			foreach (System.Data.DataTable dt in dtSave.Tables)
			{
				foreach (System.Data.DataRow dr in dt.Rows)
				{
					if (string.IsNullOrEmpty(System.Convert.ToString(dr["LineItems"])))
					{
						continue;
					}
					string labelValue = System.Convert.ToString(dr["LineItems"]);
					// A label with one non-empty part is written back to the row, so "Tax|" is
					// stored as "Tax" and then takes the single-label branch.
					string[] arrInputLabel = labelValue.Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
					if (arrInputLabel != null && arrInputLabel.Count() == 1)
					{
						dr["LineItems"] = arrInputLabel[0];
					}
					// Two or more parts make an aggregation rule keyed by the tag. An existing
					// rule for that tag is reused, and its labels are appended to.
					if (!string.IsNullOrEmpty(System.Convert.ToString(dr["LineItems"])) && System.Convert.ToString(dr["LineItems"]).IndexOf("|") >= 0 && arrInputLabel.Count() > 1)
					{
						if (cmpMst.AggregationRules == null)
						{
							cmpMst.AggregationRules = new List<AggregationRule>();
						}
						AggregationRule aggRule = CheckAndGetCompanyRulesForAggregation(System.Convert.ToString(dr["Tags"]), cmpMst.AggregationRules);
						if (aggRule == null)
						{
							aggRule = new AggregationRule();
							bool IsContainValidLabels = false;
							string[] duplicateLabels = System.Convert.ToString(dr["LineItems"]).Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
							foreach (string label3 in duplicateLabels)
							{
								if (!string.IsNullOrEmpty(label3) && !string.IsNullOrEmpty(label3.Trim()))
								{
									IsContainValidLabels = true;
									break;
								}
							}
							// The new rule is added to the company only if at least one part is
							// non-blank. An all-blank split leaves a detached rule that receives
							// no labels.
							if (IsContainValidLabels)
							{
								aggRule = new AggregationRule();
								aggRule.Shared = Shared;
								aggRule.ElementName = System.Convert.ToString(dr["Tags"]);
								cmpMst.AggregationRules.Add(aggRule);
							}
						}
						if (aggRule.AggregationLabels == null)
						{
							aggRule.AggregationLabels = new List<AggregationLabel>();
						}
						string[] arrDuplicateLabels = System.Convert.ToString(dr["LineItems"]).Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
						foreach (string lblvalue in arrDuplicateLabels)
						{
							if (!string.IsNullOrEmpty(lblvalue) && !string.IsNullOrEmpty(lblvalue.Trim()))
							{
								AggregationLabel aggLabel = new AggregationLabel();
								aggLabel.Value = lblvalue.Trim();
								aggRule.AggregationLabels.Add(aggLabel);
							}
						}
					}
					else
					{
						// In the single-label branch, blank labels are skipped. Otherwise a rule
						// is added without checking for duplicates and takes the Shared flag from
						// the first existing CompanyRule.
						if (string.IsNullOrEmpty(System.Convert.ToString(dr["LineItems"])) || string.IsNullOrEmpty(System.Convert.ToString(dr["LineItems"]).Trim()))
						{
							continue;
						}
						cmpRule = new CompanyRule();
						cmpRule.ElementName = System.Convert.ToString(dr["Tags"]);
						cmpRule.Label = System.Convert.ToString(dr["LineItems"]);
						cmpRule.Shared = SharedLabel;
						cmpRule.row_id = dt.Rows.IndexOf(dr);
						cmpMst.CompanyRules.Add(cmpRule);
					}
				}
			}
			// Any existing rule file is deleted before the list is cached and serialized to the
			// same path.
			if (companyRuleList != null && System.IO.File.Exists(DataStructure.CompanyRuleFileName))
			{
				System.IO.File.Delete(DataStructure.CompanyRuleFileName);
			}
			DataStructure.CompanyRuleMasterObject = companyRuleList;
			ActionXMLSerializer<CompanyRuleMaster>.Save(companyRuleList, DataStructure.CompanyRuleFileName, (System.IO.IsolatedStorage.IsolatedStorageFile)null);
		}

		/// <summary>
		/// Handles only the multi-part rows: rows with a single label part are skipped, since
		/// SetCompanyMasterRules already covered them. The Shared defaults, the config flag and the
		/// company setup follow CreateCompanymaster.
		/// </summary>
		private void CreateAggregateRulesAndCompanymaster(CompanyMaster cmpMst, CompanyRuleMaster companyRuleList, System.Data.DataSet dtSave, string companyRegNumber)
		{
			bool Shared = false;
			bool SharedLabel = true;
			if (cmpMst != null && cmpMst.CompanyRules != null && cmpMst.CompanyRules.Count > 0)
			{
				SharedLabel = cmpMst.CompanyRules[0].Shared;
			}
			if (cmpMst != null && cmpMst.AggregationRules != null && cmpMst.AggregationRules.Count > 0)
			{
				Shared = cmpMst.AggregationRules[0].Shared;
			}
			if (companyRuleList == null)
			{
				companyRuleList = new CompanyRuleMaster();
				companyRuleList.CompanyMaster = new List<CompanyMaster>();
			}
			if (bool.TryParse(ConfigurationManager.AppSettings["IsAggregationRuleActive"], out var result) && result)
			{
				companyRuleList.IsAggregationRuleActive = true;
			}
			else
			{
				companyRuleList.IsAggregationRuleActive = false;
			}
			if (cmpMst == null)
			{
				cmpMst = new CompanyMaster();
				companyRuleList.CompanyMaster.Add(cmpMst);
			}
			cmpMst.CompanyName = DataStructure.CompanyName;
			cmpMst.CompanyRegNo = companyRegNumber;
			if (cmpMst.CompanyRules == null)
			{
				cmpMst.CompanyRules = new List<CompanyRule>();
			}
			
			foreach (System.Data.DataTable dt in dtSave.Tables)
			{
				foreach (System.Data.DataRow dr in dt.Rows)
				{
					if (string.IsNullOrEmpty(System.Convert.ToString(dr["LineItems"])))
					{
						continue;
					}

					string labelValue = System.Convert.ToString(dr["LineItems"]);
					string[] arrInputLabel = labelValue.Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
					// A label without "|" also splits into one part and is skipped here, so only
					// rows with two or more parts, or none, go on.
					if (arrInputLabel != null && arrInputLabel.Count() == 1)
					{
						continue;
					}
					
					if (!string.IsNullOrEmpty(System.Convert.ToString(dr["LineItems"])) && System.Convert.ToString(dr["LineItems"]).IndexOf("|") >= 0)
					{
						if (cmpMst.AggregationRules == null)
						{
							cmpMst.AggregationRules = new List<AggregationRule>();
						}
						AggregationRule aggRule = CheckAndGetCompanyRulesForAggregation(System.Convert.ToString(dr["Tags"]), cmpMst.AggregationRules);
						if (aggRule == null)
						{
							aggRule = new AggregationRule();
							bool IsContainValidLabels = false;
							string[] duplicateLabels = System.Convert.ToString(dr["LineItems"]).Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
							foreach (string label3 in duplicateLabels)
							{
								if (!string.IsNullOrEmpty(label3) && !string.IsNullOrEmpty(label3.Trim()))
								{
									IsContainValidLabels = true;
									break;
								}
							}
							if (IsContainValidLabels)
							{
								aggRule = new AggregationRule();
								aggRule.Shared = Shared;
								aggRule.ElementName = System.Convert.ToString(dr["Tags"]);
								cmpMst.AggregationRules.Add(aggRule);
							}
						}
						// Unlike CreateCompanymaster, this replaces the label list instead of
						// appending to it, so the last row for a tag decides its labels. For
						// example, rows "A|B" then "C|D" for tag X leave labels C and D.
						aggRule.AggregationLabels = new List<AggregationLabel>();
						string[] arrDuplicateLabels = System.Convert.ToString(dr["LineItems"]).Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
						foreach (string lblvalue in arrDuplicateLabels)
						{
							if (!string.IsNullOrEmpty(lblvalue) && !string.IsNullOrEmpty(lblvalue.Trim()))
							{
								AggregationLabel aggLabel = new AggregationLabel();
								aggLabel.Value = lblvalue.Trim();
								aggRule.AggregationLabels.Add(aggLabel);
							}
						}
					}
				}
			}
			// Deletes and rewrites the rule file with the whole list, including the rules
			// SetCompanyMasterRules added earlier to the same cached object.
			if (companyRuleList != null && System.IO.File.Exists(DataStructure.CompanyRuleFileName))
			{
				System.IO.File.Delete(DataStructure.CompanyRuleFileName);
			}
			DataStructure.CompanyRuleMasterObject = companyRuleList;
			ActionXMLSerializer<CompanyRuleMaster>.Save(companyRuleList, DataStructure.CompanyRuleFileName, (System.IO.IsolatedStorage.IsolatedStorageFile)null);
		}
	}
}
