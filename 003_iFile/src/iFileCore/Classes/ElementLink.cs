/*
 * Loads groups of linked elements from ElementLinks.xml into shared lists in CommonData, and finds
 * the group that applies to a given worksheet cell. GetElementLinksFromXml fills
 * CommonData._lstGroupElementLink and must run before GetElementLinksForCell, which only searches
 * that list. The lookup locates the layout holding the cell and reads the primary element
 * reference from the layout's primary column or row. It then resolves that reference to an element
 * id and returns the first group with a link on the same sheet and element. While parsing, it sets
 * the static TaxonomyManaging.language to "en" and restores the previous value afterwards.
 */
#region

using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using iFile.iFileCustom.Classes;
using TaxonomyLoader;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

#endregion

namespace iFile.iFileCore.Classes
{
    public partial class ElementLink
    {
        #region Member Variables

        /// <summary>
        /// Element id taken from the "Element" attribute; cell lookup compares it ignoring case.
        /// </summary>
        private string _elementId;

        /// <summary>
        /// Role name from the "ELRName" attribute; cell lookup compares it exactly with the
        /// worksheet name.
        /// </summary>
        private string _elrName;

        private bool _process;

        #endregion

        #region Properties

        public string ElementId
        {
            get => _elementId;
            set => _elementId = value;
        }

        public string ELRName
        {
            get => _elrName;
            set => _elrName = value;
        }

        public bool Process
        {
            get => _process;
            set => _process = value;
        }

        #endregion


        #region Core Methods

