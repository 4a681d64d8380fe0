using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    internal partial class Instructions
    {
        /// <summary>
        /// The key the instruction is found by: the element id, or the message key of an
        /// instruction that belongs to no element.
        /// </summary>
        public string InstKey
        {
            get
            {
                return this._instId;
            }
        }

        /// <summary>
        /// Writes the guidance notes of the sheet's elements next to their tables, as the sheet
        /// generation does: a left primary gets its note in the column right of the table, on its
        /// row; a top primary gets it in the row above the table body, in its column. Tables that
        /// got notes are formatted for them.
        /// </summary>
        public void SetInstruction(Worksheet ws, SheetDetails shtDet)
        {
            List<Instructions> sheetInstructions = CommonData.ElementInstruction.FindAll(p => p.SheetId == ws.Name && !string.IsNullOrEmpty(p.InstId));
            if (sheetInstructions.Count == 0)
            {
                return;
            }

            foreach (LayoutDetails lyt in shtDet.Layouts)
            {
                if (lyt.TablePlaceholder == null)
                {
                    continue;
                }

                bool isInstFound = false;
                string leftPrimaryCol = lyt.GetLeftPrimaryCol();
                string instructionCol = ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 1);
                for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                {
                    Instructions instruction = FindForPrimaryTag(sheetInstructions, Convert.ToString(ws.Range[leftPrimaryCol + row].Value2));
                    if (instruction != null)
                    {
                        ProcessAndSetInstruction(ws.Range[instructionCol + row], instruction.InstMsg);
                        isInstFound = true;
                    }
                }
                if (isInstFound)
                {
                    GenerateFixedFormat.FormatTableForInstructions(ws, lyt);
                }

                isInstFound = false;
                int topPrimaryRow = lyt.GetTopPrimaryRow();
                for (int col = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); col <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); col++)
                {
                    Instructions instruction = FindForPrimaryTag(sheetInstructions, Convert.ToString(ws.Range[ExtensionMethods.Chr(col) + topPrimaryRow].Value2));
                    if (instruction != null)
                    {
                        ProcessAndSetInstruction(ws.Range[ExtensionMethods.Chr(col) + (lyt.TablePlaceholder.StartRow - 1)], instruction.InstMsg);
                        isInstFound = true;
                    }
                }
                if (isInstFound)
                {
                    GenerateFixedFormat.FormatTableForInstructions(ws, lyt);
                }
            }
        }

        /// <summary>
        /// The instruction of the element a primary cell holds ("href@label role"), matched on
        /// the element id; null when the cell is empty or the element has none.
        /// </summary>
        private static Instructions FindForPrimaryTag(List<Instructions> sheetInstructions, string primaryTag)
        {
            if (string.IsNullOrEmpty(primaryTag))
            {
                return null;
            }
            string elementId = ExtensionMethods.ElementId(primaryTag).Split('@')[0];
            return sheetInstructions.Find(p => p.InstId == elementId);
        }
    }
}
