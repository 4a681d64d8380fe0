/*
 * Evaluates business-rule preconditions and compares fact values for the BusinessRulesExec rule
 * engine. ExecutePrecondition takes the first non-empty check list of a BusinessRules object and
 * runs each entry through the matching rule method of the class, failing on the first entry that
 * does not pass. IsValueCompare applies an operator string to two string values, with separate
 * date, text-length and numeric paths. GetFullExtendedLinkName and GetInstanceScale look up a
 * presentation role URI and a scale value from the taxonomy and the instance. ElementDateMatching
 * sorts one element's facts into current and previous buckets using the shared period fields
 * currentStartDate, currentEndDate, previousStartDate and previousEndDate, then reports facts with
 * no counterpart in the other period.
 */
using Net.RTF.NRtfTree.Core;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
	   public partial class BusinessRulesExec
		{
				 /// <summary>
				 /// Evaluates exactly one check list: the first non-empty one in the order
				 /// lstChkElmt, lstChkExstElmt, lstAtOneValElr, lstCmpElr, lstChkNotExstElmt,
				 /// lstChkAtloneTrueCond. Later lists are ignored even if they have entries. When
				 /// every list is null or empty, the precondition counts as satisfied and true is
				 /// returned.
				 /// </summary>
				 private bool ExecutePrecondition(BusinessRules busRulePreConEle, InstanceData insd)
				 {
						  bool IsPreConditionSatisfied2;
						  bool IsPreConditionSatisfied1;
						  // Starts as true so that a rule with no checks passes; each branch sets
						  // it to false on its first failing entry.
						  bool IsPreConditionSatisfied = true;

						  // This list takes precedence, because both exits of the loop below
						  // return, so no other list is examined once it has entries.
						  if (busRulePreConEle.lstChkElmt != null && busRulePreConEle.lstChkElmt.Count > 0)
						  {
								List<CheckElement>.Enumerator enumerator;
								IsPreConditionSatisfied2 = true;
								enumerator = busRulePreConEle.lstChkElmt.GetEnumerator();
								try
								{
									 while (enumerator.MoveNext())
									 {
											 CheckElement ce = enumerator.Current;
											 IsPreConditionSatisfied1 = true;
											 // An entry passes only if CheckElementRule returns at
											 // least one result and every result has ruleResult
											 // true. For example, results [true, false] fail, and
											 // an empty result list also fails.
											 List<BusinessRuleResult> ce_result = this.CheckElementRule(ce, insd);
											 if (ce_result.Count > 0)
											 {
												 List<BusinessRuleResult>.Enumerator enumerator1 = ce_result.GetEnumerator();
												 try
												 {
													 while (enumerator1.MoveNext())
													 {
														  // The inner scan stops at the first false result,
														  // since the remaining results cannot change the
														  // outcome for this entry.
														  if (!enumerator1.Current.ruleResult)
														  {
																IsPreConditionSatisfied1 = false;
																break;
														  }
													 }
												 }
												 finally
												 {
													 enumerator1.Dispose();
												 }
												 if (!IsPreConditionSatisfied1)
												 {
													 IsPreConditionSatisfied2 = false;
												 }
											 }
											 else
											 {
												 IsPreConditionSatisfied2 = false;
											 }
											 // IsPreConditionSatisfied2 is not reset for each
											 // entry, but the first failing entry returns at once,
											 // so it is only read while it is still true.
											 if (IsPreConditionSatisfied2)
											 {
												 continue;
											 }
											 IsPreConditionSatisfied = false;
											 return IsPreConditionSatisfied;
									 }
									 // Reached only when every entry in lstChkElmt passed.
									 return IsPreConditionSatisfied;
								}
								finally
								{
									 enumerator.Dispose();
								}
						  }
						  // Each nested test falls through to the next list only when the current
						  // one is null or empty, which gives the fixed priority order.
						  if ((busRulePreConEle.lstChkExstElmt == null ? true : busRulePreConEle.lstChkExstElmt.Count <= 0))
						  {
								if ((busRulePreConEle.lstAtOneValElr == null ? true : busRulePreConEle.lstAtOneValElr.Count <= 0))
								{
									 if ((busRulePreConEle.lstCmpElr == null ? true : busRulePreConEle.lstCmpElr.Count <= 0))
									 {
										 if ((busRulePreConEle.lstChkNotExstElmt == null ? true : busRulePreConEle.lstChkNotExstElmt.Count <= 0))
										 {
												// Unlike the other lists, the returned result list
												// is ignored here; only the out flag from
												// CheckForAtleastOneTrueConditionRule decides each
												// entry.
												if ((busRulePreConEle.lstChkAtloneTrueCond == null ? false : busRulePreConEle.lstChkAtloneTrueCond.Count > 0))
												{
													 // Stops at the first entry whose flag is false;
													 // that entry makes the precondition fail.
													 foreach (CheckForAtleastOneTrueCondition chkAtloneTrueCond in busRulePreConEle.lstChkAtloneTrueCond)
													 {
														  bool flag1 = false;
														  List<BusinessRuleResult> chkAtloneTrueCond_result = this.CheckForAtleastOneTrueConditionRule(chkAtloneTrueCond, insd, out flag1);
														  if (flag1)
														  {
																IsPreConditionSatisfied = true;
														  }
														  else
														  {
																IsPreConditionSatisfied = false;
																break;
														  }
													 }
												}
										 }
										 else
										 {
												// Uses the same pass rule as lstChkElmt: a non-empty
												// result list with no false result. The first
												// failing entry breaks out and leaves false to be
												// returned.
												IsPreConditionSatisfied2 = true;
												foreach (CheckElementNotExists chkNotExstElmt in busRulePreConEle.lstChkNotExstElmt)
												{
													 IsPreConditionSatisfied1 = true;
													 List<BusinessRuleResult> chkNotExstElmt_result = this.CheckElementNotExistsRule(chkNotExstElmt, insd);
													 if (chkNotExstElmt_result.Count > 0)
													 {
														  List<BusinessRuleResult>.Enumerator enumerator2 = chkNotExstElmt_result.GetEnumerator();
														  try
														  {
																while (enumerator2.MoveNext())
																{
																	 BusinessRuleResult busRuleRes = enumerator2.Current;
																	 if (!busRuleRes.ruleResult)
																	 {
																		  IsPreConditionSatisfied1 = false;
																		  break;
																	 }
																}
														  }
														  finally
														  {
																enumerator2.Dispose();
														  }
														  if (!IsPreConditionSatisfied1)
														  {
																IsPreConditionSatisfied2 = false;
														  }
													 }
													 else
													 {
														  IsPreConditionSatisfied2 = false;
													 }
													 if (IsPreConditionSatisfied2)
													 {
														  continue;
													 }
													 IsPreConditionSatisfied = false;
													 break;
												}
										 }
									 }
									 else
									 {
										 IsPreConditionSatisfied2 = true;
										 // Each comparative entry uses the same pass rule, so an
										 // empty result list from ComparitiveELRRule counts as a
										 // failure.
										 foreach (ComparitiveELR lstCmpElr in busRulePreConEle.lstCmpElr)
										 {
												IsPreConditionSatisfied1 = true;
												List<BusinessRuleResult> lstCmpElr_result = this.ComparitiveELRRule(lstCmpElr, insd);
												if (lstCmpElr_result.Count > 0)
												{
													 List<BusinessRuleResult>.Enumerator enumerator3 = lstCmpElr_result.GetEnumerator();
													 try
													 {
														 while (enumerator3.MoveNext())
														 {
															  BusinessRuleResult busRuleRes = enumerator3.Current;
															  if (!busRuleRes.ruleResult)
															  {
																	IsPreConditionSatisfied1 = false;
																	break;
															  }
														 }
													 }
													 finally
													 {
														 enumerator3.Dispose();
													 }
													 if (!IsPreConditionSatisfied1)
													 {
														 IsPreConditionSatisfied2 = false;
													 }
												}
												else
												{
													 IsPreConditionSatisfied2 = false;
												}
												if (IsPreConditionSatisfied2)
												{
													 continue;
												}
												IsPreConditionSatisfied = false;
												break;
										 }
									 }
								}
								else
								{
									 IsPreConditionSatisfied2 = true;
									 foreach (ElrAtleastOneValue atOneVElr in busRulePreConEle.lstAtOneValElr)
									 {
										  // This rule yields a single result, and a null result
										  // counts as a failure just like a false ruleResult.
										  BusinessRuleResult atlestOneVarlElmntRes = this.ElrAtleastOneValueRule(atOneVElr, insd);
										  if ((atlestOneVarlElmntRes != null ? atlestOneVarlElmntRes.ruleResult : false))
										  {
												continue;
										  }
										  IsPreConditionSatisfied2 = false;
										  if (IsPreConditionSatisfied2)
										  {
												continue;
										  }
										  IsPreConditionSatisfied = false;
										  break;
									 }
								}
						  }
						  else
						  {
								List<BusinessRuleResult>.Enumerator enumerator4;
								IsPreConditionSatisfied2 = true;
								// Uses the same pass rule as the other lists: an entry fails on an
								// empty result list or on any false result, and the first failure
								// ends the loop.
								List<CheckElementExist>.Enumerator enumerator40 = busRulePreConEle.lstChkExstElmt.GetEnumerator();
								try
								{
									 while (enumerator40.MoveNext())
									 {
											 CheckElementExist ceExit = enumerator40.Current;
											 IsPreConditionSatisfied1 = true;
											 List<BusinessRuleResult> ceExit_result = this.CheckElementExistRule(ceExit, insd);
											 if (ceExit_result.Count > 0)
											 {
												 enumerator4 = ceExit_result.GetEnumerator();
												 try
												 {
													 while (enumerator4.MoveNext())
													 {
														  BusinessRuleResult busRuleRes = enumerator4.Current;
														  if (!busRuleRes.ruleResult)
														  {
																IsPreConditionSatisfied1 = false;
																break;
														  }
													 }
												 }
												 finally
												 {
													 enumerator4.Dispose();
												 }
												 if (!IsPreConditionSatisfied1)
												 {
													 IsPreConditionSatisfied2 = false;
												 }
											 }
											 else
											 {
												 IsPreConditionSatisfied2 = false;
											 }
											 if (IsPreConditionSatisfied2)
											 {
												 continue;
											 }
											 IsPreConditionSatisfied = false;
											 break;
									 }
								}
								finally
								{
									 enumerator40.Dispose();
								}
						  }
						  // Reached for every list except lstChkElmt, which returns from inside
						  // its own block.
						  return IsPreConditionSatisfied;
				 }

				 /// <summary>
				 /// Applies Operator to two string values and returns whether the comparison holds.
				 /// The recognised operators are =, !=, CONTAINS, &lt;=, &lt;, &gt;= and &gt;. Any
				 /// other operator string leaves the result false.
				 /// </summary>
				 private bool IsValueCompare(string Operator, string LHSVal, string RHSVal)
				 {
						 bool IsRuleSatisfied = false;
						 List<string> rhsVals;
						 int i;

						 // Only the equality test HTML-decodes both sides. For example, "A &amp;
						 // B" equals "A & B" here, but "!=" compares the raw strings.
						 if (Operator == "=")
						 {
							 LHSVal = HttpUtility.HtmlDecode(LHSVal);
							 RHSVal = HttpUtility.HtmlDecode(RHSVal);
							 if (LHSVal == RHSVal)
							 {
								 IsRuleSatisfied = true;
							 }
						 }
						 else if (Operator == "!=")
						 {
							 if (LHSVal != RHSVal)
							 {
								 IsRuleSatisfied = true;
							 }
						 }
						 else if (Operator == "CONTAINS")
						 {
							 // CONTAINS is a case-insensitive substring test against one or more
							 // alternatives separated by '|'. For example, RHSVal "abc|def" and
							 // LHSVal "XDEFY" give the alternatives abc and def; "xdefy" contains
							 // "def", so the result is true.
							 rhsVals = new List<string>();
							 if (RHSVal.Contains('|'))
							 {
								char[] strVals = {
								'|'
								};
								 // Split keeps empty pieces, so a leading, trailing or doubled '|'
								 // produces an empty alternative, and an empty string is contained
								 // in every LHS value.
								 rhsVals = RHSVal.Split(strVals).ToList();
							 }
							 else
							 {
								 rhsVals.Add(RHSVal);
							 }
							 for (i = 0; i < rhsVals.Count; i++)
							 {
								 // ToLower uses the current culture here and on the LHS below, so
								 // both sides are lowered the same way before matching.
								 rhsVals[i] = rhsVals[i].ToLower();
							 }
							 string lhsToLower = LHSVal.ToLower();
							 bool isFound = false;
							 foreach (string rhsVal in rhsVals)
							 {
									if (!lhsToLower.Contains(rhsVal))
									{
										continue;
									}
									isFound = true;
									break;
							 }
							 if (isFound)
							 {
								 IsRuleSatisfied = true;
							 }
						 }
						 else if (Operator == "<=")
						 {
							 // A DATE: prefix switches to a date comparison. The RHS date is the
							 // text after the first colon, up to any further colon, while LHSVal
							 // is parsed as it is.
							 if (RHSVal.StartsWith("DATE:"))
							 {
								 try
								 {
									 // Both sides are parsed with German culture conventions, so a
									 // day-first value such as 01.02.2020 reads as 1 February. Any
									 // parse failure, including an RHS with nothing after the
									 // colon, is caught and makes the comparison false.
									 CultureInfo culture = CultureInfo.CreateSpecificCulture("de-DE");
									 var dateFormat = new DateTimeFormatInfo() {

										 DateSeparator = "-",
										 ShortDatePattern = "yyyy-MM-dd"
									 };

										string rhsDate = RHSVal.Split(':')[1];
									 // The ternary is a plain less-or-equal test that is true
									 // unless the LHS date is later. For example, LHS 01.01.2020
									 // against DATE:01.01.2020 gives true.
									 if ((Convert.ToDateTime(LHSVal, culture) > Convert.ToDateTime(rhsDate, culture) ? false : true))
									 {
										 IsRuleSatisfied = true;
									 }
									 else
									 {
										 IsRuleSatisfied = false;
									 }
								 }
								 catch
								 {
									 IsRuleSatisfied = false;
								 }
							 }
							 else
							 {
								 // On the numeric path, when either side fails to parse as a
								 // double in the current culture, the rule counts as satisfied
								 // rather than failed. For example, "n/a" <= "5" returns true.
								 bool isLhsInNumeric = true;
								 bool isRhsInNumeric = true;
								 double lhsVal = -1;
								 if (!double.TryParse(LHSVal, out lhsVal))
								 {
									 isLhsInNumeric = false;
								 }
								 double rhsVal = -1;
								 if (!double.TryParse(RHSVal, out rhsVal))
								 {
									 isRhsInNumeric = false;
								 }
								 if ((!isLhsInNumeric ? false : isRhsInNumeric))
								 {
									 if ((Convert.ToDouble(LHSVal) > Convert.ToDouble(RHSVal) ? false : true))
									 {
										 IsRuleSatisfied = true;
									 }
								 }
								 else
								 {
									 IsRuleSatisfied = true;
								 }
							 }
						 }
						 else if (Operator == "<")
						 {
							 // "<" mirrors "<=" with strict tests: DateTime.Compare must be
							 // negative, so equal dates fail, and non-numeric input again counts
							 // as satisfied.
							 if (RHSVal.StartsWith("DATE:"))
							 {
								 try
								 {
									 CultureInfo culture = CultureInfo.CreateSpecificCulture("de-DE");
									 var dateFormat = new DateTimeFormatInfo()
									 {
										 DateSeparator = "-",
										 ShortDatePattern = "yyyy-MM-dd"
									 };
									 string rhsDate = RHSVal.Split(':')[1];
									 if ((DateTime.Compare(Convert.ToDateTime(LHSVal, culture),Convert.ToDateTime(rhsDate,culture)) >= 0 ? false : true))
									 {
										 IsRuleSatisfied = true;
									 }
									 else
									 {
										 IsRuleSatisfied = false;
									 }
								 }
								 catch
								 {
									 IsRuleSatisfied = false;
								 }
							 }
							 else
							 {
								 bool isLhsInNumeric = true;
								 bool isRhsInNumeric = true;
								 double lhsVal = -1;
								 if (!double.TryParse(LHSVal, out lhsVal))
								 {
									 isLhsInNumeric = false;
								 }
								 double rhsVal = -1;
								 if (!double.TryParse(RHSVal, out rhsVal))
								 {
									 isRhsInNumeric = false;
								 }
								 if ((!isLhsInNumeric ? false : isRhsInNumeric))
								 {
									 // Strict numeric test: for example, 3 < 3 is false and 2.5 <
									 // 3 is true.
									 if ((Convert.ToDouble(LHSVal) >= Convert.ToDouble(RHSVal) ? false : true))
									 {
										 IsRuleSatisfied = true;
									 }
								 }
								 else
								 {
									 IsRuleSatisfied = true;
								 }
							 }
						 }
						 else if (Operator == ">=")
						 {
							 if (RHSVal.StartsWith("DATE:"))
							 {
								 try
								 {
									 CultureInfo culture = CultureInfo.CreateSpecificCulture("de-DE");
									 var dateFormat = new DateTimeFormatInfo()
									 {
										 DateSeparator = "-",
										 ShortDatePattern = "yyyy-MM-dd"
									 };
									 string rhsDate = RHSVal.Split(':')[1];
									 // True when the LHS date is the same as or later than the RHS
									 // date; parse failures are caught and give false.
									 if ((DateTime.Compare(Convert.ToDateTime(LHSVal, culture), Convert.ToDateTime(rhsDate,culture)) < 0 ? false : true))
									 {
										 IsRuleSatisfied = true;
									 }
									 else
									 {
										 IsRuleSatisfied = false;
									 }
								 }
								 catch
								 {
									 IsRuleSatisfied = false;
								 }
							 }
							 else if (RHSVal.StartsWith("LENGTH:"))
							 {
								 try
								 {
									 int length = Convert.ToInt32(RHSVal.Replace("LENGTH:", ""));
									 // CDATA markers are stripped before decoding so that they are
									 // neither counted nor passed to the RTF parser. The end
									 // marker is removed only when the start marker is present.
									 if (LHSVal.Contains(iFile.iFileCustom.Classes.Constant.PriorYearData.CDataStart))
									 {
										 LHSVal = LHSVal.Replace(iFile.iFileCustom.Classes.Constant.PriorYearData.CDataStart, string.Empty);
										 LHSVal = LHSVal.Replace(iFile.iFileCustom.Classes.Constant.PriorYearData.CDataEnd, string.Empty);
									 }
									 // HTML-decoding turns escaped content back into raw RTF
									 // before RtfTree parses it.
									 LHSVal = HttpUtility.HtmlDecode(LHSVal);
									 RtfTree tree = new RtfTree();
									 tree.LoadRtfText(LHSVal);
									string str = tree.Text.Replace("\n", "").Replace("\r", "");
									// After line breaks are removed, every remaining whitespace
									// run goes too, so only visible characters count. For example,
									// the text "Hello world" becomes "Helloworld", length 10,
									// which satisfies LENGTH:10 but not LENGTH:11.
									str = Regex.Replace(str, @"\s+", "");
									if ((str.Length < Convert.ToInt32(length) ? false : true))
									{
										IsRuleSatisfied = true;
									}
									else
									{
										IsRuleSatisfied = false;
									}
								 }
								 catch
								 {
									 IsRuleSatisfied = false;
								 }
							 }
							 else
							 {
								 bool isLhsInNumeric = true;
								 bool isRhsInNumeric = true;
								 double lhsVal = -1;
								 if (!double.TryParse(LHSVal, out lhsVal))
								 {
									 isLhsInNumeric = false;
								 }
								 double rhsVal = -1;
								 if (!double.TryParse(RHSVal, out rhsVal))
								 {
									 isRhsInNumeric = false;
								 }
								 // Numeric >= also counts as satisfied when either side is
								 // non-numeric; for example, "5" >= "5" is true.
								 if ((!isLhsInNumeric ? false : isRhsInNumeric))
								 {
									 if ((Convert.ToDouble(LHSVal) < Convert.ToDouble(RHSVal) ? false : true))
									 {
										 IsRuleSatisfied = true;
									 }
								 }
								 else
								 {
									 IsRuleSatisfied = true;
								 }
							 }
						 }
						 else if (Operator == ">")
						 {
							 // ">" mirrors ">=" with strict tests, so equal dates or equal numbers
							 // fail, while non-numeric input still counts as satisfied.
							 if (RHSVal.StartsWith("DATE:"))
							 {
								 try
								 {
									 CultureInfo culture = CultureInfo.CreateSpecificCulture("de-DE");
									 var dateFormat = new DateTimeFormatInfo()
									 {
										 DateSeparator = "-",
										 ShortDatePattern = "yyyy-MM-dd"
									 };
									 string rhsDate = RHSVal.Split(':')[1];
									 if ((DateTime.Compare(Convert.ToDateTime(LHSVal, culture), Convert.ToDateTime(rhsDate,culture)) <= 0 ? false : true))
									 {
										 IsRuleSatisfied = true;
									 }
									 else
									 {
										 IsRuleSatisfied = false;
									 }
								 }
								 catch
								 {
									 IsRuleSatisfied = false;
								 }
							 }
							 else
							 {
								 bool isLhsInNumeric = true;
								 bool isRhsInNumeric = true;
								 double lhsVal = -1;
								 if (!double.TryParse(LHSVal, out lhsVal))
								 {
									 isLhsInNumeric = false;
								 }
								 double rhsVal = -1;
								 if (!double.TryParse(RHSVal, out rhsVal))
								 {
									 isRhsInNumeric = false;
								 }
								 if ((!isLhsInNumeric ? false : isRhsInNumeric))
								 {
									 if ((Convert.ToDouble(LHSVal) <= Convert.ToDouble(RHSVal) ? false : true))
									 {
										 IsRuleSatisfied = true;
									 }
								 }
								 else
								 {
									 IsRuleSatisfied = true;
								 }
							 }
						 }
						// Each branch sets the flag only on its own path, so an operator that
						// matches none of the tests returns the initial false.
						return IsRuleSatisfied;
				 }

				 /// <summary>
				 /// Maps a short link name to the full extended presentation role URI: the first
				 /// URI whose ElrPart equals strLink after trimming, ignoring case. Returns an
				 /// empty string when the presentation is blank or nothing matches.
				 /// </summary>
				 private string GetFullExtendedLinkName(string strLink)
				 {
						  string strElrLink = string.Empty;

						  if (LoadExtensionTaxonomy.IsPresentationBlank())
						  {
								return strElrLink;
						  }
						  List<string> pLinks = LoadExtensionTaxonomy.GetExtendedPresentationRoleUris();
						  foreach (string pLink in pLinks)
						  {
								// Lowering both sides gives the case-insensitive match. For
								// example, " BalanceSheet " matches a role whose ElrPart is
								// "balancesheet".
								if (pLink.ElrPart().ToLower() != strLink.Trim().ToLower())
								{
									 continue;
								}
								strElrLink = pLink;
								 break;
						  }
						  return strElrLink;
				 }

				 /// <summary>
				 /// Returns the first non-empty value of a fact whose element id equals the
				 /// configured ScaleElementId. The result is an empty string when the setting is
				 /// null or empty, when no such fact has a value, or when anything throws, since
				 /// exceptions are swallowed.
				 /// </summary>
				 private string GetInstanceScale(InstanceData insd)
				 {
						  string strScaleValue = string.Empty;

						  try
						  {
								List<InstanceElement> lstScales = null;
							string scaleElement = CommonData._APPCONFIG.ScaleElementId;
							if ((scaleElement == null ? false : !(scaleElement == string.Empty)))
								{
									 lstScales = insd.insEls.FindAll((InstanceElement x) => x.ElementId == scaleElement);
									 if ((lstScales == null ? false : lstScales.Count > 0))
									 {
										 foreach (InstanceElement ins in lstScales)
										 {
												 // Facts with a null or empty value are skipped, so a
												 // later fact that has a value is still used.
												 if ((ins.value == null ? false : !(ins.value == string.Empty)))
												 {
													 strScaleValue = ins.value;
													 break;
												 }
										 }
									 }
								}
						  }
						  catch
						  {
						  }
						  return strScaleValue;
				 }

				 /// <summary>
				 /// Checks period pairing for one element. For the tags Current and Previous, it
				 /// returns one false result for each fact of that period whose counterpart in the
				 /// other period is missing; an empty list means no mismatch. Any other tag yields
				 /// a single existence result.
				 /// </summary>
				 private List<BusinessRuleResult> ElementDateMatching(string strTag, string elementId, InstanceData insd, string ruleType, bool IsignoreDim, List<DefinitionElementDimension> dfElDims)
				 {
						  List<BusinessRuleResult> busResult;
						  List<InstanceElement> lstCurrentInst;
						  List<InstanceElement> lstPerviousInst;
						  List<InstanceElement> lstPerviousInstancOppo;
						  List<InstanceElement> lstCurrentInstancOppo;
						  BusinessRuleResult busRes1;

						  List<string> excludedElements = new List<string>();
							// The exclusion list applies only to Current and Previous; other tags
							// still run the existence check for excluded elements.
							if ((CommonData._APPCONFIG.ExcludeComparativeElement != null ? CommonData._APPCONFIG.ExcludeComparativeElement.Count > 0 : false))
							{
								 excludedElements = CommonData._APPCONFIG.ExcludeComparativeElement;
							}
						  busResult = new List<BusinessRuleResult>();
						  if ((strTag == "Current" || strTag == "Previous") && excludedElements.Contains(elementId))
						  {
								return busResult;
						  }
						  lstCurrentInst = new List<InstanceElement>();
						  lstPerviousInst = new List<InstanceElement>();
						  // Facts are selected by element id, skipping those for which
						  // IsXbrlFsFieldElement is true.
						  List<InstanceElement> insdIns = insd.insEls.FindAll((InstanceElement x) => {
								if (x.ElementId != elementId)
								{
									 return false;
								}
								return !IsXbrlFsFieldElement(x.ElementId);
						  });
						  if ((insdIns == null ? false : insdIns.Count > 0))
						  {
								using (List<InstanceElement>.Enumerator enumerator = insdIns.GetEnumerator())
								{
									 while (enumerator.MoveNext())
									 {
											 InstanceElement insE = enumerator.Current;
											 InstanceContext instCon2 = insd.insCtxs.Find((InstanceContext x) => x.Id == insE.contextRef);
											 // When dimensions are not ignored, a fact is kept
											 // only if its context fits at least one entry of
											 // dfElDims. With an empty dfElDims, validContext
											 // stays false and every fact is dropped.
											 if (!IsignoreDim)
											 {
												 BusinessRulesHelper busHelp = new BusinessRulesHelper();
												 bool validContext = false;
												 using (List<DefinitionElementDimension>.Enumerator enumerator1 = dfElDims.GetEnumerator())
												 {
													 while (enumerator1.MoveNext())
													 {
														  DefinitionElementDimension dDim = enumerator1.Current;
														  validContext = busHelp.CheckIfContextIsOfHypercube(instCon2, dDim.DimensionHrefs, dDim.TypedDimensionHrefs, elementId);
														  if (validContext)
														  {
																break;
														  }
													 }
												 }
												 if (!validContext)
												 {
													 continue;
												 }
											 }
											 // Duration contexts must match both the start and end
											 // of a period, while instant contexts match on the
											 // period end date only. A fact that matches neither
											 // period goes into neither list.
											 if (!instCon2.IsInstant)
											 {
												 if ((instCon2.PeriodEndDate == this.currentEndDate ? instCon2.PeriodStartDate == this.currentStartDate : false))
												 {
													 lstCurrentInst.Add(insE);
												 }
												 else if ((instCon2.PeriodEndDate == this.previousEndDate ? instCon2.PeriodStartDate == this.previousStartDate : false))
												 {
													 lstPerviousInst.Add(insE);
												 }
											 }
											 else if (instCon2.InstanceDate == this.currentEndDate)
											 {
												 lstCurrentInst.Add(insE);
											 }
											 else if (instCon2.InstanceDate == this.previousEndDate)
											 {
												 lstPerviousInst.Add(insE);
											 }
									 }
								}
						  }
						  if (strTag == "Current")
						  {
								if (lstCurrentInst.Count > 0)
								{
									 List<InstanceContext> lstTempInsCntxOppo = new List<InstanceContext>();
									 using (List<InstanceElement>.Enumerator enumerator1 = lstCurrentInst.GetEnumerator())
									 {
										 while (enumerator1.MoveNext())
										 {
												 InstanceElement currentIns = enumerator1.Current;
												 // With no previous facts at all, every current fact
												 // is reported as unmatched without looking up
												 // related contexts.
												 if ((lstPerviousInst.Count <= 0 ? false : true))
												 {
													 BusinessRulesHelper busHelp1 = new BusinessRulesHelper();
													 // GetRelatedContext supplies the candidate contexts
													 // for the counterpart. The loop below stops at the
													 // first one that holds a previous fact of the same
													 // element.
													 lstTempInsCntxOppo = busHelp1.GetRelatedContext(currentIns.contextRef, insd, false, true, true);
													 // Reset for each fact so that a match found for an
													 // earlier fact cannot hide a missing counterpart for
													 // this one.
													 lstPerviousInstancOppo = null;
													 using (List<InstanceContext>.Enumerator instCntEnumerator = lstTempInsCntxOppo.GetEnumerator())
													 {
														 while (instCntEnumerator.MoveNext())
														 {
															  InstanceContext insc = instCntEnumerator.Current;
															  lstPerviousInstancOppo = lstPerviousInst.FindAll((InstanceElement x) => x.contextRef == insc.Id && x.ElementId == elementId);
															  if ((lstPerviousInstancOppo == null ? true : lstPerviousInstancOppo.Count <= 0))
															  {
																	continue;
															  }
															  break;
														 }
													 }
													 // A counterpart was found, so no result is added for
													 // this fact.
													 if ((lstPerviousInstancOppo == null ? false : lstPerviousInstancOppo.Count > 0))
													 {
														 continue;
													 }
													 // These results carry no RuleType; only the element,
													 // its context and a false outcome are set.
													 BusinessRuleResult busRes = new BusinessRuleResult()
													 {
														 IfelementId = elementId,
														 elementContext = currentIns.contextRef,
														 ruleResult = false
													 };
													 busResult.Add(busRes);
												 }
												 else
												 {
													 BusinessRuleResult busRes = new BusinessRuleResult()
													 {
														 IfelementId = elementId,
														 elementContext = currentIns.contextRef,
														 ruleResult = false
													 };
													 busResult.Add(busRes);
												 }
										 }
									 }
								}
						  }
						  else if (strTag == "Previous")
						  {
								// Previous mirrors Current with the roles swapped: each previous
								// fact needs a current counterpart, and GetRelatedContext is
								// called with its first two flags reversed.
								if (lstPerviousInst.Count > 0)
								{
									 List<InstanceContext> lstTempInsCntxOppo = new List<InstanceContext>();
									 using (List<InstanceElement>.Enumerator enumerator1 = lstPerviousInst.GetEnumerator())
									 {
										 while (enumerator1.MoveNext())
										 {
												 InstanceElement preIns = enumerator1.Current;
												 if ((lstCurrentInst.Count <= 0 ? false : true))
												 {
													 BusinessRulesHelper busHelp1 = new BusinessRulesHelper();
													 lstTempInsCntxOppo = busHelp1.GetRelatedContext(preIns.contextRef, insd, true, false, true);
													 lstCurrentInstancOppo = null;
													 using (List<InstanceContext>.Enumerator instCntEnumerator = lstTempInsCntxOppo.GetEnumerator())
													 {
														 while (instCntEnumerator.MoveNext())
														 {
															  InstanceContext insc = instCntEnumerator.Current;
															  lstCurrentInstancOppo = lstCurrentInst.FindAll((InstanceElement x) => x.contextRef == insc.Id && x.ElementId == elementId);
															  if ((lstCurrentInstancOppo == null ? true : lstCurrentInstancOppo.Count <= 0))
															  {
																	continue;
															  }
															  break;
														 }
													 }
													 if ((lstCurrentInstancOppo == null ? false : lstCurrentInstancOppo.Count > 0))
													 {
														 continue;
													 }
													 BusinessRuleResult busRes = new BusinessRuleResult()
													 {
														 IfelementId = elementId,
														 elementContext = preIns.contextRef,
														 ruleResult = false
													 };
													 busResult.Add(busRes);
												 }
												 else
												 {
													 BusinessRuleResult busRes = new BusinessRuleResult()
													 {
														 IfelementId = elementId,
														 elementContext = preIns.contextRef,
														 ruleResult = false
													 };
													 busResult.Add(busRes);
												 }
										 }
									 }
								}
						  }
						  else
						  {
								// For any other tag, the single result reports whether the element
								// appears at all, with context "Any". It counts facts before the
								// dimension and period filters, so a fact in an unrelated period
								// still makes it true.
								busRes1 = new BusinessRuleResult()
								{
									RuleType = ruleType,
									IfelementId = elementId,
									elementContext = "Any"
								};
								if ((insdIns == null ? false : insdIns.Count > 0))
								{
									 busRes1.ruleResult = true;
								}
								else
								{
									 busRes1.ruleResult = false;
								}
								busResult.Add(busRes1);
						  }
						  return busResult;
				 }

		}
}
