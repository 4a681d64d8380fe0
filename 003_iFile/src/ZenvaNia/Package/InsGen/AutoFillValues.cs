/*
 * Fills the unlocked input cells of the active workbook with random test values chosen to suit the
 * XBRL data type of each cell's element. For each active, visible sheet it loads the layout
 * details, then gets the cell-to-element mapping for the current period. It then walks every cell
 * inside each layout's table placeholder. Each element's type is resolved through the taxonomy,
 * directly or through its base type and simple restriction, and that type decides which kind of
 * value is written.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using iFile.Project;
using iFile.Classes;
using TaxonomyLoader;

namespace ZenvaNia.Package.InsGen
{
    public class AutoFillValues
    {
        public static void FillRandomValues()
        {
            // One generator serves every cell, so successive draws continue a single random
            // sequence.
            Random rnd = new Random();

            TaxonomyManaging tManaging = new TaxonomyManaging();

            DateTime curStartDate = GetPlaceholderValue.GlobalCurrentStartDate();
            DateTime curEndDate = GetPlaceholderValue.GlobalCurrentEndDate();
            DateTime prevStartDate = GetPlaceholderValue.GlobalPreviousStartDate();
            DateTime prevEndDate = GetPlaceholderValue.GlobalPreviousEndDate();
            string scale = GetPlaceholderValue.GlobalScale();
            string unit = GetPlaceholderValue.GlobalUnit();

            foreach (Worksheet sheet in CommonData._WORKBOOK.Sheets)
            {
                SheetDetails sd = null;
                SheetEditorBL sebo = new SheetEditorBL();
                sd = sebo.GetSheetDetails(sheet.Name, true, true);

                // Inactive sheets, and sheets that are hidden or very hidden, receive no values.
                if (!sd.IsActive) continue;

                if (sheet.Visible != XlSheetVisibility.xlSheetVisible) continue;

                for (int i = 0; i < sd.Layouts.Count; i++)
                {
                    LayoutDetails ld = sd.Layouts[i];

                    List<ZenvaNia.Classes.ErrorResult> ls = null;
                    // The result maps placeholder cells, by column name and row number, to their
                    // primary element; the inner loop searches it once per cell.
                    List<LayoutCellProperties> aux = LayoutData.GetLayoutXbrlData(sheet, ld, curStartDate, curEndDate, unit, scale, false, false, out ls, null);

                    // Both ranges are inclusive; column bounds become numbers for looping and are
                    // turned back into letters to build an address such as B7.
                    for (int rowNo = ld.TablePlaceholder.StartRow; rowNo <= ld.TablePlaceholder.EndRow; rowNo++)
                    {
                        for (int colNo = ld.TablePlaceholder.StartCol.Asc(); colNo <= ld.TablePlaceholder.EndCol.Asc(); colNo++)
                        {
                            string colName = colNo.Chr();
                            Range rg = (Range)sheet.Range[colName + rowNo];
                            // Locked cells are left untouched, so only cells open for input get
                            // values.
                            if (Convert.ToBoolean(rg.Locked))
                                continue;

                            // This is a linear search per cell; cells with no mapped element are
                            // skipped.
                            LayoutCellProperties lcPropRow = aux.Find((p) => { return p.ColName == colName && p.RowNo == rowNo; });

                            if (lcPropRow == null) continue;
                            string msg = "";
                            // A null result means the element href was not found, and the cell is
                            // skipped.
                            XsdElement el = tManaging.GetElementDetailByHref(lcPropRow.PrimaryElement.ElHref, ref msg);

                            if (el == null) continue;
                            string baseType = el.Type;
                            // A custom type is replaced by its known base type; if no base type
                            // can be found, the cell is skipped.
                            if (!XbrlType.IsKnownXbrlType(baseType))
                            {
                                baseType = XbrlType.GetKnownBaseType(baseType);
                                if (baseType == null) continue;
                            }

                            SimpleRestriction sr = null;

                            // A type that is still unknown is split into namespace and local name
                            // to look up a simple restriction, and that lookup may also rewrite
                            // baseType through ref.
                            if (!XbrlType.IsKnownXbrlType(baseType))
                            {
                                var te = baseType.Split(':');
                                string localName = te[te.Length - 1];
                                string nspace = "";
                                for (int j = 0; j < te.Length - 1; j++)
                                {
                                    if (j == 0)
                                        nspace = te[j];
                                    else
                                        nspace += ":" + te[j];
                                }

                                sr = XbrlType.GetSimpleRestrictionForType(localName, nspace, ref baseType);
                            }
                            // A restriction takes priority over the type branches; if it has no
                            // enumeration values, the cell is not written.
                            if (sr != null)
                            {
                                if (sr.Enumerations != null && sr.Enumerations.Count > 0)
                                    rg.Value2 = sr.Enumerations[rnd.Next(sr.Enumerations.Count)].ToString();
                            }
                            else if (baseType == "http://www.xbrl.org/2003/instance:dateItemType" ||
                                baseType == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                            {
                                DateTime startDate = new DateTime(2010, 1, 1);
                                // Next(days) returns 0 to days-1, so the date falls between the
                                // fixed start date and yesterday, written day first.
                                int days = (DateTime.Today - startDate).Days;

                                rg.Value2 = startDate.AddDays(rnd.Next(days)).Date.ToString("dd/MM/yyyy");
                            }
                            else if (baseType == "http://www.xbrl.org/2003/instance:decimalItemType" ||
                                baseType == "http://www.xbrl.org/2003/instance:monetaryItemType" ||
                                baseType == "http://www.xbrl.org/dtr/type/numeric:percentItemType" ||
                                baseType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType" ||
                                baseType == "http://www.xbrl.org/2003/instance:pureItemType" ||
                                baseType == "http://www.xbrl.org/2003/instance:sharesItemType" ||
                                baseType == "http://www.xbrl.org/2003/instance:integerItemType" ||
                                baseType == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType")
                            {
                                // Percent cells get a fraction; every other numeric type gets a
                                // whole number from 1 to 999, because Next excludes its upper
                                // bound.
                                if (baseType == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                {
                                    // Next(1, 99) gives 1 to 98, so the value runs from 0.01 to
                                    // 0.98.
                                    double percent = rnd.Next(1, 99) * 0.01;
                                    rg.Value2 = percent.ToString();
                                }
                                else
                                    rg.Value2 = rnd.Next(1, 1000).ToString();
                            }
                            else if (baseType == "http://www.xbrl.org/2003/instance:booleanItemType")
                            {
                                // Boolean cells get the literal text YES or NO, each with equal
                                // chance.
                                string[] vals = { "YES", "NO" };
                                rg.Value2 = vals[rnd.Next(vals.Length)];
                            }
                            else if (baseType == "http://www.xbrl.org/2003/instance:stringItemType" ||
                                baseType == "http://www.xbrl.org/dtr/type/non-numeric:textBlockItemType")
                            {
                                var builder = new StringBuilder();

                                for (int j = 0; j < 10; j++)
                                {
                                    // NextDouble lies in [0, 1), so 26 times it plus 65 floors to
                                    // 65 through 90, the codes for A to Z; ten such letters make
                                    // up each string.
                                    char ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * rnd.NextDouble() + 65)));
                                    builder.Append(ch);
                                }

                                rg.Value2 = builder.ToString();
                            }
                        }
                    }

                }
            }

            // Shown once after all sheets are done, whatever number of cells was filled.
            MessageBox.Show("Values Entered", "BRADENO iFile");
        }
    }
}
