using System;
using System.Windows.Forms;
using iFile.iFileCustom.Utility;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace iFile.iFileCore.Classes
{
    public partial class ElementLink
    {
        /// <summary>
        /// Shows, at the cursor, the other sheets of the workbook the element of the "See details"
        /// link is linked to. Choosing one activates that sheet and selects the element's row (or column).
        /// </summary>
        public static void DisplayElementLinksPopup(GroupElement ge, string sheetName)
        {
            ContextMenuStrip popup = new ContextMenuStrip();
            foreach (ElementLink link in ge.lstLinks)
            {
                if (link.ELRName == sheetName || CommonUtilExcel.WorkbookSheet(link.ELRName) == null)
                {
                    continue;
                }
                ToolStripItem item = popup.Items.Add(link.ELRName + " : " + link.ElementId);
                item.Tag = link;
                item.Click += ElementLinkItem_Click;
            }

            if (popup.Items.Count == 0)
            {
                MsgBox.Show("No link found", MessageBoxIcon.Warning);
                return;
            }
            popup.Show(Cursor.Position);
        }

        private static void ElementLinkItem_Click(object sender, EventArgs e)
        {
            ElementLink link = (sender as ToolStripItem).Tag as ElementLink;
            try
            {
                GoToElement(link);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Activates the link's sheet and selects the first table cell of the element's row (left
        /// primaries) or column (top primaries); the sheet's first cell when the element is not
        /// found on it.
        /// </summary>
        private static void GoToElement(ElementLink link)
        {
            Worksheet ws = CommonData._WORKBOOK.Sheets[link.ELRName] as Worksheet;
            ws.Activate();

            SheetDetails sheetDetails = new SheetEditorBL().GetSheetDetails(ws.Name, true, true);
            foreach (LayoutDetails lyt in sheetDetails.Layouts)
            {
                if (lyt.TablePlaceholder == null)
                {
                    continue;
                }

                string leftPrimaryCol = lyt.GetLeftPrimaryCol();
                for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                {
                    if (IsLinkedElement(Convert.ToString(ws.Range[leftPrimaryCol + row].Value2), link))
                    {
                        ws.Range[lyt.TablePlaceholder.StartCol + row].Select();
                        return;
                    }
                }

                int topPrimaryRow = lyt.GetTopPrimaryRow();
                for (int col = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); col <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); col++)
                {
                    if (IsLinkedElement(Convert.ToString(ws.Range[ExtensionMethods.Chr(col) + topPrimaryRow].Value2), link))
                    {
                        ws.Range[ExtensionMethods.Chr(col) + lyt.TablePlaceholder.StartRow].Select();
                        return;
                    }
                }
            }
            ws.Range["A1"].Select();
        }

        /// <summary>
        /// True when the primary cell ("href@label role") holds the link's element, ignoring case
        /// as the links are matched elsewhere.
        /// </summary>
        private static bool IsLinkedElement(string primaryTag, ElementLink link)
        {
            if (string.IsNullOrEmpty(primaryTag))
            {
                return false;
            }
            PrimaryElement primaryElement = new PrimaryElement();
            primaryElement.SetElHrfLabRol(primaryTag);
            return primaryElement.ElHref.ElementId().ToLower() == link.ElementId.ToLower();
        }
    }
}