        /// <summary>
        /// Each GroupElement under the root becomes one group, and each of its child elements
        /// becomes one link. Results are appended to the CommonData lists, which are never cleared
        /// here. If the file does not exist, nothing changes.
        /// </summary>
        public static void GetElementLinksFromXml()
        {
            try
            {
                // The file name is joined to the XML folder with a backslash separator.
                var path = DataStructure.XMLFolderPath + "\\" + "ElementLinks.xml";

                // Check If Vpd-Element Links Data exists in File Or Not
                if (File.Exists(path))
                {
                    // Load XMl for Element link data
                    var doc = XDocument.Load(path);

                    if (doc == null)
                    {
                        // This replaces any groups already loaded with an empty list.
                        CommonData._lstGroupElementLink = new List<GroupElement>();
                        return;
                    }

                    // Reading XML data

                    
                    foreach (var groupElement in doc.Root.Elements("GroupElement"))
                    {
                        var link = new GroupElement();

                        // Every child element is read whatever its tag name, in document order.
                        foreach (var ele in groupElement.Elements())
                        {
                            var eleLink = new ElementLink();
                            eleLink.ElementId = ele.Attribute("Element").Value;
                            eleLink.ELRName = ele.Attribute("ELRName").Value;

                            link.lstLinks.Add(eleLink);

                            // Each link is added both to its own group and to the flat list of all
                            // links.
                            CommonData._lstElementLink.Add(eleLink);
                        }
                        
                        CommonData._lstGroupElementLink.Add(link);

                        // A two-link group with the same element on both links yields a formula
                        // copying that element between the two sheets. For example, links (X, S1)
                        // and (X, S2) give a destination of X on S1 and a source of X on S2. It is
                        // skipped when a formula with SourcePrimary X already exists.
                        if (link.lstLinks.Count == 2 && link.lstLinks[0].ElementId == link.lstLinks[1].ElementId &&
                            CommonData._CustomFormulaSheet.Find(p => p.SourcePrimary == link.lstLinks[0].ElementId) ==
                            null)
                        {
                            var frm = new CustomFormulaSheet();
                            frm.DestinationPrimary = link.lstLinks[0].ElementId;
                            frm.DestinationSheet = link.lstLinks[0].ELRName;
                            frm.DestinationDimension = String.Empty;
                            frm.SourcePrimary = link.lstLinks[1].ElementId;
                            frm.SourceSheet = link.lstLinks[1].ELRName;
                            frm.SourceDimension = String.Empty;

                            CommonData._CustomFormulaSheet.Add(frm);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading or parsing is passed to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// The group is chosen from the sheet name plus the element id found in the cell's primary
        /// header. The ref Worksheet is only read here.
        /// </summary>
        public static GroupElement GetElementLinksForCell(int row, string col, ref Worksheet ws)
        {
            // The saved language is put back in the finally block, so it is restored even when
            // parsing throws.
            string prevlanguage = TaxonomyManaging.language;
            var taxonomyManaging = new TaxonomyManaging();
            try
            {
                Placeholder placeholderForCell = null;
                LayoutDetails layoutForPlaceholder = null;

                // Get Placeholders From Current Active Cell
                string cell = ExtensionMethods.Chr(ExtensionMethods.Asc(col) - 2);
                // Can leave layoutForPlaceholder null for a cell outside any layout, and then
                // no group is returned.
                SetPlaceholders.GetPlaceholderLayoutForCell(cell, row, ref placeholderForCell, ref layoutForPlaceholder);
                if (layoutForPlaceholder == null)
                    return null;
                Placeholder primaryPlaceholder = layoutForPlaceholder.GetPrecedencePlaceholder("#PRIM#");
                // The element reference is parsed with English as the language.
                TaxonomyManaging.language = "en";
                var elementLabel = String.Empty;
                List<string> prevTags;
                //Fetch Element ID of Active Cell
                if (layoutForPlaceholder.IsPlaceholderVertical(primaryPlaceholder))
                {
                    // Vertical layout: primary references run down a column, so the value comes
                    // from the left primary column on the cell's row. With primCol "C" and row 12,
                    // cell C12 is read.
                    int currentPos = row - layoutForPlaceholder.TablePlaceholder.StartRow;
                    string primCol = layoutForPlaceholder.GetLeftPrimaryCol();
                    prevTags = CommonData.GetListValues(
                        ws.Range[primaryPlaceholder.StartCol + primaryPlaceholder.StartRow,
                            primaryPlaceholder.EndCol + primaryPlaceholder.EndRow],
                        false);
                    string relValue = Convert.ToString(ws.Range[primCol + row].Value2);

                    PrimaryElement primaryElement = new PrimaryElement();
                    primaryElement.SetElHrfLabRol(relValue);
                    elementLabel = primaryElement.ElHref.ElementId();
                    if (CommonData._ToolLanguage == "ms")
                    {
                        if (CommonData.ListFixSheets.Contains(ws.Name))
                        {
                            elementLabel = primaryElement.ElHref.ElementId();
                        }
                        else
                        {
                            elementLabel = primaryElement.ElHref.ElementId();
                        }
                    }
                }
                else
                {
                    // Horizontal layout: primary references run across a row, so the value comes
                    // from the cell's own column at the top primary row. With col "F" and primRow
                    // 5, cell F5 is read.
                    int currentPos = ExtensionMethods.Asc(col) - ExtensionMethods.Asc(layoutForPlaceholder.TablePlaceholder.StartCol);
                    int primRow = layoutForPlaceholder.GetTopPrimaryRow();
                    prevTags = CommonData.GetListValues(
                        ws.Range[primaryPlaceholder.StartCol + primaryPlaceholder.StartRow,
                            primaryPlaceholder.EndCol + primaryPlaceholder.EndRow],
                        true);
                    string relValue = Convert.ToString(ws.Range[col + primRow].Value2);

                    PrimaryElement primaryElement = new PrimaryElement();
                    primaryElement.SetElHrfLabRol(relValue);
                    elementLabel = primaryElement.ElHref.ElementId();
                    if (CommonData._ToolLanguage == "ms")
                    {
                        if (CommonData.ListFixSheets.Contains(ws.Name))
                        {
                            elementLabel = primaryElement.ElHref.ElementId();
                        }
                        else
                        {
                            elementLabel = primaryElement.ElHref.ElementId();
                        }
                    }
                }
                // Restored here before the group search, which does not depend on the language
                // setting.
                TaxonomyManaging.language = prevlanguage;

                //Fetch Extended Link Role From Current Sheet
                var title = TableXml.GetExtLinkFromSheetName(ws.Name);
                // Groups are matched against the sheet's name, not its extended link title.
                var shtTitle = ws.Name;


                // Groups are checked in load order, and the first match wins.
                foreach (var link in CommonData._lstGroupElementLink)
                {
                    var v = link.lstLinks.Find(p => p.ELRName == shtTitle && p.ElementId.ToLower() == elementLabel.ToLower());
                    if (v != null)
                        return link;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                TaxonomyManaging.language = prevlanguage;
            }

            // Returned when no loaded group has a link for this sheet and element.
            return null;
        }

        #endregion
    }
}
