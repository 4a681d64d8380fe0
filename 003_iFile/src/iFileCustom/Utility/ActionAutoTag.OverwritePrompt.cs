/*
 * Asks once whether a filled cell may be overwritten, and stores the answer in the ref flag so
 * that later calls reuse it.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        private void CheckAndPromptOverwrite(Microsoft.Office.Interop.Excel.Worksheet ws, int row, string col, ref bool? overWriteData)
        {
            // Only a non-empty, unlocked cell triggers the question; for example, column "B" and
            // row 5 address cell B5.
            if (string.IsNullOrEmpty(Convert.ToString(ws.Range[(col + row.ToString())].Value2)) == false && !(bool)ws.Range[(col + row.ToString())].Locked == true)
            {
                if (overWriteData == null)
                {
                    DialogResult overWriteResult = MsgBox.Show(MessageResource.BP02_03_EM07, MessageBoxIcon.Question);
                    // Any result other than Yes counts as no.
                    if (overWriteResult == DialogResult.Yes) overWriteData = true;
                    else overWriteData = false;
                }
            }
        }
    }
}
