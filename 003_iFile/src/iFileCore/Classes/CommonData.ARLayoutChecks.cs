/*
 * Static helpers of CommonData for the filing workbook: they load lists from named XML settings,
 * split '~'-separated source and delimiter strings, write row-total formulas into Excel ranges,
 * show or hide EA sheets, and test which AR layouts and sheets apply. EditFilingInformation is the
 * main flow. It shows the filing information dialog and stores the answers. If the taxonomy path
 * changed, it restarts through FilingInformation.exe with a retained, patched instance; otherwise
 * it runs package-specific follow-up steps. Most predicates read the report name from
 * FilingInformationElementData and the shared _PackageName on each call, so their answers follow
 * the current filing information.
 */
using FilingInformation;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using static iFile.iFileCustom.Classes.Constant;
using iFile.iFileCore.Classes;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;
 
 

namespace iFile.iFileCore.Classes
{
    partial class CommonData
    {
        /// <summary>
        /// Appends the ID attribute of each Formula element under the root of the "WarningFormula"
        /// settings to lstWarningFormula. The list is not cleared first, so calling this twice
        /// holds each ID twice. A null document adds nothing, and a Formula without an ID attribute
        /// raises an exception that the catch passes on.
        /// </summary>
        public static void GetWarninFormulaList()
        {
            try
            {
                XDocument xd = GetXml("WarningFormula");
                if (xd != null)
                {
                    foreach (XElement xel in xd.Root.Elements("Formula"))
                    {
                        lstWarningFormula.Add(xel.Attribute("ID").Value);
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Splits the Delimeter setting on '~'; for example "a~b" gives ["a", "b"]. A null or empty
        /// setting gives a single space, so callers always receive at least one delimiter.
        /// </summary>
        public static String[] LoadDelimiters()
        {
            String[] retVal = { " ".ToString() };
            var value = Delimeter;

            if (!String.IsNullOrEmpty(value))
            {
                retVal = value.Split('~');
            }

            return retVal;
        }
       
        /// <summary>
        /// Shows the filing information dialog and applies its answers. The taxonomy is reloaded
        /// from DataStructure.TaxonomySelectedFilePath after the dialog closes, whether or not it
        /// was cancelled. The remaining steps run only on confirm.
        /// </summary>
        public static void EditFilingInformation()
        {
            try
            {
                Startup st = new Startup();
                // Status flags and the scope filter for the current package are reset before the
                // dialog opens, so it starts from the stored filing information and not from
                // earlier state.
                st.ResetPreviousStatusFlags();
                ScopeFilterMgmt.LoadScopeFilter(_PackageName);
                Dictionary<string, string> lstValues = FilingInformationElementData.GetData();

                FilingInformationWin FilingInformationFrm = new FilingInformationWin(lstValues, null);

                FilingInformationFrm.ShowDialog();
                st.LoadTaxonomyAtStart(DataStructure.TaxonomySelectedFilePath);
                if (!FilingInformationFrm.IsCancelled)
                {
                    bool IsErrorLoadingTaxonomy = false;
                    // The confirmed answers are read from the form's static _ExistingValues, not
                    // from the dictionary passed in, and are written back before the startup steps
                    // that read them.
                    lstValues = FilingInformationWin._ExistingValues;
                    FilingInformationElementData.SetData(lstValues);
                    st.SetFilingInfoList(ref IsErrorLoadingTaxonomy);
                    st.InitialStartup(false);

                    SetFillingInfoinTemplates();
                    var xbrlTaxonomyPath = FilingInformationExec.GetValueForFilingInfoElement("TaxonomyPath");
                    // The new entry point path is the base taxonomy folder plus the TaxonomyPath
                    // answer with '/' turned into '\'; for example "x/y.xsd" becomes BaseTaxonomy
                    // + "x\y.xsd". Comparing it with the selected path detects a taxonomy switch.
                    var currentTaxonomyPath = FilingInformation.Constant.BaseTaxonomy + xbrlTaxonomyPath.Replace("/", @"\");

                    String ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);

                    #region: Generate Taxonomy Instance and Retain Data
                    // On a switch, the data is retained in a zip and handed to
                    // FilingInformation.exe, and Excel is closed. The EA and AR4 steps further
                    // down are skipped.
                    if (currentTaxonomyPath != DataStructure.TaxonomySelectedFilePath)
                    {
                        GenerateInstance genExp = new GenerateInstance(true, false);
                        ProgressForm frmGenRetain = new ProgressForm(new ProgressForm.VoidDelegate(genExp.GenerateInstanceForTaxonomySwitch), "Generating XBRL", "Retaining Data", MessageResource.InsGen_01, "Generating XBRL data");

                        // RunProgressForm runs GenerateInstanceForTaxonomySwitch. Errors from that
                        // run come back in externalException rather than as a thrown exception, so
                        // they are raised here before the retain zip is used.
                        frmGenRetain.RunProgressForm();

                        if (genExp.externalException != null && genExp.externalException != String.Empty)
                            throw new Exception(genExp.externalException);

                        // The retained instance holds the sheets' values only, and the sheets show part of the
                        // questionnaire (the minimum list leaves out, e.g., the type of submission). Each answer
                        // just submitted that the instance lacks is added in its first context (dates as yyyy-MM-dd,
                        // a prefix the instance lacks in the entry point's namespace), so FilingInformation.exe
                        // does not ask it again.
                        string retainZip = TempFolderPath.GetImportFolderPath() + "iFile_Retain.zip";
                        string retainFolder = TempFolderPath.GetImportFolderPath() + "Retain";
                        FastZip fastZip = new FastZip();
                        fastZip.ExtractZip(retainZip, retainFolder, null);
                        // The instance is taken as the first file other than ToolInfo.xml and
                        // LayoutProperty.xml, so the extracted folder is expected to hold one
                        // instance file; First throws if there is none.
                        string instanceFile = Directory.GetFiles(retainFolder).First(f => Path.GetFileName(f) != "ToolInfo.xml" && Path.GetFileName(f) != "LayoutProperty.xml");
                        XDocument instanceDoc = XDocument.Load(instanceFile);
                        // Every added fact uses the id of the first element named "context" under
                        // the root, whatever its namespace; First throws if the instance has no
                        // context.
                        string contextId = (string)instanceDoc.Root.Elements().First(e => e.Name.LocalName == "context").Attribute("id");
                        foreach (KeyValuePair<string, string> answer in lstValues)
                        {
                            // A key is split at '_' into a prefix and a local name, and only the
                            // second part is used, so "p_a_b" looks for "a". Answers are skipped
                            // if the key has no '_', if the value is empty, or if an element with
                            // that local name already exists in any namespace.
                            if (!answer.Key.Contains("_") || string.IsNullOrEmpty(answer.Value) || instanceDoc.Root.Elements().Any(e => e.Name.LocalName == answer.Key.Split('_')[1]))
                                continue;
                            string prefix = answer.Key.Split('_')[0];
                            // An undeclared prefix is bound on the root to the targetNamespace of
                            // the new entry point schema. Once bound, later answers with the same
                            // prefix reuse that declaration.
                            if (instanceDoc.Root.GetNamespaceOfPrefix(prefix) == null)
                                instanceDoc.Root.Add(new XAttribute(XNamespace.Xmlns + prefix, (string)XDocument.Load(currentTaxonomyPath).Root.Attribute("targetNamespace")));
                            DateTime date;
                            // A value is treated as a date only if it matches the dialog's short
                            // date pattern exactly; any other value is written unchanged.
                            string value = DateTime.TryParseExact(answer.Value, FilingInformationWin.dtfi.ShortDatePattern, FilingInformationWin.dtfi, System.Globalization.DateTimeStyles.None, out date) ? date.ToString("yyyy-MM-dd") : answer.Value;
                            instanceDoc.Root.Add(new XElement(instanceDoc.Root.GetNamespaceOfPrefix(prefix) + answer.Key.Split('_')[1], new XAttribute("contextRef", contextId), value));
                        }
                        // The patched instance is saved and the folder is zipped back over
                        // iFile_Retain.zip before the process starts, because
                        // FilingInformation.exe receives that zip's path. CreateZip is not
                        // recursive, so only top-level files are packed.
                        instanceDoc.Save(instanceFile);
                        fastZip.CreateZip(retainZip, retainFolder, false, null);

                        Process procSwitchRetain = new Process();
                        // CodeBase is a file URI, not a path. The folder of it, with the scheme
                        // prefix stripped, is a plain path for Path.Combine.
                        var assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Replace("file:\\", "").Replace("file:", "");
                        string FilingInfoExefileLocation = Path.Combine(assemblyPath, "FilingInformation.exe");

                        string deletePath = TempFolderPath.GetImportFolderPath() + "iFile_Retain.zip";
                        // The argument is quoted so a path containing spaces reaches the process as
                        // one token.
                        procSwitchRetain.StartInfo = new ProcessStartInfo(FilingInfoExefileLocation, "\"" + deletePath + "\"");

                        procSwitchRetain.Start();
                        // Excel is closed after the process is started, and the return leaves the
                        // rest of the confirm steps undone.
                        _WORKBOOK.CloseExcel();
                        return;
                    }
                    // Reached only when the taxonomy path is unchanged.
                    if (_PackageName == "EA")
                    {
                        DateCustomization.ResetCustomizedDateCell();
                    }
                    // For AR4, the ARService Uri in WebserviceMap.xml names a file in the common
                    // folder. If that file exists, DoARMapping runs behind a background form and
                    // the file is then deleted, so the mapping runs once per file.
                    if (ReportName == "AR4")
                    {
                        string commonDir = FilingInformation.Constant.CommonDir;
                        XDocument xdmap = XDocument.Load(commonDir + "WebserviceMap.xml");
                        var wsuri = xdmap.Root.Element("ARService").Attribute("Uri").Value;
                        var path = commonDir + wsuri +".xml";
                        if (File.Exists(path))
                        {
                            BackgroundForm frm_Prepop = new BackgroundForm(new BackgroundForm.VoidDelegate(SElement.DoARMapping), LngLbl.Get(MessageResource.Prepop_1, CommonData._ToolLanguage));
                            frm_Prepop.RunBackgroundForm();
                            File.Delete(path);
                        }
                    }
                    #endregion
                }           
            }
            catch (Exception ex)
            {               
                // The exception is logged here and then passed on to the caller.
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);

                throw ex;
            }

        }

        /// <summary>
        /// Builds one AxisToExclude per Sheet element of the "AxisToExclude" settings: LinkName
        /// becomes ExtendLink, and the Name attribute of every child goes into lstAxis. Entries are
        /// appended to _lstAxisToExclude, which is not cleared, and a null document adds nothing.
        /// </summary>
        public static void GetExemptAxisList()
        {
            XDocument xd = GetXml("AxisToExclude");
            if (xd != null)
            {
                foreach (XElement xel in xd.Root.Elements("Sheet"))
                {
                    AxisToExclude axisExclude = new AxisToExclude();
                    axisExclude.ExtendLink = xel.Attribute("LinkName").Value;
                    foreach (XElement xAxisel in xel.Elements())
                    {
                        axisExclude.lstAxis.Add(xAxisel.Attribute("Name").Value);
                    }
                    _lstAxisToExclude.Add(axisExclude);
                }
            }
        }

        /// <summary>
        /// For the AR indebtedness first layouts only, writes into the table's end column of each
        /// row, from StartRow + 1 to EndRow, a formula adding every second column from EndCol.Asc()
        /// + 4 up to the last currency column. Errors are logged and shown in a message box rather
        /// than passed on.
        /// </summary>
        public static void Totalcurrencycolumnwise(Worksheet _ws, LayoutDetails _lyt)
        {
            try
            {
                if (_lyt != null && IsARIndebtednessLayout1(_lyt))
                {
                    int first = _lyt.TablePlaceholder.StartRow + 1;

                    int firstCol = (_lyt.TablePlaceholder.StartCol).Asc() + 2;
                    int LastDomColumn = getLastColumnOfCurrencyForSectionCLayout1(_lyt, _ws);

                    int Last = _lyt.TablePlaceholder.EndRow;

                    for (int i = first; i <= Last; i++)
                    {
                        string Formula = "=";
                        int j;

                        #region: Calculate column to start with for summation
                        // j rises by two per pass, once in the loop header and once at the bottom,
                        // so the derived column after each value column is skipped. For example,
                        // with a start of 8 and LastDomColumn 12 on row 5, the formula is "=" +
                        // Chr(8)+"5" + "+" + Chr(10)+"5" + "+" + Chr(12)+"5".
                        for (j = (_lyt.TablePlaceholder.EndCol).Asc() + 4; j <= LastDomColumn; j = j + 1)
                        {
                            Formula = Formula + (j).Chr() + i;
                            if (j != LastDomColumn)
                            {
                                Formula = Formula + "+";
                            }
                            j = j + 1; //Skip the derived column
                        }
                        #endregion
                        // The end column letter plus the row number gives the target address, for
                        // example "C" and 5 give "C5"; validation is removed so the formula cell
                        // takes no list input.
                        Range rr = _ws.get_Range(_lyt.TablePlaceholder.EndCol + i, Type.Missing);
                        rr.Formula = Formula;
                        deleteValidationFromRange(rr);
                        
                    }

                }
            }
            catch (Exception exp)
            {
                ApplicationLog.WriteLog(exp);
                MessageBox.Show(exp.ToString());
            }

        }

        /// <summary>
        /// Removes data validation from the range and discards any exception that removal raises,
        /// so callers may pass ranges that carry no validation.
        /// </summary>
        public static void deleteValidationFromRange(Range rng)
        {
            try
            {
                rng.Validation.Delete();
            }
            catch(Exception ex)
            {
                //Not applicable for Sheets other than section C 
            } 
        }

        /// <summary>
        /// Shows each active sheet whose name begins strSelVal, so "EA3 x" shows sheet "EA3". Other
        /// active sheets, except the general information sheet and EA8, are cleared and hidden.
        /// Sheets that are not active are left as they are.
        /// </summary>
        public static void SetEASheet(String strSelVal)
        {
            Worksheet ws = _WORKBOOK.ActiveSheet as Worksheet;
            Startup st = new Startup();
            // The workbook is unprotected for the changes, and the finally block protects it again
            // even when a sheet step fails.
            st.UnProtect();
            try
            {
                foreach (Worksheet wSheet in _WORKBOOK.Sheets)
                {
                    SheetDetails sDetails = new SheetDetails(wSheet.Name);
                    if (sDetails == null || !sDetails.IsActive)
                    {
                        continue;
                    }
                    else if (strSelVal.StartsWith(wSheet.Name))
                    {
                        wSheet.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                    }
                    else if (wSheet.Name != ControlsUI.GeneralInfoSheet && wSheet.Name != "EA8")
                    {
                        var action = new iFile.iFileCustom.Utility.ActionToolMenu();
                        action.ClearSheetData(false, wSheet);
                        wSheet.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                st.Protect();
            }
        }

        /// <summary>
        /// Splits a '~'-separated source list into a flat token list. In a multi-part list, a
        /// leading +, -, * or / becomes its own token; for example "A~+B~-C" gives ["A", "+", "B",
        /// "-", "C"]. A single part is added whole, even if it starts with an operator, and null or
        /// empty input gives an empty list.
        /// </summary>
        public static List<String> GetSourcePrimary(String srcList)
        {
            List<String> retVal = new List<string>();

            if (!String.IsNullOrEmpty(srcList))
            {
                String[] src = srcList.Split('~');
                if (src.Length > 1)
                {
                    foreach (var item in src)
                    {
                        #region: sum ( No Dimension )
                        string sum = string.Empty;
                        string operand = string.Empty;
                        operand = item.Substring(0, 1);
                        if (operand == "+" || operand == "-" || operand == "*" || operand == "/")
                        {
                            retVal.Add(operand);
                            retVal.Add(item.Substring(1, item.Length - 1));
                        }
                        else
                        {
                            retVal.Add(item);
                        }
                        #endregion
                    }
                }
                else
                {
                    retVal.Add(srcList);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Splits a dimension list with the same rules as GetSourcePrimary: "X~/Y" gives ["X", "/",
        /// "Y"], a single part is kept whole, and null or empty input gives an empty list.
        /// </summary>
        public static List<string> GetSourceDimension(string dimList)
        {
            List<String> retVal = new List<string>();

            if (!String.IsNullOrEmpty(dimList))
            {
                String[] dim = dimList.Split('~');
                if (dim.Length > 1)
                {
                    foreach (var item in dim)
                    {
                        #region: Sum & Diff
                        string sum = string.Empty;
                        string operand = string.Empty;
                        operand = item.Substring(0,1);
                        if (operand == "+" || operand == "-" || operand == "*" || operand == "/")
                        {
                            retVal.Add(operand);
                            retVal.Add(item.Substring(1, item.Length - 1));
                        }
                        else
                        {
                            retVal.Add(item);
                        }
                        #endregion
                    }
                }
                else
                {
                    retVal.Add(dimList);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns the cell's displayed text, or an empty string for a null range. Excel shows a
        /// run of '#' when a number does not fit the column width, so text that both starts and
        /// ends with '#' is replaced by the cell's Value2 converted to a string.
        /// </summary>
        public static String GetExcelTextVal(Microsoft.Office.Interop.Excel.Range oRng)
        {
            String retVal;
            char firstSeparator = '#';
            string ToBeTrimmed;
            if (oRng == null)
            {
                retVal = string.Empty;
                return retVal;
            }

           
            retVal = Convert.ToString(oRng.Text);
            if (string.IsNullOrEmpty(retVal))
            {
                return retVal;
            }

            if (retVal[0] == firstSeparator && retVal[retVal.Length - 1] == firstSeparator)
            {
                ToBeTrimmed = (string)Convert.ToString(oRng.Value2);
            }

            else
            {
                ToBeTrimmed = retVal;
            }
            return ToBeTrimmed;
        }

        public static void CheckAndCopyDll(String stackTrace)
        {
            if (!String.IsNullOrEmpty(stackTrace))
            {
            }

        }

        // ''' <summary>
        // ''' Returns typedDomain Ref for right sided typed dimension
        // ''' </summary>
        // ''' <param name="lyt"></param>
        // ''' <param name="prPlc"></param>
        // ''' <param name="ws"></param>
        // ''' <returns>TypedDomain Ref if available else blank returned</returns>
        public static string getTypedDimensionDomRef(LayoutDetails lyt, Placeholder prPlc, Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            TaxonomyLoader.TaxonomyManaging tmn = new TaxonomyLoader.TaxonomyManaging();
 

            int DomainrowTop = lyt.GetTopDomainRow(); 

            Microsoft.Office.Interop.Excel.Range oRng = ws.get_Range(prPlc.StartCol + DomainrowTop, System.Reflection.Missing.Value);
            String TaxonomyRef=Convert.ToString(oRng.Value2);
             TaxonomyLoader.XsdElement xel = tmn.GetElementDetailByHref(TaxonomyRef);
            return (xel?.TypedDomainRef ?? "");                                 
        }

        /// <summary>
        /// True only in the AR package, for SectionC_Layout1 with report AR1 or AR3, or for
        /// SectionB_Layout1 with AR2. A null layout gives false.
        /// </summary>
        public static bool IsARIndebtednessLayout1(LayoutDetails lyt)
        {
            if (lyt == null)
                return false;

            var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            if (_PackageName == "AR")
            {
                if (lyt.LayoutName == "SectionC_Layout1" && (ReportName == "AR1" || ReportName == "AR3"))
                {
                    return true;
                }
                else if (lyt.LayoutName == "SectionB_Layout1" && (ReportName == "AR2"))
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// The sheet-name form of IsARIndebtednessLayout1: SectionC for AR1 or AR3, or SectionB for
        /// AR2, in the AR package only. A null or empty name gives false.
        /// </summary>
        public static bool IsARIndebtednessSheet(String sheetName)
        {
            if (String.IsNullOrEmpty(sheetName))
                return false;

            var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            if (_PackageName == "AR")
            {
                if (sheetName == "SectionC" && (ReportName == "AR1" || ReportName == "AR3"))
                {
                    return true;
                }
                else if (sheetName == "SectionB" && (ReportName == "AR2"))
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Same package and report rules as IsARIndebtednessLayout1, applied to the Layout2 names
        /// of SectionC and SectionB.
        /// </summary>
        public static bool IsARIndebtednessLayout2(LayoutDetails lyt)
        {
            if (lyt == null)
                return false;

            var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            if (_PackageName == "AR")
            {
                if (lyt.LayoutName == "SectionC_Layout2" && (ReportName == "AR1" || ReportName == "AR3"))
                {
                    return true;
                }
                else if (lyt.LayoutName == "SectionB_Layout2" && (ReportName == "AR2"))
                {
                    return true;
                }

            }
            return false;
        }
        
        /// <summary>
        /// True for any AR layout whose name ends with "Layout1", whatever the report.
        /// </summary>
        public static bool isFirstCustomizedLayout(LayoutDetails lyt)
        {
            if (lyt == null)
                return false;

            var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            if (_PackageName == "AR")
            {
                if (lyt.LayoutName.EndsWith("Layout1"))
                {
                    return true;
                }
                 
            }
            return false;
        }

        /// <summary>
        /// True only for SectionE_i_Layout1 under report AR1 in the AR package; the next method is
        /// its AR3 counterpart.
        /// </summary>
        public static bool isAr1SectionE_i_Layout1(LayoutDetails lyt)
        {
            if (lyt == null)
                return false;

            var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            if (_PackageName == "AR")
            {
                if (lyt.LayoutName == "SectionE_i_Layout1" && ReportName == "AR1"  )
                {
                    return true;
                }
                 
            }
            return false;
        }

        public static bool isAr3SectionE_i_Layout1(LayoutDetails lyt)
        {
            if (lyt == null)
                return false;

            var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            if (_PackageName == "AR")
            {
                if (lyt.LayoutName == "SectionE_i_Layout1" && ReportName == "AR3")
                {
                    return true;
                }

            }
            return false;
        }


        /// <summary>
        /// SectionE_ii_Layout1 under AR1 only; isAR3SectionE_ii below covers the same layout under
        /// AR3.
        /// </summary>
        public static bool isARSectionE_ii(LayoutDetails lyt)
        {
            if (lyt == null)
                return false;

            var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            if (_PackageName == "AR")
            {
                if (lyt.LayoutName == "SectionE_ii_Layout1" && ReportName == "AR1")
                {
                    return true;
                }
                
            }
            return false;
        }

        public static bool isAR3SectionE_ii(LayoutDetails lyt)
        {
            if (lyt == null)
                return false;

            var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            if (_PackageName == "AR")
            {
                if (lyt.LayoutName == "SectionE_ii_Layout1" && ReportName == "AR3")
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// True only for SectionE_i_Layout2 under AR1 in the AR package.
        /// </summary>
        public static bool isAR1SectionE_i_layout2(LayoutDetails lyt)
        {
            if (lyt == null)
                return false;

            var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            if (_PackageName == "AR")
            {
                if (lyt.LayoutName == "SectionE_i_Layout2"  && ReportName == "AR1"  )
                {
                    return true;
                }
                
            }
            return false;
        }

        /// <summary>
        /// lyt must not be null, since LayoutName is read without a check. This matches
        /// SectionB_Layout1 under AR3, unlike IsARIndebtednessLayout1, which matches that layout
        /// under AR2.
        /// </summary>
        public static bool IsARSectionBLayout1(LayoutDetails lyt)
        {
             
            var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            if (lyt.LayoutName == "SectionB_Layout1" && ReportName == "AR3" && _PackageName == "AR")
            {
                return true;
            }
             
            return false;
        }

        /// <summary>
        /// lyt must not be null here either; true only for SectionD_Layout1 under AR2 in the AR
        /// package.
        /// </summary>
        public static bool IsAR2SectionDLayout1(LayoutDetails lyt)
        {
 
            var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            if (lyt.LayoutName == "SectionD_Layout1" && ReportName == "AR2" && _PackageName == "AR")
            {
                return true;
            }
             
            return false;
        }

        /// <summary>
        /// False for the AR3 SectionB first layout and for layouts with no "#DOM#" placeholder in
        /// the left region. Otherwise the result is whether TypedMembers finds a typed member in
        /// the layout on this sheet; the list of elements it fills is not used here.
        /// </summary>
        public static bool IsLeftTyedDimesionPresent(ref LayoutDetails lyt, ref Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            List<Placeholder> typedPlc = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);

            if ( IsARSectionBLayout1(lyt))
                return false;

            if (typedPlc == null || typedPlc.Count <= 0)
                return false;
             
            //dynamically find href of placeholder from  TYPED: Placeholder
            List<TaxonomyLoader.XsdElement> lstTypedElm = new List<TaxonomyLoader.XsdElement>();

            if ( TypedMembers.IsTypedMemberPresentInLayout(ws, lyt, ref lstTypedElm))
            {
                 
                return true;
            }
                
            return false;
        }

        /// <summary>
        /// Landscape applies only in the AR package: SectionD, SectionE_i and SectionE_ii for AR1
        /// and AR3, and SectionD and SectionC for AR2. Every other sheet or package gives false.
        /// </summary>
        public static bool showSheetInLandScape(String sheetName)
        {
             

            if (_PackageName == "AR")
            {
                var ReportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);

                if ((sheetName == "SectionD" || sheetName == "SectionE_i" || sheetName == "SectionE_ii") && ReportName == "AR1")
                {
                    return true;
                }
                else if ((sheetName == "SectionD" || sheetName == "SectionC") && ReportName == "AR2")
                {
                    return true;
                }
                else if ((sheetName == "SectionD" || sheetName == "SectionE_i" || sheetName == "SectionE_ii") && ReportName == "AR3")
                {
                    return true;
                }
                
            }
            return false;
        }

    }
}
