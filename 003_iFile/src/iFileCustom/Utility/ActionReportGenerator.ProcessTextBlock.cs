/*
 * Copies the footnote HTML for one worksheet cell into the shared text-block dictionary, keyed by
 * a running counter. It also records that row's column D value in a parallel list, so both
 * collections grow in step.
 */
using System;
using System.Web;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using System.Xml.XPath;
using System.Windows.Forms;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionReportGenerator
    {

        public void processTextBock(int j, int cnt, LayoutDetails lyt, ref Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            var ph = lyt.TablePlaceholder;

            FootNotes fnote = null;
            FootNotesBL ftcln = null;
            ftcln = new FootNotesBL(false);

            // The column number goes through Chr before lookup, and a null footnote or empty
            // HtmlText skips the row.
            fnote = ftcln.GetFootNote(j, cnt.Chr(), ref ws);
            // The negated false comparison lets only vertical placeholders through.
            if (fnote != null && fnote.HtmlText != string.Empty && fnote.HtmlText != null && !(lyt.IsPlaceholderVertical(ph) == false))
            {
                if (lyt.LayoutType == "LytTxb")
                {
                    fullSetTextblockDict.Add("MYTEXTBLOCKNUMBER" + cntrAsc.Chr(), fnote.HtmlText);
                    var ccellvalue = ((Microsoft.Office.Interop.Excel._Worksheet)ws).get_Range("D" + j).Value2;
                    _ListofTextblocksIfMinimum.Add(Convert.ToString(ccellvalue));
                    // Advancing the counter after both adds keeps each key's suffix matched to its
                    // column D entry's list position.
                    cntrAsc = cntrAsc + 1;
                }
                else
                {
                    var ccellvalue = ((Microsoft.Office.Interop.Excel._Worksheet)ws).get_Range("D" + j).Value2;
                    fullSetTextblockDict.Add("MYTEXTBLOCKNUMBER" + cntrAsc.Chr(), fnote.HtmlText);
                    _ListofTextblocksIfMinimum.Add(Convert.ToString(ccellvalue));
                    cntrAsc = cntrAsc + 1;
                }
            }
        }
    }
}
