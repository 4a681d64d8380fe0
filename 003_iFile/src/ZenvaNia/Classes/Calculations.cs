/*
 * Loads comparison rules for a return from the "Calculations" XML and checks them against the
 * stored cell values of one worksheet, adding an ErrorResult for each row that breaks a rule.
 * getformulaInput turns each rule element into a Rules object holding a precondition, two operands
 * and an operator. performcalculations walks the rules in CommonData.formulacalculation and
 * resolves their labels to cells through getCellDetails. It reads the values from
 * CommonData.LayoutCellPropertiesList and compares them with Performopration. Protection is lifted
 * before the checks and restored after them.
 */
namespace ZenvaNia.Classes
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using iFile.Classes;
    using iFile.Package;
    using Microsoft.Office.Interop.Excel;
    using System;

    /// <summary>
    /// Class contain functionalities regarding calculations
    /// </summary>
    class Calculations
    {
        /// <summary>
        /// Builds one Calculationdetails per Return element. Only the element whose Name equals
        /// ReturnCode, compared exactly and case-sensitively, gets its name and rules filled in.
        /// Every other Return still adds an entry with a null ReturnName and an empty Rule list.
        /// Returns an empty list when GetXml yields null.
        /// </summary>
        public List<Calculationdetails> getformulaInput(string ReturnCode)
        {
            List<Calculationdetails> Calculationlist = new List<Calculationdetails>();
            XDocument doc = CommonData.GetXml("Calculations");
            if (doc != null)
            {
                foreach (var node in doc.Root.Elements("Return"))
                {
                    Calculationdetails returnObj = new Calculationdetails();
                    // A missing Name attribute makes Attribute return null, so reading Value
                    // throws NullReferenceException. The same holds for every attribute read
                    // below.
                    string name = node.Attribute("Name").Value.ToString();
                    if (name == ReturnCode)
                    {
                        var Rulelist = new List<Rules>();
                        // Each child of the matching Return is taken as one rule, whatever its
                        // element name.
                        foreach (XElement element in node.Elements())
                        {
                            var rule = new Rules();
                            rule.RuleID = element.Attribute("Id").Value.ToString();
                            rule.Message = element.Attribute("message").Value.ToString();
                            // Sub-elements with other names are ignored. If one kind appears
                            // twice, the later one replaces the earlier. A kind that is absent
                            // leaves that part of the rule null.
                            foreach (var subelement in element.Elements())
                            {
                                // Attribute names mix cases, such as collabel1 beside RowLabel1,
                                // and must match the XML exactly because XName lookups are
                                // case-sensitive.
                                if (subelement.Name == "Precondition")
                                {
                                    var precond = new PreCondition();
                                    precond.ColLabel1 = subelement.Attribute("collabel1").Value;
                                    precond.RowLabel1 = subelement.Attribute("RowLabel1").Value;
                                    precond.Value1 = subelement.Attribute("value1").Value;
                                    precond.ColLabel2 = subelement.Attribute("collabel2").Value;
                                    precond.RowLabel2 = subelement.Attribute("RowLabel2").Value;
                                    precond.Value2 = subelement.Attribute("value2").Value;
                                    precond.sheetName = subelement.Attribute("sheetname").Value;
                                    precond.LayoutName = subelement.Attribute("LayoutName").Value;
                                    rule.precodition = precond;
                                }
                                if (subelement.Name == "LHS")
                                {
                                    var lhs = new LHS();
                                    lhs.ColLabel = subelement.Attribute("collabel").Value;
                                    lhs.RowLabel = subelement.Attribute("RowLabel").Value;
                                    lhs.multiplier = subelement.Attribute("multiplier").Value;
                                    lhs.LayoutName = subelement.Attribute("LayoutName").Value;
                                    rule.lhs = lhs;
                                }
                                if (subelement.Name == "RHS")
                                {
                                    var rhs = new RHS();
                                    rhs.ColLabel = subelement.Attribute("collabel").Value;
                                    rhs.RowLabel = subelement.Attribute("RowLabel").Value;
                                    rhs.multiplier = subelement.Attribute("multiplier").Value;
                                    rhs.LayoutName = subelement.Attribute("LayoutName").Value;
                                    rule.rhs = rhs;
                                }
                                if (subelement.Name == "Operator")
                                {
                                    var opr = new Operator();
                                    opr.Type = subelement.Attribute("Type").Value;
                                    rule.operation = opr;
                                }
                            }
                            Rulelist.Add(rule);
                        }
                        returnObj.ReturnName = name;
                        // AddRange relies on the Calculationdetails constructor having already
                        // created the Rule list.
                        returnObj.Rule.AddRange(Rulelist);
                    }
                    Calculationlist.Add(returnObj);
                }
            }
            return Calculationlist;
        }

        /// <summary>
        /// Checks every rule whose precondition names objSheet and appends one ErrorResult per
        /// failing row to erresult. Each rule must have precodition, lhs, rhs and operation set,
        /// since they are read without null checks. All values come from the layout cell list, not
        /// from the Excel cells themselves.
        /// </summary>
        public void performcalculations(ref List<ErrorResult> erresult, Microsoft.Office.Interop.Excel.Worksheet objSheet)
        {
            Startup controller = new Startup();
            // Unprotects and unlocks the workbook so the checks can run; LockAllSheets and Protect
            // at the end restore both.
            Startup.UnProtect();
            controller.UnlockAllSheets(string.Empty);

            List<LayoutCellProperties> lstLayout = null;
            // Limits the list to the cells of this sheet. Every value below is looked up here by
            // row number and column name.
            lstLayout = CommonData.LayoutCellPropertiesList.Where(f => f.SheetName == objSheet.Name).ToList();
            List<string> lstLeftCustomStr = new List<string>();
            List<string> lstTopCustomStr = new List<string>();
            SheetEditorBL editor = new SheetEditorBL();
            foreach (var item in CommonData.formulacalculation)
            {
                foreach (var rules in item.Rule)
                {
                    string opreator = string.Empty;
                    // The precondition's sheet name decides which sheet a rule belongs to; rules
                    // naming other sheets are skipped.
                    if (rules.precodition.sheetName == objSheet.Name)
                    {
                        SheetDetails sheetDet = editor.GetSheetDetails(objSheet.Name, true, true);
                        // Layouts are looked up by name separately for the precondition, the LHS
                        // and the RHS, so the operands may sit in different tables of the same
                        // sheet. A name with no match gives null, and getCellDetails then fails on
                        // its TablePlaceholder.
                        LayoutDetails layoutDetails = sheetDet.Layouts.Where(f => f.LayoutName == rules.precodition.LayoutName).FirstOrDefault();

                        List<string> lstLeftCustomStrCnd = new List<string>();
                        List<string> lstTopCustomStrCnd = new List<string>();
                        CommonData.GetTopLeftLabelForCell(layoutDetails, objSheet, ref lstLeftCustomStrCnd, ref lstTopCustomStrCnd);
                        CellDetailForDataValidation CondictionCell1 = new CellDetailForDataValidation { LeftLabel = rules.precodition.RowLabel1, TopLabel = rules.precodition.ColLabel1 };
                        CellDetailForDataValidation CondictionCell2 = new CellDetailForDataValidation { LeftLabel = rules.precodition.RowLabel2, TopLabel = rules.precodition.ColLabel2 };
                        List<DataValidations.Cell> celldtlPrecondition1 = this.getCellDetails(layoutDetails, objSheet, CondictionCell1, lstLeftCustomStrCnd, lstTopCustomStrCnd);
                        List<DataValidations.Cell> celldtlPrecondition2 = new List<DataValidations.Cell>();
                        // Without a Value2 this list stays empty, so the per-row lookup below
                        // yields null and only the first condition gates the check.
                        if (!string.IsNullOrEmpty(rules.precodition.Value2))
                            celldtlPrecondition2.AddRange(this.getCellDetails(layoutDetails, objSheet, CondictionCell2, lstLeftCustomStrCnd, lstTopCustomStrCnd));
                        LayoutDetails lytDet_LHS = sheetDet.Layouts.Where(f => f.LayoutName == rules.lhs.LayoutName).FirstOrDefault();

                        List<string> lstLeftCustomStrLHS = new List<string>();
                        List<string> lstTopCustomStrLHS = new List<string>();
                        CommonData.GetTopLeftLabelForCell(lytDet_LHS, objSheet, ref lstLeftCustomStrLHS, ref lstTopCustomStrLHS);
                        CellDetailForDataValidation LHS_CellDetails = new CellDetailForDataValidation { LeftLabel = rules.lhs.RowLabel, TopLabel = rules.lhs.ColLabel };
                        var LHS_celladdress = this.getCellDetails(lytDet_LHS, objSheet, LHS_CellDetails, lstLeftCustomStrLHS, lstTopCustomStrLHS);
                        LayoutDetails lytDet_RHS = sheetDet.Layouts.Where(f => f.LayoutName == rules.rhs.LayoutName).FirstOrDefault();

                        List<string> lstLeftCustomStrRHS = new List<string>();
                        List<string> lstTopCustomStrRHS = new List<string>();
                        CommonData.GetTopLeftLabelForCell(lytDet_RHS, objSheet, ref lstLeftCustomStrRHS, ref lstTopCustomStrRHS);
                        CellDetailForDataValidation RHS_CellDetails = new CellDetailForDataValidation { LeftLabel = rules.rhs.RowLabel, TopLabel = rules.rhs.ColLabel };
                        List<DataValidations.Cell> RHS_celladdress = this.getCellDetails(lytDet_RHS, objSheet, RHS_CellDetails, lstLeftCustomStrRHS, lstTopCustomStrRHS);
                        opreator = rules.operation.Type;
                        // Only an LHS addressed by column label alone is checked row by row. A
                        // rule whose LHS has a row label resolves its cells but produces no check.
                        if (rules.lhs.RowLabel == string.Empty)
                        {
                            // Rows come from the LHS layout's table. Rows where the LHS column
                            // resolved to no cell are passed over.
                            for (int rowNo = lytDet_LHS.TablePlaceholder.StartRow; rowNo <= lytDet_LHS.TablePlaceholder.EndRow; rowNo++)
                            {
                                // If several LHS cells share a row, the first one is used.
                                var LHS_celldtl = LHS_celladdress.Where(f => f.row == rowNo).FirstOrDefault();
                                if (LHS_celldtl != null)
                                {
                                    // Precondition cells are matched on the LHS row number, so the
                                    // conditions and operands must share row numbers even when
                                    // they lie in different layouts.
                                    var celldtl_pricond1 = celldtlPrecondition1.Where(f => f.row == rowNo).FirstOrDefault();
                                    var celldtl_Pricond2 = celldtlPrecondition2.Where(f => f.row == rowNo).FirstOrDefault();

                                    // celldtl_pricond1 is null when the first condition resolves
                                    // to no cell on this row, and the row is then skipped. The
                                    // same holds for celldtl_Pricond2 further down.
                                    var cond1 = celldtl_pricond1 == null ? null : lstLayout.Find(f => f.RowNo == celldtl_pricond1.row && f.ColName == celldtl_pricond1.col);
                                    if (cond1 != null)
                                    {
                                        // Exact string comparison with Value1: a Value1 of "Yes"
                                        // does not match "yes" or "Yes ".
                                        if (cond1.CellValue == rules.precodition.Value1)
                                        {
                                            // The RHS is read from the resolved cell on the LHS row,
                                            // or from the only resolved cell when there is just one.
                                            // An empty RHS result skips the row.
                                            var rhs_cell = RHS_celladdress.Find(c => c.row == LHS_celldtl.row) ?? (RHS_celladdress.Count == 1 ? RHS_celladdress[0] : null);
                                            var rhs_val = rhs_cell == null ? null : lstLayout.Find(p => p.RowNo == rhs_cell.row && p.ColName == rhs_cell.col);
                                            var lhs_val = lstLayout.Find(p => p.RowNo == LHS_celldtl.row && p.ColName == LHS_celldtl.col);
                                            if (rhs_val != null && lhs_val != null)
                                            {
                                                if (!string.IsNullOrEmpty(rhs_val.CellValue) && !string.IsNullOrEmpty(lhs_val.CellValue))
                                                {
                                                    double rhs;
                                                    // continue moves on to the next rowNo, so a
                                                    // non-numeric value skips this row without raising
                                                    // an error.
                                                    if (!double.TryParse(rhs_val.CellValue, out rhs))
                                                        continue;
                                                    rhs = rhs * Convert.ToDouble(rules.rhs.multiplier);
                                                    double lhs;
                                                    if (!double.TryParse(lhs_val.CellValue, out lhs))
                                                        continue;
                                                    lhs = lhs * Convert.ToDouble(rules.lhs.multiplier);
                                                    // With Value2 set, an error is raised when the
                                                    // comparison result and the second condition
                                                    // disagree. That is either a failed comparison while
                                                    // the second cell equals Value2, or a passed
                                                    // comparison while it differs. Without Value2, every
                                                    // failed comparison is an error. A row whose second
                                                    // condition cell cannot be found raises nothing.
                                                    if (!Performopration(opreator, lhs, rhs))
                                                    {
                                                        if (!string.IsNullOrEmpty(rules.precodition.Value2))
                                                        {
                                                            var cond2 = celldtl_Pricond2 == null ? null : lstLayout.Find(f => f.RowNo == celldtl_Pricond2.row && f.ColName == celldtl_Pricond2.col);
                                                            if (cond2 != null)
                                                            {
                                                                if (cond2.CellValue == rules.precodition.Value2)
                                                                {
                                                                    string srcAddr = string.Empty;

                                                                    // The address takes the form Sheet!C:12, column then
                                                                    // row. Only the part after '!' is kept as
                                                                    // CellReference.
                                                                    srcAddr = objSheet.Name + "!" + LHS_celldtl.col + ":" + LHS_celldtl.row;
                                                                    // The element id is the text after the first '#' in
                                                                    // the href. An href without '#' makes index 1 throw
                                                                    // IndexOutOfRangeException.
                                                                    string depElementID = lhs_val.PrimaryElement.ElHref.Split('#')[1];
                                                                    // The labels are joined with no separator between
                                                                    // them, giving for example "Left Label: SalesTop
                                                                    // Label: Total".
                                                                    string linktext = "Left Label: " + lhs_val.LeftCustomLabel + "Top Label: " + lhs_val.TopCustomLabel;
                                                                    ElementLink lnkCheck = new ElementLink { CellReference = srcAddr.Split('!')[1], SheetName = objSheet.Name, LinkText = linktext };

                                                                    ErrorElement parent = new ErrorElement { ElementId = depElementID, ElementContext = string.Empty, ElementValue = lhs_val.CellText, IsPrecondElement = false };
                                                                    parent.ElementLinks.Add(lnkCheck);
                                                                    // Each failing row gets its own ErrorResult carrying
                                                                    // the rule id and message. The fixed ErrorId marks
                                                                    // all of them as custom formula errors.
                                                                    ErrorResult er = new ErrorResult { ErrorId = "Custom_Formula_Error", DispRuleId = rules.RuleID, ErrorType = "Error", ErrorMessage = rules.Message, ErrorQuest = string.Empty, ExtendedLink = string.Empty };
                                                                    er.Elements.Add(parent);
                                                                    erresult.Add(er);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Same error as above, raised here because no second
                                                            // condition is configured, so the failed comparison
                                                            // alone decides.
                                                            string srcAddr = string.Empty;

                                                            srcAddr = objSheet.Name + "!" + LHS_celldtl.col + ":" + LHS_celldtl.row;
                                                            string depElementID = lhs_val.PrimaryElement.ElHref.Split('#')[1];
                                                            string linktext = "Left Label: " + lhs_val.LeftCustomLabel + "Top Label: " + lhs_val.TopCustomLabel;
                                                            ElementLink lnkCheck = new ElementLink { CellReference = srcAddr.Split('!')[1], SheetName = objSheet.Name, LinkText = linktext };

                                                            ErrorElement parent = new ErrorElement { ElementId = depElementID, ElementContext = string.Empty, ElementValue = lhs_val.CellText, IsPrecondElement = false };
                                                            parent.ElementLinks.Add(lnkCheck);
                                                            ErrorResult er = new ErrorResult { ErrorId = "Custom_Formula_Error", DispRuleId = rules.RuleID, ErrorType = "Error", ErrorMessage = rules.Message, ErrorQuest = string.Empty, ExtendedLink = string.Empty };
                                                            er.Elements.Add(parent);
                                                            erresult.Add(er);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (!string.IsNullOrEmpty(rules.precodition.Value2))
                                                        {
                                                            var cond2 = celldtl_Pricond2 == null ? null : lstLayout.Find(f => f.RowNo == celldtl_Pricond2.row && f.ColName == celldtl_Pricond2.col);
                                                            if (cond2 != null)
                                                            {
                                                                // The comparison held here, so the error arises only
                                                                // when the second condition cell differs from
                                                                // Value2.
                                                                if (cond2.CellValue != rules.precodition.Value2)
                                                                {
                                                                    string srcAddr = string.Empty;

                                                                    srcAddr = objSheet.Name + "!" + LHS_celldtl.col + ":" + LHS_celldtl.row;
                                                                    string depElementID = lhs_val.PrimaryElement.ElHref.Split('#')[1];
                                                                    string linktext = "Left Label: " + lhs_val.LeftCustomLabel + "Top Label: " + lhs_val.TopCustomLabel;
                                                                    ElementLink lnkCheck = new ElementLink { CellReference = srcAddr.Split('!')[1], SheetName = objSheet.Name, LinkText = linktext };

                                                                    ErrorElement parent = new ErrorElement { ElementId = depElementID, ElementContext = string.Empty, ElementValue = lhs_val.CellText, IsPrecondElement = false };
                                                                    parent.ElementLinks.Add(lnkCheck);
                                                                    ErrorResult er = new ErrorResult { ErrorId = "Custom_Formula_Error", DispRuleId = rules.RuleID, ErrorType = "Error", ErrorMessage = rules.Message, ErrorQuest = string.Empty, ExtendedLink = string.Empty };
                                                                    er.Elements.Add(parent);
                                                                    erresult.Add(er);
                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Restores the sheet locks and workbook protection lifted at the start of the method.
            controller.LockAllSheets(string.Empty);
            Startup.Protect();
        }

        /// <summary>
        /// Both operators include equality: LessThan is true for lhs &lt;= rhs and GreaterThan for
        /// lhs &gt;= rhs. For example, LessThan with 5 and 5 gives true. Any other operator string,
        /// null included, returns false, which performcalculations treats as a failed comparison.
        /// </summary>
        public bool Performopration(string opreator, double lhs, double rhs)
        {
            bool rst = false;
            switch (opreator)
            {
                case "LessThan":
                    if (lhs < rhs)
                        rst = true;
                    else if (lhs == rhs)
                        rst = true;
                    break;
                case "GreaterThan":
                    if (lhs > rhs)
                        rst = true;
                    else if (lhs == rhs)
                        rst = true;
                    break;

            }
            return rst;
        }

        /// <summary>
        /// Turns a label pair into cells of the layout table. The defaults are the table's top-left
        /// row and column, which ChkForRowCol may replace while setting four flags. Cells are
        /// produced only when both isFirstRow and isSingle are set. Otherwise the list is empty,
        /// which performcalculations treats as no cell on any row. lytDet must not be null.
        /// </summary>
        public List<DataValidations.Cell> getCellDetails(LayoutDetails lytDet, Worksheet objSheet, CellDetailForDataValidation cell, List<string> lstLeftCustomStr, List<string> lstTopCustomStr)
        {

            int RowNo = 0;
            int ColNo = 0;
            bool isFirstRow = false;
            bool isLast = false;
            bool isSingle = false;
            bool isLeft = false;
            List<DataValidations.Cell> Cells = new List<DataValidations.Cell>();
            RowNo = lytDet.TablePlaceholder.StartRow; // Set Default value
            ColNo = lytDet.TablePlaceholder.StartCol.Asc(); // Set Default value

            DataValidations dv = new DataValidations();
            string rw = string.Empty;
            rw = dv.ChkForRowCol(lytDet, objSheet, cell, lstLeftCustomStr, lstTopCustomStr, ref isFirstRow, ref isSingle, ref isLast, ref isLeft);
            // The result holds '!'-separated parts of the form R:n or C:n; for example, "R:12!C:3"
            // sets RowNo to 12 and ColNo to 3. Parts with other prefixes are ignored, and a
            // missing part keeps its default. Convert.ToInt32 throws when n is not numeric.
            string[] rcarry = rw.Split('!');
            foreach (string str in rcarry)
            {
                if (str.Split(':')[0] == "R")
                    RowNo = Convert.ToInt32(str.Split(':')[1]);
                else if (str.Split(':')[0] == "C")
                    ColNo = Convert.ToInt32(str.Split(':')[1]);
            }

            if (isFirstRow && isSingle)
            {
                // isLast takes the whole table row: one cell per column from StartCol to EndCol on
                // RowNo. Columns with Asc values 2 to 5 give four cells.
                if (isLast)
                {
                    for (int k = lytDet.TablePlaceholder.StartCol.Asc(); k <= lytDet.TablePlaceholder.EndCol.Asc(); k++)
                    {
                        DataValidations.Cell celldtl1 = new DataValidations.Cell { row = RowNo, col = k.Chr() };
                        Cells.Add(celldtl1);
                    }
                }
                else if (isLeft)
                {
                    // isLeft takes the whole column ColNo, one cell per table row; StartRow 5 to
                    // EndRow 8 gives four cells. performcalculations matches this shape row by
                    // row.
                    for (int k = lytDet.TablePlaceholder.StartRow; k <= lytDet.TablePlaceholder.EndRow; k++)
                    { DataValidations.Cell celldtl1 = new DataValidations.Cell { row = k, col = ColNo.Chr() }; Cells.Add(celldtl1); }
                }
                else
                {
                    // With neither flag set, only the single cell at RowNo and ColNo is returned.
                    DataValidations.Cell celldtl1 = new DataValidations.Cell { row = RowNo, col = ColNo.Chr() }; Cells.Add(celldtl1);
                }
            }
            return Cells;
        }
    }

    /// <summary>
    /// Class contain calculation details
    /// </summary>
    class Calculationdetails
    {
        private List<Rules> ruleList;
        private string returnName;
        public List<Rules> Rule { get => ruleList; set => ruleList = value; }
        public string ReturnName { get => returnName; set => returnName = value; }

        /// <summary>
        /// Creates the Rule list up front so callers can add to it at once. An entry for a return
        /// that did not match in getformulaInput keeps this list empty.
        /// </summary>
        public Calculationdetails()
        {
            this.Rule = new List<Rules>();
        }
    }

    /// <summary>
    /// Class contains functionality regarding rules
    /// </summary>
    class Rules
    {
        /// <summary>
        /// getformulaInput fills each part from the sub-element of the same kind. A part stays null
        /// when the XML lacks that element.
        /// </summary>
        private string ruleId;
        private string message;
        private PreCondition preCondition;
        private LHS leftSide;
        private RHS rightSide;
        private Operator operationDetail;
        public string RuleID { get => ruleId; set => ruleId = value; }
        public string Message { get => message; set => message = value; }

        public PreCondition precodition { get => preCondition; set => preCondition = value; }
        public LHS lhs { get => leftSide; set => leftSide = value; }
        public RHS rhs { get => rightSide; set => rightSide = value; }
        public Operator operation { get => operationDetail; set => operationDetail = value; }

    }
}
