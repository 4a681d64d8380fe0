/*
 * Loads link definitions from XML and completes them from the shared taxonomy in
 * TaxonomyManaging._DTS, and finds worksheet cells by element. GetLinkDataList fills each link's
 * DetailHref through GetFirstElement and rewrites its ElementId in place. FindCellLocation reads
 * sheet layouts through SheetEditorBL and uses FilterAt to compare cell text. ReturnMappingType
 * maps a sheet name and a target label to one of two note labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaxonomyLoader;
using iFile.iFileCustom.Utility;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    class LinkData
    {
        public string eleHref { get; set; }
        public string EleExtLnk { get; set; }
        public string textBlockEle { get; set; }
        public string textBlockExtLnk { get; set; }
        public string DetailEle { get; set; }
        public string DetailExtLnk { get; set; }

        public static Links GetLinkDataList(string path)
        {
            Links links = new Links();
            links = ActionXMLSerializer<Links>.Load(CommonData.GetPath(path),null);

            TaxonomyManaging taxomn = new TaxonomyManaging();
            // When loading gives null, the null is returned and no link is touched.
            if(links != null)
            {
                foreach(LinksLink link in links.Items)
                {
                    // Becomes "" when no presentation link with this role has an arc.
                    link.DetailHref = GetFirstElement(link.DetailExtLinkRoleUri);
                    // Overwrites the id read from the file, so after this call ElementId holds
                    // whatever GetHrefById returns.
                    link.ElementId = taxomn.GetHrefById(link.ElementId);
                }
            }

            return links;
        }

        /// <summary>
        /// Walks the linkbases in order and takes the first link whose Role matches exactly and
        /// that has at least one arc; a matching link with no arcs is passed over and the search
        /// goes on.
        /// </summary>
        public static string GetFirstElement(string extendedLink)
        {
            string item = "";
            foreach (TaxonomyLoader.PresentationLinkbase presentationLinkbase in TaxonomyManaging._DTS.PresentationLinkbases)
            {
                foreach (TaxonomyLoader.PresentationLink presentationLink in presentationLinkbase.PresentationLinks)
                {
                    if (presentationLink.Role == extendedLink)
                    {
                        if (presentationLink.PresArcs.Count > 0)
                        {
                            item = presentationLink.PresArcs[0].ToHref;
                            return item;
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Only placeholders with id "#PRIM#" are searched, layout by layout, and the first match
        /// wins. Returns "" when nothing matches.
        /// </summary>
        public static string FindCellLocation(string pEle, Worksheet ws)
        {
            SheetEditorBL slEd = new SheetEditorBL();
            SheetDetails slDtls = slEd.GetSheetDetails(ws.Name, true, true);

            for (int i = 0; i < slDtls.Layouts.Count; i++)
            {
                LayoutDetails lytDtls = slDtls.Layouts[i];
                foreach (Placeholder Ph in lytDtls.Placeholders)
                {
                    if (lytDtls.IsPlaceholderVertical(Ph) == true && Ph.PlaceholderId == "#PRIM#")
                    {
                        // Vertical case: element names sit in the left primary column, one per
                        // table row. A match returns the placeholder's StartCol with that row,
                        // e.g. StartCol "C" and row 12 give "C12".
                        string topPrimCol = lytDtls.GetLeftPrimaryCol();
                        
                         for (int iRow = lytDtls.TablePlaceholder.StartRow; iRow <= lytDtls.TablePlaceholder.EndRow; iRow++)
                        {
                            for (int iCol = ExtensionMethods.Asc(lytDtls.TablePlaceholder.StartCol); iCol <= ExtensionMethods.Asc(lytDtls.TablePlaceholder.EndCol); iCol++)
                            {
                                string sCel = Ph.StartCol;
                                // Hidden rows are never matched.
                                if (Convert.ToBoolean(ws.Range[topPrimCol + iRow].EntireRow.Hidden) == false)
                                {
                                    // Convert.ToString turns an empty cell (null) into "", so the
                                    // '@' check does not fail on blank cells.
                                    string cellValue = Convert.ToString(ws.Range[topPrimCol + iRow].Value2);
                                    if (cellValue.Contains('@') == true)
                                    {
                                        cellValue = FilterAt(cellValue);
                                    }
                                    if (cellValue == pEle)
                                    {
                                        return sCel + iRow;
                                    }
                                }


                            }
                        }
                    }
                    else if (lytDtls.IsPlaceholderHorizontal(Ph) == true && Ph.PlaceholderId == "#PRIM#")
                    {
                        // Horizontal case: element names sit across the top primary row. The
                        // compared cell does not change with iRow, so a match always comes back on
                        // StartRow, e.g. StartRow 5 with a match in column D gives "D5".
                        int primRow = lytDtls.GetTopPrimaryRow();
                        for (int iRow = lytDtls.TablePlaceholder.StartRow; iRow <= lytDtls.TablePlaceholder.EndRow; iRow++)
                        {
                            for (int iCol = ExtensionMethods.Asc(lytDtls.TablePlaceholder.StartCol); iCol <= ExtensionMethods.Asc(lytDtls.TablePlaceholder.EndCol); iCol++)
                            {
                                if (Convert.ToString(ws.Range[string.Concat(ExtensionMethods.Chr(iCol), primRow)].Value2) == pEle)
                                {
                                    return string.Concat(ExtensionMethods.Chr(iCol), iRow);
                                }
                            }
                        }
                    }

                }
            }

            return "";


        }

        /// <summary>
        /// For "Primary Statements" and "Add Note (detail)", only the sheet name decides the
        /// result: "Notes - List of notes" gives the text block label and any other sheet gives the
        /// detail label. "Add Note (text block)" maps to itself, and any other target gives "".
        /// </summary>
        public static string ReturnMappingType(string sheetName,string primaryEle, string target)
        {
            string mappingType="";
            if(target == "Primary Statements")
            {
                 if(sheetName == "Notes - List of notes")
                {
                    return "Add Note (text block)";
                }
                 else
                {
                    return "Add Note (detail)";
                }
            }else if(target == "Add Note (detail)")
            {
                if (sheetName == "Notes - List of notes")
                {
                    return "Add Note (text block)";
                }
                else
                {
                    return "Add Note (detail)";
                }
            }
            else if(target == "Add Note (text block)")
            {
                return "Add Note (text block)";
            }

            return mappingType;
        }

        /// <summary>
        /// Keeps the text before the first '@': "Revenue@2" gives "Revenue", a string with no '@'
        /// comes back whole, and "" stays "".
        /// </summary>
        public static string FilterAt(string s)
        {
            string returnValue = "";
            string[] Val = s.Split('@');
            returnValue = Val[0];
            if (Val.Length > 1)
            {
                returnValue = Val[0];
            }
            return returnValue;
        }
    }


    public class LinkMapping
    {
        public string type { get; set; }
        public string sheetName { get; set; }
        public string element { get; set; }
    }
}
