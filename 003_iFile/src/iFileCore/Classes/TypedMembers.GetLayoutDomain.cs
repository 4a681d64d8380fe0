/*
 * Collects the domain values of a worksheet table, one entry per table row, when the layout places
 * the dimension on the left. For each row from the table placeholder's start row to its end row,
 * it joins with commas the cells of every "#DOM#" placeholder column in that region and pairs the
 * text with the row number. Any other region gives an empty list.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    partial class TypedMembers
    {
        public static List<TypedDimLayoutData> GetLayoutDomain(Excel.Worksheet ws, LayoutDetails lyt)
        {
            List<TypedDimLayoutData> lstRowCol = new List<TypedDimLayoutData>();
            DimDomBL dimDomBL = new DimDomBL();

            try
            {
                string dimensionRegion = dimDomBL.GetDimensionPositionInLayout(ws, lyt);
                
                List<Placeholder> dimensionPlaceholder = new List<Placeholder>();

                // Without a region no lookup is made, so the placeholder list stays empty.
                if (dimensionRegion != null && dimensionRegion != string.Empty) //Domain around factList
                {
                    dimensionPlaceholder = lyt.GetPlaceholderInRegion("#DOM#", dimensionRegion);
                }

                string val = string.Empty;

                switch (dimensionRegion)
                {
                    // Only the Left region is handled; a null or any other region matches no case.
                    case string region when region == PlaceholderType.Left:
                        for (int i = lyt.TablePlaceholder.StartRow; i <= lyt.TablePlaceholder.EndRow; i++)
                        {
                            TypedDimLayoutData tData = new TypedDimLayoutData();

                            string strDom = string.Empty;

                            // With no placeholders the text stays empty, and this check keeps
                            // Substring(1) from throwing on an empty string.
                            if (dimensionPlaceholder.Count > 0)
                            {
                                foreach (Placeholder p in dimensionPlaceholder)
                                {
                                    // Columns B and C on row 5 holding x and y build ",x,y". An
                                    // empty cell adds an empty slot, since Convert.ToString turns
                                    // null into an empty string.
                                    strDom += "," + Convert.ToString(ws.Range[p.StartCol + Convert.ToString(i)].Value2);
                                }
                                // Only the single leading comma is removed, so empty domain
                                // cells at the front keep their slots.
                                strDom = strDom.Substring(1);
                            }

                            PrimaryData pData = new PrimaryData();
                            pData.Row = i;
                            // Each entry holds a single row record.
                            tData.primData = new List<PrimaryData>();
                            tData.primData.Add(pData);
                            tData.strDom = strDom;

                            lstRowCol.Add(tData);
                        }
                        break;
                }

                return lstRowCol;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
