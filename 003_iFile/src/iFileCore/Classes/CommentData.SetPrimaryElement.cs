using System.Text.RegularExpressions;

namespace iFile.iFileCore.Classes
{
    partial class CommentData
    {
        /// <summary>
        /// Marks the cell as a custom line item of the given primary element: any earlier
        /// "[Primary: ...]" note of the cell is replaced by one naming PrimELe; the other notes stay.
        /// </summary>
        public static void SetPrimaryElement(ref Microsoft.Office.Interop.Excel.Range rng, string PrimELe)
        {
            string strC = GetCommentString(ref rng) ?? string.Empty;
            strC = Regex.Replace(strC, @"\[Primary: [^\]]*\]", string.Empty).Trim();
            if (!string.IsNullOrEmpty(PrimELe))
            {
                strC = strC == string.Empty ? "[Primary: " + PrimELe + "]" : strC + System.Environment.NewLine + "[Primary: " + PrimELe + "]";
            }
            rng.ClearComments();
            if (strC != string.Empty)
            {
                AddCommentForRange(ref rng, strC);
            }
        }
    }
}
