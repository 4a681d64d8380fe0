/*
 * Moves an element's block of rows in the active worksheet table down past the next visible
 * element at the same indent level. MoveDownElements first checks the active cell: it must map to
 * a layout row inside the table region, be a single visible cell, and not sit on a row with a
 * locked formula. It then reads the element key on that row and looks it up in every related
 * layout. Sheets are unlocked before those lookups and relocked on each exit after that point. For
 * each layout holding the element, it gathers the same-level siblings, finds the first visible one
 * below, checks that both share a presentation parent, and moves the rows with Excel
 * cut-and-insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using TXTextControl;
using iFile.iFileCore.Classes;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using TaxonomyLoader;
using System.Security.Cryptography;
using System.Xml.XPath;
using System.Xml.Schema;


namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        /// <summary>
        /// Errors are reported through MsgBox; a failure in a later related layout leaves earlier
        /// layouts already reordered, since each layout is moved inside the final loop.
        /// </summary>
        private void MoveDownElements()
        {
            // check the secondary click
            if (!CheckDoubleClick())
                return;

            // All range reads and writes below go through this sheet reference.
            Worksheet activesheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;

            string sheetName = string.Empty;
            int rowIndex = 0;
            Placeholder prePHL = null;

            Placeholder mainPHL = null;
            LayoutDetails mainLayout = null;

            // GetPlaceholderLayoutForActiveCell fills sheetName, rowIndex, mainPHL and mainLayout
            // by reference; a false result or a row of 0 means the active cell maps to no layout
            // row.
            if (!GetPlaceholderLayoutForActiveCell(ref sheetName, ref rowIndex, ref mainPHL, ref mainLayout))
            {
                MsgBox.Show(MessageResource.BP06_10_EM01, MessageBoxIcon.Error);
                return;
            }
            if (rowIndex == 0)
            {
                MsgBox.Show(MessageResource.BP06_10_EM01, MessageBoxIcon.Error);
                return;
            }
            // The row must lie within StartRow..EndRow inclusive; e.g. a region of 5..20 rejects
            // rows 4 and 21.
            if (rowIndex < mainLayout.TablePlaceholder.StartRow ||
                rowIndex > mainLayout.TablePlaceholder.EndRow)
            {
                MsgBox.Show(MessageResource.BP06_10_EM12, MessageBoxIcon.Error);
                return;
            }

            //取得当前选中的cell
            Microsoft.Office.Interop.Excel.Range currSelectedRange = CommonData._WORKBOOK.Application.Selection as Microsoft.Office.Interop.Excel.Range;

            //判断不可编辑的cell
            if (Convert.ToBoolean(currSelectedRange.EntireRow.Hidden))
            {
                // A hidden row counts as not editable, so the move is refused.
                MsgBox.Show(MessageResource.BP06_10_EM01, MessageBoxIcon.Error);
                return;
            }

            //判断是否选中单个cell
            if(currSelectedRange.Cells.Count > 1)
            {
                // Only a single selected cell is accepted.
                MsgBox.Show(MessageResource.BP06_10_EM27, MessageBoxIcon.Error);
                return;
            }

            //判断是否列
            if (Convert.ToBoolean((activesheet.get_Range($"{mainLayout.TablePlaceholder.StartCol}{rowIndex}")).HasFormula) == true && Convert.ToBoolean((activesheet.get_Range($"{mainLayout.TablePlaceholder.StartCol}{rowIndex}")).Locked))
            {
                // Reached when the row's first table column holds a formula in a locked cell; such
                // a row may not be moved.
                MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Error);
                return;
            }

            // The #PRIM# precedence placeholder locates the primary element column; the
            // GetElHrfLabRol value of mainElement becomes the key used to find the same element in
            // every related layout.
            prePHL = mainLayout.GetPrecedencePlaceholder("#PRIM#");
            PrimaryElement mainElement = GetPlaceholderValue.GetPrimaryElementForCell(sheetName, rowIndex, ref activesheet, ref mainLayout, prePHL, true);
            // isTD is never changed below, so the move-down branch always runs.
            bool isTD = true;

            // Only a vertically laid out #PRIM# placeholder is supported, since the move works on
            // whole rows.
            if (prePHL == null || mainLayout.IsPlaceholderVertical(prePHL) == false)
            {
                MsgBox.Show(MessageResource.BP06_10_EM12, MessageBoxIcon.Error);
                return;
            }
            TaxonomyManaging taxonomyManaging = new TaxonomyManaging();
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            // Every layout related by sheet name and layout index is reordered below; this early
            // return happens before any sheet is unlocked.
            List<LayoutDetails> layoutList = layoutEditorBL.GetRelatedLayoutDetails(activesheet.Name, mainLayout.LayoutIndex);
            SheetDetails sheetDetails = new SheetDetails(activesheet.Name);
            if (layoutList == null || layoutList.Count == 0)
                return;

            // From here every exit calls LockAllSheets, either just before goto Err or at the
            // normal end.
            Startup.UnlockAllSheets(activesheet.Name);

            //检查并处理表格内其他隐藏类型的元素
            for (int t = 0; t < layoutList.Count; t++)
            {
                // rowIndex is reused per layout; 0 after the scan means the key was not found.
                rowIndex = 0;

                LayoutDetails temp_layout = layoutList[t];

                // Linear scan comparing the left primary column text of each table row with the
                // key; the first match wins.
                for (int temp_row = temp_layout.TablePlaceholder.StartRow; temp_row <= temp_layout.TablePlaceholder.EndRow; temp_row++)
                {
                    var temp_LR = activesheet.get_Range($"{temp_layout.GetLeftPrimaryCol()}{temp_row}").Value2;

                    if (temp_LR != null && temp_LR.ToString() == mainElement.GetElHrfLabRol())
                    {
                        rowIndex = temp_row;
                        break;
                    }
                }

                // If any related layout lacks the element or shows it on a hidden row, the
                // operation stops silently with sheets relocked, before any row is moved.
                if (rowIndex == 0)
                {
                    Startup.LockAllSheets(activesheet.Name);
                    goto Err;
                }

                if (Convert.ToBoolean(activesheet.get_Range($"{temp_layout.TablePlaceholder.StartCol}{rowIndex}").EntireRow.Hidden) == true)
                {
                    Startup.LockAllSheets(activesheet.Name);
                    goto Err;
                }
            }
            //检查并处理表格内其他类型(非隐藏)的元素
            for (int t = 0; t < layoutList.Count; t++)
            {
                // Same lookup and hidden-row check as the pass above; both passes finish before
                // the first move.
                rowIndex = 0;

                LayoutDetails temp_layout = layoutList[t];

                for (int temp_row = temp_layout.TablePlaceholder.StartRow; temp_row <= temp_layout.TablePlaceholder.EndRow; temp_row++)
                {
                    var temp_LR = activesheet.get_Range($"{temp_layout.GetLeftPrimaryCol()}{temp_row}").Value2;

                    if (temp_LR != null && temp_LR.ToString() == mainElement.GetElHrfLabRol())
                    {
                        rowIndex = temp_row;
                        break;
                    }
                }

                if (rowIndex == 0)
                {
                    Startup.LockAllSheets(activesheet.Name);
                    goto Err;
                }

                if (Convert.ToBoolean(activesheet.get_Range($"{temp_layout.TablePlaceholder.StartCol}{rowIndex}").EntireRow.Hidden) == true)
                {
                    Startup.LockAllSheets(activesheet.Name);
                    goto Err;
                }
            }

            for (int t = 0; t < layoutList.Count; t++)
            {
                LayoutDetails layoutDetails = layoutList[t];
                // Layouts without a left #PRIM# placeholder, or without the key in their rows, are
                // skipped rather than treated as errors.
                List<Placeholder> phList = layoutDetails.GetPlaceholderInRegion("#PRIM#", PlaceholderType.Left);
                if (phList == null || phList.Count <= 0)
                    continue;

                prePHL = phList[0];
                rowIndex = 0;

                for (int row = layoutDetails.TablePlaceholder.StartRow; row <= layoutDetails.TablePlaceholder.EndRow; row++)
                {
                    var oLR = activesheet.get_Range($"{layoutDetails.GetLeftPrimaryCol()}{row}").Value2;

                    if (oLR != null && oLR.ToString() == mainElement.GetElHrfLabRol())
                    {
                        rowIndex = row;
                        break;
                    }
                }

                if (rowIndex == 0)
                    continue;

                //获取当前节点的信息，如果当前的是定义节点则不处理
                PrimaryElement prel = GetPlaceholderValue.GetPrimaryElementForCell(sheetName, rowIndex, ref activesheet, ref layoutDetails, prePHL, true);

                //获取下一行的节点信息，如果是定义节点，则可以继续操作
                PrimaryElement nextPrel = GetPlaceholderValue.GetPrimaryElementForCell(sheetName, rowIndex + 1, ref activesheet, ref layoutDetails, prePHL, true);

                // prel is the element on the found row and nextPrel the one on the row directly
                // below; a null nextPrel means there is nothing below to move past.
                if (nextPrel == null)
                {
                    MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Error);
                    Startup.LockAllSheets(activesheet.Name);
                    goto Err;
                }

                // pleddList holds all left primary elements of the layout, from which the
                // same-level siblings are picked; null becomes an empty list.
                LayoutTaxonomy layoutTaxonomy = new LayoutTaxonomy(layoutDetails);
                //获取当前节点的所有下级节点信息
                List<PrimaryElement> pleddList = layoutTaxonomy.GetLeftPrimaryElements(ref activesheet, prePHL);

                if (pleddList == null)
                    pleddList = new List<PrimaryElement>();

                // A next row with a smaller IndentLevel belongs to a shallower level, so the
                // selected element has no following sibling in its parent and the move is refused;
                // e.g. level 2 followed by level 1.
                if (isTD)
                {
                    // 添加区分是上标还是下标的判断条件
                    if (nextPrel.IndentLevel < prel.IndentLevel)
                    {
                        MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Error);
                        Startup.LockAllSheets(activesheet.Name);
                        goto Err;
                    }

                    // SELL is filled by GetSameLevelElementList with the elements at prel's level,
                    // resolved against the sheet's extended link.
                    List<PrimaryElement> SELL = new List<PrimaryElement>();
                    PrimaryElement endElement = new PrimaryElement();

                    // lastsubPrel is a shared buffer: GetExpansionOfElement writes the last
                    // element of a block into it, and it is reused for several blocks below.
                    PrimaryElement lastsubPrel = new PrimaryElement();

                    //获取当前节点的下级节点中与当前节点同等级的结束节点
                    GetSameLevelElementList(pleddList, prel, ref SELL, sheetDetails.ExtendedLink);
                    // The entry of the selected line itself among its same-level elements.
                    Predicate<PrimaryElement> end = x => x.Row == prel.Row;
                    // endPrel is the selected element's own entry in SELL, matched by row.
                    PrimaryElement endPrel = SELL.Find(end);

                    //需要移动的总行数
                    int totalNum = 0;

                    //被移动的总行数
                    int moveNum = 0;
                    // indexOffset adjusts the finally selected row when hidden siblings were
                    // passed over.
                    int indexOffset = 0;

                    int lastEndRow = 0;

                    int temp = 0;

                    //如果最原始的target上级节点挨着的元素被隐藏了，则向上找到不隐藏的那一行
                    for (int index = 0; index < SELL.Count; index++)
                    {
                        // lastEndRow becomes the last row of the selected element's block.
                        if (SELL[index].Row != endPrel.Row)
                            continue;
                        GetExpansionOfElement(SELL[index], ref lastsubPrel);
                        lastEndRow = lastsubPrel.Row;
                        break;
                    }

                    //移动之后的新的目标target上级节点的结束行数
                    int newEndRow = prel.Row + 1;

                    //查找endElement是否是隐藏行，如果是则向上查找，一直到找到非隐藏行为止
                    for (int j = newEndRow; j <= layoutDetails.TablePlaceholder.EndRow; j++)
                    {
                        // The scan below finds the first sibling after endPrel whose row is
                        // visible; hidden ones are counted in moveNum and skipped. totalNum grows
                        // once per visited index on both paths, so SELL[totalNum] is SELL[index]
                        // when taken. The j loop only repeats the scan while endElement.Row is
                        // still 0.
                        totalNum = 0;

                        //找到现在的上级元素的结束下标，并把之前隐藏的但被移动(需要在行列扩充中处理)的元素的数量作为自身是否处理完成的一个判定
                        for (int index = 0; index < SELL.Count; index++)
                        {
                            //判断是否到达需要移动的Target往后的element是否有原因隐藏的
                            if (SELL[index].ElHref != endPrel.ElHref && endPrel.Row < SELL[index].Row)
                            {
                                temp = j;
                                // Hidden state is read through the column whose character code is
                                // EndCol's plus 3, e.g. EndCol F gives column I.
                                var ttt = activesheet.get_Range($"{(layoutDetails.EndCol.Asc() + 3).Chr()}{SELL[index].Row}").EntireRow;

                                //判断这个row是否被行列扩展操作过隐藏的
                                if (Convert.ToBoolean(ttt.Hidden))
                                {
                                    totalNum = totalNum + 1;
                                    moveNum = moveNum + 1;
                                    // Distance from the selected block's last row to the row above
                                    // the next sibling; e.g. lastEndRow 12 and next sibling at row
                                    // 16 give 3.
                                    if (index + 1 < SELL.Count)
                                        indexOffset = (SELL[index + 1].Row - 1) - lastEndRow;
                                    continue;
                                }
                                endElement = SELL[totalNum];
                                break;
                            }
                            totalNum = totalNum + 1;
                        }
                        //endElement这个东西需要使用非隐藏的Element 现在不知道这个element是不是隐藏的
                        //理论上上面的循环肯定获取到了不是隐藏的element，但是如果没有呢？这就会出现nullpointer的错误了。
                        //现在加入这个判断，如果没有获取到这个东西，就是说循环完都没获取到就自动再加1再往下遍历，直到获取成功，或者一直走到EndRow。
                        if (endElement.Row > 0)
                            break;
                    }

                    // Without a visible sibling carrying a label and href, nothing is moved and an
                    // error is shown.
                    if (endElement.LabelValue != null && endElement.ElHref != null)
                    {
                        //添加对展示名称对应的链接库和角色名称的判断条件，如果表和角色名称都发生变化，则报错不再执行操作
                        GetExpansionOfElement(endElement, ref lastsubPrel);

                        // Presentation arcs of the sibling and the selected element are compared;
                        // the move is refused only when both exist and both FromHref and FromLabel
                        // differ, i.e. the two have different parents in the presentation
                        // linkbase.
                        var presArc = taxonomyManaging.GetPresentationArcForElement(sheetDetails.ExtendedLink, endElement.ElHref, endElement.LabelRole);
                        var presArc1 = taxonomyManaging.GetPresentationArcForElement(sheetDetails.ExtendedLink, prel.ElHref, prel.LabelRole);
                        if (presArc1 != null && presArc != null)
                        {
                            if (presArc.FromHref != presArc1.FromHref && presArc1.FromLabel != presArc.FromLabel)
                            {
                                MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Error);
                                Startup.LockAllSheets(activesheet.Name);
                                goto Err;
                            }
                        }

                        int rowRel = 0;
                        int endElementRowRel = 0;
                        int endEndRowRel = 0;
                        int endLastRowRel = 0;

                        // rowRel..endElementRowRel spans the sibling block (the source) and
                        // endEndRowRel..endLastRowRel the selected block (the target); an end row
                        // stays 0 when lastsubPrel has no LabelValue.
                        rowRel = endElement.Row;

                        if (lastsubPrel.LabelValue != null)
                        {
                            endElementRowRel = lastsubPrel.Row;
                        }

                        GetExpansionOfElement(endPrel, ref lastsubPrel);
                        endEndRowRel = endPrel.Row;

                        if (lastsubPrel.LabelValue != null)
                        {
                            endLastRowRel = lastsubPrel.Row;
                        }

                        //获取最原始的target上级节点的Range
                        Microsoft.Office.Interop.Excel.Range sourceRange = activesheet.Range[layoutDetails.GetActualStartCol() + rowRel, layoutDetails.GetActualEndCol() + endElementRowRel].EntireRow;

                        //获取处理完之后需要移动的target上级节点的Range
                        Microsoft.Office.Interop.Excel.Range tarRange = activesheet.Range[layoutDetails.GetActualStartCol() + endEndRowRel, layoutDetails.GetActualEndCol() + endLastRowRel].EntireRow;

                        // First table-column cell of the sibling's first row; for a single-row
                        // sibling, a locked formula there blocks the move like the earlier check
                        // on the selected row.
                        Microsoft.Office.Interop.Excel.Range userInputRange = activesheet.Range[layoutDetails.TablePlaceholder.StartCol + rowRel, layoutDetails.TablePlaceholder.StartCol + rowRel];

                        //判断最原始的target是不是一行
                        if (sourceRange.Rows.Count == 1)
                        {
                            //判断原始的user输入的其他公式是否是用来做计算的，如果是校验符，则non_calculat为1，需要阻止
                            dynamic non_calculate = Convert.ToBoolean(userInputRange.HasFormula);

                            if (non_calculate && Convert.ToBoolean(userInputRange.Locked))
                            {
                                MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Error);
                                Startup.LockAllSheets(activesheet.Name);
                                goto Err;
                            }
                        }
                        int targetrow = 0;
                        int insertRow = 0;

                        // Where the selected block starts once the sibling block sits above it,
                        // and, plus indexOffset, where the cursor lands at the end. Example:
                        // selected rows 10-12 and sibling rows 13-14 give 10 + (14 - 13) + 1 = 12,
                        // so the sibling ends at 10-11 and the selected block at 12-14.
                        targetrow = endEndRowRel + (endElementRowRel - rowRel) + 1;
                        // Cutting the sibling rows and inserting them at the selected block's
                        // position pushes that block down, which performs the move.
                        tarRange.Insert(XlDirection.xlDown, sourceRange.Cut());

                        //需要移动的元素行数大于0，继续下面的操作
                        if (moveNum > 0)
                        {
                            //还是需要使用targetRange的原因是：因为执行了上面的操作之后 现在已经有数据替换了原始的target的位置，需要获取到之前拷贝的原始数据
                            insertRow = rowRel + (endElementRowRel - rowRel) + 1;

                            // When hidden siblings were skipped (moveNum > 0), the selected block,
                            // now at targetrow and as long as before, is cut again and inserted
                            // before insertRow, which equals endElementRowRel + 1.
                            Microsoft.Office.Interop.Excel.Range sourceRange1 = activesheet.Range[layoutDetails.GetActualStartCol() + targetrow, layoutDetails.GetActualEndCol() + (targetrow + endLastRowRel - endEndRowRel)].EntireRow;

                            Microsoft.Office.Interop.Excel.Range tarRange1 = activesheet.Range[layoutDetails.GetActualStartCol() + insertRow, layoutDetails.GetActualEndCol() + insertRow].EntireRow;

                            //进行最后的数据拷贝操作
                            tarRange1.Insert(XlDirection.xlDown, sourceRange1.Cut());
                        }

                        //完成之后需要将工作表指针移动到原始的选定的node那一行
                        activesheet.Range[$"{prel.Column}{targetrow + indexOffset}"].Select();

                    }
                    else
                    {
                        MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Error);
                        Startup.LockAllSheets(activesheet.Name);
                        goto Err;
                    }
                }
            }

            // Normal completion after all related layouts; Err is the shared exit for failures
            // that have already relocked the sheets.
            Startup.LockAllSheets(activesheet.Name);

        Err: return;
        }
    }
}
